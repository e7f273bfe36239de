/// <summary>
/// World (nation war) definitions.
/// </summary>
public class IWorld
{
    /// <summary>
    /// The five nations, the same numbers as GlobalScript.Nation_W, Nation_C, Nation_O, Nation_H and
    /// Nation_G: the three kingdoms, then the two rebel nations.
    /// </summary>
    public enum NATION_TYPE
    {
        NATION_0 = 0,
        NATION_1 = 1,
        NATION_2 = 2,
        MONSTER = 3,
        DEVIL = 4,
    }
}
