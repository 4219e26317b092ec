/*
 * Drives a hovering vehicle along a Curvy spline. While moving, each frame it steers sideways from
 * input within MaxShift of the spline centre, holds a hover height above raycast ground, and
 * places HUD icons for obstacles just ahead. OnEnable runs Init, which waits for the spline, puts
 * the vehicle at the spline start, caches and sorts the obstacles' spline positions, and builds a
 * pool of ten icons plus two border markers; OnDisable destroys that UI. Public switches such as
 * StartControl, the force-shift pair, Inverse and the jump toggles change how Update treats input.
 * Obstacle triggers call HitObstacle to slow the vehicle and knock it sideways.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AC;
using FluffyUnderware.Curvy;
using UnityEngine.UI;

public class MachineControl : MonoBehaviour
{
	public CurvySpline MainSpline;

	/// <summary>
	/// Extra roll in degrees, added when the spline bends between a frame's start and end
	/// positions. It is eased by AccSplineAngle per frame, not per second.
	/// </summary>
	float _currentSplineAngle;
	/// <summary>
	/// Steering roll factor between -1 and 1. It eases toward the negated input axis and is scaled
	/// by MaxAngle.
	/// </summary>
	float _curRotZ;

	/// <summary>
	/// Widest lateral offset from the spline centre that steering allows. The border markers are
	/// drawn at this offset.
	/// </summary>
	public float MaxShift = 15f;
	[Header("Speed")]
	public float MaxSpeed = 15f;
	public float AccSpeed = 30f;
	[Header("SideSpeed")]
	public float MaxSideSpeed = 30f;
	public float AccSide = 60f;
	[Header("SideRotation Z")]
	public float MaxAngle = 15f;
	public float MaxMachineAngleSplineTurn = 5f;
	[Range(0f, 10)]
	public float AngleSplineTurn = 1;
	public float AccSplineAngle = 0.1f;
	public float AccRotZSpeed = 3f;
	[Header("VerSpeed")]
	public float SpringDown = 0.2f;
	public float Gravitation = 1.5f;
	public float Height = 5;
	public float MinHeight = 0.5f;
	public float JumpSpeed = 15f;
	[Header("SpeedRot Y")]
	public float MaxRotSpeed = 1;
	public float AccRot = 1;
	public float IgnoreDeegre = 5f;
	[HideInInspector]
	private float ObstacleTF;
	[Header("UI")]
	public float ObstacleDistance = 100;
	public GameObject PrefabUi;
	public GameObject ParentUi;
	public float UiShiftDis = 15;
	public GameObject PrefabBorderLeft;
	public GameObject PrefabBorderRight;
	private Image BorderLeft;
	private Image BorderRight;
	[HideInInspector]
	public float CurSpeed;
	float _currentCooldownJump;
	[Header("Params")]
	public float CooldownJump = 3f;

	/// <summary>
	/// ProccessUi indexes entries 0 to 9 whenever this list is non-empty, so it relies on Init
	/// adding all ten.
	/// </summary>
	List<Image> Icons = new List<Image>();
	/// <summary>
	/// Kept sorted by SplineTF ascending, which lets ProccessUi stop scanning once it passes the
	/// window.
	/// </summary>
	List<Obstacle> OurObstacles = new List<Obstacle>();

	float _curSideSpeed;
	float _curVerSpeed;

	float _curVerAcc;
	float _curRotSpeed;

	public GameObject ParentObstacles;
	public ParticleSystem Dust;
	public int DustEmissionRate;

	[HideInInspector]
	public Text DebText;

	public AudioClip[] HitSounds;

	// Init starts the move once the spline is built.
	bool _isMove;
	bool _isJumpEnable = true;
	bool _isControl = true;
	public bool Inverse;
	bool _forceShift;
	bool _forceMaxShist;
	public float ForceShift = 2f;

	/// <summary>
	/// When set, ProccessMove returns at once, freezing forward motion, side motion and rotation
	/// while height handling continues.
	/// </summary>
	public bool STTTTOP;

	void ClearDebText()
	{
		if (DebText != null)
		{
			DebText.text = string.Empty;
		}
	}

	void ShowDebText(string text)
	{
		if (DebText != null)
		{
			DebText.text += text + '\n';
		}
	}

	public void Awake()
	{
		
	}

	List<Obstacle> nearObstacles = new List<Obstacle>();

	public void SetMaxSpeed(int newSpeed)
	{
		MaxSpeed = newSpeed;
	}

	/// <summary>
	/// Destroys the UI that Init created and empties Icons, so the next OnEnable builds a fresh
	/// pool.
	/// </summary>
	public void OnDisable()
	{
		foreach(Image icon in Icons)
		{
			if(icon!=null)
				Destroy(icon.gameObject);
		}
		if(BorderLeft!=null)
			Destroy(BorderLeft.gameObject);
		if(BorderRight!=null)
			Destroy(BorderRight.gameObject);
		Icons.Clear();
	}

	public void DoInverse()
	{
		Inverse = true;
	}

	public void DoDirect()
	{
		Inverse = false;
	}

	public void StartMove()
	{
		_isMove = true;
	}

	public void StopMove()
	{
		_isMove = false;
	}

	public void ChangeHeight(int newHeight)
	{
		Height = newHeight;
	}

	public void ChangeMaxShift(int newMaxShift)
	{
		MaxShift = newMaxShift;
	}

	public void DisableJump()
	{
		_isJumpEnable = false;
	}

	public void EnableJump()
	{
		_isJumpEnable = true;
	}

	public void StopControl()
	{
		_isControl = false;
	}
	public void StartControl()
	{
		_isControl = true;
	}

	public void StartForceShift()
	{
		_forceShift = true;
	}
	public void StopForceShift()
	{
		_forceShift = false;
	}
	public void StartForceMaxShift()
	{
		_forceMaxShist = true;
	}
	public void StopForceMaxShift()
	{
		_forceMaxShist = false;
	}

	public void OnEnable()
	{
		StartCoroutine(Init());
	}

	IEnumerator Init()
	{
		// Spline queries are only meaningful after Curvy finishes initialising, so setup waits
		// frame by frame.
		while (!MainSpline.IsInitialized)
		{
			yield return null;
		}
		transform.position = MainSpline.Interpolate(0);

		Inverse = false;

		StartMove();
		StartControl();
		StopForceMaxShift();

		CurSpeed = MaxSpeed;

		ObstacleTF = ObstacleDistance / MainSpline.Length;

		OurObstacles = ParentObstacles.GetComponentsInChildren<Obstacle>().ToList();
		// Obstacles with ShowIcon off are dropped here and never get a HUD icon.
		OurObstacles.RemoveAll((obstacle) => !obstacle.ShowIcon);
		foreach(Obstacle obstacle in OurObstacles)
		{
			obstacle.SplineTF = MainSpline.GetNearestPointTF(obstacle.transform.position);
		}
		OurObstacles.Sort((obstacle, obstacle1) =>
		{
			return Comparer<float>.Default.Compare(obstacle.SplineTF, obstacle1.SplineTF);
		});
		// Ten hidden icons form the pool; obstacles beyond the tenth in range get no icon.
		for (int i = 0; i < 10; i++)
		{
			GameObject go = Instantiate(PrefabUi);
			go.transform.SetParent(ParentUi.transform, false);
			go.SetActive(false);
			Icons.Add(go.GetComponent<Image>());
		}

		// The borders start hidden; ProccessUi shows them only while Inverse is set.
		BorderLeft = Instantiate(PrefabBorderLeft).GetComponent<Image>();
		BorderLeft.transform.SetParent(ParentUi.transform, false);
		BorderLeft.gameObject.SetActive(false);
		BorderRight = Instantiate(PrefabBorderRight).GetComponent<Image>();
		BorderRight.transform.SetParent(ParentUi.transform, false);
		BorderRight.gameObject.SetActive(false);
	}

	private void Update()
	{
		// Order matters: the debug text is cleared before the three steps append to it.
		if (!_isMove)
		{
			return;
		}

		ClearDebText();

		ProccessMove();
		ProccessHeight();
		ProccessUi();
	}

	void ProccessUi()
	{
		if (Icons.Count > 0)
		{
			// ребузим машину
			float curPoint = MainSpline.GetNearestPointTF(transform.position);
			Vector3 anchor = MainSpline.InterpolateFast(curPoint);
			Vector3 anchorTangent = MainSpline.GetTangent(curPoint);
			Vector3 controlPosition = transform.position;
			controlPosition.y = anchor.y;
			// Positive cross-product y means right of the spline direction, so controlDistance *
			// controlSide is a signed lateral offset with left negative (Mathf.Sign(0) gives +1).
			float controlSide = Mathf.Sign(Vector3.Cross(anchorTangent, controlPosition - anchor).y);
			float controlDistance = Vector3.Distance(controlPosition, anchor);

			// ребузим препятствия
			nearObstacles.Clear();
			foreach (Obstacle obstacle in OurObstacles)
			{
				// The window is exclusive at both ends, so an obstacle exactly at the vehicle's TF
				// is not shown.
				if((obstacle.SplineTF > curPoint) && (obstacle.SplineTF < curPoint + ObstacleTF))
				{
					nearObstacles.Add(obstacle);
				}

				if(obstacle.SplineTF > curPoint + ObstacleTF)
				{
					break;
				}
			}

			int i = 0;
			ShowDebText("nearObstacles.c=" + nearObstacles.Count);
			foreach (Obstacle obstacle in nearObstacles)
			{
				// расчеты по препятствию
				Vector3 position = obstacle.transform.position;
				Vector3 point = MainSpline.InterpolateFast(obstacle.SplineTF);
				Vector3 tangent = MainSpline.GetTangent(obstacle.SplineTF);
				position.y = point.y;
				float side = Mathf.Sign(Vector3.Cross(tangent, position - point).y);
				float distance = Vector3.Distance(position, point);

				if (i < 10)
				{
					Icons[i].gameObject.SetActive(true);
					RectTransform tran = (RectTransform)Icons[i].transform;
					Vector2 pos = tran.anchoredPosition;

					// The icon's x runs from just off the right edge (t = 0) to just off the left
					// edge (t = 1). With UiShiftDis 15, equal offsets give t = 0.5 (centre), and
					// the vehicle 15 units further right than the obstacle gives t = 1.
					pos.x = Mathf.LerpUnclamped(Screen.width / 2 + tran.sizeDelta.x / 2, -Screen.width / 2 - tran.sizeDelta.x / 2, ((controlDistance * controlSide - distance * side) + UiShiftDis) / UiShiftDis / 2);
										
					if (Inverse)
					{
						pos.x *= -1;
					}

					tran.anchoredPosition = pos;
					Color color = Icons[i].color;
					// The icon fades as the obstacle nears the window's far end: halfway through
					// ObstacleTF gives alpha 0.5, and right at the vehicle gives 1.
					color.a = Mathf.Lerp(1, 0, (obstacle.SplineTF - curPoint)/ ObstacleTF);

					Icons[i].color = color;
				}
					
				i += 1;
			}

			// Icons left unused this frame are hidden.
			for (; i < 10; i++)
			{
				Icons[i].gameObject.SetActive(false);
			}
			
			if (Inverse)
			{
				BorderRight.gameObject.SetActive(true);
				BorderLeft.gameObject.SetActive(true);
				// left
				{
					RectTransform tran = (RectTransform)BorderLeft.transform;
					Vector2 pos = tran.anchoredPosition;

					// The left border uses offset +MaxShift and the right uses -MaxShift. With the
					// vehicle centred and MaxShift equal to UiShiftDis, t = 0 for the left border,
					// which lands at the right edge before the inverse flip moves it left.
					pos.x = Mathf.LerpUnclamped(Screen.width / 2 + tran.sizeDelta.x / 2, -Screen.width / 2 - tran.sizeDelta.x / 2, ((controlDistance * controlSide - MaxShift * 1) + UiShiftDis) / UiShiftDis / 2);

					if (Inverse)
					{
						pos.x *= -1;
					}

					tran.anchoredPosition = pos;
				}

				// right
				{
					RectTransform tran = (RectTransform)BorderRight.transform;
					Vector2 pos = tran.anchoredPosition;

					pos.x = Mathf.LerpUnclamped(Screen.width / 2 + tran.sizeDelta.x / 2, -Screen.width / 2 - tran.sizeDelta.x / 2, ((controlDistance * controlSide - MaxShift * -1) + UiShiftDis) / UiShiftDis / 2);

					if (Inverse)
					{
						pos.x *= -1;
					}

					tran.anchoredPosition = pos;
				}
			}
			else
			{
				if(BorderRight != null)
					BorderRight.gameObject.SetActive(false);
				if(BorderLeft != null)
					BorderLeft.gameObject.SetActive(false);
			}
		}
	}

	void ProccessMove()
	{
		if (STTTTOP)
		{
			return;
		}

		float axis = Input.GetAxis("Horizontal");

		if (!_isControl)
		{
			axis = 0;
		}
		
		ShowDebText("axis=" + axis);

		if (Inverse)
		{
			axis *= -1;
		}

		Vector3 controlPosition = transform.position;
		// Dropping the position to the spline's height before the second nearest-point query keeps
		// the hover height out of the lateral measurement.
		controlPosition.y = MainSpline.Interpolate(MainSpline.GetNearestPointTF(transform.position)).y;
		float curPoint = MainSpline.GetNearestPointTF(controlPosition);
		Vector3 anchor = MainSpline.Interpolate(curPoint);
		Vector3 anchorTangent = MainSpline.GetTangent(curPoint);
		Vector2 anchor2 = new Vector2(anchor.x, anchor.z);
		Vector2 currentShift2 = new Vector2(transform.position.x, transform.position.z);
		Vector3 currentShift3 = new Vector3(transform.position.x, anchor.y, transform.position.z);
		// isLeft matches the sign convention in ProccessUi: a negative cross-product y means left
		// of the tangent.
		bool isLeft = Vector3.Cross(anchorTangent, currentShift3 - anchor).y < 0;
		float dis = Vector2.Distance(currentShift2, anchor2);
		float currentShift = dis;
		if (isLeft)
		{
			currentShift = -currentShift;
		}

		// Without player control, forced shift steers toward the signed offset ForceShift. With
		// ForceShift 2, an offset of -3 steers right (axis 1) and an offset of 5 steers left.
		if (!_isControl && _forceShift)
		{
			if((dis * (isLeft?-1:1)) < ForceShift)
			{
				axis = 1;
			}
			else
			{
				axis = -1;
			}
		}

		ShowDebText("currentShift=" + currentShift);
		// Within 0.5 of MaxShift, input pushing further outward is zeroed. With MaxShift 15, an
		// offset of -14.7 with axis -1 becomes axis 0.
		if ((MaxShift - Mathf.Abs(currentShift)) < 0.5f)
		{
			if(((axis < 0) && isLeft) || ((axis > 0) && !isLeft))
			{
				axis = 0;
			}
		}

		_curSideSpeed = Mathf.MoveTowards(_curSideSpeed, axis * MaxSideSpeed, AccSide * Time.deltaTime);
		ShowDebText("_curSideSpeed=" + _curSideSpeed);
		ShowDebText("dis=" + dis);
		// Force-max-shift is a hard stop: beyond MaxShift, any side speed heading outward is
		// cancelled outright rather than eased.
		if(_forceMaxShist && (dis > MaxShift))
		{
			if ((isLeft && (_curSideSpeed < 0)) || (!isLeft && (_curSideSpeed > 0)))
			{
				_curSideSpeed = 0;
			}
		}

		// This is how speed recovers after HitObstacle cuts CurSpeed, rising at AccSpeed per
		// second.
		CurSpeed = Mathf.MoveTowards(CurSpeed, MaxSpeed, AccSpeed * Time.deltaTime);


		_curRotZ = Mathf.MoveTowards(_curRotZ, -1 * axis, AccRotZSpeed * Time.deltaTime);

		// Read before LookAt so the final rotation keeps the previous pitch while taking yaw from
		// the spline tangent.
		Vector3 eulerRot = transform.localEulerAngles;

		transform.LookAt(transform.position + anchorTangent);

		eulerRot.y = transform.localEulerAngles.y;
		// Because |_curRotZ| never exceeds 1, this is linear: _curRotZ -0.5 with MaxAngle 15 gives
		// -7.5 degrees.
		eulerRot.z = Mathf.Lerp(0, MaxAngle, Mathf.Abs(_curRotZ) / 1) * Mathf.Sign(_curRotZ);

		// Right is flattened to the horizontal so sideways motion never adds climb or sink.
		Vector3 rigthNormalized = Vector3.ProjectOnPlane(transform.right, Vector3.up).normalized;

		transform.Translate((anchorTangent * CurSpeed + rigthNormalized * _curSideSpeed) * Time.deltaTime, Space.World);

		Vector3 controlPosition2 = transform.position;
		controlPosition2.y = MainSpline.Interpolate(MainSpline.GetNearestPointTF(transform.position)).y;
		float curPoint2 = MainSpline.GetNearestPointTF(controlPosition2);
		Vector3 anchorTangent2 = MainSpline.GetTangent(curPoint2);
		float angle = Vector3.Angle(anchorTangent2, anchorTangent);
		float side = Mathf.Sign(Vector3.Cross(anchorTangent2, anchorTangent).y);
		
		// The bend between the old and new tangents maps to at most MaxMachineAngleSplineTurn
		// degrees. With defaults, a 0.5-degree bend gives 5 × 0.5 = 2.5 degrees, signed toward the
		// turn.
		_currentSplineAngle = Mathf.MoveTowards(_currentSplineAngle, MaxMachineAngleSplineTurn * Mathf.Clamp01(angle / AngleSplineTurn) * side, AccSplineAngle);
		eulerRot.z += _currentSplineAngle;

		transform.localRotation = Quaternion.Euler(eulerRot);
	}

	/// <summary>
	/// Previous frame's ground hit; it stays null until the first hit, which only records the
	/// point.
	/// </summary>
	Vector3? lastGround;

	public LayerMask IgnoreLayerRaycastGround;

	void ProccessHeight()
	{
		RaycastHit hit;
		// The ray starts 3 units above the vehicle. Subtracting the ignore mask from int.MaxValue
		// clears its bits, so layers 0 to 30 named in the mask are skipped.
		if(Physics.Raycast(transform.position + Vector3.up * 3, Vector3.down, out hit, 500, int.MaxValue - IgnoreLayerRaycastGround.value))
		{
			ShowDebText("Raycast down name=" + hit.transform.name + " " + hit.point.ToString());

			if (lastGround == null)
			{
				lastGround = hit.point;
				return;
			}

			// dY is the ground's rise since the previous frame's hit.
			float dY = hit.point.y - lastGround.Value.y;
			lastGround = hit.point;

			float curHeight = transform.position.y - hit.point.y;
			// Hover force is 0 at Height and 2 at the ground; for example, Height 5 and curHeight
			// 2.5 gives 1. It is clamped to 0–3.
			float hovForc = (Height - curHeight) / Height * 2;
			// Uses Height + 1, so dust still emits at exactly Height (0.4 × DustEmissionRate when
			// Height is 5).
			float curHovForc = (Height + 1 - curHeight) / Height * 2;

			hovForc = Mathf.Clamp(hovForc, 0, 3);

			float dYspeed = dY / Time.deltaTime;

			// Clamping to 0–50 ignores falling ground and caps sudden rises.
			dYspeed = Mathf.Clamp(dYspeed, 0, 50);

			if (curHeight > Height)
			{
				// Above hover height the vehicle falls, accelerating at 9.8 × Gravitation toward
				// -50. _saveSpeed only feeds the debug text.
				_curVerSpeed = Mathf.MoveTowards(_curVerSpeed, -50, 9.8f * Time.deltaTime * Gravitation);
				_saveSpeed = _curVerSpeed;
			}
			else
			{
				Dust.Emit((int)(DustEmissionRate * curHovForc));

				// Below MinHeight the vehicle is snapped back to MinHeight and given an upward
				// speed of 5.
				if (curHeight < MinHeight)
				{
					_curVerSpeed = 5;
					Vector3 pos = transform.position;
					pos.y = hit.point.y + MinHeight;
					transform.position = pos;
				}

				if (_curVerSpeed < 0)
				{
					// While falling, the push toward 10 grows with fall speed and ground rise. At
					// -2 with flat ground, the rate is (9.8 + 20) × SpringDown per second.
					_curVerSpeed = Mathf.MoveTowards(_curVerSpeed, 10, (9.8f - (_curVerSpeed * 10) + dYspeed * hovForc) * Time.deltaTime * SpringDown);
				}
				else
				{
					startTimeGround = -1;
					// While rising, the rate scales with hovForc, so at exactly Height (hovForc 0)
					// the speed stops changing.
					_curVerSpeed = Mathf.MoveTowards(_curVerSpeed, Mathf.Max(dYspeed, 10), (dYspeed * 0.1f + 9.8f) * Time.deltaTime * hovForc * 0.3f);
				}
			}

			// A jump needs jumping enabled, the vehicle within Height + 0.5 of the ground and the
			// cooldown spent.
			if (_isJumpEnable && curHeight < Height + 0.5f && _currentCooldownJump <= 0.01f && Input.GetButtonDown("Jump"))
			{
				_curVerSpeed = JumpSpeed;
				_currentCooldownJump = CooldownJump;
			}

			// The cooldown only counts down on frames where the first ray hits ground.
			_currentCooldownJump = Mathf.Clamp(_currentCooldownJump - Time.deltaTime, 0, 1000);


			ShowDebText("curHeight = " + curHeight);
			ShowDebText("_saveSpeed=" + _saveSpeed);
			ShowDebText("_curVerSpeed=" + _curVerSpeed);
			ShowDebText("_up=" + Vector3.Project(CurSpeed * transform.forward, Vector3.up).sqrMagnitude);

			transform.Translate(_curVerSpeed * Time.deltaTime * Vector3.up, Space.World);

		}
		else
		if(Physics.Raycast(transform.position + Vector3.up * 200, Vector3.down, out hit, 500, int.MaxValue - IgnoreLayerRaycastGround.value))
		{
			// Reached when the ray from 3 units up misses. A second ray from 200 units up finds
			// ground above the vehicle, which is then snapped to MinHeight over it.
			ShowDebText("Raycast up name=" + hit.transform.name + " " + hit.point.ToString());
			_curVerSpeed = 5;
			Vector3 pos = transform.position;
			pos.y = hit.point.y + MinHeight;
			transform.position = pos;
		}
		else
		{
			ShowDebText("Raycast NONE");
		}
	}

	float startTimeGround = -12;
	float startTimeGround2 = -12;
	float _saveSpeed;
	float timeFixPos = 2;

	public GameObject ParticleHitObstacle;

	public GameObject ParticleHitByDronPrefab;
	public GameObject ParentHitByDron;

	public void HitObstacle(float sideSpeed, float speedDown, Transform positionObstacle)
	{
		Vector3 pos = GetComponent<Collider>().ClosestPointOnBounds(positionObstacle.position);
		Object go = Instantiate(ParticleHitObstacle, pos, Quaternion.identity);
		Destroy(go, 5);
		// SpeedDown is the fraction removed: 0.75 turns 20 into 5, and ProccessMove then eases it
		// back toward MaxSpeed.
		CurSpeed -= CurSpeed*speedDown;
		// The knock pushes away from the obstacle: an obstacle on the vehicle's left sets a
		// rightward side speed of sideSpeed.
		bool isLeft = Vector3.Dot(positionObstacle.position - transform.position, transform.right) < 0;

		_curSideSpeed = (isLeft?1:-1) * sideSpeed;
	}

	public void HitDron()
	{
		GameObject go = Instantiate(ParticleHitByDronPrefab);
		go.transform.SetParent(ParentHitByDron.transform, false);
		go.GetComponent<ParticleSystem>().Play();

		Sound sound = go.GetComponent<Sound>();
		if (HitSounds != null && HitSounds.Length > 0 && sound != null)
		{
			// Random.Range with ints excludes the upper bound, so any clip in HitSounds can play.
			sound.Play(HitSounds[Random.Range(0, HitSounds.Length)], false);
		}

		Destroy(go, 5);
	}
}
