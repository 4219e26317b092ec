/*
 * Runs a timing puzzle in which red and green tokens circle a shared centre on fixed orbits while
 * a horizontal line bounces up and down. Each press of F, Space or the first joystick button
 * clears every token inside the line's band. Clearing all red tokens wins. Each green token
 * cleared costs one health and spawns more red tokens, and running out of health loses until
 * another press restarts. Start builds the health icons and finds the smallest orbit, StartPuzzle
 * or Restart seed tokens through CreateElements and AddElement, and Update drives rotation, line
 * motion, hits, sounds and the win and lose checks every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OrbitsPuzzle : BasePuzzle
{
    public GameObject GreenElementPrefab;
    public GameObject RedElementPrefab;
    public Transform LineTransform;
    public RectTransform LineRTransform;
    public RectTransform LineSizeMarker;
    public CanvasGroup LostMessage;
    public Transform HealthParent;
    public GameObject HealthPrefab;
    public Sprite FullHealth;
    public Sprite EmptyHealth;
    public GameObject VictoryWindow;

    [Space]
    [Header("Sounds")]
    public AudioClip WinSound;
    public AudioClip LoseSound;
    public AudioClip RedHitSound;
    public AudioClip GreenHitSound;

    /// <summary>
    /// Percentage of StartingElements created green, truncated: 10 tokens at 25 gives 2 green.
    /// </summary>
    public float GreenElementsPercent;
    /// <summary>
    /// Distance the line moves each frame, not scaled by frame time, so its speed follows the frame
    /// rate.
    /// </summary>
    public float LineMoveFrequency;
    /// <summary>
    /// The line bounces between InitPos.y minus and plus this value.
    /// </summary>
    public float LineMoveDistance;
    [Tooltip("Расстояние от линии, на котором объекты считаются попавшими а линию")]
    public float LineSensitivity;
    public float MinimumElementSpeed;
    public float MaximumElementSpeed;
    /// <summary>
    /// Added, not multiplied, to CurrentSpeedMultiplyer on every press: with 0.1, five presses give
    /// 1.5 times the base speed.
    /// </summary>
    [Tooltip("Множитель скорости с каждым ходом")]
    public float SpeedMultiplyer;
    [Tooltip("Количество элементов, появляющихся в начале игры")]
    public int StartingElements;
    [Tooltip("Количество ошибок, после которых игра перезапускается")]
    public int MaxMistakes;

    /// <summary>
    /// Counts green tokens cleared; reaching MaxMistakes triggers Lose.
    /// </summary>
    private int CurrentMistakes;
    private Image sizemarkerimage;
    private bool Started;
    private bool Lost;
    /// <summary>
    /// Radius of the innermost orbit, used in Update so every orbit moves at the same linear speed.
    /// </summary>
    private float SmallestOrbit;
    /// <summary>
    /// Line's local position captured in Awake; the centre of its bounce and where OnEnable puts it
    /// back.
    /// </summary>
    private Vector3 InitPos;
    private AudioSource ASource;

    [Space]
    [Tooltip("Список орбит")]
    public List<float> Orbits = new List<float>();
    [Tooltip("Во время игры показывать область линии, в которой уничтожаются круги")]
    public bool ShowLineSensitivityInPlayMode = true;
    private float CurrentSpeedMultiplyer = 1f;
    [Tooltip("Количество красных элементов, появляющихся при попадании по зеленому")]
    public int AddRedElements = 3;
    /// <summary>
    /// Live red tokens; a started game with none left wins. StartPuzzle and Restart replace the
    /// initial value.
    /// </summary>
    private int CurrentRedElements = 1;
    private bool LineDirection = true;
    /// <summary>
    /// Entries whose transforms were destroyed stay listed until Update removes them.
    /// </summary>
    private List<RotatingElements> Elements = new List<RotatingElements>();
    [SerializeField]
    public List<Image> HealthObjects = new List<Image>();

    private Image SizeMarkerImage
    {
        get
        {
            if (sizemarkerimage == null)
            {
                sizemarkerimage = LineSizeMarker.GetComponent<Image>();
            }
            return sizemarkerimage;
        }
    }

    private void Awake()
    {
        InitPos = LineTransform.transform.localPosition;
    }

    private void Start()
    {
        ASource = GetComponent<AudioSource>();

        // Existing icons are gathered into a list, then destroyed, and one icon per allowed
        // mistake is created.
        HealthObjects.Clear();
        List<GameObject> oldHealth = new List<GameObject>();
        foreach (Transform child in HealthParent)
        {
            oldHealth.Add(child.gameObject);
        }
        for (int i = oldHealth.Count - 1; i >= 0; i--)
        {
            Destroy(oldHealth[i]);
        }
        for (int i = 0; i < MaxMistakes; i++)
        {
            GameObject health = Instantiate<GameObject>(HealthPrefab);
            health.transform.SetParent(HealthParent, false);
            HealthObjects.Add(health.GetComponent<Image>());
        }

        if (VictoryWindow != null)
        {
            VictoryWindow.SetActive(false);
        }
        else
        {
            Debug.LogWarning("Victory window not defined");
        }

        if (ShowLineSensitivityInPlayMode)
        {
            SizeMarkerImage.enabled = true;
        }
        else
        {
            SizeMarkerImage.enabled = false;
        }

        LostMessage.alpha = 0f;
        LineRTransform = LineTransform.GetComponent<RectTransform>();

        // Orbits needs at least one entry, since Orbits[0] is read unchecked.
        SmallestOrbit = Orbits[0];
        for (int i = 0; i < Orbits.Count; i++)
        {
            if (Orbits[i] < SmallestOrbit)
            {
                SmallestOrbit = Orbits[i];
            }
        }
    }

    private void Update()
    {
        if (!AC.KickStarter.stateHandler.isACDisabled)
        {
            ControlHelper.SetCursorState(false);
        }

        // With MaxMistakes 3 and CurrentMistakes 1, indices 0 and 1 show full and index 2 empty.
        for (int i = HealthObjects.Count - 1; i >= 0; i--)
        {
            if (i < MaxMistakes - CurrentMistakes)
            {
                HealthObjects[i].sprite = FullHealth;
            }
            else
            {
                HealthObjects[i].sprite = EmptyHealth;
            }
        }

        // Walks backwards so RemoveAt does not skip the entry after a removed one.
        for (int i = Elements.Count - 1; i >= 0; i--)
        {
            if (Elements[i].Element != null)
            {
                // The step in degrees shrinks with radius. With SmallestOrbit 100, speed 2 and
                // multiplier 1, a token on orbit 200 turns 1 degree per frame and covers the same
                // distance as 2 degrees on orbit 100.
                Elements[i].Element.localRotation *= Quaternion.Euler(0f, 0f, Elements[i].RotationSpeed * CurrentSpeedMultiplyer * SmallestOrbit / Elements[i].Orbit);
                // Undoes the pivot's spin on the visual so it stays upright and its axes match the
                // puzzle's for the hit test.
                Elements[i].Element.GetChild(0).rotation = transform.rotation;
            }
            else
            {
                Elements.RemoveAt(i);
            }
        }

        if (LineTransform != null && Started)
        {
            if (LineDirection)
            {
                LineTransform.localPosition += new Vector3(0f, LineMoveFrequency, 0f);
                // An overshoot is clamped to the limit before reversing, so the line never leaves
                // its range.
                if (LineTransform.localPosition.y >= InitPos.y + LineMoveDistance)
                {
                    LineTransform.localPosition = new Vector3(LineTransform.localPosition.x, InitPos.y + LineMoveDistance, LineTransform.localPosition.z);
                    LineDirection = !LineDirection;
                }
            }
            else
            {
                LineTransform.localPosition -= new Vector3(0f, LineMoveFrequency, 0f);
                if (LineTransform.localPosition.y <= InitPos.y - LineMoveDistance)
                {
                    LineTransform.localPosition = new Vector3(LineTransform.localPosition.x, InitPos.y - LineMoveDistance, LineTransform.localPosition.z);
                    LineDirection = !LineDirection;
                }
            }
        }

        bool redHit = false;
        bool greenHit = false;
        if (Started)
        {
            if (Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Joystick1Button0))
            {
                // Every press speeds up all tokens, whether or not it hits anything.
                CurrentSpeedMultiplyer += SpeedMultiplyer;
                int greenHits = 0;
                for (int i = 0; i < Elements.Count; i++)
                {
                    // The puzzle centre in the visual's own axes, negated, gives the visual's
                    // offset from the centre. Its y is then compared with the line's local y
                    // within LineSensitivity either side.
                    Vector3 position = Elements[i].Element.GetChild(0).InverseTransformPoint(transform.position) * -1f;
                    if (position.y <= LineTransform.localPosition.y + LineSensitivity)
                    {
                        if (position.y >= LineTransform.localPosition.y - LineSensitivity)
                        {
                            // A token's colour is read from its object's name, so the prefabs'
                            // names must contain RedElement or GreenElement.
                            if (Elements[i].Element.GetChild(0).name.Contains("RedElement"))
                            {
                                CurrentRedElements--;
                                redHit = true;
                            }
                            if (Elements[i].Element.GetChild(0).name.Contains("GreenElement"))
                            {
                                greenHits++;
                                CurrentMistakes++;
                                greenHit = true;
                            }
                            // Destroy is deferred, so the entry stays in Elements for now and
                            // Update removes it once its transform reads as null.
                            Destroy(Elements[i].Element.gameObject);
                        }
                    }
                }
                // Adding reds after the loop keeps the new tokens out of this press's hit test; 2
                // green hits with AddRedElements 3 add 6 reds.
                for (int i = 0; i < greenHits; i++)
                {
                    for (int j = 0; j < AddRedElements; j++)
                    {
                        AddElement(false);
                    }
                }
            }
        }

        if (greenHit)
        {
            if (GreenHitSound != null)
            {
                ASource.PlayOneShot(GreenHitSound);
            }
            else
            {
                Debug.LogWarning("Green point hit sound not defined");
            }
        }
        // The green sound takes precedence; the red one plays only when the press cleared reds
        // alone.
        if (!greenHit && redHit)
        {
            if (RedHitSound != null)
            {
                ASource.PlayOneShot(RedHitSound);
            }
            else
            {
                Debug.LogWarning("Red point hit sound not defined");
            }
        }

        // Checked before Lose can set Lost, so the press that causes a loss cannot also restart in
        // the same frame.
        if (Lost)
        {
            if (Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Joystick1Button0))
            {
                Restart();
            }
        }

        if (CurrentMistakes >= MaxMistakes && !Lost)
        {
            Lose();
        }

        // Runs after the lose check clears Started, so a press hitting the last red and the final
        // green together loses. With no reds created at all, a started game wins on its first
        // frame.
        if (Started && CurrentRedElements == 0)
        {
            Win();
        }
    }

    private void OnEnable()
    {
        // Puts the line back at the start stored in Awake, which runs before the first enable.
        LineTransform.transform.localPosition = InitPos;
    }

    public override void Lose()
    {
        // Stops hits and line motion but leaves Update enabled, so the restart key is still read.
        base.Lose();
        LostMessage.alpha = 1f;
        Started = false;
        Lost = true;
        if (LoseSound != null)
        {
            ASource.PlayOneShot(LoseSound);
        }
        else
        {
            Debug.LogWarning("Lose sound not defined");
        }
    }

    public override void StartPuzzle()
    {
        base.StartPuzzle();
        CurrentSpeedMultiplyer = 1f;
        CurrentMistakes = 0;
        LostMessage.alpha = 0f;
        // Zeroed before CreateElements, since AddElement counts each red it makes.
        CurrentRedElements = 0;
        CreateElements();
        // Turns Update back on after Win or Exit turned it off.
        enabled = true;
        Started = true;
        Lost = false;
    }

    public override void Win()
    {
        if (VictoryWindow != null)
        {
            VictoryWindow.SetActive(true);
        }
        else
        {
            Debug.LogWarning("Victory window not defined");
        }
        Started = false;
        // Disabling the component stops Update, freezing tokens and line.
        enabled = false;
        Debug.Log("Puzzle won");
        base.Win();
        if (WinSound != null)
        {
            ASource.PlayOneShot(WinSound);
        }
        else
        {
            Debug.LogWarning("Win sound not defined");
        }
    }

    public override void Exit()
    {
        base.Exit();
        Started = false;
        // Tokens are left in place; CreateElements clears them on the next start.
        enabled = false;
    }

    /// <summary>
    /// Same reset as StartPuzzle, without the base call.
    /// </summary>
    public override void Restart()
    {
        LostMessage.alpha = 0f;
        CurrentSpeedMultiplyer = 1f;
        CurrentMistakes = 0;
        CurrentRedElements = 0;
        CreateElements();
        enabled = true;
        Started = true;
        Lost = false;
    }

    public void CreateElements()
    {
        // Tokens destroyed while Update was off are still listed, with a null transform.
        for (int i = 0; i < Elements.Count; i++)
        {
            if (Elements[i].Element != null)
                Destroy(Elements[i].Element.gameObject);
        }
        Elements.Clear();

        // StartingElements 10 at 30 percent gives 3 greens first, then 7 reds, so
        // CurrentRedElements ends at 7.
        int greenCount = (int)(StartingElements * GreenElementsPercent / 100f);
        for (int i = 0; i < StartingElements; i++)
        {
            if (greenCount > 0)
            {
                AddElement(true);
                greenCount--;
            }
            else
            {
                AddElement(false);
            }
        }
    }

    private void AddElement(bool green)
    {
        // Each token is an empty pivot at the puzzle centre whose only child is the visual, set
        // out along x by the orbit radius; turning the pivot carries the visual round the circle.
        RotatingElements element = new RotatingElements();
        Elements.Add(element);

        GameObject parent = new GameObject();
        parent.name = "Element parent";
        element.Element = parent.transform;
        parent.transform.position = transform.position;
        parent.transform.rotation = transform.rotation;
        // The pivot keeps the centre position and rotation set just above.
        parent.transform.SetParent(transform.FindChild("ElementsParent"));

        // The integer Range excludes Orbits.Count; tokens on odd indices spin the opposite way.
        int orbitIndex = UnityEngine.Random.Range(0, Orbits.Count);
        element.Orbit = Orbits[orbitIndex];
        element.RotationSpeed = UnityEngine.Random.Range(MinimumElementSpeed, MaximumElementSpeed);
        if (orbitIndex % 2 != 0)
        {
            element.RotationSpeed *= -1f;
        }

        GameObject visual;
        if (green)
        {
            visual = Instantiate(GreenElementPrefab, transform.position, transform.rotation) as GameObject;
        }
        else
        {
            visual = Instantiate(RedElementPrefab, transform.position, transform.rotation) as GameObject;
            CurrentRedElements++;
        }
        visual.transform.SetParent(parent.transform);
        visual.transform.localPosition = new Vector3(Orbits[orbitIndex], 0f, 0f);
        // Random starting angle, whole degrees from 0 to 359.
        parent.transform.localRotation *= Quaternion.Euler(0f, 0f, (float)UnityEngine.Random.Range(0, 360));
    }

    private void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Element is the pivot and its child 0 is the visual; Orbit is kept for the speed scaling in
    /// Update.
    /// </summary>
    [Serializable]
    private class RotatingElements
    {
        public Transform Element;
        public float RotationSpeed;
        public float Orbit;
    }
}
