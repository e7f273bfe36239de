/// <summary>
/// Shared data types of the menus.
/// </summary>
public class GlobalData
{
    /// <summary>
    /// Mission category of the mission menu (MenuMissionUIManager.selectCategoryStep1_), the same
    /// numbers as GlobalScript.MENU_MISSION_TYPE_* and the mission table missionType: boss missions
    /// are the special menu, quarters missions the nation menu.
    /// </summary>
    public enum MissionType
    {
        NORMAL = 0,
        BOSS = 1,
        SECRET = 2,
        QUARTERS = 3,
    }
}
