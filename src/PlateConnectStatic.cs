/*
 * Memory pairing puzzle. Generate puts pointsPairsCount pairs on random child points, both halves
 * sharing type i, shows every icon, and after startDelay StartQuest hides them and accepts input.
 * The player reveals one point and then another: the same type scores and counts counter down, and
 * any other type loses at once. The puzzle is won when counter reaches zero. When setup is true,
 * the static pairsCount and delay replace the inspector values, but only in StartPuzzle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlateConnectStatic : BasePuzzle
{
    public int pointsPairsCount = 5;
    public float startDelay = 5;
    private int currentType = -1;
    private int counter = 0;

    private PlatePoint[] points;
    /// <summary>
    /// Indices placed this round, which StartQuest hides again.
    /// </summary>
    private List<int> usedPoint = new List<int>();
    private List<int> unusedPoints = new List<int>();
    private bool started;
    private List<int> openedTypes = new List<int>();
    public static bool setup;

    public static int pairsCount = 5;
    public static float delay = 10;

    public event Action<PlateConnectStatic> onWin;
    public event Action<PlateConnectStatic> onLoose;

    public override void StartPuzzle()
    {
        if (setup)
        {
            pointsPairsCount = pairsCount;
            startDelay = delay;
        }
        Prepare();
        Generate();
    }

    public override void Restart()
    {
        // Relies on points filled by an earlier StartPuzzle, and keeps the current pair count and
        // delay.
        Generate();
        openedTypes.Clear();
    }

    private void Prepare()
    {
        points = GetComponentsInChildren<PlatePoint>();
        foreach (var platePoint in points)
        {
            // Dropped first, so a repeated start keeps one handler per point.
            platePoint.onPointSelected -= POnOnPointSelected;
            platePoint.onPointSelected += POnOnPointSelected;
            platePoint.gameObject.SetActive(false);
        }
    }

    private void POnOnPointSelected(PlatePoint platePoint)
    {
        if (!started) return;
        if (currentType == -1)
        {
            if (!openedTypes.Contains(platePoint.type))
            {
                currentType = platePoint.type;
                platePoint.ShowLabel();
            }
        }
        else if (currentType == platePoint.type)
        {
            // The first pick is the one point of this type showing its label; picking it again
            // makes no pair.
            if (platePoint.icon.enabled)
                return;
            platePoint.ShowLabel();
            openedTypes.Add(currentType);
            currentType = -1;
            Score();
        }
        else
        {
            Lose();
        }
    }

    private void Score()
    {
        // counter starts at pointsPairsCount: with 5 pairs the fifth match brings it to 0 and
        // wins.
        counter--;
        if (counter <= 0)
        {
            Win();
        }
    }

    /// <summary>
    /// Raises this class's own onWin, then the base win.
    /// </summary>
    public override void Win()
    {
        Debug.Log("Win");
        if (onWin != null)
            onWin(this);
        base.Win();
    }

    public override void Lose()
    {
        started = false;
        currentType = -1;
        Debug.Log("Loose");
        base.Lose();
    }

    public void Generate()
    {
        foreach (var platePoint in points)
        {
            platePoint.HideLabel();
            platePoint.gameObject.SetActive(false);
        }

        // Input stays blocked while the icons are on show, until StartQuest.
        started = false;
        currentType = -1;
        openedTypes.Clear();
        counter = pointsPairsCount;
        unusedPoints.Clear();
        usedPoint.Clear();

        for (int i = 0; i < points.Length; i++)
        {
            unusedPoints.Add(i);
        }

        for (int i = 0; i < pointsPairsCount; i++)
        {
            int pointA = 0;
            int pointB = 0;

            // Redraws until the two indices differ, so each pass needs at least two unused points;
            // points must number at least 2 * pointsPairsCount.
            do
            {
                pointA = GetRandomElement(unusedPoints);
                pointB = GetRandomElement(unusedPoints);
            } while (pointA == pointB);

            unusedPoints.Remove(pointA);
            unusedPoints.Remove(pointB);

            usedPoint.Add(pointA);
            usedPoint.Add(pointB);

            points[pointA].SetType(i);
            points[pointB].SetType(i);

            points[pointA].gameObject.SetActive(true);
            points[pointB].gameObject.SetActive(true);

            points[pointA].ShowLabel();
            points[pointB].ShowLabel();
        }

        // Invoked by name after startDelay seconds of scaled time.
        Invoke("StartQuest", startDelay);
    }

    void StartQuest()
    {
        started = true;
        foreach (var i in usedPoint)
        {
            points[i].HideLabel();
        }
    }

    private int GetRandomElement(List<int> list)
    {
        return list[UnityEngine.Random.Range(0, int.MaxValue) % list.Count];
    }

    void Update()
    {
    }
}
