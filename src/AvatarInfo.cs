/// <summary>
/// Holds one player account's state: identity, level and experience, currencies, stamina, slot
/// counts, boosts, up to five team formations, and world battle ranking and timer values. The
/// constructor writes the same starting values as the field initializers, and because a constructor
/// body runs after the initializers, a value changed in only one of the two places ends up as the
/// constructor's value. Fields the constructor leaves out, such as currentPostCastleIndex_ and
/// worldCorpsReinforcementCnt_, keep their initializer value of 0.
/// </summary>
public class AvatarInfo
{
	public long				uid_						= 0;
	public int				systemId_					= 0;
	public int				level_						= 1;
	public int				totalExp_					= 0; 
	public string			nickName_					= string.Empty;
	public int				nation_						= 0;
	public int				cash_						= 0;
	public int				money_						= 0;
	public int				stamina_					= 0;
	public int				maxStamina_					= 0;
	public int				staminaTime_				= 0;
	public int				cost_						= 0;
	public int				generalBoost_				= 0;
	public int				itemBoost_					= 0;
	/// <summary>
	/// Starting capacities are 30 general slots, 30 item slots, 10 friend slots and 3 team slots,
	/// while teamFormations_ has room for five formations.
	/// </summary>
	public int				generalSlotCnt_				= 30;
	public int				friendPoint_				= 0;
	public int				friendGetPoint_				= 0;
	public int				itemSlotCnt_				= 30;
	public int				friendSlotCnt_				= 10;
	public int				teamSlotCnt_				= 3;
	public int				selectedTeamSlotIndex_		= 0;
	public int				gainFriendPoint_			= 0;
	public int				freeRation_					= 0;
	public int				highGeneralBoost_			= 0;
	public int				useGold_					= 0;
	public int				freeAttackCnt_				= 0;
	public int				itemCintamaniCnt_			= 0;
	/// <summary>
	/// The array holds five null references, so each TeamFormationInfo must be created before its
	/// id arrays are read.
	/// </summary>
	public TeamFormationInfo[]	teamFormations_			= new TeamFormationInfo[5];
	
	//WorldBattle
	public int				currentWorldTeamSlot_		= 0;
	public int				currentPostCastleIndex_		= 0;
	public int				worldTotalRankPoint_		= 0;
	public int				worldWeekRankPoint_			= 0;
	public int				worldGainRankPoint_			= 0;
	public int				worldRankPosition_			= 0;
	public int				worldRankId_				= 0;
	public int				resetNationChangeTime_		= 0;
	public int				nextGainStipendTime_		= 0;
	public int				worldCorpsReinforcementCnt_	= 0;
	/// <summary>
	/// Like teamFormations_, this array has five null entries until filled, and it is separate from
	/// the normal formations.
	/// </summary>
	public TeamFormationInfo[]	worldTeamFormations_	= new TeamFormationInfo[5];
	public int				clearNormalQuestId_			= 0;
	
	
	public AvatarInfo()
	{
		uid_						= 0;
		systemId_					= 0;
		level_						= 1;
		totalExp_					= 0; 
		nickName_					= string.Empty;
		nation_						= 0;
		cash_						= 0; 
		money_						= 0; 
		stamina_					= 0; 
		maxStamina_					= 0;
		staminaTime_				= 0;
		cost_						= 0;
		generalBoost_				= 0;
		itemBoost_					= 0;
		generalSlotCnt_				= 30;
		friendPoint_				= 0;
		friendGetPoint_				= 0;
		itemSlotCnt_				= 30;
		friendSlotCnt_				= 10;
		teamSlotCnt_				= 3;
		selectedTeamSlotIndex_		= 0;
		gainFriendPoint_			= 0;
		freeRation_					= 0;
		highGeneralBoost_			= 0;
		useGold_					= 0;
		itemCintamaniCnt_			= 0;
		freeAttackCnt_				= 0;
		currentWorldTeamSlot_		= 0;
		worldTotalRankPoint_		= 0;
		worldWeekRankPoint_			= 0;
		worldGainRankPoint_			= 0;
		worldRankPosition_			= 0;
		worldRankId_				= 0;
		resetNationChangeTime_		= 0;
		nextGainStipendTime_		= 0;
		clearNormalQuestId_			= 0;
	}
}
