/*
 * Fades a RawImage from transparent to opaque over Time seconds each time the component is
 * enabled; disabling stops the fade and sets alpha back to zero, so every enable starts from
 * transparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AlphaSimpleChange : MonoBehaviour
{

    public RawImage Image;
    public float Time;

    public void OnDisable()
    {
        Color col = Image.color;
        col.a = 0f;
        Image.color = col;
        StopAllCoroutines();
    }

    public void OnEnable()
    {
        StartCoroutine( ChangeAlpha() );
    }

    private IEnumerator ChangeAlpha()
    {
        // The field Time hides UnityEngine.Time, so the clock is named in full.
        float startTime = UnityEngine.Time.time;
        Color col = Image.color;

        while( UnityEngine.Time.time - startTime < Time )
        {
            col.a = Mathf.Lerp( 0f, 1f, (UnityEngine.Time.time - startTime) / Time );
            Image.color = col;
            yield return null;
        }
        col.a = 1f;
        Image.color = col;
    }
}
