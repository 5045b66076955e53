/*
 * Plain data holders that describe ribbon menu entries. DropDownMenuItem carries a caption, a
 * click action, an id and a flag that starts a new group. DropDownGroupHeader is an entry with no
 * action that always starts a group. CheckedListMenuItem describes a checkable list entry; its
 * ToString returns itemName, so a list control showing the object displays that name.
 */
using System;

namespace Melrefen.CustomForms.Scheduler {
    public class DropDownMenuItem {
        public readonly int id;
        public readonly string text;
        public readonly Action onClick;
        public readonly bool beginGroup;
        public bool enabled = true;
        public DropDownMenuItem( string text, Action onClick, int itemID = 0, bool beginGroup = false ) {
            this.text = text;
            this.onClick = onClick;
            this.beginGroup = beginGroup;
            this.id = itemID;
        }
    }
    public class DropDownGroupHeader : DropDownMenuItem {
        /// <summary>
        /// The base gets a null action, so the header is disabled. Otherwise a click would invoke
        /// that null onClick.
        /// </summary>
        public DropDownGroupHeader( string text ) : base( text, null, 0, true ) {
            base.enabled = false;
        }
    }
    public class CheckedListMenuItem {
        public readonly int itemId;
        public readonly string itemName;
        public readonly Action onCheck;
        public readonly bool beginGroup;
        public bool selected;
        public CheckedListMenuItem( string description, int itemId, Action onCheck = null, bool beginGroup = false ) {
            this.itemId = itemId;
            this.itemName = description;
            this.onCheck = onCheck;
            this.beginGroup = beginGroup;
        }
        public override string ToString() {
            return this.itemName;
        }
        public bool Selected => selected;
    }
}
