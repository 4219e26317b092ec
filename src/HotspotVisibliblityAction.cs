/*
 * Sets the static Hotspot.ShowHotspots flag to state, so it changes hotspot display as a whole
 * rather than for one hotspot, and completes at once.
 */
using System;
using UnityEngine;

public class HotspotVisibliblityAction : AC.Action
{
    public bool state = true;

    public HotspotVisibliblityAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Hotspot;
        title = "Hotspot visibility";
        description = "Show/hide hotspots";
    }

    public override float Run()
    {
        AC.Hotspot.ShowHotspots = state;

        return 0;
    }
}
