/// <summary>
/// Vibrates the gamepad for a given time, using an empty tween as the timer that stops it.
/// </summary>
public class VibrationManager
{
	static GoTween vibroTween;

	public static void DoVibration (float time, float left, float right)
	{
		if(!GameSettings.current || !GameSettings.current.vibration)
			return;
		// Removing the running tween first keeps an earlier call's completion from cutting this
		// vibration short.
		Go.removeTween(vibroTween);
		Gamepad.SetVibration(left, right);
		vibroTween = new GoTween(Go.instance, time, new GoTweenConfig(), OnComplete);
		Go.addTween(vibroTween);
	}

	static	void OnComplete (AbstractGoTween abstractGoTween)
	{
		Gamepad.SetVibration(0f, 0f);
	}
		
}
