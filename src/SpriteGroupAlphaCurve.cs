/*
 * Fades a group of renderers, UI images and texts by setting their alpha from an animation curve
 * sampled over time. Awake gathers the targets, and OnEnable resets the timer and shows the
 * curve's start value. While playing, FixedUpdate advances the timer, and DoAnimation maps it into
 * the curve's 0-1 range according to the loop mode. Only alpha changes; each target keeps its own
 * RGB.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class SpriteGroupAlphaCurve : CurveAnimation
{
	public AnimationCurve curve;

	public float time = 1;

	public AnimationLoopMode loopMode;

	public Renderer[] elements;

	public Image[] images;

	public Text[] texts;

	public bool affectChilds = true;

	float timer = 0;

	public bool initializeOnAwake = false;

    void Awake()
    {
        if(affectChilds)
        {
            // Only mesh and sprite renderers are kept, including those on inactive children; other
            // renderer types are left untouched.
            elements = GetComponentsInChildren<Renderer>(true)
                .Where(e=>e is MeshRenderer || e is SpriteRenderer)
                .ToArray();
            images = GetComponentsInChildren<Image>(true);
            texts = GetComponentsInChildren<Text>(true);
        }
        else
        {
            // Without children, only components on this object are used, and missing ones are
            // filtered out so the Process loops never see null.
            elements = (new Renderer[] { GetComponent<SpriteRenderer>() })
                .Where(e=>e!=null)
                .ToArray();
            images = (new Image[] { GetComponent<Image>() })
                .Where(e => e != null)
                .ToArray();
            texts = (new Text[] { GetComponent<Text>() })
                .Where(e => e != null)
                .ToArray();
        }
    }

    void OnEnable()
    {
        if(playOnEnable)
        {
            Play();
        }

        // DoAnimation samples from timer, so resetting it first shows the curve's value at time
        // zero.
        timer = 0;
        DoAnimation(0);
    }

    Color? TryGetColor(Material material, string property)
    {
        if (material.HasProperty(property))
        {
            return material.GetColor(property);
        }
        return null;
    }

    void TrySetColor(Material material, string property, Color value)
    {
        if (material.HasProperty(property))
        {
            material.SetColor(property, value);
        }
    }

    /// <summary>
    /// Returns the first of _Color or _TintColor that the shader has; with neither, magenta is
    /// returned, SetColor then writes nothing, and the material stays unchanged.
    /// </summary>
    Color GetColor(Material material)
    {
        string[] properties = {"_Color", "_TintColor"};

        foreach (var item in properties)
        {
            var v = TryGetColor(material, item);
            if(v.HasValue)
            {
                return v.Value;
            }
        }

        return Color.magenta;
    }

    void SetColor(Material material, Color color)
    {
        string[] properties = { "_Color", "_TintColor" };

        foreach (var item in properties)
        {
            TrySetColor(material, item, color);
        }
    }

    void FixedUpdate()
    {
        if(!isPlaying)
        {
            return;
        }

        // Inside FixedUpdate, Time.deltaTime gives the fixed step, so the timer advances at the
        // physics rate.
        timer += Time.deltaTime;
        DoAnimation(timer);
    }

    void DoAnimation(float f)
    {
        float t=0;

        switch (loopMode)
        {
            case AnimationLoopMode.Once:
                // With a time of 2 and a timer of 1, t is 0.5; once t reaches 1, playback stops
                // after this last sample.
                t=timer/time;
                if(t >= 1)
                {
                    isPlaying = false;
                }
                break;
            case AnimationLoopMode.Loop:
                // A ratio of 2.3 wraps to 0.3.
                t=Mathf.Repeat(timer/time, 1);
                break;
            case AnimationLoopMode.PingPong:
                // A ratio of 1.3 runs back to 0.7, so the curve plays forward and then backward.
                t = Mathf.PingPong(timer / time, 1);
                break;
        }

        float alfa = curve.Evaluate(t);
        ProcessImages(alfa);
        ProcessMaterials(alfa);
        ProcessTexts(alfa);
    }

    void ProcessImages(float alpha)
    {
        foreach (var item in images)
        {
            var c = item.color;
            c.a = alpha;
            item.color = c;
        }
    }

    void ProcessTexts(float alpha)
    {
        foreach (var item in texts)
        {
            var c = item.color;
            c.a = alpha;
            item.color = c;
        }
    }

    void ProcessMaterials(float alpha)
    {
        foreach (var item in elements)
        {
            if(item != null)
            {
                // Reading material gives this renderer its own material instance, so other objects
                // sharing the asset keep their alpha.
                var c = GetColor(item.material);
                c.a = alpha;
                SetColor(item.material, c);
            }
        }
    }
}
