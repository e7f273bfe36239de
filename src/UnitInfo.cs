/// <summary>
/// Field defaults and the constructor both set values; unitMaxGrade_, arrays and worldTeam indexes
/// are left at their field defaults apart from those the constructor repeats.
/// </summary>
public class UnitInfo
{
	public int		id_						= 0;					// 범용 아이디 or 장비 아이디 ( 장비 NULL )
	public long		dbId_					= 0;					// DB 아이디
	public long		friendUId_				= 0;					// 친구 UID
	public int		cost_					= 1;					// 이 국가의 비용이 현재 이 유닛 갯수보다 적으면 초과 경고
	public string	generalName_			= string.Empty;			// 범용 닉네임
	public int		year_					= 184;					// 범용 연도
	public int		unitClass_				= 0;			// 클래스
	public int		unitGrade_				= 1;					// 스타등급
	public int		unitMaxGrade_			= 0;					// 스타등급
	public int		unitNation_				= 4;					// 범용 국가
	public int		unitCategory_			= 0;					// 범용 카테고리
	public int		price_					= 0;					// 범용 돈, 아이템 판매 가격
	public int 		gainExp_				= 0;					// 소모시 얻는 경험치
	public int 		totalGainExp_			= 0;					// 소모시 얻는 경험치 총점
	public int		dungeonFlag_			= 0;					// 등장유무
	public int		worldTeamIndex_			= 0;					// 팀번호, 별이 없으면 -1
	public int		worldTeamPositionIndex_	= 0;					// 팀 내 위치번호, 별이 없으면 -1
	public float	moveVelocity_			= 0;					// 이동 속도
	public float	moveFactor1_			= 0;					// 이동 속도 팩터1
	public float	moveFactor2_			= 0;					// 이동 속도 팩터2
	public int		maxTroopsPoint_			= 0;					// 최대 병력
	public int		startTroopsPoint_		= 0;					// 시작 병력
	public int		troopsPoint_			= 0;					// 병력
	public float	sightRange_				= 0;					// 시야 범위
	public float	sightFactor1_			= 0;					// 시야 범위 팩터1
	public float	sightFactor2_			= 0;					// 시야 범위 팩터2
	public float	attackRange_			= 0;					// 공격 범위
	public float	attackVelocity_			= 0;					// 공격 속도
	public float	attackSpeedFactor1_		= 0;					// 공격 속도 팩터1
	public float	attackSpeedFactor2_		= 0;					// 공격 속도 팩터2
	public float	attackFlyVelocity_		= 0;					// 공격 비행 속도
	public int		attackPoint_			= 0;					// 공격력
	public float	skillAttackItemFactor_	= 0;					// 책략 공격력 팩터3(장비)
	public float	skillAttackFactor1_		= 0;					// 책략 공격력 팩터1
	public float	skillAttackFactor2_		= 0;					// 책략 공격력 팩터2
	public int		skillDefensePoint_		= 0;					// 책략 방어력
	public float	skillDefenseFactor1_	= 0;					// 책략 방어력 팩터1
	public float	skillDefenseFactor2_	= 0;					// 책략 방어력 팩터2
	public int		meleDefensePoint_		= 0;					// 근접 방어력
	public float	meleDefenseItemFactor_	= 0;					// 근접 방어력 팩터3(장비)
	public int		rangeDefensePoint_		= 0;					// 원거리 방어력
	public float	rangeDefenseItemFactor_	= 0;					// 원거리 방어력 팩터3(장비)
	public float	meleDefenseFactor1_		= 0;					// 근접 방어력 팩터1
	public float	rangeDefenseFactor1_	= 0;					// 원거리 방어력 팩터1
	public float	meleDefenseFactor2_		= 0;					// 근접 방어력 팩터2
	public float	rangeDefenseFactor2_	= 0;					// 원거리 방어력 팩터2
	public float	attackFactor1_			= 0;					// 공격력 팩터1
	public float	attackFactor2_			= 0;					// 공격력 팩터2
	public float	skillCoolDownFactor_	= 0;					// 책략 쿨 다운 팩터
	public int		battlePower_			= 0;					// 전투력
	public bool		bInSight_				= false;				// 시야 내
	public int		positionIndex_			= 0;					// 위치
	public bool		bBoss_					= false;				// 보스
	public int		condition_				= 0;					// 상태
	public int		criticalRate_			= 0;					// 치명타 비율
	public int		criticalFactor1_		= 0;					// 치명타 팩터1
	public int		criticalFactor2_		= 0;					// 치명타 팩터2
	public bool		bRangeUnit_				= false;				// 원거리 병종
	public bool		bLock_					= false;				// 잠금
	/// <summary>
	/// Five entries, in the order the trailing comment lists; other five-slot arrays here follow
	/// the same count.
	/// </summary>
	public int[]	totalAbility_			= new int[5];	// 능력치(무력,지력,통솔력,정치력,매력)
	public int		levelRemainPoint_		= 0;					// 인물 레벨업 포인트
	public int		useSkillId_				= 0;					// 인물이 쓰는 책략 아이디
	public int		useSkillSpendMp_		= 0;					// 인물이 쓰는 책략 사용 탄
	public int		currentExp_				= 0;					// 현재 경험치
	public int		totalExp_				= 0;					// 총 경험치
	public int		level_					= 1;					// 레벨
	
	/// <summary>
	/// Five entries, one per team slot, matching teamSlotCnt_ style counts elsewhere.
	/// </summary>
	public int[]	teamIndex_					= new int[5];					// 팀번호, 별이 없으면 -1
	public int[]	teamPositionIndex_			= new int[5];					// 팀 내 위치번호, 별이 없으면 -1
	
	public int[]	levelPoint_							= new int[5];						// 능력치별 투자 포인트
	
	public int		generalUpCnt_						= 0;						// 금단의 힘에 의해 별 상승 횟수
	public int		sameGeneralUpCnt_					= 0;						// 하나의 인물 최대 별에 도달하면 ++, 별 1개 수치
	public int		maxGradeUpExceptionGeneralCnt_		= 0;						// 최대 등급일때 상승 시킨 범용의 숫자
	public int[] 	maxGradeCategoryUpCnt_				= new int[5];			// 최대 스타 등급이 될때 마다 증가 카테고리
	
	public int		leaderSkillLevel_					= 1;
	public int		activeSkillLevel_					= 1;
	
	public float	skillTime_							= 0;	// 스킬 발동 시간, 적 에디터 전용 데이터
	
	// 장비 정보
	public ItemInfo[] equipItemInfos_			= new ItemInfo[3];
	public int[]	equipItemIds_				= new int[3];							// 장착 중인 장비 ID 저장
	
	public UnitInfo()
	{
		id_								= 0;
		dbId_							= 0;
		friendUId_						= 0;
		cost_							= 1;
		generalName_					= string.Empty;
		year_							= 184;
		unitClass_						= 0;
		unitGrade_						= 1;
		unitNation_						= 4;
		unitCategory_					= 0;
		price_							= 0;
		gainExp_						= 0;
		totalGainExp_					= 0;
		dungeonFlag_					= 0;
		moveVelocity_					= 0.0f;					// 이동 속도
		moveFactor1_					= 0.0f;					// 이동 속도 팩터1
		moveFactor2_					= 0.0f;					// 이동 속도 팩터2
		maxTroopsPoint_					= 0;					// 최대 병력
		startTroopsPoint_				= 0;					// 시작 병력
		troopsPoint_					= 0;					// 병력
		sightRange_						= 0.0f;					// 시야 범위
		sightFactor1_					= 0.0f;					// 시야 범위 팩터1
		sightFactor2_					= 0.0f;					// 시야 범위 팩터2
		attackRange_					= 0.0f;					// 공격 범위
		attackVelocity_					= 0.0f;					// 공격 속도
		attackSpeedFactor1_				= 0.0f;					// 공격 속도 팩터1
		attackSpeedFactor2_				= 0.0f;					// 공격 속도 팩터2
		attackFlyVelocity_				= 0.0f;					// 공격 비행 속도
		attackPoint_					= 0;					// 공격력
		skillAttackItemFactor_			= 0.0f;					// 책략 공격력 팩터3(장비)
		skillAttackFactor1_				= 0.0f;					// 책략 공격력 팩터1
		skillAttackFactor2_				= 0.0f;					// 책략 공격력 팩터2
		skillDefensePoint_				= 0;					// 책략 방어력
		skillDefenseFactor1_			= 0.0f;					// 책략 방어력 팩터1
		skillDefenseFactor2_			= 0.0f;					// 책략 방어력 팩터2
		meleDefensePoint_				= 0;					// 근접 방어력
		meleDefenseItemFactor_			= 0.0f;					// 근접 방어력 팩터3(장비)
		rangeDefensePoint_				= 0;					// 원거리 방어력
		rangeDefenseItemFactor_			= 0.0f;					// 원거리 방어력 팩터3(장비)
		meleDefenseFactor1_				= 0.0f;					// 근접 방어력 팩터1
		rangeDefenseFactor1_			= 0.0f;					// 원거리 방어력 팩터1
		meleDefenseFactor2_				= 0.0f;					// 근접 방어력 팩터2
		rangeDefenseFactor2_			= 0.0f;					// 원거리 방어력 팩터2
		attackFactor1_					= 0.0f;					// 공격력 팩터1
		attackFactor2_					= 0.0f;					// 공격력 팩터2
		skillCoolDownFactor_			= 0.0f;					// 책략 쿨 다운 팩터
		battlePower_					= 0;					// 전투력
		bInSight_						= false;				// 시야 내
		positionIndex_					= 0;					// 위치
		bBoss_							= false;				// 보스
		condition_						= 0;					// 상태
		criticalRate_					= 0;					// 치명타 비율
		criticalFactor1_				= 0;					// 치명타 팩터1
		criticalFactor2_				= 0;					// 치명타 팩터2
		bRangeUnit_						= false;				// 원거리 병종
		bLock_							= false;				// 잠금
		useSkillId_						= 0;
		useSkillSpendMp_				= 0;
		currentExp_						= 0;
		totalExp_						= 0;
		level_							= 1;
		generalUpCnt_					= 0;
		levelRemainPoint_				= 0;
		sameGeneralUpCnt_				= 0;
		maxGradeUpExceptionGeneralCnt_	= 0;
		
		leaderSkillLevel_				= 1;
		activeSkillLevel_				= 1;
		
		// Slots start empty; code reading them must allow null.
		equipItemInfos_[0]	= null;
		equipItemInfos_[1]	= null;
		equipItemInfos_[2]	= null;
		
		skillTime_						= 0;
		
		worldTeamIndex_					= 0;
		worldTeamPositionIndex_			= 0;
	}
}
