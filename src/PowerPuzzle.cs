/*
 * Load-balancing puzzle. Each switcher adds its powerVal to receiver A in state 0 and to B in
 * state 1; RecalculateValues sums these and tweens the two fill images to value / maxValue. When a
 * tween ends, the puzzle loses if either receiver is overloaded and wins if both are optimal.
 * While one switch animates, every switcher is disabled through onSwich and enabled again through
 * onSwiched, which also recalculates. A loss resets the switchers and starts again half a second
 * later.
 */
using System;
using Image = UnityEngine.UI.Image;
using UnityEngine;

public class PowerPuzzle : BasePuzzle
{
    [Serializable]
    public class PowerReciever
    {
        public int value;
        public int maxValue = 100;
        public int overload = 95;
        public int optimal = 80;

        public float procent
        {
            get { return (float) value/maxValue; }
        }

        public bool isOverloaded
        {
            get { return value >= overload; }
        }

        public bool isOptimal
        {
            get { return value >= optimal && !isOverloaded; }
        }
    }

    public PowerReciever powerA;
    public PowerReciever powerB;
    public Image powerIndicatorA;
    public Image powerIndicatorB;
    public float updateTime = 0.2f;

    public GameObject ui;
    public PowerSwitcher[] switchers;

    private int[] defaultStates;

    private bool started;

    // Use this for initialization
    void Start()
    {
        Prepare();
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void Prepare()
    {
        defaultStates = new int[switchers.Length];
        for (int i = 0; i < switchers.Length; i++)
        {
            defaultStates[i] = switchers[i].state;
            switchers[i].onSwich += OnSwich;
            switchers[i].onSwiched += OnSwiched;
            // With the default instant false, this animates only a switcher that is off its
            // default state.
            switchers[i].Reset();
        }
        RecalculateValues();
    }

    private void OnSwiched(PowerSwitcher powerSwitcher)
    {
        for (int i = 0; i < switchers.Length; i++)
        {
            switchers[i].enabled = true;
        }
        RecalculateValues();
    }

    private void OnSwich(PowerSwitcher powerSwitcher)
    {
        for (int i = 0; i < switchers.Length; i++)
        {
            switchers[i].enabled = false;
        }
    }

    private void RecalculateValues()
    {
        int aVal = 0;
        int bVal = 0;

        foreach (var powerSwitcher in switchers)
        {
            if (powerSwitcher.state == 0)
                aVal += powerSwitcher.powerVal;
            else
                bVal += powerSwitcher.powerVal;
        }

        powerA.value = aVal;
        powerB.value = bVal;

        var animA = new GoTween(powerIndicatorA, updateTime,
            new GoTweenConfig().floatProp("fillAmount", powerA.procent), OnComplete);
        var animB = new GoTween(powerIndicatorB, updateTime,
            new GoTweenConfig().floatProp("fillAmount", powerB.procent), OnComplete);

        Go.addTween(animA);
        Go.addTween(animB);
        animA.play();
        animB.play();
    }

    private void OnComplete(AbstractGoTween abstractGoTween)
    {
        Go.removeTween(abstractGoTween);
        // Overload is checked first, and an overloaded receiver is never optimal, so one check
        // cannot both lose and win.
        if (powerA.isOverloaded || powerB.isOverloaded)
        {
            if (started)
                Lose();
        }

        if (powerA.isOptimal && powerB.isOptimal)
        {
            if (started)
                Win();
        }
    }

    public override void StartPuzzle()
    {
        ui.SetActive(true);
        // The checks run when the tweens end, after started is set, so a layout already in range
        // can win right after the start.
        RecalculateValues();
        base.StartPuzzle();
        started = true;
    }

    public override void Lose()
    {
        Debug.Log("LOOSE");
        started = false;
        base.Lose();
        // Switchers animate back to their defaults, and Restart schedules StartPuzzle to set
        // started again.
        Restart();
    }

    public override void Win()
    {
        started = false;
        Debug.Log("WIN POWER PUZZLE");
        base.Win();
    }

    public override void Restart()
    {
        foreach (var powerSwitcher in switchers)
        {
            powerSwitcher.Reset(false);
        }
        // Invoked by name after 0.5 seconds of scaled time.
        Invoke("StartPuzzle", 0.5f);
        base.Restart();
    }

    public override void Exit()
    {
        started = false;
        ui.SetActive(false);
        base.Exit();
    }
}
