/*
 * Switches given GameObjects on after a delay set for each object. The static methods create a
 * single controller on first use. Each frame, every hint's remaining time counts down; when it
 * reaches zero, the hint's object is activated and the hint is dropped. Showing an object again
 * restarts its delay instead of adding a second entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HintsController : MonoBehaviour {

	class HintData
	{
		public GameObject obj;
		public float timeLeft;
	}

	static HintsController instance;

	List<HintData> hints = new List<HintData>();

	public static void ShowHint(GameObject obj, float delay)
	{
		if(!instance)
		{
			var go = new GameObject("HintsController");
			instance = go.AddComponent<HintsController>();
		}
		instance.AddHint(obj, delay);
	}

	public static void RemoveHint(GameObject obj)
	{
		if(!instance)
		{
			var go = new GameObject("HintsController");
			instance = go.AddComponent<HintsController>();
		}
		instance.CancelHint(obj);
	}

	void AddHint(GameObject obj, float delay)
	{
		if(!hints.Any(e=>e.obj == obj))
		{
			hints.Add(new HintData{obj=obj, timeLeft=delay});
		}
		else
		{
			var h = hints.FirstOrDefault(e=>e.obj==obj);
			h.timeLeft = delay;
		}
	}

	void CancelHint(GameObject obj)
	{
		if(hints.Any(e=>e.obj == obj))
		{
			hints.RemoveAll(e=>e.obj==obj);
		}
	}

	void Update()
	{
		var dt = Time.deltaTime;
		foreach (var item in hints)
		{
			item.timeLeft -= dt;
			if(item.timeLeft <= 0)
			{
				item.obj.SetActive(true);
			}
		}

		// Expired hints are removed after the loop, because the list cannot change while foreach
		// is enumerating it.
		hints.RemoveAll(e=>e.timeLeft <= 0);
	}
}
