// Stand-in for Adventure Creator's inventory and cursors: InvItem, RuntimeInventory, InventoryManager, CursorIcon, CursorManager.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
    public enum CursorDisplay
    {
        Always,
        Never
    }

    [Serializable]
    public class CursorIcon
    {
        public int id;
        public Texture2D texture;
    }

    [Serializable]
    public class InvItem
    {
        public int id;
        public string label;
        public int count = 1;
        public CursorIcon cursorIcon = new CursorIcon();
    }

    public class InventoryManager
    {
        public List<InvItem> items = new List<InvItem>();

        public InvItem GetItem(int id)
        {
            return items.Find(i => i.id == id);
        }
    }

    public class RuntimeInventory
    {
        public List<InvItem> localItems = new List<InvItem>();

        /// <summary>
        /// This stub stacks every id onto a held item and ignores selectAfter; in Adventure Creator
        /// only items set to carry multiples stack, and selectAfter selects the added item.
        /// </summary>
        public void Add(int id, int amount, bool selectAfter)
        {
            InvItem held = localItems.Find(i => i.id == id);
            if (held != null)
            {
                held.count += amount;
                return;
            }
            InvItem template = KickStarter.inventoryManager.GetItem(id);
            InvItem item = new InvItem { id = id, count = amount };
            if (template != null)
            {
                item.label = template.label;
                item.cursorIcon = template.cursorIcon;
            }
            localItems.Add(item);
        }
    }

    public class CursorManager
    {
        public CursorDisplay cursorDisplay = CursorDisplay.Always;
        public bool allowMainCursor = true;
        public List<CursorIcon> cursorIcons = new List<CursorIcon>();

        public CursorIcon GetCursorIconFromID(int id)
        {
            return cursorIcons.Find(c => c.id == id);
        }
    }
}
