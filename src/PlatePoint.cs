/*
 * A selectable point on a plate puzzle. DoSelect passes the click to onPointSelected only while
 * the point is interactive, SetType takes its sprite from the linked dynamic puzzle's icons, and
 * Update shows doneIndicator exactly while the point is not interactive.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlatePoint : MonoBehaviour {
    public PlateConnectDynamic puzzle;
    public GameObject doneIndicator;
    public Image icon;
    public int type;
    public Color done;
    public Color selected;

    public bool interactive = true;

    public event Action<PlatePoint> onPointSelected;

    public void DoSelect()
    {
        if (!interactive) return;
        if (onPointSelected != null)
            onPointSelected(this);
    }

    public void ShowLabel()
    {
        icon.enabled = true;
    }

    public void HideLabel()
    {
        icon.enabled = false;
    }

    public void SetType(int type)
    {
        this.type = type;
        // Used by both plate puzzles, so puzzle must reference a PlateConnectDynamic whose icons
        // cover every type set here.
        icon.sprite = puzzle.icons[type];
    }

    void Update()
    {
        if (doneIndicator && doneIndicator.activeInHierarchy != !interactive)
        {
            doneIndicator.SetActive(!interactive);
        }
    }
}
