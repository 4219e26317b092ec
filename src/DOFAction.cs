/*
 * Tweens every DepthOfField effect in the scene to the configured aperture, focal length, focal
 * size and max blur size over time seconds. Run starts one tween for each effect it finds. When
 * waitFinish is set, Run marks the action as running and returns time, and a completion callback
 * clears isRunning again.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[Serializable]
public class DOFAction : AC.Action
{
    public float aperture;
    public float distance;
    public float focalSize;
    public bool waitFinish;
    public float maxBlurSize = 4f;
    public float time = 1f;

    public DOFAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Setup DOF";
        description = "DOF settings setter";
    }

    public override float Run()
    {
        if(waitFinish)
        {
            isRunning = true;
        }

        Debug.Log("SetupDOF");

        // Only effects that exist when Run executes are found and tweened.
        DepthOfField[] dofs = UnityEngine.Object.FindObjectsOfType<DepthOfField>();
        foreach(var dof in dofs)
        {
            Debug.Log("SetupDOF at " + dof.name);
            SetupDOF(dof);    
        }

        return waitFinish ? time : 0.0f;
    }

    private void SetupDOF(DepthOfField dof)
    {
        // The start values are read once, before the tween starts, so every update interpolates
        // from the state at Run time rather than from values already tweened.
        float startAperture = dof.aperture;
        float startFocal = dof.focalLength;
        float startFocalSize = dof.focalSize;
        float startBlurSize = dof.maxBlurSize;

        GoTween tween = new GoTween(dof, time, new GoTweenConfig()
                                    .onUpdate(t => 
                                    {
                                        // ratio runs from 0 to 1 over the tween. At 0.5, with a
                                        // start aperture of 0.2 and a target of 0.6, the aperture
                                        // is 0.4.
                                        float ratio = t.totalElapsedTime / t.totalDuration;

                                        dof.aperture = Mathf.Lerp(startAperture, aperture, ratio);
                                        dof.focalLength = Mathf.Lerp(startFocal, distance, ratio);
                                        dof.focalSize = Mathf.Lerp(startFocalSize, focalSize, ratio);
                                        dof.maxBlurSize = Mathf.Lerp(startBlurSize, maxBlurSize, ratio);
                                    }), t => 
                              {
                                        // Completion writes the exact targets, so the final state
                                        // does not depend on the ratio of the last update.
                                        dof.aperture = aperture;
                                        dof.focalLength = distance;
                                        dof.focalSize = focalSize;
                                        dof.maxBlurSize = maxBlurSize;

                                        Go.removeTween(t);
                                        isRunning = false;
                              });

        Go.addTween(tween);
        tween.play();
    }
}
