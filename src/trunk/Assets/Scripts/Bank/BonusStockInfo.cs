using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bonus stock: two descriptions, an end time in Unix seconds, and the offers it grants.
/// </summary>
public class BonusStockInfo :StockInfoBase {
    #region Private fields
    private string description;
    private string description_bank;
    private long time_end;
    private List<Offer> offers;
    #endregion
    #region Constructors
    public BonusStockInfo(string pDescription, string pDescriptionBank, long pTimeEnd, List<Offer> pOffers) {
        description = pDescription;
        description_bank = pDescriptionBank;
        time_end = pTimeEnd;
        offers = pOffers;
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Shifts the end by whole days in seconds, so 2 days adds 172800. The product is computed in
    /// int before widening, so it wraps past about 24855 days.
    /// </summary>
    public void addDaysToTimeEnd(int days) {
        time_end += (days * 24 * 60 * 60);
    }
    /// <summary>
    /// Linear search by id. Returns null when offers is null or no id matches, and the first match
    /// when ids repeat.
    /// </summary>
    public Offer getOffer(string of_id) {
        if(offers != null) {
            foreach(Offer offer in offers) {
                if(offer.getOfferId() == of_id) {
                    return offer;
                }
            }
        }
        return null;
    }
    #endregion
    #region Public properties
    public override string BankDescription {
        get {
            return description_bank;
        }
    }
    public override string Description {
        get {
            return description;
        }
    }
    #endregion
    #region Public methods

    /// <summary>
    /// Determines whether this instance is stock valid.
    /// </summary>
    /// <returns><c>true</c> if this instance is stock valid; otherwise, <c>false</c>.</returns>
    public override bool IsStockValid() {
        return DateTime.Now < GetTimeEndDate(); 
    }

    /// <summary>
    /// Gets the date time when stock end.
    /// </summary>
    /// <returns>The time end date.</returns>
    public override DateTime GetTimeEndDate() {
        // time_end counts seconds from 1970-01-01, so 86400 gives 1970-01-02.
        return new DateTime(1970,1,1).AddSeconds(time_end);
    }

    /// <summary>
    /// Gets the timespan between Now and End stock.
    /// </summary>
    /// <returns>The timespan.</returns>
    public override TimeSpan GetElapsedTimeSpan() {
        // Positive while the stock runs, negative after it ends.
        return GetTimeEndDate() - DateTime.Now;
    }

    /// <summary>
    /// Gets the elapsed time. Convenience method.
    /// </summary>
    /// <returns>The elapsed time.</returns>
    public override ElapsedTime GetElapsedTime() {
        // Fractions of a second are truncated toward zero before the split into hours, minutes and
        // seconds.
        return new ElapsedTime((long)GetElapsedTimeSpan().TotalSeconds);
    }

    /// <summary>
    /// Gets the elapsed seconds. Convenience method.
    /// </summary>
    /// <returns>The elapsed sec.</returns>
    public override long GetElapsedSeconds() {
        return (long)GetElapsedTimeSpan().TotalSeconds;
    }

    private string ReplaceBRWithNewline(string pInput) {
        string result = string.Empty;
        result = pInput.Replace("<br />", Environment.NewLine);
        result = result.Replace("<br/>", Environment.NewLine);
        result = result.Replace("<br>", Environment.NewLine);
        return result;
    }
    #endregion
}
