/*
 * Immutable record of one bonus offer built from server data: an id, a count, a type, a map of
 * bonus item names to amounts, and tooltip and after-purchase texts in English and Russian, picked
 * by the current game language when read.
 */
using System.Collections.Generic;
using UnityEngine;

public class Offer {

    private string offerId;
    private int count;
    private string tooltip_eng;
    private string after_message_eng;
    private string tooltip_rus;
    private string after_message_rus;
    private string type;
    private Dictionary<string, int> bonus_items_array;

    public Offer(string ofId, int pcount, string tt_eng, string am_eng, string tt_rus, string am_rus, string pType, Dictionary<string, int> bi_array) {
        offerId = ofId;
        count = pcount;
        tooltip_eng = tt_eng;
        after_message_eng = am_eng;
        tooltip_rus = tt_rus;
        after_message_rus = am_rus;
        type = pType;
        bonus_items_array = bi_array;
    }

    /// <summary>
    /// Any language other than Russian, not only English, gets the English text.
    /// </summary>
    public string getToolTip() {
        if(GameState.getGameLanguage() == GameLanguage.English) {
            return tooltip_eng;
        } else if(GameState.getGameLanguage() == GameLanguage.Russian) {
            return tooltip_rus;
        } else {
            return tooltip_eng;
        }
    }

    public string getAfterMessage() {
        if(GameState.getGameLanguage() == GameLanguage.English) {
            return after_message_eng;
        } else if(GameState.getGameLanguage() == GameLanguage.Russian) {
            return after_message_rus;
        } else {
            return after_message_eng;
        }
    }

    public string getOfferId() {
        return offerId;
    }

    public int getCount() {
        return count;
    }

    public string getType() {
        return type;
    }

    /// <summary>
    /// Returns the stored dictionary itself, so changes made by a caller show up in this offer.
    /// </summary>
    public Dictionary<string, int> getBonusItemsArray() {
        return bonus_items_array;
    }
}
