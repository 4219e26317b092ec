/*
 * Logs newState, then enables or disables the player component held by KickStarter.player
 * accordingly, and completes at once.
 */
using UnityEngine;
using AC;
using System;

public class PlayerOffAction : AC.Action
{
    public bool newState;

    public PlayerOffAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Setup PlayerState";
        description = "Sets player state";
    }

    public override float Run()
    {
        Debug.Log("Player " + newState);
        KickStarter.player.enabled = newState;
        return 0.0f;
    }
}
