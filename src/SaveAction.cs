/*
 * Saves the game through SavingManager.Save on every run and completes at once.
 */
using System;
using UnityEngine;

public class SaveAction : AC.Action
{
    public SaveAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Game Autosave";
        description = "Save game to autosave slot";
    }

    public override float Run()
    {
        SavingManager.Save();

        return 0.0f;
    }
}
