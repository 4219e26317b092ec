/*
 * Tweens a material color property from startValue to endValue over time seconds, on one renderer
 * or an array of renderers; only emission color is mapped. Run starts a Go tween when time is
 * above float.Epsilon. The update callback lerps the color by the elapsed fraction, and the
 * completion callback writes endValue and removes the tween. When useGI is set, each change is
 * also pushed to dynamic global illumination for that renderer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AC;


public class MaterialFloatParamAction : AC.Action
{
	/// <summary>
	/// Maps each MaterialParams value to its shader property name, and param is looked up here on
	/// every update and on completion.
	/// </summary>
	private static readonly Dictionary<MaterialParams,string> PARAM_KEYS = new Dictionary<MaterialParams, string>
		() {{MaterialParams.Emission, "_EmissionColor"}};

	public bool useMultiple;
	public Renderer renderer;
	public Renderer[] renderers;

	public float time = 1f;

	private MaterialParams param;
	public int materialIndex;
	public Color startValue;
	public Color endValue;

	private Color color;
	public bool useGI = true;


	public enum MaterialParams
	{
		Emission
	}

	
	public MaterialFloatParamAction()
		: base()
	{
		this.isDisplayed = true;
		category = AC.ActionCategory.Custom;
		title = "Setup Emission Color";
		description = "Setup Emission ";
	}

	public override float Run()
	{
		// When time is at or below float.Epsilon, no tween starts and no color is applied at all.
		if (time > float.Epsilon)
		{
			GoTween tween = new GoTween(Go.instance, time, new GoTweenConfig().onUpdate(OnTweeenUpdate), OnComplete);
			
			Go.addTween(tween);
			tween.play();
		}
		
		return base.Run();
	}
	
	private void OnTweeenUpdate(AbstractGoTween abstractGoTween)
	{
		// Halfway through, the color is the midpoint of startValue and endValue; for example,
		// black to white gives mid grey.
		float progress = abstractGoTween.totalElapsedTime / abstractGoTween.totalDuration;
		Color c = Color.Lerp(startValue, endValue, progress);
		if(useMultiple)
		{
			foreach(Renderer r in renderers)
			{
				// materialIndex must be a valid index into each renderer's materials array.
				r.materials[materialIndex].SetColor(PARAM_KEYS[param], c);
				if (useGI)
				{
					// SetEmissive, UpdateMaterials and UpdateEnvironment run for every renderer on
					// every update.
					DynamicGI.SetEmissive(r, c);
					DynamicGI.UpdateMaterials(r);
					DynamicGI.UpdateEnvironment();
				}
			}
		}
		else
		{
			
			renderer.materials[materialIndex].SetColor(PARAM_KEYS[param], c);
			if (useGI)
			{
				DynamicGI.SetEmissive(renderer, c);
				DynamicGI.UpdateMaterials(renderer);
				DynamicGI.UpdateEnvironment();
			}
		}
	}

	private void OnComplete(AbstractGoTween abstractGoTween)
	{
		if(useMultiple)
		{
			foreach(Renderer r in renderers)
			{
				// Completion writes endValue exactly, so the final color does not depend on the
				// last update's progress.
				r.materials[materialIndex].SetColor(PARAM_KEYS[param], endValue);
				if (useGI)
				{
					DynamicGI.SetEmissive(r, endValue);
					DynamicGI.UpdateMaterials(r);
					DynamicGI.UpdateEnvironment();
				}
			}
		}
		else
		{
			
			renderer.materials[materialIndex].SetColor(PARAM_KEYS[param], endValue);
			if (useGI)
			{
				DynamicGI.SetEmissive(renderer, endValue);
				DynamicGI.UpdateMaterials(renderer);
				DynamicGI.UpdateEnvironment();
			}
		}
		
		Go.removeTween(abstractGoTween);
	}
}
