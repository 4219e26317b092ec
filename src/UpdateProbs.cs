/*
 * Keeps the most recently awakened instance in a static field, so other code can re-render every
 * listed reflection probe on demand.
 */
using UnityEngine;
using System.Collections.Generic;
public class UpdateProbs : MonoBehaviour
{
	public static UpdateProbs Instance;
	public List<ReflectionProbe> LightProbs = new List<ReflectionProbe>();
	public void Awake()
	{
		Instance = this;
	}
	public void UpdateProbses ()
	{
		foreach (ReflectionProbe r in LightProbs) {
			r.RenderProbe ();
		}
	}
}
