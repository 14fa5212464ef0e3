/*
 * Defines one expert-search condition, which holds an item name and value along with a search id,
 * a resolver id and an order. A List-based collection holds these conditions. Equality between
 * items depends on the item name alone.
 */
using System;
using System.Collections.Generic;
using Ixririo.EvleVo.Resources;

namespace Ixririo.EvleVo.Model {

    public class ExpertSearchItem {
        private int searchId;
        private Guid resolverId;
        private string itemName;
        private string itemValue;
        private int order;

        public int SearchId {
            get { return searchId; }
            set { searchId = value; }
        }

        public Guid ResolverId {
            get { return resolverId; }
            set { resolverId = value; }
        }

        public string ItemName {
            get { return itemName; }
            set { itemName = value; }
        }

        public string ItemValue {
            get { return itemValue; }
            set { itemValue = value; }
        }

        public int Order {
            get { return order; }
            set { order = value; }
        }

        /// <summary>
        /// Returns true only when obj is an ExpertSearchItem with the same ItemName under string
        /// ==, and two null names also match. As a result, Contains or Remove on the collection
        /// treats two items named "Title" with different values as the same item.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is ExpertSearchItem)
            {
                ExpertSearchItem o = obj as ExpertSearchItem;
                if (this.itemName == o.ItemName)
                {
                    return true;
                }
            }
            return false;
        }


    }
    public class ExpertSearchItemCollection : List<ExpertSearchItem> {
        public ExpertSearchItemCollection() {
        }
    }
}
