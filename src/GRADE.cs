/// <summary>
/// Grade (star count) of a general or an item, 1 to 7; the colour of each is
/// GlobalScript.GetGradeColorStr.
/// </summary>
public enum GRADE
{
    GRADE_WHITE = 1,
    GRADE_GREEN = 2,
    GRADE_BLUE = 3,
    GRADE_PURPLE = 4,
    GRADE_ORANGE = 5,
    GRADE_RED = 6,
    GRADE_GOLD = 7,
}
