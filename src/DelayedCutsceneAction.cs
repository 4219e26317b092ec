/*
 * Schedules the cutscene's Interact method through MonoBehaviour.Invoke after time seconds and
 * returns zero at once, so the action list does not wait for the delay.
 */
using System;
using AC;
using UnityEngine;

[Serializable]
public class DelayedCutsceneAction : AC.Action
{
    public Cutscene cutscene;
    public float time = 1.0f;

    public DelayedCutsceneAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Delayed cutscene";
        description = "runs cutscene with delay";
    }

    public override float Run()
    {
        cutscene.Invoke("Interact", time);

        return 0;
    }
}
