/*
 * Plays a robot emotion through the EmotionController singleton, by name when emotionName is set
 * and by emotionIndex otherwise.
 */
using System;
using UnityEngine;

public class EmotionAction : AC.Action
{
    public string emotionName;
    public int emotionIndex;

    public EmotionAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Emotion Set";
        description = "Set robot emotion";
    }

    public override float Run()
    {
        // The emotion is only triggered while isRunning is false; the return value comes from the
        // base Run.
        if(!isRunning)
        {
            if(string.IsNullOrEmpty(emotionName))
                EmotionController.instance.PlayEmotion(emotionIndex);
            else
                EmotionController.instance.PlayEmotion(emotionName);
        }
        return base.Run();
    }
}
