/*
 * Turns occlusion culling on or off for the camera returned by Camera.main, then completes at
 * once.
 */
using System;
using UnityEngine;

public class OccluSionCullingAction : AC.Action
{
    public bool state;

    public OccluSionCullingAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Camera;
        title = "Occlusion State";
        description = "Set Occlusion State";
    }

    public override float Run()
    {
        Camera.main.useOcclusionCulling = state;

        return 0.0f;
    }
}
