/// <summary>
/// Holds data for one general: identity, grade and maximum grade, category, nation, class, cost,
/// skill ids, price, experience given, resource file names and five base abilities. The guide panel
/// reads grade_, maxGrade_, category_, activeSkill1_ and originAbility_ indices 0 to 4. The
/// constructor leaves originAbility_ as the initializer's five zeros.
/// </summary>
public class GeneralInfo
{
	public int		id_						= 0;
	public int		year_					= 0;
	public int		sex_					= 0;
	public string	nickName_				= string.Empty;
	public string	name_					= string.Empty;
	public int		grade_					= 0;
	public int		maxGrade_				= 0;
	public int		category_				= 0;
	public int		nation_					= 0;
	public int		class1_					= 0;
	public int		cost_					= 0;
	public int		skill1_					= 0;
	public int		activeSkill1_			= 0;
	public int		price_					= 0;
	public int 		gainExp_				= 0;
	public string	resourceFileName_		= string.Empty;
	public string	iconResourceFileName_	= string.Empty;
	public int		dungeonFlag_			= 0;
	public int[]	originAbility_			= new int[5];
	
	public GeneralInfo()
	{
		id_						= 0;
		year_					= 0;
		sex_					= 0;
		nickName_				= string.Empty;
		name_					= string.Empty;
		grade_					= 0;
		maxGrade_				= 0;
		category_				= 0;
		nation_					= 0;
		class1_					= 0;
		cost_					= 0;
		skill1_					= 0;
		activeSkill1_			= 0;
		price_					= 0;
		gainExp_				= 0;
		resourceFileName_		= string.Empty;
		iconResourceFileName_	= string.Empty;
		dungeonFlag_			= 0;
		
	}
}
