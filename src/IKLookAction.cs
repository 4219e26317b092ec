/*
 * Assigns target to the given HeadIK's target, with a null target passed through as is, and
 * returns the base Run's result.
 */
using System;
using UnityEngine;

public class IKLookAction : AC.Action
{
    public HeadIK headIK;
    public Transform target;

    public IKLookAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Set Look IK";
        description = "Set Look IK";
    }

    public override float Run()
    {
        headIK.target = target;

        return base.Run();
    }
}
