/*
 * Sets the assigned GameObject active or inactive according to state. When obj is unassigned or
 * destroyed, Unity's null check skips it, and the action still completes at once.
 */
using UnityEngine;
using System;

[Serializable]
public class ObjectActivator : AC.Action
{
    public GameObject obj;
    public bool state;

    public ObjectActivator()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Engine;
        title = "GameObject active";
        description = "Set GameObject active state";
    }

    public override float Run()
    {
        if(obj)
        {
            obj.SetActive(state);
        }
        return 0.0f;
    }
}
