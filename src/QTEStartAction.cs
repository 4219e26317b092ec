/*
 * Calls QTEStart on the assigned QTE when one is set, then returns zero without waiting for the
 * QTE to end.
 */
using UnityEngine;
using AC;
using System;

public class QTEStartAction : AC.Action
{
    public BaseQTE qte;

    public QTEStartAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Start QTE";
        description = "Start QTE";
    }

    public override float Run()
    {
        if (qte)
        {
            qte.QTEStart();
        }

        return 0;
    }
}
