/*
 * Drone enemy that pursues a MachineControl target once StartDron is called. Each frame it turns
 * level toward the target, sets its forward and side speeds, holds hover height with a downward
 * raycast spring, and moves its projectiles. FireCoroutine fires bursts; Fire takes projectiles
 * from Pool when it can, cycles through spawn points and aims ahead of the target. Projectiles
 * within 2 units of the target count as hits, and those farther from the drone than twice the
 * drone-target distance go back to Pool. StopDron and OnDisable destroy all projectiles and stop
 * every coroutine, the sound loop included.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using AC;

public class DronControl : MonoBehaviour {

    public MachineControl Target;


    /// <summary>
    /// Vertical speed in units per second, positive upward; only ProccessHeight changes it.
    /// </summary>
    private float _curVerSpeed;


    private float _curSpeed;
    /// <summary>
    /// Sideways speed set by HitObstacle; ProccessMove decays it toward zero at the Acc rate.
    /// </summary>
    private float _curSideSpeed;
    private bool _isStart = false;
	public void Awake(){


	}
	Sound _dronAudio;
	bool _soundsStopped;
	public void Start ()
	{
		_dronAudio = GetComponent<Sound>();
		// The ambient sound loop starts here even before StartDron, since it does not check
		// _isStart.
		StartCoroutine(PlaySounds());
	}

	public float FollowDistance = 20;
	public float Height = 5;
	public float MinHeight = 1;
	public float Gravitation = 1f;
	public float SpringDown = 1f;
	public float Acc = 60;
	public float AccSide = 60;
	public int Damage = 1;
	public float FireCooldown = 3;
	public int BulletsCount = 5;
	public float BetweenBulletTime = 0.10f;
	public float MuzzleflshTime = 0.10f;
	public float MainDelayFire = 3;
	public float ProjectileSpeed = 90;
	public GameObject[] SpawnPoints;
	/// <summary>
	/// Index of the spawn point for the next shot; Fire wraps it back to 0.
	/// </summary>
	private int _indexPointGun = 0;
	public GameObject PrefabProjectile;
	public AudioClip[] FireSounds;
	public AudioClip[] DronSounds;
	/// <summary>
	/// Projectiles holds shots in flight; Pool holds deactivated shots waiting to be reused by
	/// Fire.
	/// </summary>
	List<GameObject> Projectiles = new List<GameObject>();
	List<GameObject> Pool = new List<GameObject>();
	
	public void StartDron()
	{
		_isStart = true;
		StartCoroutine(FireCoroutine());
		if(_soundsStopped)
		{
			_soundsStopped = false;
			StartCoroutine(PlaySounds());
		}
		// Muzzle objects stay hidden until MuzzleflshOff shows one for a shot.
		foreach(GameObject muzzle in SpawnPoints)
		{
			muzzle.SetActive(false);
		}
	}

	public void StopDron()
	{
		_isStart = false;
		foreach(GameObject go in Projectiles)
		{
			Destroy(go);
		}
		Projectiles.Clear();
		foreach(GameObject go in Pool)
		{
			Destroy(go);
		}
		Pool.Clear();
		// Stopping all coroutines also ends PlaySounds, so StartDron starts it again.
		StopAllCoroutines();
		_soundsStopped = true;
		foreach(GameObject muzzle in SpawnPoints)
		{
			muzzle.SetActive(false);
		}
	}

	public void OnDisable()
	{
		foreach(GameObject go in Projectiles)
		{
			Destroy(go);
		}
		Projectiles.Clear();
		foreach(GameObject go in Pool)
		{
			Destroy(go);
		}
		Pool.Clear();
		StopAllCoroutines();
		_soundsStopped = true;
		// Unlike StopDron, this also stops the sound that is currently playing.
		_dronAudio.Stop();
	}

    // Update is called once per frame
    void Update()
    {
        if(_isStart)
        {
			ProccessMove();
			ProccessHeight();
			ProjectileMove();
        }
    }


	
	public System.Collections.IEnumerator FireCoroutine()
	{
		// The first burst comes after MainDelayFire plus FireCooldown, so 3 + 3 gives 6 seconds
		// with the defaults.
		yield return new WaitForSeconds(MainDelayFire);
		while(true)
		{
			yield return new WaitForSeconds(FireCooldown);
			StopCoroutine(StarQueueBullets());
			// Each burst fires BulletsCount shots BetweenBulletTime apart; 5 shots at 0.10 s take
			// 0.5 s.
			StartCoroutine(StarQueueBullets());
		}
	}

	public System.Collections.IEnumerator StarQueueBullets()
	{
		for(int i = 0; i < BulletsCount; i++)
		{
			yield return new WaitForSeconds(BetweenBulletTime);
			Fire();
		}
	}

	void ProjectileMove()
	{
		// Hits are counted inside the loop and applied afterward, so HitProjectile runs once per
		// hit.
		int hits = 0;
		foreach(GameObject proj in Projectiles)
		{
			if(proj != null && proj.activeSelf)
			{
				proj.transform.Translate(this.ProjectileSpeed * Time.deltaTime*proj.transform.forward,Space.World);
				if(Vector3.Distance(Target.transform.position,proj.transform.position) < 2f)
				{
					proj.SetActive(false);
					Pool.Add(proj);
					hits++;
				}

				// A shot is recycled once it is farther from the drone than twice the drone-target
				// distance; with the target 30 units away, that is beyond 60.
				if(Vector3.Distance(this.transform.position,proj.transform.position) > Vector3.Distance(Target.transform.position,this.transform.position)*2)
				{
					proj.SetActive(false);

					Pool.Add(proj);
				}
			}
		}
		for(int i = 0; i < hits; i++)
		{
			HitProjectile();
		}

		// Removal happens after the loop, because changing a List while a foreach walks it throws
		// an InvalidOperationException.
		foreach(GameObject go in Pool)
		{
			Projectiles.Remove(go);
		}
	}
	
	public void HitProjectile()
	{
		// Damage applies only if the target has a HovercarHitable, but HitDron is called on every
		// hit.
		var hittable = Target.GetComponent<HovercarHitable>();
		if (hittable)
		{
			hittable.Hit(Damage);
		}
		Target.HitDron();
	}

	void ProccessMove()
	{
		float dist = Vector3.Distance(this.transform.position,Target.transform.position);
		var lookPoint = Target.transform.position;
		// The look point is flattened to the drone's own height, so it turns only around the
		// vertical axis.
		lookPoint.y = this.transform.position.y;
		this.transform.LookAt(lookPoint);
		// With FollowDistance 20: at 25 it accelerates toward the target's MaxSpeed + 5, at 8
		// (under half) it stops at once, and at 15 it brakes toward zero at the Acc rate.
		if(dist > FollowDistance)
		{
			_curSpeed = Mathf.MoveTowards(_curSpeed,Target.MaxSpeed+5,Acc*Time.deltaTime);
		}
		else if(dist < FollowDistance /2)
		{
		
			_curSpeed = 0f;
		}
		else
		{
	
			_curSpeed = Mathf.MoveTowards(_curSpeed,0,Acc*Time.deltaTime);
	
		}

		_curSideSpeed = Mathf.MoveTowards(_curSideSpeed,0,Acc*Time.deltaTime);

		Vector3 sideDir = this.transform.right;
		// The side axis is flattened and normalized, so side pushes stay horizontal.
		Vector3 right = Vector3.ProjectOnPlane(sideDir,Vector3.up).normalized;
		this.transform.Translate( (this.transform.forward * _curSpeed + right * _curSideSpeed)*Time.deltaTime,Space.World);
	}
	public System.Collections.IEnumerator PlaySounds()
	{
		// With no clips assigned the coroutine ends immediately, and StartDron's restart does the
		// same.
		if(DronSounds != null && DronSounds.Length > 0)
		{
			while(true)
			{
				// A playing clip delays the loop by one frame only; the wait below still follows,
				// so the loop does not wait for the clip to end.
				if (_dronAudio.IsPlaying())
				{
					yield return null;
				}
				yield return new WaitForSeconds(TimeBetweenSounds);
				_dronAudio.Play(DronSounds[Random.Range(0,DronSounds.Length)], false);
			}
		}
	}
	
	public float TimeBetweenSounds = 3f;

	public void Fire()
	{
		GameObject proj;
		// When Pool is empty a new projectile is instantiated; otherwise the oldest pooled one is
		// reused.
		if(Pool.Count == 0)
		{
			proj = GameObject.Instantiate(PrefabProjectile);
		}else
		{
			proj = Pool[0];
			Pool.RemoveAt(0);
		}

		var soundProj = proj.GetComponent<Sound>();
		if(soundProj != null && this.FireSounds != null && this.FireSounds.Length > 0)
		{
			soundProj.Play(FireSounds[Random.Range(0,FireSounds.Length)], false);
		}

		Projectiles.Add(proj);
		proj.SetActive(true);
		proj.transform.position = SpawnPoints[_indexPointGun].transform.position;
		StartCoroutine(MuzzleflshOff(MuzzleflshTime,SpawnPoints[_indexPointGun]));
		_indexPointGun++;
		if(_indexPointGun >= SpawnPoints.Length)
		{
			_indexPointGun = 0;
		}

		
		float dist = Vector3.Distance(this.transform.position, Target.transform.position);
		Vector3 playerDir = Vector3.ProjectOnPlane(Target.transform.forward,Vector3.up*Target.transform.position.y).normalized;
		// Lead aim: flight time is dist / ProjectileSpeed, e.g. 45 / 90 = 0.5 s; with CurSpeed 20,
		// the aim point lies 10 units ahead along the target's flattened forward.
		Vector3 predictPosition = Target.transform.position + dist/ProjectileSpeed*Target.CurSpeed*playerDir;
		proj.transform.LookAt(predictPosition);
        Debug.DrawRay(proj.transform.position, proj.transform.forward * 20f, Color.green, 100f);

	}

	public IEnumerator MuzzleflshOff(float time, GameObject gun)
	{
		gun.SetActive(true);
		yield return new WaitForSeconds(time);
		gun.SetActive(false);
	}
	/// <summary>
	/// The previous ground hit. It is null until the first raycast hit, and that frame only records
	/// the point.
	/// </summary>
	Vector3? lastGround;
	void ProccessHeight()
	{
		RaycastHit hit;

		// With no ground within 200 units, the drone has no vertical motion this frame and
		// lastGround keeps its old point.
		if(Physics.Raycast(this.transform.position,Vector3.down,out hit,200f))
		{
			if(!lastGround.HasValue)
			{
				lastGround = hit.point;
				return;
			}
			// The rise in the ground point since last frame, positive when the ground under the
			// drone gets higher. After dividing by the frame time and clamping to 0..50, only
			// rising ground counts.
			float downSpeed = hit.point.y - lastGround.Value.y;
			lastGround = hit.point;

			float dist = hit.distance;
			// Spring strength from the gap below Height: with Height 5 and dist 2 it is (3/5)*2 =
			// 1.2; at dist equal to Height it is 0.
			float springPow = ((Height-dist)/Height)*2f;
			springPow = Mathf.Clamp (springPow, 0 , 3);
			float descentSpeed = downSpeed/Time.deltaTime;
			descentSpeed=Mathf.Clamp(descentSpeed,0,50);
		
			// Above Height the drone falls, its speed moving toward -50 at 9.8 * Gravitation per
			// second.
			if(dist > Height)
			{

				_curVerSpeed = Mathf.MoveTowards(_curVerSpeed, -50f , 9.8f*Time.deltaTime*Gravitation);
			}
			else
			{
				// Below MinHeight the drone snaps up to MinHeight above the hit point and gets an
				// upward speed of 10.
				if(dist < MinHeight)
				{

					_curVerSpeed = 10;
					Vector3 temp = this.transform.position;
					temp.y = hit.point.y + MinHeight;
					this.transform.position = temp;

				}
				if(_curVerSpeed < 0f)
				{
					// While falling, braking grows with the fall speed and the ground's rise. At
					// -5 with flat ground, the rate is (9.8 + 50) * SpringDown.
					_curVerSpeed = Mathf.MoveTowards(_curVerSpeed, 10f, (9.8f - _curVerSpeed*10f + descentSpeed*springPow )*Time.deltaTime*SpringDown);
				}
				else
				{
					// While rising, the target speed is at least 10. The rate scales with
					// springPow, so at exactly Height the speed does not change.
					_curVerSpeed = Mathf.MoveTowards(_curVerSpeed, Mathf.Max(descentSpeed,10f) , (descentSpeed*0.1f +9.8f)*Time.deltaTime*springPow);
				}

				
			}
			this.transform.Translate(_curVerSpeed*Time.deltaTime*Vector3.up, Space.World);
		}

	}
	
	public void HitObstacle(float sideSpeed, float speedDown, Transform positionObstacle)
	{
		// A negative dot with the drone's right means the obstacle is on the left; a positive
		// sideSpeed then pushes the drone right, away from it.
		bool isLeft = Vector3.Dot(positionObstacle.position - this.transform.position, this.transform.right) < 0;
		_curSideSpeed = (isLeft ? 1 : -1) * sideSpeed;
		
	}

}
