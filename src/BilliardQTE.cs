using UnityEngine;

 /// <summary>
 /// Timing-bar challenge: a line sweeps back and forth across MoveDistance, and pressing while it
 /// is inside SensitivityRegion wins. Both rectangles are measured by their centre position plus or
 /// minus half their sizeDelta width, times lossyScale to match world positions on a scaled canvas.
 /// </summary>
 public class BilliardQTE : BasePuzzle
{
	public RectTransform MovingLine;
	public RectTransform MoveDistance;
	public RectTransform SensitivityRegion;
	[Space]
	public float MoveSpeed;
	
	public AudioClip WinSound;
	public AudioClip LoseSound;
	private AudioSource asource;

	void Start ()
	{
		asource = GetComponent<AudioSource>();
		// Stays disabled until StartPuzzle, so the bar neither moves nor reads input before the
		// puzzle begins.
		this.enabled = false;
	}

	private bool movingright = true;
	void Update ()
	{
		if(movingright)
		{
			MovingLine.position += new Vector3(MoveSpeed * Time.deltaTime, 0, 0);
			if(MovingLine.position.x >= MoveDistance.position.x + MoveDistance.sizeDelta.x * MoveDistance.lossyScale.x / 2)
			{
				// Snapping to the edge keeps a large frame step from carrying the line past the
				// track.
				MovingLine.position = new Vector3(MoveDistance.position.x + MoveDistance.sizeDelta.x * MoveDistance.lossyScale.x / 2, MovingLine.position.y, MovingLine.position.z);
				movingright = false;
			}
		}
		else
		{
			MovingLine.position -= new Vector3(MoveSpeed * Time.deltaTime, 0, 0);
			if(MovingLine.position.x <= MoveDistance.position.x - MoveDistance.sizeDelta.x * MoveDistance.lossyScale.x / 2)
			{
				MovingLine.position = new Vector3(MoveDistance.position.x - MoveDistance.sizeDelta.x * MoveDistance.lossyScale.x / 2, MovingLine.position.y, MovingLine.position.z);
				movingright = true;
			}
		}

		// A press in any frame settles the puzzle at once, and Win or Lose then disables this
		// component.
		if(Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.JoystickButton0))
		{
			if(MovingLine.position.x >= SensitivityRegion.position.x - SensitivityRegion.sizeDelta.x * SensitivityRegion.lossyScale.x / 2
				&& MovingLine.position.x <= SensitivityRegion.position.x + SensitivityRegion.sizeDelta.x * SensitivityRegion.lossyScale.x / 2)
			{
				if(WinSound != null)
				{
					asource.PlayOneShot(WinSound);
				}
				Win();
			}
			else
			{
				if(LoseSound != null)
				{
					asource.PlayOneShot(LoseSound);
				}
				Lose();
			}

		}
	}

	public override void StartPuzzle ()
	{
		base.StartPuzzle ();
		this.enabled = true;
	}
	public override void Win ()
	{
		base.Win ();
		this.enabled = false;
	}
	/// <summary>
	/// Declared virtual rather than override, so it hides the base Lose instead of overriding it.
	/// </summary>
	public virtual void Lose ()
	{
		base.Lose ();
		this.enabled = false;
	}
}
