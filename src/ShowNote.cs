/*
 * Passes the note string and background texture to NoteView.Show, then returns zero without
 * waiting for the note to close.
 */
using System;
using UnityEngine;

public class ShowNote : AC.Action
{
    public string note;
    public Texture2D backgroundImage;

    public ShowNote()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Show Note";
        description = "Show Note";
    }

    public override float Run()
    {
        NoteView.Show(note, backgroundImage);

        return 0;
    }
}
