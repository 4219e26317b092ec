using System;
using UnityEngine;

public class ShowHint : AC.Action
{
    public float time;
    public bool ignoreSettings;
    public GameObject hintObject;

    public ShowHint()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Show hint";
        description = "Show hint";
    }

    /// <summary>
    /// Static, so setting it gates every ShowHint action at once.
    /// </summary>
    public static bool allowed = true;

    public override float Run()
    {
        // GameSettings.current must exist and have showHints enabled for the hint to show, unless
        // the action ignores the settings.
        if (allowed && (ignoreSettings || (GameSettings.current && GameSettings.current.showHints)))
        {
            HintsController.ShowHint(hintObject, time);
        }

        return 0;
    }
}
