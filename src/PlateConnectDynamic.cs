/*
 * Timed pairing puzzle. Each round Refresh puts pointsPairsCount pairs on random child
 * PlatePoints, giving the first point type i and its partner type i + pointsPairsCount, and
 * restarts the turn timer. The player picks a point and then its partner: a match records both
 * types, scores and reshuffles, while a mismatch raises onConnectFailed and adds SubTimeWhenFail
 * to the running timer. The coroutine empties the timer image and loses when turnTime runs out,
 * and the puzzle is won when counter reaches pointsPairsCount. When setup is true, the static
 * pairsCount and turnDuration replace the inspector values on start and restart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlateConnectDynamic : BasePuzzle
{
    public int pointsPairsCount = 5;
    public Image timer;
    public float turnTime = 5;
    private int currentType = -1;
    private int counter = 0;

    /// <summary>
    /// SetType indexes icons by type, so it needs 2 * pointsPairsCount sprites: the first halves at
    /// 0 to n-1 and their partners at n to 2n-1.
    /// </summary>
    [Header("First icons before pairsCountIndex, second icons? after")]
    public Sprite[] icons;

    private PlatePoint[] points;
    private bool started;
    private float turnTimer = 0;
    private Coroutine timerCoroutine;
    /// <summary>
    /// Set by StaticQuestSetup; shared by every instance.
    /// </summary>
    public static bool setup;

    public static int pairsCount = 5;
    public static float turnDuration = 5;
    private float SubTimeWhenFail = 2;
    /// <summary>
    /// Holds both types of each matched pair, so neither half can start a new pick.
    /// </summary>
    private List<int> openedTypes = new List<int>();

    public event Action onConnectSuccess;
    public event Action onConnectFailed;

    /// <summary>
    /// Lets only one selection through per frame; Update clears it for the next frame.
    /// </summary>
    private bool clicked;

    /// <summary>
    /// Subscribes to the points once and hides the puzzle until StartPuzzle shows it.
    /// </summary>
    void Start()
    {
        Prepare();
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (clicked)
            clicked = false;
    }

    public override void StartPuzzle()
    {
        currentType = -1;
        counter = 0;
        openedTypes.Clear();
        gameObject.SetActive(true);
        if (setup)
        {
            turnTime = turnDuration;
            pointsPairsCount = pairsCount;
        }
        Refresh();
        started = true;
        base.StartPuzzle();
    }

    public override void Restart()
    {
        if (setup)
        {
            turnTime = turnDuration;
            pointsPairsCount = pairsCount;
        }
        counter = 0;
        openedTypes.Clear();
        Refresh();
        started = true;
    }

    private void Prepare()
    {
        points = GetComponentsInChildren<PlatePoint>();
        foreach (var platePoint in points)
        {
            platePoint.onPointSelected += POnOnPointSelected;
            platePoint.gameObject.SetActive(false);
        }
    }

    private void Refresh()
    {
        currentType = -1;
        foreach (var platePoint in points)
        {
            platePoint.gameObject.SetActive(false);
        }

        var unusedPoints = new List<PlatePoint>();
        unusedPoints.AddRange(points);

        // Needs at least 2 * pointsPairsCount child points; with an empty list the modulo in
        // GetRanomElement throws.
        for (int i = 0; i < pointsPairsCount; i++)
        {
            var pointA = GetRanomElement(unusedPoints);
            unusedPoints.Remove(pointA);

            var pointB = GetRanomElement(unusedPoints);
            unusedPoints.Remove(pointB);

            pointA.SetType(i);
            pointB.SetType(i + pointsPairsCount);

            // Pairs already matched stay non-interactive, which also keeps their doneIndicator
            // showing.
            pointA.interactive = pointB.interactive = !openedTypes.Contains(i);

            pointA.gameObject.SetActive(true);
            pointA.ShowLabel();

            pointB.gameObject.SetActive(true);
            pointB.ShowLabel();

            // Sets the indicator back to the done colour, replacing the selected colour from an
            // earlier pick.
            pointA.doneIndicator.GetComponent<Image>().color = pointA.done;
            pointB.doneIndicator.GetComponent<Image>().color = pointB.done;
        }

        // Each refresh replaces the turn timer, so the time limit is per pair, not per puzzle.
        if (timerCoroutine != null)
            StopCoroutine(timerCoroutine);
        timerCoroutine = StartCoroutine(TimerCoroutine());
    }

    private PlatePoint GetRanomElement(List<PlatePoint> list)
    {
        // Range with int bounds excludes the maximum, and the modulo folds it into a valid index:
        // 100 % 7 gives index 2 of 7.
        return list[UnityEngine.Random.Range(0, int.MaxValue) % list.Count];
    }

    private void POnOnPointSelected(PlatePoint platePoint)
    {
        if (!started) return;
        if (clicked) return;
        clicked = true;
        // The first pick is locked so clicking it again cannot count as its own partner.
        if (currentType == -1)
        {
            if (!openedTypes.Contains(platePoint.type))
            {
                currentType = platePoint.type;
                platePoint.interactive = false;

                platePoint.doneIndicator.GetComponent<Image>().color = platePoint.selected;
            }
        }
        else if (EaualTypes(currentType, platePoint.type))
        {
            platePoint.interactive = false;
            platePoint.ShowLabel();
            // Records the first pick's type here and the partner's in Score, so a pair of 5 gets
            // both 2 and 7 whatever order it was picked in.
            openedTypes.Add(currentType);
            currentType = -1;
            Score(platePoint.type);
            if (onConnectSuccess != null)
                onConnectSuccess();

        }
        else
        {
            if (onConnectFailed != null)
                onConnectFailed();
            // The first pick stays selected; with turnTime 5, one miss leaves 2 seconds less on
            // the turn.
            turnTimer += SubTimeWhenFail;
        }
    }

    private bool EaualTypes(int typeA, int typeB)
    {
        // With 5 pairs, types 2 and 7 match in either order: 7 - 5 == 2 or 2 == 7 - 5.
        return typeA == typeB || typeA - pointsPairsCount == typeB || typeA == typeB - pointsPairsCount;
    }

    /// <summary>
    /// Stops the running timer before Refresh starts a new one for the next pair.
    /// </summary>
    private void Score(int type)
    {
        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
            timerCoroutine = null;
        }

        openedTypes.Add(type);
        counter++;
        if (counter >= pointsPairsCount)
        {
            Win();
        }
        else
        {
            Refresh();
        }
    }

    public override void Win()
    {
        started = false;
        Debug.Log("Win");
        base.Win();
    }

    public override void Lose()
    {
        started = false;
        currentType = -1;
        Debug.Log("Loose");
        base.Lose();
    }

    /// <summary>
    /// Leaving a puzzle that is still running counts as a loss before it is hidden.
    /// </summary>
    public override void Exit()
    {
        if (started)
        {
            Lose();
        }

        gameObject.SetActive(false);
        base.Exit();
    }

    private IEnumerator TimerCoroutine()
    {
        turnTimer = 0;
        while (true)
        {
            // Each resume adds fixedDeltaTime, so the count follows ticks; with turnTime 5 the bar
            // is half full after 2.5 counted seconds.
            yield return new WaitForSeconds(Time.fixedDeltaTime);
            turnTimer += Time.fixedDeltaTime;
            timer.fillAmount = 1f - turnTimer / turnTime;
            if (turnTimer > turnTime)
            {
                Lose();
                break;
            }
        }
    }
}
