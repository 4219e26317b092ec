public class VibrationManager
{
	static GoTween vibroTween;

	public static void DoVibration (float time, float left, float right)
	{
		// This returns when there is no current GameSettings or its vibration flag is off.
		if(!GameSettings.current || !GameSettings.current.vibration)
			return;
	}

	static	void OnComplete (AbstractGoTween abstractGoTween)
	{
		
	}
		
}
