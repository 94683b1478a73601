/*
 * Tracks the player's quests as PlayerQuestInfo entries, each holding an id, a Started or
 * Completed state, a type, a rewarded flag and a lazily loaded Quest definition. Quests enter as
 * Started through addQuest, generateQuest or addGenericQuest. The setXToComplete methods roll each
 * Started quest against its probability and move it to Completed, mostly with the rewarded flag
 * cleared. setQuestRewarded and completeValidQuests set the flag and then purge rewarded generic
 * quests from both the list and GS.resourceParser. Most changes notify every
 * QuestListChangedHandler found through U.FindObjectsOfType, passing the current active list.
 * getDbString serializes the list for saving.
 */
using Framework;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework {
    public class PlayerQuests {
        /// <summary>
        /// setQuests replaces this list by reference, and getQuests returns it directly, so callers
        /// can modify the tracked list.
        /// </summary>
        private List<PlayerQuestInfo> quests = new List<PlayerQuestInfo>();

        public PlayerQuests() {
        }
        public List<PlayerQuestInfo> getQuests() {
            return quests;
        }

        /// <summary>
        /// Returns a new list, but the entries are the same objects as in the tracked list, so
        /// changing an entry's state is visible here too.
        /// </summary>
        public List<PlayerQuestInfo> getNonGenericQuests() {
            List<PlayerQuestInfo> rez = new List<PlayerQuestInfo>();
            foreach (PlayerQuestInfo quest in quests) {
                if (quest.getQuestType() != QuestType.generic) {
                    rez.Add(quest);
                }
            }
            return rez;
        }

        public void setQuests(List<PlayerQuestInfo> infos) {
            this.quests = infos;
        }

        /// <summary>
        /// A quest counts as active while Started, or while Completed but not yet rewarded.
        /// </summary>
        public bool hasActiveMobQuest() {
            foreach (PlayerQuestInfo quest in quests) {
                if (quest.getQuestType() == QuestType.kill_mob && quest.isStartedOrNotRewarded()) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only Started generic quests count, so completed but unrewarded ones do not block
        /// addGenericQuest from adding more.
        /// </summary>
        public int getActiveGenericQuestCount() {
            int rez = 0;
            foreach (PlayerQuestInfo info in quests) {
                if (info.getQuestType() == QuestType.generic && info.getState() == PlayerQuestState.Started) {
                    rez++;
                }
            }
            return rez;
        }

        public List<PlayerQuestInfo> getGenericQuests() {
            List<PlayerQuestInfo> rez = new List<PlayerQuestInfo>();
            foreach (PlayerQuestInfo quest in quests) {
                if (quest.getQuestType() == QuestType.generic) {
                    rez.Add(quest);
                }
            }
            return rez;
        }

        public PlayerQuestInfo getActiveMobQuest() {
            foreach (PlayerQuestInfo quest in quests) {
                if (quest.getQuestType() == QuestType.kill_mob && quest.isStartedOrNotRewarded()) {
                    return quest;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the list before notifying, so handlers receive an empty active list; then
        /// persists the reset through LocalSaver.save.
        /// </summary>
        public void resetQuests() {
            quests = new List<PlayerQuestInfo>();
            sendMessage(QuestListChangedAction.Removed);
            LocalSaver.save();
        }

        public bool isQuestCompleted(String id) {
            foreach (PlayerQuestInfo info in quests) {
                if (info.getId() == id && info.getState() == PlayerQuestState.Completed) {
                    return true;
                }
            }
            return false;
        }

        public bool hasQuest(String id) {
            foreach (PlayerQuestInfo info in quests) {
                if (info.getId() == id) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike the other lookups, this throws when the id is absent, so callers should check
        /// hasQuest first.
        /// </summary>
        public PlayerQuestState getQuestState(String questId) {
            foreach (PlayerQuestInfo info in quests) {
                if (info.getId() == questId) {
                    return info.getState();
                }
            }
            throw new Exception("quest not found exception");
        }

        /// <summary>
        /// Searches the scene for handlers on every call and recomputes the active quest list for
        /// each handler.
        /// </summary>
        private void sendMessage(QuestListChangedAction action) {
            QuestListChangedHandler[] handlers = U.FindObjectsOfType<QuestListChangedHandler>();
            foreach (QuestListChangedHandler handler in handlers) {
                handler.OnQuestListChanged(getActiveQuests(), action);
            }
        }

        private void sendQuestCompletedMessage(String questId, QuestType questType) {
            QuestCompletedHandler[] handlers = U.FindObjectsOfType<QuestCompletedHandler>();
            foreach (QuestCompletedHandler handler in handlers) {
                handler.onQuestCompleted(questId, questType);
            }
        }

        private void sendQuestStartedMessage(String questId, QuestType questType) {
            QuestStartedHandler[] handlers = U.FindObjectsOfType<QuestStartedHandler>();
            foreach (QuestStartedHandler handler in handlers) {
                handler.onQuestStarted(questId, questType);
            }
        }

        /// <summary>
        /// Unlike addQuest, this does no duplicate check and sends no messages. It also registers
        /// the entry's Quest with GS.resourceParser so later lookups by id resolve.
        /// </summary>
        public void addGenericQuestInfo(PlayerQuestInfo info) {
            this.quests.Add(info);
            GS.resourceParser.addQuest(info.getQuestData());
        }

        /// <summary>
        /// Does nothing while the tutorial is enabled or while the Started generic count has
        /// reached the GamePlay maximum; for example, with a maximum of 3 and 3 Started, it returns
        /// false. The quest is registered with GS.resourceParser before addQuest, because addQuest
        /// looks the id up there.
        /// </summary>
        public bool addGenericQuest() {
            bool added = false;
            if (!TutorialController.TutorialEnabled() && getActiveGenericQuestCount() < GamePlay.getMaxNumberGenericQuests()) {
                GenericQuestData data = GS.resourceParser.getRandomGenericQuestDataForPlayerLevel();
                Quest quest = Quest.getQuestFromGenericData(data);
                if (quest != null) {
                    GS.resourceParser.addQuest(quest);
                    addQuest(quest.getId());
                    added = true;
                }
            }
            return added;
        }

        /// <summary>
        /// A duplicate id is only logged. For kill_mob quests, the player's count for the mob named
        /// in the completion condition is reset, so that mob's count restarts when the quest is
        /// added. The entry is added before the messages are sent, so the active list handlers
        /// receive includes it.
        /// </summary>
        public void addQuest(String questId) {
            if (!hasQuest(questId)) {
                Quest quest = GS.resourceParser.getQuest(questId);
                PlayerQuestInfo info = new PlayerQuestInfo(questId, PlayerQuestState.Started, quest.getQuestType(), false);
                this.quests.Add(info);
                if (info.getQuestType() == QuestType.kill_mob) {
                    MobKilledCountCondition condition = info.getQuestData().getModKilledCountCompleteCondition();
                    if (condition != null) {
                        GS.Player.getKilledMobsObject().resetMobCount(condition.getMobId());
                    }
                }
                sendMessage(QuestListChangedAction.Added);
                sendQuestStartedMessage(quest.getId(), quest.getQuestType());
            } else {
                Debug.LogError(String.Format("already contain quest with id {0}", questId));
            }
        }

        /// <summary>
        /// Adds every registered quest that is not yet held and passes verifyToStart, then always
        /// tries one generic quest. The added flag ends true if anything was added, and the save
        /// then runs only when a LocalSaver singleton exists.
        /// </summary>
        public void generateQuest() {
            bool added = false;
            foreach (Quest quest in GS.resourceParser.getQuests()) {
                if (!hasQuest(quest.getId()) && quest.verifyToStart()) {
                    addQuest(quest.getId());
                    added = true;
                }
            }
            if (!added) {
                added = this.addGenericQuest();
            } else {
                this.addGenericQuest();
            }
            if (added && LocalSaver.GetSingleton()) {
                LocalSaver.save();
            }
        }

        /// <summary>
        /// Picks Started entries whose quest definition currently passes verifyToComplete; no
        /// probability roll is made here.
        /// </summary>
        public List<PlayerQuestInfo> getQuestsReadyToComplete() {
            List<PlayerQuestInfo> rez = new List<PlayerQuestInfo>();
            foreach (PlayerQuestInfo info in quests) {
                if (info.getState() == PlayerQuestState.Started && info.verifyToComplete()) {
                    rez.Add(info);
                }
            }
            return rez;
        }

        public List<PlayerQuestInfo> getActiveQuests() {
            List<PlayerQuestInfo> active = new List<PlayerQuestInfo>();
            foreach (PlayerQuestInfo info in quests) {
                if (info.isStartedOrNotRewarded()) {
                    active.Add(info);
                }
            }
            return active;
        }

        /// <summary>
        /// Collects the matches first and removes them afterwards, because removing from the list
        /// inside its own foreach would throw. Each purged quest is also removed from
        /// GS.resourceParser.
        /// </summary>
        private void removeCompletedGenericQuests() {
            List<PlayerQuestInfo> toRemove = new List<PlayerQuestInfo>();
            foreach (PlayerQuestInfo info in quests) {
                if (info.getQuestType() == QuestType.generic && info.getState() == PlayerQuestState.Completed && info.isRewarded()) {
                    toRemove.Add(info);
                }
            }
            foreach (PlayerQuestInfo info in toRemove) {
                quests.Remove(info);
                GS.resourceParser.removeQuest(info.getId());
            }
        }

        /// <summary>
        /// Leaves the rewarded flag as it was; setQuestCompleteButNotRewarded is the variant that
        /// also clears it.
        /// </summary>
        public void setQuestCompleted(String id) {
            bool changed = false;
            foreach (PlayerQuestInfo info in quests) {
                if (info.getId() == id) {
                    info.setQuestState(PlayerQuestState.Completed);
                    changed = true;
                }
            }
            if (changed) {
                sendMessage(QuestListChangedAction.MarkAsCompletedButNotTaken);
            }
        }

        /// <summary>
        /// Each ready quest completes only if UnityEngine.Random.value, which is in the range 0 to
        /// 1, is at most the quest's probability. With a probability of 0.25, a quest passes on
        /// about a quarter of calls and otherwise stays Started for the next call. Winners get
        /// their rewards processed and are flagged rewarded straight away, so generic ones are
        /// purged by the call at the end, which runs even when nothing changed.
        /// </summary>
        public void completeValidQuests() {
            bool changed = false;
            List<PlayerQuestInfo> notCompletedQuets = getQuestsReadyToComplete();
            foreach (PlayerQuestInfo info in notCompletedQuets) {
                if (UnityEngine.Random.value <= info.getQuestData().getProb()) {
                    info.setQuestState(PlayerQuestState.Completed);
                    info.getQuestData().processRewards();
                    info.setRewarded(true);
                    changed = true;
                }
            }
            if (changed) {
                sendMessage(QuestListChangedAction.MarkedTaken);
            }
            removeCompletedGenericQuests();
        }

        /// <summary>
        /// Covers every quest type and, unlike the per-type variants below, leaves the rewarded
        /// flag unchanged.
        /// </summary>
        public void setQuestsToComplete() {
            bool changed = false;
            foreach (PlayerQuestInfo info in quests) {
                if (info.getState() == PlayerQuestState.Started && info.getQuestData().verifyToComplete() && UnityEngine.Random.value <= info.getQuestData().getProb()) {
                    info.setQuestState(PlayerQuestState.Completed);
                    changed = true;
                }
            }
            if (changed) {
                sendMessage(QuestListChangedAction.MarkAsCompletedButNotTaken);
            }
        }

        /// <summary>
        /// Same roll as setQuestsToComplete, limited to charge quests, and it also clears the
        /// rewarded flag so the quest shows as awaiting its reward.
        /// </summary>
        public void setCollectonsQuestsToComplete() {
            bool changed = false;
            foreach (PlayerQuestInfo info in quests) {
                if (info.getQuestType() == QuestType.charge && info.getState() == PlayerQuestState.Started && info.getQuestData().verifyToComplete() && UnityEngine.Random.value <= info.getQuestData().getProb()) {
                    info.setQuestState(PlayerQuestState.Completed);
                    info.setRewarded(false);
                    changed = true;
                }
            }
            if (changed) {
                sendMessage(QuestListChangedAction.MarkAsCompletedButNotTaken);
            }
        }

        /// <summary>
        /// The kill_mob counterpart of the per-type completion roll.
        /// </summary>
        public void setMobsQuestsToComplete() {
            bool changed = false;
            foreach (PlayerQuestInfo info in quests) {
                if (info.getQuestType() == QuestType.kill_mob && info.getState() == PlayerQuestState.Started && info.getQuestData().verifyToComplete() && UnityEngine.Random.value <= info.getQuestData().getProb()) {
                    info.setQuestState(PlayerQuestState.Completed);
                    info.setRewarded(false);
                    changed = true;
                }
            }
            if (changed) {
                sendMessage(QuestListChangedAction.MarkAsCompletedButNotTaken);
            }
        }

        /// <summary>
        /// The open_room counterpart of the per-type completion roll.
        /// </summary>
        public void setOpenRoomQuestsToComplete() {
            bool changed = false;
            foreach (PlayerQuestInfo info in quests) {
                if (info.getQuestType() == QuestType.open_room && info.getState() == PlayerQuestState.Started && info.getQuestData().verifyToComplete() && UnityEngine.Random.value <= info.getQuestData().getProb()) {
                    info.setQuestState(PlayerQuestState.Completed);
                    info.setRewarded(false);
                    changed = true;
                }
            }
            if (changed) {
                sendMessage(QuestListChangedAction.MarkAsCompletedButNotTaken);
            }
        }

        /// <summary>
        /// Unlike the other per-type variants, this also sends a QuestCompleted message for each
        /// open_portal quest as it completes, before the single list-changed message.
        /// </summary>
        public void setOpenPortalQuestToComplete() {
            bool changed = false;
            foreach (PlayerQuestInfo info in quests) {
                if (info.getQuestType() == QuestType.open_portal && info.getState() == PlayerQuestState.Started && info.getQuestData().verifyToComplete() && UnityEngine.Random.value <= info.getQuestData().getProb()) {
                    info.setQuestState(PlayerQuestState.Completed);
                    info.setRewarded(false);
                    changed = true;
                    sendQuestCompletedMessage(info.getId(), info.getQuestType());
                }
            }
            if (changed) {
                sendMessage(QuestListChangedAction.MarkAsCompletedButNotTaken);
            }
        }

        /// <summary>
        /// Matches an open_portal entry in any state, rewarded or not.
        /// </summary>
        public bool hasPortalQuestEntry() {
            foreach (PlayerQuestInfo info in quests) {
                if (info.getQuestType() == QuestType.open_portal) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Iterates the filtered copy from getGenericQuests; the entries are the tracked objects,
        /// so the state changes apply to the tracked list.
        /// </summary>
        public void setGenericQuestsToComplete() {
            bool changed = false;
            foreach (PlayerQuestInfo info in getGenericQuests()) {
                if (info.getState() == PlayerQuestState.Started && info.getQuestData().verifyToComplete() && UnityEngine.Random.value <= info.getQuestData().getProb()) {
                    info.setQuestState(PlayerQuestState.Completed);
                    info.setRewarded(false);
                    changed = true;
                }
            }
            if (changed) {
                sendMessage(QuestListChangedAction.MarkAsCompletedButNotTaken);
            }
        }

        /// <summary>
        /// Applies to every entry with the id, whatever its current state, without checking
        /// completion conditions or rolling.
        /// </summary>
        public void setQuestCompleteButNotRewarded(String questId) {
            bool changed = false;
            foreach (PlayerQuestInfo info in quests) {
                if (info.getId() == questId) {
                    info.setQuestState(PlayerQuestState.Completed);
                    info.setRewarded(false);
                    changed = true;
                }
            }
            if (changed) {
                sendMessage(QuestListChangedAction.MarkAsCompletedButNotTaken);
            }
        }

        /// <summary>
        /// Sets the flag without checking the state. Only generic entries that are also Completed
        /// are then purged by removeCompletedGenericQuests.
        /// </summary>
        public void setQuestRewarded(String questId) {
            bool changed = false;
            foreach (PlayerQuestInfo info in quests) {
                if (info.getId() == questId) {
                    info.setRewarded(true);
                    changed = true;
                }
            }
            if (changed) {
                sendMessage(QuestListChangedAction.MarkedTaken);
            }
            removeCompletedGenericQuests();
        }

        public bool isQuestCompletedButNotRewarded(String questId) {
            foreach (PlayerQuestInfo info in quests) {
                if (info.getId() == questId && info.getState() == PlayerQuestState.Completed && !info.isRewarded()) {
                    return true;
                }
            }
            return false;
        }

        public bool isQuestStarted(String questId) {
            foreach (PlayerQuestInfo info in quests) {
                if (info.getId() == questId && info.getState() == PlayerQuestState.Started) {
                    return true;
                }
            }
            return false;
        }

        public PlayerQuestInfo getQuest(String questId) {
            foreach (PlayerQuestInfo info in quests) {
                if (info.getId() == questId) {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Each Started search quest that passes verifyToComplete gets an independent probability
        /// roll per call, and winners emit their icon at the given position. Quest state is not
        /// changed here.
        /// </summary>
        public void emitQuestObjects(Vector3 position) {
            foreach (PlayerQuestInfo info in quests) {
                if (info.getState() == PlayerQuestState.Started && info.getQuestType() == QuestType.search && info.getQuestData().verifyToComplete()
                    && UnityEngine.Random.value <= info.getQuestData().getProb()) {
                    info.getQuestData().emitQuestIcon(position);
                }
            }
        }

        /// <summary>
        /// Returns the first match in list order; hasStartedKillMobQuest applies the same test but
        /// returns a bool.
        /// </summary>
        public PlayerQuestInfo getStartedKillMobQuest() {
            foreach (PlayerQuestInfo info in quests) {
                if (info.getState() == PlayerQuestState.Started && info.getQuestType() == QuestType.kill_mob) {
                    return info;
                }
            }
            return null;
        }

        public bool hasStartedKillMobQuest() {
            foreach (PlayerQuestInfo info in quests) {
                if (info.getState() == PlayerQuestState.Started && info.getQuestType() == QuestType.kill_mob) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes entries as id=State=flag joined by '|', with the trailing separator removed. The
        /// state is the enum name and the flag comes from Utility.BoolToInt. For example, a Started
        /// quest q1 followed by a Completed quest q2 gives "q1=Started=…|q2=Completed=…". An empty
        /// list gives an empty string.
        /// </summary>
        public String getDbString() {
            String rez = String.Empty;
            foreach (PlayerQuestInfo info in quests) {
                rez += info.getId() + "=" + info.getState().ToString() + "=" + Utility.BoolToInt(info.isRewarded()).ToString() + "|";
            }
            if (rez.Length > 0) {
                rez = rez.Substring(0, rez.Length - 1);
            }
            return rez;
        }

        /// <summary>
        /// Removes open_portal entries in any state, leaves GS.resourceParser untouched, and sends
        /// Removed even when nothing matched.
        /// </summary>
        public void removePortalQuests() {
            List<PlayerQuestInfo> infos = new List<PlayerQuestInfo>();
            foreach (PlayerQuestInfo info in quests) {
                if (info.getQuestType() == QuestType.open_portal) {
                    infos.Add(info);
                }
            }
            foreach (PlayerQuestInfo info in infos) {
                quests.Remove(info);
            }
            sendMessage(QuestListChangedAction.Removed);
        }

        /// <summary>
        /// Drops entries whose id no longer resolves in GS.resourceParser; it sends no message and
        /// does not save.
        /// </summary>
        public void removeEmptyQuests() {
            List<PlayerQuestInfo> toRemove = new List<PlayerQuestInfo>();
            foreach (PlayerQuestInfo info in quests) {
                Quest quest = GS.resourceParser.getQuest(info.getId());
                if (quest == null) {
                    toRemove.Add(info);
                }
            }
            foreach (PlayerQuestInfo info in toRemove) {
                quests.Remove(info);
            }
        }

        /// <summary>
        /// Logs each Started search quest's id followed by its completion conditions, one per line.
        /// </summary>
        public void printStartedSearchQuests() {
            foreach (PlayerQuestInfo info in quests) {
                if (info.getState() == PlayerQuestState.Started && info.getQuestType() == QuestType.search) {
                    String text = info.getId() + Environment.NewLine;
                    foreach(Condition c in info.getQuestData().getCompleteConditions()) {
                        text += c.ToString() + Environment.NewLine;
                    }
                    Debug.Log(text);
                }
            }
        }

        public enum PlayerQuestState {
            Started, Completed
        }

        /// <summary>
        /// Saved state of one quest; the full Quest definition is fetched by id only when first
        /// needed, unless it is supplied to the five-argument constructor.
        /// </summary>
        public class PlayerQuestInfo {
            private String questId;
            private PlayerQuestState questState;
            private QuestType questType;
            private bool rewarded;
            private Quest _quest;

            public PlayerQuestInfo(String id, PlayerQuestState state, QuestType type, bool rewarded) {
                this.questId = id;
                this.questState = state;
                this.questType = type;
                this.rewarded = rewarded;
            }

            public PlayerQuestInfo(String id, PlayerQuestState state, QuestType type, bool rewarded, Quest quest) : this(id, state, type, rewarded) {
                this._quest = quest;
            }

            /// <summary>
            /// Caches only a non-null result, so an id not yet registered is looked up again on the
            /// next call.
            /// </summary>
            public Quest getQuestData() {
                if (_quest != null) {
                    return this._quest;
                }
                _quest = GS.resourceParser.getQuest(this.questId);
                return _quest;
            }

            public String getId() {
                return questId;
            }

            public PlayerQuestState getState() {
                return questState;
            }

            public QuestType getQuestType() {
                return questType;
            }

            public bool isRewarded() {
                return rewarded;
            }

            public bool isStartedOrNotRewarded() {
                if (questState == PlayerQuestState.Started || (questState == PlayerQuestState.Completed && !isRewarded())) {
                    return true;
                }
                return false;
            }

            public void setQuestState(PlayerQuestState state) {
                this.questState = state;
            }

            public void setRewarded(bool r) {
                rewarded = r;
            }

            /// <summary>
            /// Delegates to the Quest definition, which getQuestData loads on first use.
            /// </summary>
            public bool verifyToComplete() {
                return getQuestData().verifyToComplete();
            }
        }
    }
}
