/// <summary>
/// Event-name string constants for achievement updates and unlocks.
/// </summary>
public class EventsDispatcherEventList
{
	//achivements
	public const string ACHIVEMENT_UPDATED = "AchivementUpdated";
	public const string ACHIVEMENT_UNLOCKED = "AchivementUnlocked";
}
