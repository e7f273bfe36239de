/// <summary>
/// Plain data holders for quest progress, NPC results and quest rewards. Each constructor sets only
/// scalar fields, so the reward arrays always come from their initializers as five zero-filled
/// slots.
/// </summary>
public class QuestInfo
{
	public int		questId_;
	public int		missionType_;
	public int		difficulty_;
	public int		currentMastery_;
	public int		completion_;
	
	public QuestInfo()
	{
		questId_				= 0;
		missionType_			= 0;
		// difficulty_ starts at 1 while the other quest fields start at 0.
		difficulty_				= 1;
		currentMastery_			= 0;
		completion_				= 0;
	}
}

public class QuestNpcResultInfo
{
	public int						npcId_								= 0;
	public int						resultType_							= 0;
	/// <summary>
	/// resultValue_ starts at 1 while npcId_ and resultType_ start at 0.
	/// </summary>
	public int						resultValue_						= 1;
	
	public QuestNpcResultInfo()
	{
		npcId_								= 0;
		resultType_							= 0;
		resultValue_						= 1;
	}
}

public class QuestResultInfo
{
	public int						money_								= 0;
	public int						level_								= 1;
	public int						exp_								= 0;
	public int						getGeneralCnt_						= 0;
	public int						getItemCnt_							= 0;
	/// <summary>
	/// Each general and item array has five slots, none of them touched by the constructor.
	/// </summary>
	public long[]					getGeneralDbIds_					= new long[5];
	public int[]					getGeneralIds_						= new int[5];

		public int[]				getGeneralSkillIds_					= new int[5];
		public int[]				getGeneralClass_					= new int[5];
		public int[]				getGeneralLevel_					= new int[5];
		public int[]				getGeneralExp_						= new int[5];

	public long[]					getItemDbIds_						= new long[5];
	public int[]					getItemIds_							= new int[5];
	
	public QuestResultInfo()
	{
		money_								= 0;
		level_								= 1;
		exp_								= 0;
		getGeneralCnt_						= 0;
		getItemCnt_							= 0;
	}
}
