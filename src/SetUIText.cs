/*
 * Writes value into the assigned UI Text, skipping an unassigned or destroyed one, and completes
 * at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public  class SetUIText : AC.Action
{
    public Text text;
    public string value;

    public SetUIText()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Setup UI Text";
        description = "Setup UI Text";
    }

    public override float Run()
    {
        if(text)
        {
            text.text = value;
        }

        return 0.0f;
    }
}
