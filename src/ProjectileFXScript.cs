/*
 * Plays a one-shot effect each time its object is enabled. The light's intensity is its starting
 * value scaled by a curve evaluated at seconds since enable, the fx child is hidden after
 * fxLifeTime, and the whole object deactivates itself once that child is inactive and the sound
 * has stopped.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Light))]
public class ProjectileFXScript : MonoBehaviour {

    [SerializeField]
    private GameObject fx;
    [SerializeField]
    private float fxLifeTime;
    [SerializeField]
    private AnimationCurve fxLightIntensityOvertime;

    private Light fxLight;

    private AudioSource aSource;

    private float defaultfxLightIntensity;
    private float time;

    private void Awake()
    {
        fxLight = GetComponent<Light>();
        defaultfxLightIntensity = fxLight.intensity;
        aSource = GetComponent<AudioSource>();

    }

    private void OnEnable()
    {
        time = 0;
        fxLight.intensity = defaultfxLightIntensity;
        fx.SetActive(true);
        aSource.time = 0;
        aSource.Play();
            
    }

    private void Update()
    {
        fxLight.intensity = defaultfxLightIntensity * fxLightIntensityOvertime.Evaluate(time);

        if(time > fxLifeTime)
        {
            fx.SetActive(false);
        }

        if (!fx.activeSelf && !aSource.isPlaying)
        {
            gameObject.SetActive(false);
        }

        time += Time.deltaTime;
    }
}
