/*
 * Sets the given player's ignoreGravity to the inverse of gravity, so gravity = true leaves the
 * player affected by gravity.
 */
using UnityEngine;
using AC;
using System;

public class PlayerGravityAction : AC.Action
{
    public Player player;
    public bool gravity;

    public PlayerGravityAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Player;
        title = "Gravity";
        description = "Sets gravity status";
    }

    public override float Run()
    {
        player.ignoreGravity = !gravity;

        return base.Run();
    }
}
