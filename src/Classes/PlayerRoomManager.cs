/*
 * Keeps one player's list of rooms and, for each room, its level, experience and best completion
 * time per mode. Every lookup is a linear scan comparing room ids, and both add methods skip ids
 * already present, so each id appears at most once when rooms are added through them. Rooms not in
 * the list get fallback answers: Beginner level, 0 experience, int.MaxValue time, and false from
 * the boolean checks. Best times are read and written through RoomModeState, where DayFigure maps
 * onto the shadow time field.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Framework
{
	public class PlayerRoomManager
	{
		/// <summary>
		/// Rooms in insertion order; getRooms hands out this same list, not a copy.
		/// </summary>
		private List<RoomInfo> rooms;

		public PlayerRoomManager ()
		{
			rooms = new List<RoomInfo>();
		}
		public bool containsRoom(string room_id) {
			foreach (RoomInfo ri in rooms) {
				if(ri.getRoomId() == room_id) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Adding an id that is already present does nothing, so an existing room keeps its level
		/// and times.
		/// </summary>
		public void addRoom(string room_id) {
			if(!containsRoom(room_id)) {
				RoomInfo ri = new RoomInfo(room_id);
				rooms.Add(ri);
			}
		}
		public List<RoomInfo> getRooms() {
			return rooms;
		}
		/// <summary>
		/// Compares the enum's integer values, so the check relies on RoomLevel being declared from
		/// lowest to highest rank.
		/// </summary>
		public bool roomLevelIsGreaterThanOrEqual(string room_id, RoomLevel lvl){
			foreach(RoomInfo ri in this.rooms) {
				if(ri.getRoomId() == room_id) {
					if((int)ri.getRoomLevel() >= (int)lvl) {
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Finds the first matching index, then removes it after the loop, so the list is never
		/// changed while it is being scanned.
		/// </summary>
		public void removeRoom(string room_id) {
			int indToRemove = -1;
			for(int i = 0; i < rooms.Count; i ++) {
				if(rooms[i].getRoomId() == room_id) {
					indToRemove = i;
					break;
				}
			}
			if(indToRemove >= 0) {
				rooms.RemoveAt(indToRemove);
			}
		}
		public RoomInfo getRoom(string room_id) {
			foreach (RoomInfo ri in rooms) {
				if(ri.getRoomId() == room_id) {
					return ri;
				}
			}
			return null;
		}
		/// <summary>
		/// An unknown room reports Beginner, the same as a room that was added but never levelled
		/// up.
		/// </summary>
		public RoomLevel getRoomLevel(string room_id) {
			foreach (RoomInfo ri in this.rooms) {
				if(ri.getRoomId() == room_id) {
					return ri.getRoomLevel();
				}
			}
			return RoomLevel.Beginner;
		}
		public void addRoomInfo(RoomInfo ri) {
			if(!containsRoom(ri.getRoomId())) {
				rooms.Add(ri);
			}
		}
		public List<string> getRoomIds(){
			return rooms.Select(r => {
				return r.getRoomId();
			}).ToList();
			
		}
		/// <summary>
		/// Moves one step up Beginner, Advanced, Detective, Explorer, Hunter; Hunter is the cap and
		/// stays Hunter.
		/// </summary>
		public void increaseRoomLevel (string room_id) {
			foreach(RoomInfo ri in rooms) {
				if(ri.getRoomId() == room_id) {
					if(ri.getRoomLevel() == RoomLevel.Beginner) {
						ri.setRoomLevel(RoomLevel.Advanced);
					} else if(ri.getRoomLevel() == RoomLevel.Advanced) {
						ri.setRoomLevel(RoomLevel.Detective);
					} else if(ri.getRoomLevel() == RoomLevel.Detective) {
						ri.setRoomLevel(RoomLevel.Explorer);
					} else if(ri.getRoomLevel() == RoomLevel.Explorer) {
						ri.setRoomLevel(RoomLevel.Hunter);
					} else if(ri.getRoomLevel() == RoomLevel.Hunter) {
						ri.setRoomLevel(RoomLevel.Hunter);
					}
				}
			}
		}
		/// <summary>
		/// Any mode other than the three handled here is ignored and nothing is stored.
		/// </summary>
		public void setMinTime(string room_id, RoomModeState mode, int time) {
			foreach(RoomInfo ri in rooms) {
				if(ri.getRoomId() == room_id) {
					if(mode == RoomModeState.DayText) {
						ri.setMinDayTime(time);
					} else if(mode == RoomModeState.NightText) {
						ri.setMinNightTime(time);
					} else if(mode == RoomModeState.DayFigure) {
						ri.setMinShadowTime(time);
					}
				}
			}
		}
		public int getMinTime(string room_id, RoomModeState mode) {
			foreach(RoomInfo ri in rooms) {
				if(ri.getRoomId() == room_id) {
					if(mode == RoomModeState.DayText) {
						return ri.getMinDayTime();
					} else if(mode == RoomModeState.NightText) {
						return ri.getMinNightTime();
					} else if(mode == RoomModeState.DayFigure) {
						return ri.getMinShadowTime();
					}
				}
			}
			// Also reached when the room exists but the mode is not one of the three handled,
			// because the loop just moves on.
			return int.MaxValue;
		}
		/// <summary>
		/// Only tests the time and stores nothing. It is true when the time is strictly below the
		/// stored best: with a stored day time of 120, 95 gives true and 120 gives false.
		/// </summary>
		public bool isMinTime(string room_id, RoomModeState mode, int time) {
			foreach(RoomInfo ri in rooms) {
				if(ri.getRoomId() == room_id) {
					if(mode == RoomModeState.DayText) {
						if(time < ri.getMinDayTime()) {
							return true;
						}
						return false;
					} else if(mode == RoomModeState.NightText) {
						if(time < ri.getMinNightTime()) {
							return true;
						}
						return false;
					} else if(mode == RoomModeState.DayFigure) {
						if(time < ri.getMinShadowTime()) {
							return true;
						}
						return false;
					}
				}
			}
			return false;
		}
		public void setRoomExp(string room_id, int exp) {
			foreach (RoomInfo ri in rooms) {
				if(ri.getRoomId() == room_id) {
					ri.setRoomExp(exp);
					break;
				}
			}
		}
		/// <summary>
		/// A missing room is logged as an error and counts as 0 experience.
		/// </summary>
		public int getRoomExp(string room_id) {
			foreach (RoomInfo ri in rooms) {
				if(ri.getRoomId() == room_id) {
					return ri.getRoomExp();
				}
			}
			Debug.LogError(" room not founded: " + room_id);
			return 0;
		}
		/// <summary>
		/// Setting all three bests to int.MaxValue means the next time recorded in any mode passes
		/// isMinTime.
		/// </summary>
		public void resetRoomTimes(string room_id) {
			foreach(RoomInfo ri in rooms) {
				if(ri.getRoomId() == room_id) {
						ri.setMinDayTime(int.MaxValue);
						ri.setMinNightTime(int.MaxValue);
						ri.setMinShadowTime(int.MaxValue);
				}
			}
		}
	}
}
