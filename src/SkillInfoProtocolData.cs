/*
 * Data holders for active and leader skills, missions, NPCs, general boosts and grade-ups.
 * Constructors reset scalar fields only, while arrays and the npcs_ list come from field
 * initializers, so each instance starts with zero-filled fixed-size arrays and an empty list.
 * System.Collections.Generic is needed for MissionInfo.npcs_.
 */
using System.Collections.Generic;

public class ActiveSkillInfo
{
	public int		id_					= 0;
	public string	name_				= string.Empty;
	public int		skillType_			= 0;
	/// <summary>
	/// GeneralGuideInfoControl adds skillScale_ to a text key id to pick the scale label, and shows
	/// useMp_ on the cost line.
	/// </summary>
	public int		skillScale_			= 0;
	public int		effectType_			= 0;
	public float	coolTime_			= 0;
	public int		useType_			= 0;
	public int		useMp_				= 0;
	public int		rangeType_			= 0;
	public int		timeType_			= 0;
	public float	liveTime_			= 0;

	public int		levelEffectType_	= 0;

	public string	desc_				= string.Empty;
	public float[]	abilityValueList_	= new float[5];
	public float[]	levelEffectValueList_	= new float[5];
	
	/// <summary>
	/// useType_ is not reset here, so it keeps its initializer value of 0.
	/// </summary>
	public ActiveSkillInfo()
	{
		id_					= 0;
		name_				= string.Empty;
		skillType_			= 0;
		skillScale_			= 0;
		effectType_			= 0;
		coolTime_			= 0;
		rangeType_			= 0;
		useMp_				= 0;
		rangeType_			= 0;
		timeType_			= 0;
		liveTime_			= 0;
		levelEffectType_	= 0;
		desc_				= string.Empty;
	}
}

public class LeaderSkillInfo
{
	public int		id_						= 0;
	public string	name_					= string.Empty;
	public int		useCategoty_			= 0;
	public int		useNation_				= 0;
	public int		useClass_				= 0;
	public int		troopsActivate_			= 0;
	public int		troopsCnt_				= 0;
	public int		applySight_				= 0;
	public int		applyMove_				= 0;
	public int		applyAtkSpd_			= 0;
	public int		applayMelePow_			= 0;
	public int		applayRangePow_			= 0;
	public int		applayMeleDp_			= 0;
	public int		applayRangeDp_			= 0;
	public int		effectUpDown_			= 0;
	public int		effectType_				= 0;
	/// <summary>
	/// The guide panel shows desc_ as the second leader label, beneath the name with a fixed Lv.1.
	/// </summary>
	public string	desc_					= string.Empty;
	/// <summary>
	/// These three lists have five slots each and are zero-filled on creation.
	/// </summary>
	public int[]	applyAbilityList_		= new int[5];
	public int[]	applyClassList_			= new int[5];
	public float[]	levelValueList_			= new float[5];
	
	public LeaderSkillInfo()
	{
		id_						= 0;
		name_					= string.Empty;
		useCategoty_			= 0;
		useNation_				= 0;
		useClass_				= 0;
		troopsActivate_			= 0;
		troopsCnt_				= 0;
		applySight_				= 0;
		applyMove_				= 0;
		applyAtkSpd_			= 0;
		applayMelePow_			= 0;
		applayRangePow_			= 0;
		applayMeleDp_			= 0;
		applayRangeDp_			= 0;
		effectUpDown_			= 0;
		effectType_				= 0;
		desc_					= string.Empty;
	}
}

public class MissionInfo
{
	/// <summary>
	/// These fields have no initializers, so the constructor gives each scalar its starting value,
	/// with both string fields empty.
	/// </summary>
	public int						id_;
	public int						questId_;
	public int						missionType_;
	public int						year_;
	public int						epNumbers_;
	public string					epNames_;
	public int						stageNumber_;
	public string					stageName_;
	public int						landType_;
	public int						levelCnt_;
	public int						levelNumber_;
	/// <summary>
	/// buildings_ has ten slots and rations_ has five; both start zero-filled and the constructor
	/// leaves them unchanged.
	/// </summary>
	public int[]					buildings_						= new int[10];
	public int[]					rations_						= new int[5];
	public int						fixedLevel_						= 0;
	
	/// <summary>
	/// npcs_ starts empty and grows as ids are added, unlike the fixed arrays.
	/// </summary>
	public List<int>				npcs_							= new List<int>();
	
	public MissionInfo()
	{
		id_							= 0;
		questId_					= 0;
		missionType_				= 0;
		year_						= 0;
		epNumbers_					= 0;
		epNames_					= string.Empty;
		stageNumber_				= 0;
		stageName_					= string.Empty;
		landType_					= 0;
		levelCnt_					= 0;
		levelNumber_				= 0;
		fixedLevel_					= 0;
	}
}

public class NPCInfo
{
	public int						id_								= 0;
	public int						generalId_						= 0;
	public int						generalLevel_					= 0;
	public int						generalUp_						= 0;
	public int						generalTroops_					= 0;
	public int						attackPoint_					= 0;
	public int						meleDp_							= 0;
	public int						rangeDp_						= 0;
	public int						skillDp_						= 0;
	public float					skillTime_						= 0.0f;
	
	public int						aiId_							= 0;
	
	public int						generalGainRate_				= 0;
	public int						itemGainRate_					= 0;
	public int						gainItemId_						= 0;
	
	/// <summary>
	/// These three equipment arrays have three slots each, for item ids, levels and build-up
	/// counts.
	/// </summary>
	public int[]					equipItemIds_					= new int[3];
	public int[]					equipItemLevels_				= new int[3];
	public int[]					equipItemBuildUpCnts_			= new int[3];
	
	public NPCInfo()
	{
		id_							= 0;
		generalId_					= 0;
		generalLevel_				= 0;
		generalUp_					= 0;
		generalTroops_				= 0;
		attackPoint_				= 0;
		meleDp_						= 0;
		rangeDp_					= 0;
		skillDp_					= 0;
		aiId_						= 0;
		generalGainRate_			= 0;
		itemGainRate_				= 0;
		gainItemId_					= 0;
		skillTime_					= 0.0f;
	}
}

public class GeneralBoostInfo
{
	public int						boostCnt_;
	public long						generalDbId_;
	public int						generalId_;
	public int						skillId_;
	public int						generalClass_;
	
	public GeneralBoostInfo()
	{
		boostCnt_					= 0;
		generalDbId_				= 0;
		// generalId_ starts at 1, while the other fields start at 0.
		generalId_					= 1;
		skillId_					= 0;
		generalClass_				= 0;
	}
}

public class GeneralGradeUpInfo
{
		public int			generalId_;
		public int			skillId_;
		public int			generalClass_;

	
	public GeneralGradeUpInfo()
	{
		generalId_				= 0;
		skillId_				= 0;
		// generalClass_ starts at 1, while the two ids start at 0.
		generalClass_			= 1;
	}
}
