/*
 * Holds a list of menu entries, each pairing an icon, a button id, an optional required item, an
 * interaction and a color. Run walks that list without acting on it and returns zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AC;

public class InteractionSelectMenuAction : AC.Action
{
    /// <summary>
    /// One serializable entry; its color defaults to white, and itemName goes with the requireItem
    /// flag.
    /// </summary>
    [Serializable]
    public class InteractionInfo
    {
        public Sprite icon;
        public int buttonId;
        public bool requireItem;
        public string itemName;
        public Interaction interaction;
        public Color color = Color.white;
    }

    public List<InteractionInfo> interactoinInfos = new List<InteractionInfo>();

    public InteractionSelectMenuAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "SEtup and Show interaction menu";
        description = "Show interaction menu";
    }



    public override float Run()
    {
        foreach(var interactionInfo in interactoinInfos)
        {
        }
        return 0.0f;
    }
}
