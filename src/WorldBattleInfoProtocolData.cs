/// <summary>
/// Data holders for the world battle mode: board posts, castle summaries and details, opponent and
/// unit snapshots, nation ranks, ranking lists, internal affairs requests, battle records,
/// chronology events, guard lists and reinforcement lists. Each constructor resets its scalar
/// fields, while the five- and three-slot arrays come only from field initializers and start
/// zero-filled.
/// </summary>
public class BoardListInfo
{
	public long		boardId_			= 0;
	public int		nation_				= 0;
	public int		worldRankId_		= 0;
	public string	userName_			= string.Empty;
	/// <summary>
	/// recordTime_ is stored as a string rather than as a time value.
	/// </summary>
	public string	recordTime_			= string.Empty;
	public string	msg_				= string.Empty;
	
	public BoardListInfo()
	{
		boardId_			= 0;
		nation_				= 0;
		worldRankId_		= 0;
		userName_			= string.Empty;
		recordTime_			= string.Empty;
		msg_				= string.Empty;
	}
}

public class CastleSimpleInfo
{
	public int		castleId_			= 0;
	public int		ownNation_			= 0;
	public int		truceTime_			= 0;
	
	public CastleSimpleInfo()
	{
		castleId_			= 0;
		ownNation_			= 0;
		truceTime_			= 0;
	}
}

public class CastleDetailInfo
{
	/// <summary>
	/// affairLevel_ has five slots, and the remaining fields are CastleSimpleInfo's three fields
	/// plus battle and guard counts.
	/// </summary>
	public int[]	affairLevel_		= new int[5];
	public int		castleId_			= 0;
	public int		ownNation_			= 0;
	public int		truceTime_			= 0;
	public int		battleNation_		= 0;
	public int		guardCnt_			= 0;
	public int		guardBackupCnt_		= 0;
	
	public CastleDetailInfo()
	{
		castleId_			= 0;
		ownNation_			= 0;
		truceTime_			= 0;
		battleNation_		= 0;
		guardCnt_			= 0;
		guardBackupCnt_		= 0;
	}
}

public class WorldNetworkEnemyUserInfo
{
	public string	userName_					= string.Empty;
	public int		rankId_						= 0;
	/// <summary>
	/// accountLevel_ starts at 1, and affairsLevel_ holds five zero slots.
	/// </summary>
	public int		accountLevel_				= 1;
	public int[]	affairsLevel_				= new int[5];
	
	public WorldNetworkEnemyUserInfo()
	{
		userName_				= string.Empty;
		rankId_					= 0;
		accountLevel_			= 1;
	}
}

public class WorldNetworkUnitInfo
{
	public int		generalId_							= 0;
	public int		level_								= 1;
	public int		class_								= 1;
	/// <summary>
	/// The constructor runs after the field initializers and sets buildUp_ to 0, so a new instance
	/// has a build-up of 0, not 1.
	/// </summary>
	public int		buildUp_							= 1;
	public int		aiType_								= 0;
	public int[]	levelPoint_							= new int[5];
	public int		sameGeneralUpCnt_					= 0;
	public int		maxGradeUpExceptionGeneralCnt_		= 0;
	
	/// <summary>
	/// These two three-slot arrays hold item ids and their build-up values.
	/// </summary>
	public int[]	itemId_								= new int[3];
	public int[]	itemBuildUp_						= new int[3];
	
	public int[]	maxGradeCategoryUpCnt_				= new int[5];
	
	public WorldNetworkUnitInfo()
	{
		generalId_				= 0;
		level_					= 1;
		class_					= 1;
		buildUp_				= 0;
		aiType_					= 0;
		sameGeneralUpCnt_		= 0;
		maxGradeUpExceptionGeneralCnt_	= 0;
	}
}

public class WorldNationRankInfo
{
	public int		id_						= 0;
	public string	name_					= string.Empty;
	public string	desc_					= string.Empty;
	public int[]	addAbility_				= new int[5];
	
	/// <summary>
	/// desc_ and addAbility_ are not reset here and keep their initializer values.
	/// </summary>
	public WorldNationRankInfo()
	{
		id_						= 0;
		name_					= string.Empty;
	}
}

public class WorldRankListInfo
{
	public long		rankUid_					= 0;
	public int		rankPosition_				= 0;
	public int		rankId_						= 0;
	public string	name_						= string.Empty;
	public int		level_						= 1;
	public int		rankPoint_					= 0;
	
	/// <summary>
	/// rankUid_ and rankPosition_ are not reset here, and their initializers already give 0.
	/// </summary>
	public WorldRankListInfo()
	{
		rankId_						= 0;
		name_						= string.Empty;
		level_						= 1;
		rankPoint_					= 0;
	}
}

public class WorldInternalAffairsInfo
{
	public long		delItemDbId1_		= 0;
	public long		delItemDbId2_		= 0;
	/// <summary>
	/// internalAffairs_ holds five values, zero-filled on creation.
	/// </summary>
	public int[]	internalAffairs_	= new int[5];
	
	public WorldInternalAffairsInfo()
	{
		delItemDbId1_			= 0;
		delItemDbId2_			= 0;
	}
}

public class WorldBattleRecordInfo
{
	public long		battleId_			= 0;
	public int		result_				= 0;
	public int		nation_				= 0;
	public string	userName_			= string.Empty;
	public int		rankPoint_			= 0;
	
	public WorldBattleRecordInfo()
	{
		battleId_				= 0;
		result_					= 0;
		nation_					= 0;
		userName_				= string.Empty;
		rankPoint_				= 0;
	}
}


public class WorldChronologyInfo
{
	public long		chronologyId_		= 0;
	public int		day_				= 0;
	public int		nation_				= 0;
	public int		eventType_			= 0;
	public int		rankId_				= 0;
	public string	userName_			= string.Empty;
	
	public WorldChronologyInfo()
	{
		chronologyId_			= 0;
		day_					= 0;
		nation_					= 0;
		eventType_				= 0;
		rankId_					= 0;
		userName_				= string.Empty;
	}
}

public class WorldGauardListInfo
{
	public long		uid_				= 0;
	public string	userName_			= string.Empty;
	public int		rankPoint_			= 0;
	public int		state_				= 0;
	
	public WorldGauardListInfo()
	{
		uid_					= 0;
		userName_				= string.Empty;
		rankPoint_				= 0;
		state_					= 0;
	}
}

public class WorldCorpsReinforcementInfo
{
	public long		uid_				= 0;
	public string	userName_			= string.Empty;
	public int		rankPoint_			= 0;
	
	public WorldCorpsReinforcementInfo()
	{
		uid_					= 0;
		userName_				= string.Empty;
		rankPoint_				= 0;
	}
}
