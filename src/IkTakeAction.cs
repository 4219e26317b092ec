/*
 * Finds the first BipedalHandIK in the scene each time Run executes, sets its target to the
 * configured object, and completes at once.
 */
using System;
using UnityEngine;

public class IKTakeAction : AC.Action
{
    public GameObject target;

    public IKTakeAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Take IK target set";
        description = "Set IK target to take animation";
    }

    public override float Run()
    {
        BipedalHandIK bipedalHandIK = UnityEngine.Object.FindObjectOfType<BipedalHandIK>();

        bipedalHandIK.target = target;
        
        return 0;
    }
}
