/*
 * Loads the game through SavingManager only when it reports existing saves, does nothing when
 * there are none, and always returns zero.
 */
using System;
using UnityEngine;

public class LoadAction : AC.Action
{
    public LoadAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Game Load";
        description = "Load game";
    }

    public override float Run()
    {
        if (SavingManager.HaveSaves)
        {
            SavingManager.Load();
        }

        return 0.0f;
    }
}
