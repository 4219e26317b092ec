/*
 * Logs newState, passes it to ControlHelper.SetCursorState, and finishes in the same call by
 * returning zero.
 */
using System;
using UnityEngine;

public class CursorHideAction : AC.Action
{
    public bool newState;

    public CursorHideAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Cursor change state";
        description = "Change cursor";
    }

    public override float Run()
    {
        Debug.Log("Player " + newState);
        ControlHelper.SetCursorState(newState);
        return 0.0f;
    }
}
