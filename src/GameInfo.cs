/// <summary>
/// Fixed sizes of the mission menu.
/// </summary>
public class GameInfo
{
    // Secret mission slots (GlobalManager.secretMissionIds_g and secretMissionRemainTimes_g hold 4).
    public const int MAX_SECRET_MISSION_COUNT = 4;
    // Slot bars of the mission menu: at most five episodes a year and five stages an episode.
    public const int MAX_SLOT_MENU = 5;
}
