/*
 * Shows the audio source's spectrum as a row of indicator objects, one spectrum band each. The row
 * is built once through the "Generate" context menu, and every frame Update rescales each
 * indicator's Y to its band.
 */
using UnityEngine;

public class AudioVizualizator : MonoBehaviour {

    public AudioSource source;

    public GameObject indicator;

    public Vector3 startShift;

    [SerializeField]
    Transform[] indicators;

    [HideInInspector]
    public float[] samples = new float[64];

    public float distance = 5;

    public float scaleMul = 100;

    void Start() {

    }

    [ContextMenu("Generate")]
    void GenerateIndicators() {
        // One indicator per sample, each placed distance further right of startShift; with
        // distance 5, index 3 sits at startShift + (15, 0, 0).
        indicators = new Transform[samples.Length];
        for (int i = 0; i < indicators.Length; i++) {
            var ePos = startShift + Vector3.right * distance * i;
            var inst = Instantiate(indicator, ePos, Quaternion.identity) as GameObject;
            inst.transform.SetParent(transform, false);
            indicators[i] = inst.transform;
        }
    }

    void Update() {
        // Fills samples in place from channel 0; Unity requires a power-of-two array length here,
        // and the default is 64.
        source.GetSpectrumData(samples, 0, FFTWindow.BlackmanHarris);

        for (int i = 0; i < indicators.Length; i++) {
            var scale = indicators[i].localScale;
            // Clamp01 keeps each Y scale between 0 and 1 however loud the band is.
            scale.y = Mathf.Clamp01(samples[i] * scaleMul);

            indicators[i].localScale = scale;
        }
    }
}
