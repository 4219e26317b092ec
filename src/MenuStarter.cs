/*
 * Runs the pause menu; the "Menu" input toggles it, and is ignored while a blur tween is running.
 * Opening freezes time, pauses playing audio, switches off chosen objects and the game's AC state,
 * and raises the blur before the panel appears. Hiding undoes each step and lowers the blur,
 * restoring the AC state when the tween completes. The cursor display, the switched-off objects
 * and the paused sources are saved on open, and HideMenu restores exactly these, so it expects an
 * earlier OpenPauseMenu.
 */
using System.Collections.Generic;
using System.Linq;
using AC;
using UnityEngine;
using X.UBlur;

public class MenuStarter : MonoBehaviour
{
	public GameObject pauseMenu;

	public Cutscene showMenuCutscene;
	public Cutscene hideMennuCutscene;

	public string[] objectsToOffNames;
	public GameObject[] toDisableOnMenu;

	public GameObject blurCanvas;
	public UBlur blur;
	public float blurAmount = 0.3f;
	public float blurTime = 0.2f;

	public GameObject[] menuScreens;

	private bool tweening;

	private JoystickInputModulesHelper joystickInput;

	private List<GameObject> namedDisableObjects = new List<GameObject>();

	private CursorDisplay displaySave;
	private void Start()
	{
		if (GameSettings.current)
		{
			GameSettings.current.LoadSettings();
		}
		blurCanvas.SetActive(false);
		// GameObject.Find returns only active objects, so names that are missing or inactive are
		// skipped.
		foreach (var item in objectsToOffNames)
		{
			var obj = GameObject.Find(item);
			if (obj)
			{
				namedDisableObjects.Add(obj);
			}
		}
		joystickInput = FindObjectOfType<JoystickInputModulesHelper>();
	}
	public void HideMenu()
	{
		// displaySave is the cursor display saved by the last OpenPauseMenu.
		Time.timeScale = 1f;
		KickStarter.cursorManager.cursorDisplay = displaySave;
		if (!joystickInput)
		{
			joystickInput = FindObjectOfType<JoystickInputModulesHelper>();
		}
		if (joystickInput)
			joystickInput.isMenu = false;
		if (hideMennuCutscene)
		{
			hideMennuCutscene.Interact();
		}
		// Reactivates only the objects switched off on open, and resumes only the sources that
		// were playing then.
		foreach (var item in namedDisableObjects)
		{
			item.SetActive(true);
		}
		
		foreach (var item in sources)
		{
			item.UnPause();
		}

		KickStarter.dialog.enabled = true;
		pauseMenu.gameObject.SetActive(false);
		var tw = new GoTween(blur, this.blurTime,
							new GoTweenConfig().onUpdate(goTween=> 
							{
								// Blur falls from blurAmount to 0 by elapsed over total time.
								// Example: 0.3 at the halfway point gives 0.15.
								blur._blurIterations = Mathf.Lerp(this.blurAmount, 0f, goTween.totalElapsedTime / goTween.totalDuration);
							}),
							(goTween) =>
							{
								Go.removeTween(goTween);
								tweening = false;
								KickStarter.stateHandler.SetACState(true);
								KickStarter.playerInput.SetTimeScale(1f);
								blurCanvas.SetActive(false);
							});
		tw.isAbsoluteTime = true;
		Go.addTween(tw);
		tw.play();
		tweening = true;
	}

	public void OpenPauseMenu()
	{
		// Does nothing while AC is disabled.
		if (KickStarter.stateHandler.isACDisabled) return;
		Time.timeScale = 0f;
		if (!joystickInput)
		{
			joystickInput = FindObjectOfType<JoystickInputModulesHelper>();
		}
		if (joystickInput)
			joystickInput.isMenu = true;
		// Saved for HideMenu, because the menu forces the cursor to always show.
		displaySave = KickStarter.cursorManager.cursorDisplay;
		KickStarter.cursorManager.cursorDisplay = CursorDisplay.Always;
		foreach (var item in menuScreens)
		{
			item.SetActive(false);
		}
		blurCanvas.SetActive(true);
		if (showMenuCutscene)
		{
			showMenuCutscene.Interact();
		}

		namedDisableObjects.Clear();
		// Only objects that are active now are recorded, so HideMenu will not switch on objects
		// that were already off.
		namedDisableObjects.AddRange(toDisableOnMenu.Where(e => e.activeInHierarchy));
		foreach (var item in objectsToOffNames)
		{
			var obj = GameObject.Find(item);
			if (obj && obj.activeInHierarchy)
			{
				namedDisableObjects.Add(obj);
			}
		}
		foreach (var item in namedDisableObjects)
		{
			item.SetActive(false);
		}

		// Only sources that are currently playing are paused and remembered.
		sources.Clear();
		sources.AddRange(UnityEngine.Object.FindObjectsOfType<AudioSource>());
		sources.RemoveAll(s => !s.isPlaying);
		foreach (var item in sources)
		{
			item.Pause();
		}

		KickStarter.dialog.enabled = false;
		KickStarter.stateHandler.SetACState(false);
		KickStarter.playerInput.SetTimeScale(0f);

		// The panel appears only once the blur reaches blurAmount. Until then, tweening blocks the
		// Menu input.
		var tw = new GoTween(this, this.blurTime,
							new GoTweenConfig().onUpdate(goTween=> 
							{
							blur._blurIterations = Mathf.Lerp(0f, this.blurAmount, goTween.totalElapsedTime / goTween.totalDuration);
							}),
							(goTween) =>
							{
								tweening = false;
								Go.removeTween(goTween);
								pauseMenu.gameObject.SetActive(true);
							});
		tw.isAbsoluteTime = true;
		Go.addTween(tw);
		tw.play();
		tweening = true;
	}
	private List<AudioSource> sources = new List<AudioSource>();
	private void Update()
	{
		if (Input.GetButtonDown("Menu") && !tweening)
		{
			// Open or close is decided by whether the panel is active, not by the tweening flag.
			if (!pauseMenu.activeInHierarchy)
			{
				OpenPauseMenu();
			}
			else
			{
				HideMenu();
			}
		}
	}

	public void LoadMainMenu()
	{
		// AC state is turned back on first, because opening the pause menu turned it off.
		KickStarter.stateHandler.SetACState(true);
		AsyncLoader.loadingSceneName = "!MainMenu";
		var sceneInfo = new SceneInfo();
		sceneInfo.name = "AsyncLoading";
		KickStarter.sceneChanger.ChangeScene(sceneInfo, false);
	}
}
