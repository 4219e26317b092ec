using UnityEngine;

/// <summary>
/// Frame per second.
/// </summary>
public class FPS : MonoBehaviour
{
	
	/// <summary>
	/// Frame per second.
	/// </summary>
	private float fps;
	private float frames;

	private GUIStyle guiStyleHeader = new GUIStyle();

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		guiStyleHeader.fontSize = 14; 
		guiStyleHeader.normal.textColor = new Color(1, 1, 1);
		
		// InvokeRepeating runs on scaled time, so at timeScale 0.5 each window lasts two real
		// seconds and the count doubles.
		InvokeRepeating("UpdateFPS", 0, 1);
	}
	
	/// <summary>
	/// Update the fps.
	/// </summary>
	void UpdateFPS()
	{
		// The first reading is 0, since it runs at time 0.
		fps = frames;
		frames = 0;
	}

	/// <summary>
	/// Raises the GUI event.
	/// </summary>
	void OnGUI()
	{ 
		GUI.Label(new Rect(1, 1, 30, 30), "" + (int)fps, guiStyleHeader);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		++ frames;
	}
}
