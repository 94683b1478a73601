/*
 * Holds one tier of generic-quest item ids together with the minimum player level at which
 * GenericQuestData.createItemsList includes them; the list is stored by reference.
 */
using System;
using System.Collections.Generic;

namespace Framework {
    public class GenericQuestItems {
        private int minPlayerLevel;
        private List<String> items;

        public GenericQuestItems(int minLvl, List<String> lst) {
            this.minPlayerLevel = minLvl;
            this.items = lst;
        }

        public int getMinPlayerLevel() {
            return minPlayerLevel;
        }

        public List<String> getItems() {
            return items;
        }
    }
}
