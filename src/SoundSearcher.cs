/*
 * Radio tuning puzzle. Setting progress, from 0 to 1, sets each noise source and the target source
 * to its curve value times volumeMul and slides view between minX and maxX. Update scales the
 * visualizer by the target volume and wins once that volume stays at or above winVolume for
 * winTime seconds without a break; a drop below it resets the timer. StartPuzzle zeroes volumeMul
 * and progress, so every source is silent while volumeMul stays zero.
 */
using System;
using UnityEngine;

public class SoundSearcher : BasePuzzle
{
    [Serializable]
    public class SoundData
    {
        public AnimationCurve volumeCurve;
        public AudioSource sound;
    }

    public SoundData[] noiseSounds;

    public SoundData targetSound;

    public Transform view;

    public Vector3 minX = new Vector3(-0.0776f, 1.0819f, 0.4551f);
    public Vector3 maxX = new Vector3(0.0286f, 1.0819f, 0.5046f);

    public AudioVizualizator visualizator;

    public float volumeMul;
    public float winVolume = 0.8f;
    public float winTime = 0.5f;
    public float minMul = 10;
    public float maxMul = 100;
    private float progressValue;
    private float winTimer;
    private bool won;

    public override void StartPuzzle()
    {
        volumeMul = 0;
        progressValue = 0;
        UpdateVolume();
        visualizator.gameObject.SetActive(true);
        this.gameObject.SetActive(true);
        base.StartPuzzle();
    }

    public void UpdateVolume()
    {
        // Assigning the current value reruns the setter, so volumes and view follow the current
        // volumeMul.
        progress = progress;
    }

    public float progress
    {
        get { return progressValue; }
        set
        {
            progressValue = value;
            foreach (var soundData in noiseSounds)
            {
                soundData.sound.volume = soundData.volumeCurve.Evaluate(progressValue)*volumeMul;
            }

            targetSound.sound.volume = targetSound.volumeCurve.Evaluate(progressValue)*volumeMul;

            view.localPosition = Vector3.Lerp(minX, maxX, progressValue);
        }
    }

    void Update()
    {
        // Maps the target volume onto the scale range: 0.5 with 10 and 100 gives 55.
        visualizator.scaleMul = Mathf.Lerp(minMul, maxMul, targetSound.sound.volume);
        if (!won)
        {
            if (targetSound.sound.volume >= winVolume)
            {
                if (won) return;
                winTimer += Time.deltaTime;
                if (winTimer >= winTime)
                {
                    won = true;
                    Debug.Log("radio puzzle win");
                    Win();
                }
            }
            else
            {
                winTimer = 0;
            }
        }
    }

    public override void Win()
    {
        visualizator.gameObject.SetActive(false);
        base.Win();
    }

}
