/*
 * Plays frame-by-frame texture emotions (EmotionData) on a renderer, writing the current frame to
 * both _MainTex and _EmissionMap each Update. PlayEmotion only queues a request. Update starts the
 * first emotion directly, and later ones go through ChangeEmotion. ChangeEmotion reverses the
 * current emotion, plays the next one forward, and holds emotionLock so that queued changes run
 * one at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EmotionController : MonoBehaviour {
    private static EmotionController cachedInstance;
    public static EmotionController instance {
        get {
            // The scene is searched again when the cache is empty, destroyed or inactive; the
            // getter may still return null after logging an error.
            if (!cachedInstance || !cachedInstance.gameObject.activeInHierarchy) cachedInstance = FindObjectOfType<EmotionController>();
            if (!cachedInstance) Debug.LogError("No EmotionController found");
            return cachedInstance;
        }
    }

    public EmotionData[] emotions = new EmotionData[0];
    private Dictionary<string, EmotionData>
        emotionCache = new Dictionary<string, EmotionData>();
    private Queue<EmotionData> emotionQueue = new Queue<EmotionData>();
    private EmotionData current;
    
    public string defaultEmotionName;

    public Renderer renderer;

    void InitCache() {
        foreach (EmotionData emotion in emotions) {
            // Dictionary.Add throws an ArgumentException if two emotions share a name.
            emotionCache.Add(emotion.name, emotion);
        }
    }

    void Start() {
        InitCache();
        // With no emotions nothing is queued; otherwise the default name, or index 0 when the name
        // is empty, is queued.
        if (emotions.Length == 0) return;
        if (string.IsNullOrEmpty(defaultEmotionName)) PlayEmotion(0);
        else PlayEmotion(defaultEmotionName);
    }

    public void PlayEmotion(string emotion)
    {
        Debug.Log("Play emotion by name: " + emotion+" at "+name);
        // An unknown name makes the dictionary indexer throw a KeyNotFoundException.
        emotionQueue.Enqueue(emotionCache[emotion]);
    }

    public void PlayEmotion(int emotion)
    {
        Debug.Log("Play emotion by index: " + emotion+" at "+name);
        // An out-of-range index throws an IndexOutOfRangeException.
        emotionQueue.Enqueue(emotions[emotion]);
    }

    bool emotionLock;
    IEnumerator ChangeEmotion(EmotionData nextEmotion) {
        emotionLock = true;
        if (current != null) {
            Debug.Log("Changing " + current.name + " to " + nextEmotion.name);
            // A non-revertable emotion ignores the reverse request, so this loop only waits for
            // any playback that is still running.
            current.Play(true);
            while (current.isPlaying) yield return null;
        }
        current = nextEmotion;
        current.Play(false);
        while (current.isPlaying) yield return null;
        emotionLock = false;
    }

    void Update() {
        if (current != null) {
            current.Update(Time.deltaTime);
            renderer.material.SetTexture("_MainTex", current.currentFrame);
            renderer.material.SetTexture("_EmissionMap", current.currentFrame);
            if (emotionQueue.Count > 0 && !emotionLock)
                StartCoroutine(ChangeEmotion(emotionQueue.Dequeue()));
        } else if (emotionQueue.Count > 0) {
            // The first emotion starts without the coroutine, so there is no lock and nothing to
            // reverse.
            current = emotionQueue.Dequeue();
            current.Play();
        }
    }
}
