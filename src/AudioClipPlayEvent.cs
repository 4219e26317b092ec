/*
 * Plays clips from the clips array by index. PlayClip uses the single source, and PlayClipMulti,
 * called from an animation event, uses one of multiSources chosen by the event's string parameter.
 * A clip or source index out of range logs an error and plays nothing.
 */
using System;
using UnityEngine;

public class AudioClipPlayEvent : MonoBehaviour {

    public AudioSource source;

    public AudioSource[] multiSources;

    public AudioClip[] clips;


    public void PlayClip(int clip) {

        // Negative and too-large indexes are reported through the log rather than thrown.
        if (clip >= 0 && clip < clips.Length) {
            source.clip = clips[clip];
            source.Play();
        }
        else {
            Debug.LogErrorFormat("Clip {0} is not in array", clip);
        }
    }

    /// <summary>
    /// The event's int parameter picks the clip; for example, intParameter 2 with stringParameter
    /// "1" plays clips[2] on multiSources[1].
    /// </summary>
    public void PlayClipMulti(AnimationEvent evnt) {
        var clipNum = evnt.intParameter;
        // The source index comes from the string parameter. An empty one means source 0, and
        // non-numeric text throws.
        var sourceNum = string.IsNullOrEmpty(evnt.stringParameter) ? 0 : Convert.ToInt32(evnt.stringParameter);

        if (clipNum >= 0 && clipNum < clips.Length) {
            if (sourceNum >= 0 && sourceNum < multiSources.Length) {
                multiSources[sourceNum].clip = clips[clipNum];
                multiSources[sourceNum].Play();
            }
            else {
                Debug.LogErrorFormat(gameObject, "Soource {0} is not in array", sourceNum);
            }
        }
        else {
            Debug.LogErrorFormat(gameObject, "Clip {0} is not in array", clipNum);
        }
    }

}
