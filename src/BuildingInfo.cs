/// <summary>
/// Holds one building's stats: id, type, hit points, supply, attack point, melee and range defense
/// points, and a float attack speed, all starting at zero.
/// </summary>
public class BuildingInfo
{
	public int		id_						= 0;
	public int		type_					= 0;
	public int		hp_						= 0;
	public int		supply_					= 0;
	public int		attackPoint_			= 0;
	public int		meleDefensePoint_		= 0;
	public int		rangeDefensePoint_		= 0;
	public float	attackSpeed_			= 0;
	
	public BuildingInfo()
	{
		id_						= 0;
		type_					= 0;
		hp_						= 0;
		supply_					= 0;
		attackPoint_			= 0;
		meleDefensePoint_		= 0;
		rangeDefensePoint_		= 0;
		attackSpeed_			= 0.0f;
	}
}
