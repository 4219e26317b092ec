/*
 * Trigger volume that reports what enters it. A MachineControl or DronControl gets HitObstacle
 * with NewSideSpeed and SpeedDown, and a HovercarHitable takes damage.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
	[HideInInspector]
	public float SplineTF;
	public int damage = 1;
	public float NewSideSpeed = 20;
	public float SpeedDown = 0.75f;
	public bool ShowIcon = true;

	public void OnTriggerEnter(Collider other)
	{
		// обычная машина
		MachineControl machine = other.GetComponent<MachineControl>();

		if (machine)
		{
			machine.HitObstacle(NewSideSpeed, SpeedDown, transform);
		}

		// дрон
		DronControl dron = other.GetComponent<DronControl>();

		if (dron)
		{
			dron.HitObstacle(NewSideSpeed, SpeedDown, transform);
		}

		HovercarHitable hittable = other.GetComponent<HovercarHitable>();

		if(hittable)
		{
			hittable.Hit(damage);
		}
	}

	/// <summary>
	/// Drones are hit again on every stay callback, while a MachineControl is hit only on entry.
	/// </summary>
	public void OnTriggerStay(Collider other)
	{
		// дрон
		DronControl dron = other.GetComponent<DronControl>();

		if (dron)
		{
			dron.HitObstacle(NewSideSpeed, SpeedDown, transform);
		}
	}
}
