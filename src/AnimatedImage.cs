/*
 * Loops an Image through frames at fps frames per second, picking the frame from accumulated time
 * each Update and wrapping with modulo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimatedImage : MonoBehaviour
{
    public Image      image;
    public Sprite[]   frames;
    public int        fps = 10;
    private float     time;

    [ContextMenu( "Sort" )]
    void Sort()
    {
        List< Sprite > sprites = new List< Sprite >( frames );
        sprites.Sort( ( a, b ) => a.name.CompareTo( b.name ) );
        frames = sprites.ToArray();
    }

    private void Stat()
    {
        SetFrame( 0 );
    }

    private void SetFrame( int index )
    {
        image.sprite = frames[ index % frames.Length ];
    }

    void Update ()
    {
        float delta = 1f/fps;
        time += Time.deltaTime;
        // With fps 10 each frame lasts 0.1 s; time 0.35 gives index 3, and with four frames time
        // 0.45 gives index 4, which wraps to frame 0.
        SetFrame( (int)(time / delta) );
    }
}
