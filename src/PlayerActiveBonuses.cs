/*
 * Keeps the player's currently active bonuses as a list of DBBonus records. Entries can be looked
 * up by bonus id or by the bonus type of their object info. addBonus either resets an existing
 * entry or builds a new one from ResourceAPI data, and getBonusString flattens the list into
 * id=remainder pairs. setBonuses and getBonuses share the list reference with the caller rather
 * than copying it.
 */
namespace Framework {
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using UnityEngine;

	public class PlayerActiveBonuses {
		
		private List<DBBonus> activeBonuses = new List<DBBonus> ();

		public PlayerActiveBonuses() {

        }

        public List<DBBonus> getBonuses() {
			return activeBonuses;
		}

        public void setBonuses(List<DBBonus> activeBonuses) {
            this.activeBonuses = activeBonuses;
        }

        /// <summary>
        /// Returns true on the first entry whose object info has the given type; getBonusOfType
        /// uses the same test but returns that entry.
        /// </summary>
        public bool existBonusOfType(BonusType type) {
			foreach (DBBonus bonus in activeBonuses) {
				if (bonus.objectInfo.TypeOfBonus == type) {
					return true;
				}
			}
			return false;
		}

		public bool existBonus(String bonusId) {
			foreach (DBBonus bonus in activeBonuses) {
				if (bonus.bonusId == bonusId) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Removes only the first entry with a matching id; any later duplicates stay in the list.
		/// </summary>
		public bool removeBonus(String bonusId) {
            DBBonus bonus = activeBonuses.Where(b => b.bonusId == bonusId).FirstOrDefault();
            if (bonus != null) {
                activeBonuses.Remove(bonus);
                return true;
            }
			return false;
		}

		public DBBonus getBonus(String bonusId) {
			foreach (DBBonus bonus in activeBonuses) {
				if (bonus.bonusId == bonusId) {
					return bonus;
				}	
			}
			return null;
		}

		/// <summary>
		/// An already active id gets ResetBonus instead of a second entry. For a new id, the
		/// entry's bonusId is taken from the looked-up info's PrefabId, and its remainder comes
		/// from the bonus time through Utility.MinToSecs. If ResourceAPI returns null, nothing is
		/// added.
		/// </summary>
		public void addBonus(String bonusId) {
			if (this.existBonus (bonusId)) {
				DBBonus bonus = getBonus (bonusId);
				if (bonus != null) {
					bonus.ResetBonus ();
				}
			} else {
                InventoryObjectInfo bonusInfo = ResourceAPI.GetBonus(bonusId);
				if (bonusInfo != null) {
					DBBonus dbBonus = new DBBonus { bonusId = bonusInfo.PrefabId, 
						                            activeBonusPrefab = bonusInfo.GetBonusGamePrefab(), 
						                            remainder = Utility.MinToSecs(bonusInfo.BonusTime),
                                                    objectInfo = bonusInfo
					};
					activeBonuses.Add (dbBonus);
				}
			}
		}

		public DBBonus getBonusOfType(BonusType type) {
			foreach (DBBonus bonus in activeBonuses) {
				if (bonus.objectInfo.TypeOfBonus == type) {
					return bonus;
				}
			}
			return null;
		}

		/// <summary>
		/// Produces id=remainder pairs joined by '|', with the trailing separator cut off. For
		/// example, bonuses a and b with remainders 30 and 60 give "a=30|b=60"; an empty list gives
		/// an empty string.
		/// </summary>
		public String getBonusString() {
			String rez = String.Empty;
			foreach (DBBonus bonus in activeBonuses) {
				rez += bonus.bonusId + "=" + bonus.remainder.ToString() + "|";
			}
			if (rez.Length > 0) {
				rez = rez.Substring(0, rez.Length - 1);
			}
			return rez;
		}
	}
}
