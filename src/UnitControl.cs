/*
 * Drives one battlefield unit, player-side or enemy-side depending on bPlayer_. Each physics step
 * it ticks poison damage. For living player-side units it also turns a released mouse click into a
 * target or ground destination, runs a wait/move/attack/pursuit/back state machine, deals melee
 * hits or schedules projectile volleys, and walks the unit toward destinationPosition_ with
 * generated detours around buildings. Incoming damage arrives through collision callbacks and the
 * Hit* methods, which apply defense, class matchups and skill flags before lowering troopsPoint_
 * and calling UnitDieCheck. Skills flip paired Enable/Disable flags that the damage and movement
 * code read; InitState clears them on death and resurrection.
 */
using UnityEngine;

/// <summary>
/// Start fetches UnitAIAgent and UnitSteeringBehaviorsControl from the same GameObject and adds its
/// own SimpleTimer components, so those two components must be present. unitInfo_ must already be
/// assigned when Start runs, because Start reads it.
/// </summary>
public class UnitControl : MonoBehaviour 
{
	/// <summary>
	/// Used only to cast a ray from the mouse position when a selected player unit receives a
	/// click.
	/// </summary>
	public Camera 				fieldCamera_;
	/// <summary>
	/// Reached every step through unitManager_.fieldManager_ with no null check, so it must be set
	/// before the first Update or FixedUpdate.
	/// </summary>
	public UnitManager 			unitManager_					= null;
	public UnitUIControl 		unitUIControl_					= null;
	public UnitAIAgent 			aiAgent_;
	
	public GameObject 			arrowObject_					= null;
	public GameObject			arrowFireObject_				= null;
	public GameObject 			arrowControl_					= null;
	
	/// <summary>
	/// Legacy particle emitter. Its emit flag is turned on when running starts and turned off by
	/// the delayed RunEffectDisable call.
	/// </summary>
	public ParticleEmitter		runDustEffect_					= null;
	
	/// <summary>
	/// Holds the live stats. Several methods here write back into it: attack interval, attack
	/// point, leader-skill factors, troops and sight range.
	/// </summary>
	public UnitInfo 			unitInfo_;
	/// <summary>
	/// bSelected_ gates click commands in FixedUpdate. bMoveState_ is only set to true, when a
	/// click order is issued.
	/// </summary>
	public bool					bSelected_,						bMoveState_;
	
	/// <summary>
	/// Slot number of the unit. It picks this unit's block in the pooled arrows (index_*6, plus 30
	/// for enemies) and the pooled arrow controls (index_, plus 5 for enemies), and it addresses
	/// the UI slots. Player slots 0 and 4 are treated as the leaders in UnitDieCheck and
	/// resurrection.
	/// </summary>
	public int					index_;
	public bool  				bPlayer_;
	/// <summary>
	/// moveSpeed_ is recomputed every player step from moveVelocity_ plus moveLandFactor_.
	/// moveLandFactor_ is set by SetLandMoveFactor.
	/// </summary>
	public float 				moveSpeed_,						moveLandFactor_,				unitAttackRange_;
	
	/// <summary>
	/// PlayUnitAni, SetWaitState and the alpha/visibility loops index these arrays up to
	/// animationCnt_ (5 or 1). Each array therefore needs at least that many elements.
	/// unitRenderObject2_ is touched only for the two cavalry classes.
	/// </summary>
	public Animation[] 			unitAnimation_;
	public GameObject[] 		unitObject_;
	public GameObject[]			unitRenderObject1_;
	public GameObject[]			unitRenderObject2_;
	
	/// <summary>
	/// Values stored in unitBehaviourState_. FixedUpdate branches on WAIT, MOVE and PURSUIT
	/// together, on ATTACK separately, and UnitDieCheck uses DIE to run the death handling only
	/// once.
	/// </summary>
	public const int 			STATE_WAIT						= 0; 
	public const int 			STATE_MOVE						= 1; 
	public const int 			STATE_ATTACK					= 2; 
	public const int 			STATE_DIE						= 3;
	public const int			STATE_PURSUIT					= 4;
	public const int			STATE_BACK						= 5;
	
	/// <summary>
	/// Base classes are 1–5 and their HIGH versions are 6–10. GetDemageScale and
	/// GetDemageByUnitToUnit test "&gt;= UNIT_CLASS_HIGH_SOLDIER" to tell the two tiers apart, so
	/// this numbering order must be kept. PlayUnitAni also uses UNIT_CLASS_HIGH_SIEGE (10) as the
	/// exclusive upper bound of a random range.
	/// </summary>
	public const int			UNIT_CLASS_SOLDIER				= 1;
	public const int			UNIT_CLASS_CAVALRY				= 2;
	public const int			UNIT_CLASS_ARCHER				= 3;
	public const int			UNIT_CLASS_CHOCO				= 4;
	public const int			UNIT_CLASS_SIEGE				= 5;
	public const int			UNIT_CLASS_HIGH_SOLDIER			= 6;
	public const int			UNIT_CLASS_HIGH_CAVALRY			= 7;
	public const int			UNIT_CLASS_HIGH_ARCHER			= 8;
	public const int			UNIT_CLASS_HIGH_CHOCO			= 9;
	public const int			UNIT_CLASS_HIGH_SIEGE			= 10;
	
	public float 				byPassRange_;
	/// <summary>
	/// Current attack target. Its tag, "Enemy" or "Building", decides which of the two control
	/// references below is meant to be used with it.
	/// </summary>
	public GameObject 			targetEnemy_					= null;
	public UnitControl 			targetEnemyUnitControl_			= null;
	public BuildingControl 		targetEnemyBuildingControl_		= null;
	
	/// <summary>
	/// Last object that damaged this unit. It is set only when it is currently null, and it drives
	/// the pursuit logic. Move orders clear it, and so does ClearAttackerObject, which runs 2 s
	/// after a pursuit starts.
	/// </summary>
	public GameObject 			attackerObject_					= null;
	
	private	UnitSteeringBehaviorsControl	unitSteeringBehaviorsControl_;
	/// <summary>
	/// Number of detours generated toward the current goal. At 6 the movement step gives up and the
	/// unit stops.
	/// </summary>
	private int							addByPassWayCnt_;
	/// <summary>
	/// Allows a new detour only after the previous one has been walked out (destinationCnt_ back to
	/// 0) or a fresh goal has been set. This stops a new arc being generated on every step while
	/// the unit is still blocked.
	/// </summary>
	private bool						bAddByPassWayPoint_;
	
	/// <summary>
	/// Slot 0 is the final goal. Slots 1–6 are detour waypoints, walked from 6 down to 1 before
	/// heading to slot 0. Awake allocates all seven.
	/// </summary>
	public Vector3[] 	destinationPosition_;
	/// <summary>
	/// Index into destinationPosition_ of the waypoint currently being walked toward. 0 means the
	/// final goal.
	/// </summary>
	private int			destinationCnt_;
	/// <summary>
	/// Distance to slot 0, computed at the top of each player step. It picks the speed band and is
	/// reused later in the same step to decide whether to move at all.
	/// </summary>
	private float 		destinationDistance_;
	/// <summary>
	/// True while a move is in progress, so arriving calls SetWaitState exactly once.
	/// EnableSkillDontMove also sets it to force that arrival handling.
	/// </summary>
	private bool 		prevMoveState_;
	/// <summary>
	/// bAttackReadyState_ true lets the unit auto-acquire any enemy in range; a click on a target
	/// or a plain move clears it. bPursuitReadyState_ allows chasing the attacker; a click clears
	/// it and a delayed EnablePursuitReadyState call sets it again.
	/// </summary>
	private bool 		bAttackReadyState_,				bPursuitReadyState_;
	public int			unitBehaviourState_;
	/// <summary>
	/// Un-jittered aim point written by ShootArrow. GenerateArrowControl places the damage carrier
	/// there, and CreateFireSkill spawns the fire effect there.
	/// </summary>
	private Vector3 	rangeAttackTargetPosition_;
	
	/// <summary>
	/// attackTimer_ is compared against unitInfo_.attackVelocity_, the number of seconds between
	/// attacks. supplyTimer_ paces resupply every 3 s. The four skillAttackHittedTimer_ entries
	/// pace the area-skill ticks in OnCollisionStay. Start writes entries 0–3 without allocating
	/// the array, so it must already hold at least four elements.
	/// </summary>
	public SimpleTimer 	attackTimer_						= null;
	public SimpleTimer 	supplyTimer_						= null;
	public SimpleTimer[] skillAttackHittedTimer_			= null;
	public SimpleTimer 	poisonTrapTimer_					= null;
	public SimpleTimer 	poisonHittedTimer_					= null;
	
	/// <summary>
	/// Number of animated model copies driven together: 1 for the siege classes and 5 otherwise, as
	/// set in SetUnitInfo.
	/// </summary>
	private int			animationCnt_;
	
	/// <summary>
	/// Set when "Run" starts playing. FixedUpdate uses it to switch to "Walk" once during the final
	/// approach.
	/// </summary>
	private bool		bRunAniState_;
	/// <summary>
	/// Makes a rush skill hit this unit at most once per second. DisableRushDemage clears it 1 s
	/// after a hit.
	/// </summary>
	private bool		bAlreadyRushDemage_;
	private bool		bAlreadySuicideBombDemage_;
	/// <summary>
	/// Poison trap state. The timer started on contact is compared with fPoisonTrapLifeTime_, and
	/// poisonTrapDemage_ is dealt each tick in FixedUpdate.
	/// </summary>
	private bool		bPoisonTrap_;
	private float		fPoisonTrapLifeTime_;
	private int			poisonTrapDemage_;
	
	/// <summary>
	/// The skill effect currently applied to this unit. Setting its lifeTime_ to 0 is how the code
	/// here ends it early.
	/// </summary>
	public ASkillStateControl		activeSkillStateControl_;
	public bool			bSkillStateDontMove_;
	public bool			bSkillStateDefenseDown_;
	public bool			bSkillStateConfused_;
	public bool			bSkillStateOffenseDown_;
	public bool			bSkillStateSlowMove_;
	public bool			bSkillStateDontSkillDefense_;
	public bool			bSkillStateAttackOnlyOne_;
	/// <summary>
	/// Fractions. For example, 0.3 on the move factor removes 30% of the speed, and 0.2 on the
	/// offense factor removes 20% of outgoing damage.
	/// </summary>
	public float		fSkillStateDefenseDownFactor_;
	public float		fSkillStateOffenseDownFactor_;
	public float		fSkillStateMoveDownFactor_;
	/// <summary>
	/// Unit that an enemy under the attack-only-one effect is locked onto. It is set only for
	/// enemy-side units.
	/// </summary>
	public UnitControl	targetOnlyOne_;
	
	/// <summary>
	/// Attack interval and attack point captured in Start. The speed-up, slow and point-up skills
	/// rebuild from these values, and InitState restores them, so effects never compound on top of
	/// each other.
	/// </summary>
	private float		fSkillBuildUpOriginAttackSpeed_;
	private int			nSkillBuildUpOriginAttackPoint_;
	public float		fSkillBuildUpAttackSpeedFactor_;
	public float		fSkillBuildUpAttackPointFactor_;
	public bool			bSkillBuildUpAttackSpeedUp_;
	public bool			bSkillBuildUpAttackPointUp_;
	private bool		bSkillBuildUpMeleDefenseUp_;
	private bool		bSkillBuildUpRangeDefenseUp_;
	private float		fSkillBuildUpDefenseFactor_;
	public bool			bSkillBuildUpMeleNoDefensePoint_;
	private bool		bSkillBuildUpRangeNoDefensePoint_;
	public bool			bSkillBuildUpAllNoDemage_;
	private bool		bSkillBuildUpAllCritical_;
	private bool		bSkillBuildUpFireArrow_;
	public bool			bSkillBuildUpHpSteal_;
	public float		fSkillBuildUpHpStealFactor_;
	/// <summary>
	/// Rate saved for the delayed recover and resurrection calls, which run 1.5 s later. A second
	/// call before then overwrites it.
	/// </summary>
	private float		fHpRate_;
	
	/// <summary>
	/// Active defense effect. Its lifeTime_ is set to 0 when a single-use skill block is consumed.
	/// </summary>
	public ASkillDefenseControl		activeSkillDefenseControl_;
	private bool		bSkillDefenseSoldierTypeNoDemage_;
	private bool		bSkillDefenseCavalryTypeNoDemage_;
	private bool		bSkillDefenseArcherTypeNoDemage_;
	private bool		bSkillDefenseChocoTypeNoDemage_;
	private bool		bSkillDefenseSiegeTypeNoDemage_;
	private bool		bSkillDefenseMeleNoDemage_;
	private bool		bSkillDefenseRangeNoDemage_;
	public bool			bSkillDefenseAllNoDemage_;
	private bool		bSkillDefenseBlockSkill_;
	private bool		bSkillDefenseBlockSkillLongTime_;
	
	public ASkillMoveControl		activeSkillMoveControl_;
	public bool			bSkillMoveCloaking_;
	public bool			bSkillMoveSpeedUp_;
	/// <summary>
	/// Multiplier used while far from the goal. The final-approach band doubles the speed instead
	/// of using this value.
	/// </summary>
	public float		speedFactor_;
	
	/// <summary>
	/// Public reference; not read in the code here.
	/// </summary>
	public ASkillAttackType1Control	activeSkillTrapControl_;
	
	/// <summary>
	/// Which of this unit's six pooled arrows the next ShootArrow uses. It is reset to 0 before
	/// each volley.
	/// </summary>
	public int			arrowCnt_;
	/// <summary>
	/// Latched in Update and consumed in FixedUpdate. A mouse-up is reported for only one frame,
	/// while FixedUpdate may run zero or several times per frame; latching makes the click seen
	/// exactly once.
	/// </summary>
	private bool		bMouseUpFlag_;
	
	/// <summary>
	/// Cached in Awake so other units and the movement code can read the transform before Start
	/// runs.
	/// </summary>
	public Transform 	myTransform_						= null;
	/// <summary>
	/// Clicked target indices; -1 means none. They are passed to GetEnemyInMyAttackRange so a
	/// clicked target is preferred, and they decide the STATE_MOVE versus STATE_BACK choice.
	/// </summary>
	public int 			targetUnitIndex_,					targetBuildingIndex_;
	
	
	
	void Awake()
	{
		// Seven slots: the goal plus six detour points. Allocating here, before Start, lets
		// command methods called right after instantiation write slot 0.
		destinationPosition_				= new Vector3[7];
	
		myTransform_ 						= transform;
	}
	
	
	// Use this for initialization
	void Start () 
	{
		// Cached once. aiAgent_'s decision timer is restarted on every click order.
		aiAgent_							= GetComponent<UnitAIAgent>();
		
		unitSteeringBehaviorsControl_		= GetComponent<UnitSteeringBehaviorsControl>();
		
		// runDustEffect_ must be assigned in the inspector, because it is dereferenced here
		// without a check.
		runDustEffect_.emit					= false;
		bSelected_ 							= false;
		bAddByPassWayPoint_					= false;
		destinationCnt_ 					= 0;
		addByPassWayCnt_ 					= 0;
		moveLandFactor_						= 0.0f;
		// Starting as true makes the first step, with the goal still at the origin-default
		// position, treat arrival as the end of a move and play the wait pose.
		prevMoveState_ 						= true;
		
		bAttackReadyState_					= true;
		bPursuitReadyState_					= true;
		
		arrowCnt_							= 0;
		
		bMouseUpFlag_						= false;
		
		// Initialises the bar from the current and maximum troops.
		unitUIControl_.SetHpUp(unitInfo_.troopsPoint_, unitInfo_.startTroopsPoint_);
		
		// Timers are added as components and started immediately. The first attack can therefore
		// happen only attackVelocity_ seconds after spawn.
		attackTimer_ 						= gameObject.AddComponent<SimpleTimer>();
		attackTimer_.Start();
		
		supplyTimer_						= gameObject.AddComponent<SimpleTimer>();
		supplyTimer_.Start();
		
		// One timer per area-skill tag (fire, thunder, rocks, epidemic), so standing in two
		// different areas at once takes damage from both.
		for(int cnt=0; cnt<4; cnt++)
		{
			skillAttackHittedTimer_[cnt]	= gameObject.AddComponent<SimpleTimer>();
			skillAttackHittedTimer_[cnt].Start();
		}
		
		poisonTrapTimer_					= gameObject.AddComponent<SimpleTimer>();
		poisonTrapTimer_.Start();
		poisonHittedTimer_					= gameObject.AddComponent<SimpleTimer>();
		poisonHittedTimer_.Start();
		
		// No clicked target at spawn.
		targetUnitIndex_ 					= -1;
		targetBuildingIndex_ 				= -1;
		
		bRunAniState_						= false;
		bAlreadyRushDemage_					= false;
		bAlreadySuicideBombDemage_			= false;
		
		bSkillStateDontMove_				= false;
		bSkillStateDefenseDown_				= false;
		bSkillStateConfused_				= false;
		bSkillStateOffenseDown_				= false;
		bSkillStateSlowMove_				= false;
		bSkillStateDontSkillDefense_		= false;
		bSkillStateAttackOnlyOne_			= false;
		fSkillStateDefenseDownFactor_		= 0.0f;
		fSkillStateOffenseDownFactor_		= 0.0f;
		fSkillStateMoveDownFactor_			= 0.0f;
		
		// Captured before any build-up skill changes these values. InitState and the Disable
		// methods restore from these copies.
		fSkillBuildUpOriginAttackSpeed_		= unitInfo_.attackVelocity_;
		nSkillBuildUpOriginAttackPoint_ 	= unitInfo_.attackPoint_;
		fSkillBuildUpAttackSpeedFactor_		= 0.0f;
		fSkillBuildUpAttackPointFactor_ 	= 0.0f;
		
		bSkillBuildUpAttackSpeedUp_			= false;
		bSkillBuildUpAttackPointUp_			= false;
		
		fSkillBuildUpDefenseFactor_			= 0.0f;
		bSkillBuildUpMeleDefenseUp_			= false;
		bSkillBuildUpRangeDefenseUp_ 		= false;
		
		bSkillBuildUpMeleNoDefensePoint_	= false;
		bSkillBuildUpRangeNoDefensePoint_	= false;
		
		bSkillBuildUpAllNoDemage_		 	= false;
		bSkillBuildUpAllCritical_		 	= false;
		bSkillBuildUpFireArrow_ 		 	= false;
		bSkillBuildUpHpSteal_ 		 		= false;
		fSkillBuildUpHpStealFactor_ 	 	= 0.0f;
		fHpRate_							= 0.0f;
		
		
		bSkillDefenseSoldierTypeNoDemage_	= false;
		bSkillDefenseCavalryTypeNoDemage_	= false;
		bSkillDefenseArcherTypeNoDemage_	= false;
		bSkillDefenseChocoTypeNoDemage_		= false;
		bSkillDefenseSiegeTypeNoDemage_		= false;
		bSkillDefenseMeleNoDemage_			= false;
		bSkillDefenseRangeNoDemage_			= false;
		bSkillDefenseAllNoDemage_			= false;
		
		bSkillDefenseBlockSkill_			= false;
		bSkillDefenseBlockSkillLongTime_	= false;
		
		bSkillMoveCloaking_					= false;
		
		bSkillMoveSpeedUp_					= false;
		speedFactor_						= 0.0f;
		
		bPoisonTrap_						= false;
		poisonTrapDemage_					= 0;
		fPoisonTrapLifeTime_				= 0.0f;
		
		targetOnlyOne_						= null;
	}
	
	/// <summary>
	/// Resets every per-life skill effect and restores the captured attack values. It runs from
	/// UnitDieCheck and after resurrection. It leaves bPoisonTrap_ set but zeroes its lifetime, so
	/// the next poison check finds the timer already past 0 and ends the poison.
	/// </summary>
	public void InitState()
	{
		bAlreadyRushDemage_					= false;
		bAlreadySuicideBombDemage_			= false;
		
		bSkillStateDontMove_				= false;
		bSkillStateDefenseDown_				= false;
		bSkillStateConfused_				= false;
		bSkillStateOffenseDown_				= false;
		bSkillStateSlowMove_				= false;
		bSkillStateDontSkillDefense_		= false;
		bSkillStateAttackOnlyOne_			= false;
		fSkillStateDefenseDownFactor_		= 0.0f;
		fSkillStateOffenseDownFactor_		= 0.0f;
		fSkillStateMoveDownFactor_			= 0.0f;
		
		// Undoes speed-up, slow-attack and attack-point skills in one step, because all of them
		// write these two fields.
		unitInfo_.attackVelocity_			= fSkillBuildUpOriginAttackSpeed_;
		unitInfo_.attackPoint_				= nSkillBuildUpOriginAttackPoint_;
		fSkillBuildUpAttackSpeedFactor_		= 0.0f;
		fSkillBuildUpAttackPointFactor_ 	= 0.0f;
		
		bSkillBuildUpAttackSpeedUp_			= false;
		bSkillBuildUpAttackPointUp_			= false;
		
		fSkillBuildUpDefenseFactor_			= 0.0f;
		bSkillBuildUpMeleDefenseUp_			= false;
		bSkillBuildUpRangeDefenseUp_ 		= false;
		
		bSkillBuildUpMeleNoDefensePoint_	= false;
		bSkillBuildUpRangeNoDefensePoint_	= false;
		
		bSkillBuildUpAllNoDemage_		 	= false;
		bSkillBuildUpAllCritical_		 	= false;
		bSkillBuildUpFireArrow_ 		 	= false;
		bSkillBuildUpHpSteal_ 		 		= false;
		fSkillBuildUpHpStealFactor_ 	 	= 0.0f;
		fHpRate_							= 0.0f;
		
		
		bSkillDefenseSoldierTypeNoDemage_	= false;
		bSkillDefenseCavalryTypeNoDemage_	= false;
		bSkillDefenseArcherTypeNoDemage_	= false;
		bSkillDefenseChocoTypeNoDemage_		= false;
		bSkillDefenseSiegeTypeNoDemage_		= false;
		bSkillDefenseMeleNoDemage_			= false;
		bSkillDefenseRangeNoDemage_			= false;
		bSkillDefenseAllNoDemage_			= false;
		
		bSkillDefenseBlockSkill_			= false;
		bSkillDefenseBlockSkillLongTime_	= false;
		
		bSkillMoveCloaking_					= false;
		
		bSkillMoveSpeedUp_					= false;
		speedFactor_						= 0.0f;
		
		// Zero lifetime means the poison branch in FixedUpdate clears bPoisonTrap_ on its next
		// check, provided the unit still has troops.
		fPoisonTrapLifeTime_				= 0.0f;
		
		// Drops any attack-only-one lock.
		targetOnlyOne_						= null;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Nothing is read until the field manager reports the battle has started. Clicks made
		// before that are never latched.
		if(unitManager_.fieldManager_.bStart_ == false)
			return;
		
		if (Input.GetMouseButtonUp(0)) 
		{
			bMouseUpFlag_	= true;
		}
	}
	
	/// <summary>
	/// Runs the unit's simulation at the physics rate. Poison applies to both sides; everything
	/// after it applies only to living player-side units.
	/// </summary>
	void FixedUpdate()
	{
		if(unitManager_.fieldManager_.bStart_ == false)
			return;
		
		// Poison lasts fPoisonTrapLifeTime_ seconds from contact. It stops checking once troops
		// hit 0.
		if(bPoisonTrap_ && unitInfo_.troopsPoint_>0)
		{
			if(poisonTrapTimer_.GetCurrentTime() >= fPoisonTrapLifeTime_)
			{
				bPoisonTrap_	= false;
			}
			else
			{
				// One tick per Active_Skill_Hit_Time seconds. The timer restarts before the damage
				// is dealt, so damage that kills still leaves the timer reset.
				if(poisonHittedTimer_.GetCurrentTime() >= GlobalScript.Active_Skill_Hit_Time)
				{
					poisonHittedTimer_.Start();
					HitActiveSkillDamage(poisonTrapDemage_);
				}
			}
		}
		
		// Enemy-side units get no movement or targeting from FixedUpdate; their behaviour is
		// driven through the steering component calls in the skill and death methods.
		if(bPlayer_ && unitInfo_.troopsPoint_>0)
		{	// 플레이어 행동	
			
			// 유닛 이동
			destinationDistance_ 			= Vector3.Distance(destinationPosition_[0], myTransform_.position);
			// Three speed bands by distance to the goal: under 0.01 counts as arrived, 0.01–0.05
			// is a half-speed final approach, and 0.05 or more is full speed.
			if(destinationDistance_ < 0.01f)
			{	
				moveSpeed_ 					= 0.0f;
				// The wait pose is entered only once per move, on the step that first finds the
				// unit arrived.
				if(prevMoveState_ == true)
				{
					prevMoveState_ 			= false;
					SetWaitState();
				}
				
				// Once stopped, the unit may auto-attack and pursue again.
				bAttackReadyState_			= true;
				bPursuitReadyState_			= true;
				// A unit idle at its goal forgets clicked targets. A later auto-acquire is then
				// not restricted to them.
				if(unitBehaviourState_ == STATE_WAIT)
				{
					targetUnitIndex_ 		= -1;
					targetBuildingIndex_	= -1;
				}
			}
			else if(destinationDistance_ >= 0.01f && destinationDistance_ < 0.05f)
			{
				// Land factor is added and the total is capped at MAX_MOVE_SPEED, then halved for
				// the final approach. For example, 0.10 + 0.02 = 0.12 under the cap becomes 0.06.
				moveSpeed_ 					= unitInfo_.moveVelocity_ + moveLandFactor_;
				if(moveSpeed_ >= GlobalScript.MAX_MOVE_SPEED)
					moveSpeed_				= GlobalScript.MAX_MOVE_SPEED;
				
				
				moveSpeed_					= moveSpeed_ * 0.5f;
				
				if(bSkillStateSlowMove_)	
				{
					// A slow factor of 0.25 leaves 75% of the speed.
					moveSpeed_				= moveSpeed_ - (moveSpeed_ * fSkillStateMoveDownFactor_);
				}
				
				if(bSkillMoveSpeedUp_)	
				{
					// In this band a speed-up always doubles the speed, capped again at
					// MAX_MOVE_SPEED, rather than using speedFactor_.
					moveSpeed_				= moveSpeed_ * 2.0f;
					if(moveSpeed_ >= GlobalScript.MAX_MOVE_SPEED)
						moveSpeed_			= GlobalScript.MAX_MOVE_SPEED;
				}
				
				
				// Switches the running animation to walking once near the goal, but only for plain
				// moves with no clicked target.
				if(bRunAniState_ == true && targetUnitIndex_<0 && targetBuildingIndex_<0)
				{
					bRunAniState_ = false;
					PlayUnitAni("Walk");
				}
			}
			else if(destinationDistance_ >= 0.05f)
			{
				// Full-speed band, using the same base speed and cap as above without the halving.
				moveSpeed_ 					= unitInfo_.moveVelocity_ + moveLandFactor_;
				if(moveSpeed_ >= GlobalScript.MAX_MOVE_SPEED)
					moveSpeed_				= GlobalScript.MAX_MOVE_SPEED;
				
				
				if(bSkillStateSlowMove_)	
				{
					moveSpeed_				= moveSpeed_ - (moveSpeed_ * fSkillStateMoveDownFactor_);
				}
				
				if(bSkillMoveSpeedUp_)	
				{
					// In this band the speed-up uses the skill's own factor, and the result is
					// capped again.
					moveSpeed_				= moveSpeed_ * speedFactor_;
					if(moveSpeed_ >= GlobalScript.MAX_MOVE_SPEED)
						moveSpeed_			= GlobalScript.MAX_MOVE_SPEED;
				}
				
				
				// While retreating, the unit keeps forgetting its attacker, so it does not turn
				// back to pursue mid-retreat.
				if(unitBehaviourState_ == STATE_BACK)
					attackerObject_ 		= null;
			}
			
			
			// Click orders are taken only by a selected unit that is neither rooted nor confused.
			// In the else branch the latched click is discarded.
			if(bSelected_ == true && bSkillStateDontMove_ == false && bSkillStateConfused_ == false)
			{
				if(bMouseUpFlag_ == true)
				{
					// Consumes the latched click and blocks pursuit until the delayed
					// EnablePursuitReadyState call at the end of this order.
					bMouseUpFlag_			= false;
					bPursuitReadyState_ 	= false;
					aiAgent_.dicisionTimer_.Start();
					
					RaycastHit 				hitInfo;
					Ray 					ray = fieldCamera_.ScreenPointToRay(Input.mousePosition);
					
					float 					distance = 0.0f;
					
					// Ray length of 300. A miss clears both target indices.
					if(Physics.Raycast(ray, out hitInfo, 300.0f))
					{
						// An enemy unit is accepted as the clicked target only while it is in
						// sight. Clicking an unseen enemy leaves the previous indices untouched.
						if(hitInfo.collider.CompareTag("Enemy"))
						{
							UnitControl targetControl	= hitInfo.collider.GetComponent<UnitControl>();
							if(targetControl.unitInfo_.bInSight_ == true)
							{
								targetUnitIndex_		= targetControl.index_;
								targetBuildingIndex_	= -1;
								
								bAttackReadyState_		= false;
								
								Debug.Log("targetUnitIndex_ : " + targetUnitIndex_);
								
								unitManager_.fieldManager_.fieldUIManager_.SetTargettingEffect(true, targetUnitIndex_);
							}
						}
						else if(hitInfo.collider.CompareTag("Building"))
						{
							// The building's control component is on a child object, hence the
							// child lookup. Only non-player buildings become targets.
							BuildingControl bannerControl	= hitInfo.collider.GetComponentInChildren<BuildingControl>();
							if(bannerControl.bPlayerBuilding_ == false)
							{
								targetBuildingIndex_	= bannerControl.positionIndex_;
								targetUnitIndex_ 		= -1;
								
								bAttackReadyState_		= false;
								
								Debug.Log("targetBuildingIndex_ : " + targetBuildingIndex_);
								
								unitManager_.fieldManager_.fieldUIManager_.SetTargettingEffect(false, targetBuildingIndex_);
							}
						}
						else
						{
							// Clicking anything else, such as ground or a friendly unit, clears
							// the target. This makes the order a plain move.
							targetUnitIndex_	= -1;
							targetBuildingIndex_ = -1;
						}
						
						// Checks whether a valid enemy is already in attack range, preferring the
						// clicked indices.
						GameObject			target	= unitManager_.GetEnemyInMyAttackRange(myTransform_, unitInfo_.attackRange_, true, targetUnitIndex_, targetBuildingIndex_);
						// While cloaked, a found enemy is discarded unless it matches the kind the
						// player explicitly clicked. With no click, a cloaked unit never starts
						// attacking from this order.
						if(target != null && bSkillMoveCloaking_ == true)
						{
							if(targetUnitIndex_ == -1 && targetBuildingIndex_ == -1)
							{
								target			= null;
							}
							else if(targetUnitIndex_ != -1)
							{
								if(target.CompareTag("Building") == true)
								{
									target		= null;
								}
							}
							else if(targetBuildingIndex_ != -1)
							{
								if(target.CompareTag("Enemy") == true)
								{
									target		= null;
								}
							}
						}
						
						// If the clicked target is already in range, the unit attacks at once
						// instead of moving.
						if(targetUnitIndex_ != -1 || targetBuildingIndex_ != -1)
						{
							if(target != null)
							{
								// Attacking ends cloaking. Zeroing the move skill's lifetime lets
								// that skill finish on its own schedule.
								if(bSkillMoveCloaking_ == true)
								{
									bSkillMoveCloaking_	= false;
									activeSkillMoveControl_.lifeTime_	= 0.0f;
								}
								
								// Setting the goal to the current position stops movement, and
								// clearing prevMoveState_ skips the arrival wait pose.
								destinationPosition_[0]		= myTransform_.position;
								destinationCnt_				= 0;
								addByPassWayCnt_			= 0;
								prevMoveState_				= false;
								
								attackerObject_ 			= null;
								
								targetEnemy_				= target;
								if(target.CompareTag("Building"))
								{
									targetEnemyBuildingControl_ = targetEnemy_.GetComponentInChildren<BuildingControl>();
									myTransform_.LookAt(targetEnemyBuildingControl_.myTransform_);
								}
								else if(target.CompareTag("Enemy"))
								{
									targetEnemyUnitControl_ = targetEnemy_.GetComponent<UnitControl>();
									myTransform_.LookAt(targetEnemyUnitControl_.myTransform_);
								}
								
								
								// The attack animation is not restarted if the unit was already
								// attacking. HIGH_SIEGE plays its own attack clip per shot in the
								// attack branch.
								if(unitBehaviourState_!=STATE_ATTACK && unitInfo_.unitClass_ != UNIT_CLASS_HIGH_SIEGE)
									PlayUnitAni("Attack");
								
								unitBehaviourState_			= STATE_ATTACK;
								
								// Dust is turned off half a second later rather than at once.
								Invoke("RunEffectDisable", 0.5f);
								
								// Skips the movement and obstacle steps for this frame.
								return;
							}
						}
						
					}
					else
					{
						targetUnitIndex_		= -1;
						targetBuildingIndex_	= -1;
					}
					
					
					// Intersects the click ray with a horizontal plane at the unit's height to get
					// a ground point.
					Plane playerPlane = new Plane(Vector3.up, myTransform_.position);
					
					if(playerPlane.Raycast(ray, out distance))
					{
						Vector3 targetPoint 		= ray.GetPoint(distance);
						
						// Clicks with z below -1.1 are ignored. The rest are clamped to x in
						// [-0.65, 0.65] and z in [-1.05, 0.85]; for example (0.9, y, -1.08)
						// becomes (0.65, y, -1.05).
						if(targetPoint.z < -1.1f)
							return;
						
						if(targetPoint.x < -0.65f)
							targetPoint.x = -0.65f;
						
						if(targetPoint.x > 0.65f)
							targetPoint.x = 0.65f;
						
						if(targetPoint.z > 0.85f)
							targetPoint.z = 0.85f;
						
						if(targetPoint.z < -1.05f)
							targetPoint.z = -1.05f;
						
						
						float			distanceTest = Vector3.Distance(targetPoint, myTransform_.position);
						
						// Points within 0.1 of the unit are ignored, and the return also skips
						// this step's movement.
						if(distanceTest < 0.1f)
							return;
						
						
						// New goal: detour bookkeeping restarts and detour generation is allowed
						// again.
						destinationPosition_[0] 		= targetPoint;
						bAddByPassWayPoint_				= true;
						destinationCnt_					= 0;
						addByPassWayCnt_				= 0;
						
						
						Debug.Log("targetPoint.z : " + targetPoint.z);
						
						// Faces the goal immediately. Detours re-orient the unit as it walks them.
						Quaternion rotation				= Quaternion.LookRotation(targetPoint - myTransform_.position);
						myTransform_.rotation			= rotation;
						
						
						unitManager_.fieldManager_.fieldUIManager_.SetTargetPositionEffect(targetPoint);
					}
					
					
					// From here on the unit runs toward its goal. With no clicked target the order
					// is a retreat: STATE_BACK with auto-attack off. Otherwise it is STATE_MOVE
					// toward the target.
					bMoveState_ 					= true;
					PlayUnitAni("Run");
					prevMoveState_ 					= true;
					
					
					if(targetUnitIndex_ == -1 && targetBuildingIndex_ == -1)
					{
						bAttackReadyState_			= false;
						unitBehaviourState_			= STATE_BACK;
					}
					else
					{
						unitBehaviourState_			= STATE_MOVE;
					}
					
					// Cancels a pending dust shut-off so the effect keeps emitting while running.
					CancelInvoke("RunEffectDisable");
					
					runDustEffect_.emit				= true;
					
					attackerObject_					= null;
					CancelInvoke("EnablePursuitReadyState");
					// Pursuit is re-enabled after 6 - 10 × moveSpeed_ seconds, using the speed
					// from this step's band. For example, a speed of 0.2 gives a 4 s delay. Faster
					// units get pursuit back sooner.
					float pursuitDelay				= 6.0f-(moveSpeed_*10.0f);
					Invoke("EnablePursuitReadyState", pursuitDelay);
				}
			}
			else
			{
				bMouseUpFlag_					= false;
			}
			
			
			// A confused unit does no targeting, resupply or attacking. It only keeps moving under
			// the movement step below.
			if(bSkillStateConfused_ == false)
			{
				// Idle, moving or pursuing units look for work. The comment below reads "find
				// enemy units in the surrounding radius".
				if(unitBehaviourState_==STATE_WAIT 
					|| unitBehaviourState_==STATE_MOVE || unitBehaviourState_==STATE_PURSUIT)
				{	// 주변 반경으로 적 유닛 찾기
					
					
					// Resupply: every 3 s, a damaged unit asks for 10% of its starting troops from
					// a base in range, truncated. For example, 1000 start troops requests 100. The
					// manager may grant less or 0, and the result is clamped to the maximum.
					if(unitInfo_.troopsPoint_ < unitInfo_.startTroopsPoint_)
					{
						if(supplyTimer_.GetCurrentTime() > 3.0f)
						{	// 보급 효과
							supplyTimer_.Start();
							int supplyPointFromBase		= (int)(unitInfo_.startTroopsPoint_ * 0.1);
							
							supplyPointFromBase			= unitManager_.GetSupplyPointFromBaseInRange(myTransform_, true, supplyPointFromBase);
							if(supplyPointFromBase > 0)
							{
								unitInfo_.troopsPoint_ += supplyPointFromBase;
								if(unitInfo_.troopsPoint_>unitInfo_.startTroopsPoint_)
									unitInfo_.troopsPoint_ = unitInfo_.startTroopsPoint_;
								
								unitUIControl_.SetHpUp(unitInfo_.troopsPoint_, unitInfo_.startTroopsPoint_);
								unitManager_.fieldManager_.fieldUIManager_.UpdateHp(index_, unitInfo_.troopsPoint_, supplyPointFromBase, myTransform_.position, false, bPlayer_, false, 1);
							}
						}
					}
			
					// Auto-acquire runs only when allowed and alive. Otherwise the click-target
					// branch below takes over.
					if(bAttackReadyState_==true && unitInfo_.troopsPoint_ > 0)
					{
						GameObject	target					= unitManager_.GetEnemyInMyAttackRange(myTransform_, unitInfo_.attackRange_, true, targetUnitIndex_, targetBuildingIndex_);
						// Same cloak filter as the click path. A cloaked unit with no clicked
						// target never auto-acquires.
						if(target != null && bSkillMoveCloaking_ == true)
						{
							if(targetUnitIndex_ == -1 && targetBuildingIndex_ == -1)
							{
								target			= null;
							}
							else if(targetUnitIndex_ != -1)
							{
								if(target.CompareTag("Building") == true)
								{
									target		= null;
								}
							}
							else if(targetBuildingIndex_ != -1)
							{
								if(target.CompareTag("Enemy") == true)
								{
									target		= null;
								}
							}
						}
						
						if(target != null)
						{
							if(bSkillMoveCloaking_ == true)
							{
								bSkillMoveCloaking_	= false;
								activeSkillMoveControl_.lifeTime_	= 0.0f;
							}
							// Stops in place to attack. prevMoveState_ is left alone here.
							destinationPosition_[0]		= myTransform_.position;
							destinationCnt_				= 0;
							addByPassWayCnt_			= 0;
							
							unitBehaviourState_			= STATE_ATTACK;
							
							attackerObject_ 			= null;
							
							targetEnemy_				= target;
							if(target.CompareTag("Building"))
							{
								targetEnemyBuildingControl_ = targetEnemy_.GetComponentInChildren<BuildingControl>();
								myTransform_.LookAt(targetEnemyBuildingControl_.myTransform_);
							}
							else if(target.CompareTag("Enemy"))
							{
								targetEnemyUnitControl_ = targetEnemy_.GetComponent<UnitControl>();
								myTransform_.LookAt(targetEnemyUnitControl_.myTransform_);
							}
							
							
							// The attack animation is replayed on every acquisition except for
							// HIGH_SIEGE.
							if(unitInfo_.unitClass_ != UNIT_CLASS_HIGH_SIEGE)
								PlayUnitAni("Attack");
							
							Invoke("RunEffectDisable", 0.5f);
						}
						else
						{
							// No enemy in range: clear the target and consider chasing whoever hit
							// this unit.
							targetEnemy_	= null;
							
							// Cloaked units never pursue.
							if(bSkillMoveCloaking_ == true)
								attackerObject_ = null;
							
							// Pursuit needs permission, a remembered attacker, not already
							// pursuing, and not rooted. The comment below reads "pursue the object
							// that attacked me".
							if(bPursuitReadyState_ == true && attackerObject_!=null 
								&& unitBehaviourState_!=STATE_PURSUIT && bSkillStateDontMove_ == false)
							{	// 나를 공격한 객체 추적
								
								int		enemyTroopsPoint	= 0;
								// A building attacker is tracked by its HP. A unit attacker is
								// tracked by its troops, forced to 0 if it is cloaked. Either way
								// the goal becomes the attacker's current position, taken once.
								if(attackerObject_.CompareTag("Building"))
								{
									BuildingControl attackerBuildingControl	= attackerObject_.GetComponentInChildren<BuildingControl>();
									if(attackerBuildingControl != null)
									{
										enemyTroopsPoint		= attackerBuildingControl.buildingHP_;
										if(enemyTroopsPoint>0)
										{
											myTransform_.LookAt(attackerBuildingControl.myTransform_);
											destinationPosition_[0] = attackerBuildingControl.myTransform_.position;
										}
									}
								}
								else
								{
									UnitControl attackerControl	= attackerObject_.GetComponent<UnitControl>();
									if(attackerControl != null)
									{
										enemyTroopsPoint		= attackerControl.unitInfo_.troopsPoint_;
										if(attackerControl.bSkillMoveCloaking_ == true)
											enemyTroopsPoint	= 0;
										
										if(enemyTroopsPoint>0)
										{
											myTransform_.LookAt(attackerControl.myTransform_);
											destinationPosition_[0] = attackerControl.myTransform_.position;
										}
									}
								}
								
								// A pursuit lasts at most 2 s: ClearAttackerObject then returns
								// the unit to wait if it is still pursuing. Re-queuing the call
								// restarts that window.
								if(enemyTroopsPoint>0)
								{
									CancelInvoke("ClearAttackerObject");
									Invoke("ClearAttackerObject", 2.0f);
									
									prevMoveState_ 				= true;
									unitBehaviourState_			= STATE_PURSUIT;
									destinationCnt_				= 0;
									addByPassWayCnt_			= 0;
									bAddByPassWayPoint_			= true;
									
									PlayUnitAni("Run");
									
									CancelInvoke("RunEffectDisable");
									runDustEffect_.emit			= true;
								}
								else
								{
									// A dead, cloaked or missing attacker is forgotten.
									attackerObject_				= null;
								}
							}
						}
					}
					else
					{
						// Reached when auto-attack is off (after a click order) or the unit has no
						// troops. With a clicked target, every step checks whether that target has
						// come into range.
						if(bAttackReadyState_ == false)
						{
							if(targetUnitIndex_>=0 || targetBuildingIndex_>=0)
							{
								// While heading to a clicked target, the unit ignores attackers
								// and does not pursue.
								attackerObject_					= null;
								bPursuitReadyState_				= false;
								
								GameObject	target					= unitManager_.GetEnemyInMyAttackRange(myTransform_, unitInfo_.attackRange_, true, targetUnitIndex_, targetBuildingIndex_);
								if(target != null && bSkillMoveCloaking_ == true)
								{
									if(targetUnitIndex_ == -1 && targetBuildingIndex_ == -1)
									{
										target			= null;
									}
									else if(targetUnitIndex_ != -1)
									{
										if(target.CompareTag("Building") == true)
										{
											target		= null;
										}
									}
									else if(targetBuildingIndex_ != -1)
									{
										if(target.CompareTag("Enemy") == true)
										{
											target		= null;
										}
									}
								}
								
								// The clicked target is now in range: stop, face it and switch to
								// attacking, as in the click path.
								if(target != null)
								{
									if(bSkillMoveCloaking_ == true)
									{
										bSkillMoveCloaking_	= false;
										activeSkillMoveControl_.lifeTime_	= 0.0f;
									}
									
									destinationPosition_[0]		= myTransform_.position;
									destinationCnt_				= 0;
									addByPassWayCnt_			= 0;
									prevMoveState_				= false;
									
									unitBehaviourState_			= STATE_ATTACK;
									
									targetEnemy_				= target;
									if(target.CompareTag("Building"))
									{
										targetEnemyBuildingControl_ = targetEnemy_.GetComponentInChildren<BuildingControl>();
										myTransform_.LookAt(targetEnemyBuildingControl_.myTransform_);
									}
									else if(target.CompareTag("Enemy"))
									{
										targetEnemyUnitControl_ = targetEnemy_.GetComponent<UnitControl>();
										myTransform_.LookAt(targetEnemyUnitControl_.myTransform_);
									}
									
									if(unitInfo_.unitClass_ != UNIT_CLASS_HIGH_SIEGE)
										PlayUnitAni("Attack");
									
									Invoke("RunEffectDisable", 0.5f);
									
									return;
								}
							}
						}
						
						// Keeps pursuit off for the whole duration of a manual order.
						if(bAttackReadyState_ == false)
						{
							attackerObject_					= null;
							bPursuitReadyState_				= false;
						}
					}
				}
				else if(unitBehaviourState_ == STATE_ATTACK)
				{	// 적 유닛 공격
					
					// Reads the current target's remaining HP through the control matching its
					// tag. Any other tag leaves 0, which drops the unit back to wait.
					int	 enemyTroopsPoint						= 0;
					if(targetEnemy_.CompareTag("Enemy"))
					{
						enemyTroopsPoint						= targetEnemyUnitControl_.unitInfo_.troopsPoint_;
					}
					else if(targetEnemy_.CompareTag("Building"))
					{
						enemyTroopsPoint						= targetEnemyBuildingControl_.buildingHP_;
					}
					
					
					if(enemyTroopsPoint>0 && unitInfo_.troopsPoint_ > 0)
					{	// 공격 처리
						
						// attackVelocity_ is the interval in seconds. For example, 1.5 means one
						// attack every 1.5 s while in this state.
						if(attackTimer_.GetCurrentTime() >= unitInfo_.attackVelocity_)
						{
							attackTimer_.Start();

							// Every class except ARCHER, HIGH_ARCHER and HIGH_SIEGE deals instant
							// hits here, including base SIEGE. The three excluded classes fire
							// projectiles in the else branch.
							if(unitInfo_.unitClass_==UNIT_CLASS_SOLDIER 
								|| unitInfo_.unitClass_==UNIT_CLASS_CAVALRY || unitInfo_.unitClass_==UNIT_CLASS_CHOCO
								|| unitInfo_.unitClass_==UNIT_CLASS_SIEGE || unitInfo_.unitClass_==UNIT_CLASS_HIGH_SOLDIER
								|| unitInfo_.unitClass_==UNIT_CLASS_HIGH_CAVALRY || unitInfo_.unitClass_==UNIT_CLASS_HIGH_CHOCO)
							{	
								
								// Leader slot 0 (flag false) recomputes attackFactor1_ for this
								// hit. Id 2 always applies. Id 4 applies only against a
								// same-nation enemy unit. Id 6 applies only against a higher-grade
								// enemy unit. When a condition fails, the factor is zeroed rather
								// than left from an earlier hit.
								if(unitManager_.fieldManager_.activatedLeaderSkillIds_[0] == 2)			// 공격력 증가 (군주만 해당)
								{
									unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo2(unitManager_.fieldManager_.activatedLeaderSkillLevels_[0], false);
								}
								else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[0] == 4)		// 용맹의 기
								{
									if(targetEnemy_.CompareTag("Enemy"))
									{
										if(unitInfo_.unitNation_ == targetEnemyUnitControl_.unitInfo_.unitNation_)
										{
											unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo4(unitManager_.fieldManager_.activatedLeaderSkillLevels_[0], false);
										}
										else
										{
											unitInfo_.attackFactor1_	= 0.0f;
											Debug.Log("111111111111111111111111111111");
										}
									}
									else
									{
										unitInfo_.attackFactor1_	= 0.0f;
										Debug.Log("22222222222222222222222");
									}
								}
								else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[0] == 6)		// 영웅의 기
								{
									if(targetEnemy_.CompareTag("Enemy"))
									{
										if(unitInfo_.unitGrade_ < targetEnemyUnitControl_.unitInfo_.unitGrade_)
										{
											unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo5(unitManager_.fieldManager_.activatedLeaderSkillLevels_[0], false);
										}
										else
										{
											unitInfo_.attackFactor1_	= 0.0f;
											Debug.Log("33333333333333333333");
										}
									}
									else
									{
										unitInfo_.attackFactor1_	= 0.0f;
										Debug.Log("444444444444444444444");
									}
								}
								
								
								// Same checks for leader slot 1, which writes attackFactor2_ (flag
								// true).
								if(unitManager_.fieldManager_.activatedLeaderSkillIds_[1] == 2)			// 공격력 증가 (군주만 해당)
								{
									unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo2(unitManager_.fieldManager_.activatedLeaderSkillLevels_[1], true);
								}
								else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[1] == 4)		// 용맹의 기
								{
									if(targetEnemy_.CompareTag("Enemy"))
									{
										if(unitInfo_.unitNation_ == targetEnemyUnitControl_.unitInfo_.unitNation_)
										{
											unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo4(unitManager_.fieldManager_.activatedLeaderSkillLevels_[1], true);
										}
										else
										{
											unitInfo_.attackFactor2_	= 0.0f;
										}
									}
									else
									{
										unitInfo_.attackFactor2_	= 0.0f;
									}
								}
								else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[1] == 6)		// 영웅의 기
								{
									if(targetEnemy_.CompareTag("Enemy"))
									{
										if(unitInfo_.unitGrade_ < targetEnemyUnitControl_.unitInfo_.unitGrade_)
										{
											unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo5(unitManager_.fieldManager_.activatedLeaderSkillLevels_[1], true);
										}
										else
										{
											unitInfo_.attackFactor2_	= 0.0f;
										}
									}
									else
									{
										unitInfo_.attackFactor2_	= 0.0f;
									}
								}
								
								
								// Base damage is attackPoint × (1 + f1 + f2), truncated. For
								// example, 100 with f1 = 0.1 and f2 = 0.05 gives 100 + 15 = 115.
								int	returnDemagePoint 					= unitInfo_.attackPoint_;
								
								returnDemagePoint						+= (int)(returnDemagePoint*(unitInfo_.attackFactor1_+unitInfo_.attackFactor2_));
								
								// 크리티컬(궁수는 제외)
								bool bCritical							= false;
								// The roll is 0–99, and the test is "<=", so the chance is
								// (criticalPoint + 1)%. For example, a rate of 10 hits on rolls
								// 0–10, which is 11%. The rate is capped at 75, so at most 76%.
								int	random								= Random.Range(0, 100);
								
								int		criticalPoint					= unitInfo_.criticalRate_ + unitInfo_.criticalFactor1_ + unitInfo_.criticalFactor2_;
								if(criticalPoint > 75)
									criticalPoint						= 75;
								
								if(random <= criticalPoint)
								{
									bCritical							= true;
									returnDemagePoint					= unitManager_.fieldManager_.statusManager_.GetCriticalAddAttackPoint(returnDemagePoint, unitInfo_.unitGrade_);
								}
								
								// All-critical applies the critical boost again, so a rolled
								// critical is boosted twice on the same hit.
								if(bSkillBuildUpAllCritical_ == true)
								{
									bCritical							= true;
									returnDemagePoint					= unitManager_.fieldManager_.statusManager_.GetCriticalAddAttackPoint(returnDemagePoint, unitInfo_.unitGrade_);
								}
								
								// 공격력 저하
								if(bSkillStateOffenseDown_ == true)
								{
									// Offense-down removes a fraction. For example, 0.2 on 115
									// gives 115 - 23 = 92.
									returnDemagePoint					= returnDemagePoint - (int)(returnDemagePoint * fSkillStateOffenseDownFactor_);
								}
								
								if(targetEnemy_.CompareTag("Enemy"))
								{
									// The attacker's position is converted into the target's local
									// space. A positive z means the attacker is in front;
									// otherwise this is a rear hit worth 1.5×. For example, 92
									// becomes 138.
									Vector3		relative 				= targetEnemy_.transform.InverseTransformPoint(myTransform_.position);
									
									if(relative.z > 0)
									{
									}
									else
									{
										returnDemagePoint				= (int)(returnDemagePoint * 1.5f);
									}
									
									// The target applies its own defenses, matchup and immunities
									// to the damage computed here.
									targetEnemyUnitControl_.HitMeleDamage(returnDemagePoint, myTransform_.position, bCritical, unitInfo_.unitNation_, unitInfo_.unitGrade_, unitInfo_.unitClass_, bSkillBuildUpMeleNoDefensePoint_);
									
									// This unit becomes the target's attacker only if the target
									// has none, which enables the target's pursuit logic.
									if(targetEnemyUnitControl_.attackerObject_ == null)
										targetEnemyUnitControl_.attackerObject_ = gameObject;
									
									
									if(bSkillBuildUpHpSteal_ == true)
									{
										// Steal is based on the damage before the target's
										// defenses. For example, 138 × 0.1 gives 13 troops back,
										// clamped to the maximum.
										int		stealPoint				= (int)(returnDemagePoint * fSkillBuildUpHpStealFactor_);
										
										unitInfo_.troopsPoint_			+= stealPoint;
										if(unitInfo_.troopsPoint_ > unitInfo_.startTroopsPoint_)
											unitInfo_.troopsPoint_		= unitInfo_.startTroopsPoint_;
										
										unitUIControl_.SetHpUp(unitInfo_.troopsPoint_, unitInfo_.startTroopsPoint_);
										unitManager_.fieldManager_.fieldUIManager_.UpdateHp(index_, unitInfo_.troopsPoint_, stealPoint, myTransform_.position, false, bPlayer_, false, 1);
									}
								}
								else if(targetEnemy_.CompareTag("Building"))
								{
									// Buildings receive the same damage plus this unit's class and
									// position.
									targetEnemyBuildingControl_.HitMeleDamage(returnDemagePoint, unitInfo_.unitClass_, myTransform_.position, bCritical);
								}
							}
							else
							{
								if(unitInfo_.unitClass_ == UNIT_CLASS_HIGH_SIEGE)
								{
									// HIGH_SIEGE fires one shell after Siege_Attack_Timeing. Its
									// damage carrier is placed after the flight time plus that
									// same delay.
									unitAnimation_[0].animation.Play("Attack");
									unitAnimation_[0].animation.PlayQueued("Wait");
									
									arrowCnt_			= 0;
									Invoke("ShootArrow", GlobalScript.Siege_Attack_Timeing);
									Invoke("GenerateArrowControl", unitInfo_.attackFlyVelocity_+GlobalScript.Siege_Attack_Timeing);
								}
								else
								{
									// Other ranged units fire six pooled arrows 0.05 s apart, and
									// arrowCnt_ restarts at this unit's first pooled arrow. Damage
									// is dealt once per volley, by GenerateArrowControl after the
									// flight time plus 0.05 s.
									arrowCnt_			= 0;
									for(int cnt=0; cnt<6; cnt++)
									{
										Invoke("ShootArrow", cnt*0.05f);
									}
									Invoke("GenerateArrowControl", unitInfo_.attackFlyVelocity_+(0.05f));
									
									if(bSkillBuildUpFireArrow_ == true)
									{
										// CreateFireSkill clears the fire-arrow flag, so the
										// build-up affects only one volley.
										Invoke("CreateFireSkill", unitInfo_.attackFlyVelocity_+(0.05f));
									}
								}
							}
						}
						
						
						// The target is re-checked every step, not just on attack ticks. If no
						// enemy is left in range the unit returns to wait; otherwise it re-targets
						// and re-faces the nearest valid enemy.
						GameObject	target 				= unitManager_.GetEnemyInMyAttackRange(myTransform_, unitInfo_.attackRange_, true, targetUnitIndex_, targetBuildingIndex_);
						if(target == null)
						{
							targetEnemy_					= null;
							SetWaitState();
						}
						else
						{
							targetEnemy_					= target;
							if(target.CompareTag("Building"))
							{
								targetEnemyBuildingControl_ = targetEnemy_.GetComponentInChildren<BuildingControl>();
								myTransform_.LookAt(targetEnemyBuildingControl_.myTransform_);
							}
							else if(target.CompareTag("Enemy"))
							{
								targetEnemyUnitControl_ = targetEnemy_.GetComponent<UnitControl>();
								myTransform_.LookAt(targetEnemyUnitControl_.myTransform_);
							}
						}
					}
					else
					{
						// The target or this unit has no troops left.
						targetEnemy_	= null;
						SetWaitState();
					}
				}	
			}
		
		
			
			// 유닛 이동 처리
			if(destinationDistance_ > 0.01f)
				myTransform_.position			= Vector3.MoveTowards(myTransform_.position, destinationPosition_[destinationCnt_], moveSpeed_ * Time.deltaTime);
			
			
			// Walking a detour: within 0.01 of the current waypoint, step to the next lower index
			// and face it. Reaching index 0 allows a new detour to be generated.
			if(destinationCnt_ > 0)
			{
				float		destinaionDistance	= Vector3.Distance(myTransform_.position, destinationPosition_[destinationCnt_]);
				if(destinaionDistance < 0.01f)
				{
					destinationCnt_ --;
					
					Quaternion rotation				= Quaternion.LookRotation(destinationPosition_[destinationCnt_] - myTransform_.position);
					myTransform_.rotation			= rotation;
					
					if(destinationCnt_ == 0)
					{
						bAddByPassWayPoint_	= true;
					}
				}	
			}
			
			
			// 유닛 이동 시 장애물 체크
			if(addByPassWayCnt_ < 6)
			{
				// Obstacle checks run only while moving. CheckByPassBuilding returns 0 for clear;
				// 1 and 2 choose which side the detour arcs toward.
				if(moveSpeed_ > 0)
				{
					int collisionState					= unitManager_.CheckByPassBuilding(myTransform_, -1, index_);
					if(collisionState > 0)
					{
						// If the goal itself is within 0.1 while blocked, the unit stops there
						// instead of detouring. The comment below reads "force stop when near the
						// changed destination while moving".
						if(Vector3.Distance(myTransform_.position, destinationPosition_[0]) <= 0.1f)
						{	// 유닛 이동중 변경 도착지 주변 도달시 강제 멈춤
							destinationPosition_[0]				= myTransform_.position;
							destinationCnt_						= 0;
							addByPassWayCnt_					= 0;
							
							bAddByPassWayPoint_					= true;
							
							unitBehaviourState_					= STATE_WAIT;
							PlayUnitAni("Wait");
							
							Invoke("RunEffectDisable", 0.5f);
						}
						else if(collisionState == 1)
						{
							// Side 1 builds six waypoints on a forward arc offset to the left
							// (minus right). Forward offsets run 0.0035 to 0.1, and side offsets
							// 0.0258 to 0.1 scaled by GetCrossDistance. The unit walks slot 6 down
							// to slot 1, then resumes toward the goal.
							if(bAddByPassWayPoint_)
							{
								
								addByPassWayCnt_				++;
								bAddByPassWayPoint_				= false;
								
								// Starts at the nearest point of the arc; the per-step waypoint
								// logic counts down from here.
								destinationCnt_					= 6;
								
								destinationPosition_[6]			= myTransform_.position + (myTransform_.forward* 0.0035f);
								destinationPosition_[6]			-= (myTransform_.right * GetCrossDistance(0.0258f));
								
								destinationPosition_[5]			= myTransform_.position + (myTransform_.forward* 0.014f);
								destinationPosition_[5]			-= (myTransform_.right * GetCrossDistance(0.05f));
								
								destinationPosition_[4]			= myTransform_.position + (myTransform_.forward* 0.03f);
								destinationPosition_[4]			-= (myTransform_.right * GetCrossDistance(0.07f));
								
								destinationPosition_[3]			= myTransform_.position + (myTransform_.forward* 0.05f);
								destinationPosition_[3]			-= (myTransform_.right * GetCrossDistance(0.086f));
								
								destinationPosition_[2]			= myTransform_.position + (myTransform_.forward* 0.0742f);
								destinationPosition_[2]			-= (myTransform_.right * GetCrossDistance(0.0965f));
								
								destinationPosition_[1]			= myTransform_.position + (myTransform_.forward * 0.1f);
								destinationPosition_[1]			-= (myTransform_.right * GetCrossDistance(0.1f));
								
								// Faces the first arc point immediately so the next MoveTowards
								// heads along the arc.
								Quaternion rotation				= Quaternion.LookRotation(destinationPosition_[destinationCnt_] - myTransform_.position);
								myTransform_.rotation			= rotation;
							}
						}
						else if(collisionState == 2)
						{
							// Side 2 is the mirror image, offset to the right.
							if(bAddByPassWayPoint_)
							{
								
								addByPassWayCnt_				++;
								bAddByPassWayPoint_				= false;
								
								destinationCnt_					= 6;
								
								destinationPosition_[6]			= myTransform_.position + (myTransform_.forward* 0.0035f);
								destinationPosition_[6]			+= (myTransform_.right * GetCrossDistance(0.0258f));
								
								destinationPosition_[5]			= myTransform_.position + (myTransform_.forward* 0.014f);
								destinationPosition_[5]			+= (myTransform_.right * GetCrossDistance(0.05f));
								
								destinationPosition_[4]			= myTransform_.position + (myTransform_.forward* 0.03f);
								destinationPosition_[4]			+= (myTransform_.right * GetCrossDistance(0.07f));
								
								destinationPosition_[3]			= myTransform_.position + (myTransform_.forward* 0.05f);
								destinationPosition_[3]			+= (myTransform_.right * GetCrossDistance(0.086f));
								
								destinationPosition_[2]			= myTransform_.position + (myTransform_.forward* 0.0742f);
								destinationPosition_[2]			+= (myTransform_.right * GetCrossDistance(0.0965f));
								
								destinationPosition_[1]			= myTransform_.position + (myTransform_.forward * 0.1f);
								destinationPosition_[1]			+= (myTransform_.right * GetCrossDistance(0.1f));
								
								Quaternion rotation				= Quaternion.LookRotation(destinationPosition_[destinationCnt_] - myTransform_.position);
								myTransform_.rotation			= rotation;
							}
						}
					}
				}
			}
			else
			{
				// After six detours without arriving, the unit gives up: it stops where it is and
				// waits.
				destinationPosition_[0]					= myTransform_.position;
				destinationCnt_							= 0;
				addByPassWayCnt_						= 0;
				
				bAddByPassWayPoint_						= true;
				
				unitBehaviourState_						= STATE_WAIT;
				PlayUnitAni("Wait");
				
				Invoke("RunEffectDisable", 0.5f);
			}
		}
	}
	
	/// <summary>
	/// Stores the land-based speed bonus that FixedUpdate adds to moveVelocity_.
	/// GlobalScript.GetLandFactor chooses it from land type and unit class.
	/// </summary>
	public void SetLandMoveFactor(int landType)
	{
		moveLandFactor_		= GlobalScript.GetLandFactor(landType, unitInfo_.unitClass_);
	}
	
	
	/// <summary>
	/// Handles one-off contacts: arrows, rush skills and traps. All are ignored once troops reach
	/// 0.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		// 유닛 체력이 0이면 충돌 체크 처리 하지 않음!
		if(unitInfo_.troopsPoint_ <= 0)
			return;
		
		if(collision.gameObject.CompareTag("Arrow"))
		{
			ArrowControl	arrowControl			= collision.gameObject.GetComponent<ArrowControl>();
			// A player-side unit takes only enemy-fired arrows that have not already hit. The
			// comment below reads "target of the attack".
			if(bPlayer_ == true)
			{	// 공격 대상
				if(arrowControl.isPlayerAttack_ == false)
				{
					if(arrowControl.isHitted_ == false)
					{	// 적군
						
						// 궁수일 경우 이미 한번 맞은 유닛은 판별 안해줘도 됨!
						if(arrowControl.attacker_.CompareTag("Enemy"))
						{
							// The arrow's position in this unit's local space. z <= 0 means it
							// came from behind, and its attackPoint_ is raised by 1.5× on the
							// arrow itself. isHitted_ is set right after, so this happens once.
							Vector3		relative 					= myTransform_.InverseTransformPoint(collision.gameObject.transform.position);
							
							if(relative.z <= 0)
							{
								arrowControl.attackPoint_			= (int)(arrowControl.attackPoint_ * 1.5f);
							}
						}
						
						
						arrowControl.isHitted_						= true;
						
						int attackerNation							= -1;
						int attackerGrade							= -1;
						// Defaults used when the shooter is not an enemy unit: nation and grade -1
						// and class HIGH_ARCHER. These feed the leader-skill and matchup checks in
						// HitRangeDamage.
						int attackerClass							= UNIT_CLASS_HIGH_ARCHER;
						
						bool bSkillBuildUpRangeNoDefensePoint		= false;
						if(arrowControl.attacker_.CompareTag("Enemy"))
						{
							UnitControl attackerUnitControl			= arrowControl.attacker_.GetComponent<UnitControl>();
							
							attackerNation							= attackerUnitControl.unitInfo_.unitNation_;
							attackerGrade							= attackerUnitControl.unitInfo_.unitGrade_;
							attackerClass							= attackerUnitControl.unitInfo_.unitClass_;
							bSkillBuildUpRangeNoDefensePoint		= attackerUnitControl.bSkillBuildUpRangeNoDefensePoint_;
						}
						
						HitRangeDamage(arrowControl.attackPoint_, arrowControl.bCritical_, attackerNation, attackerGrade, attackerClass, bSkillBuildUpRangeNoDefensePoint);
						
						// Remembers the shooter for pursuit, only if no attacker is already
						// recorded.
						if(attackerObject_ == null)
							attackerObject_						= arrowControl.attacker_;
					}
				}
			}
			else
			{	// 화살 공격을 받게 됨
				// Enemy-side units take player-fired arrows. Nation and grade are passed as -1,
				// since the leader-skill checks that use them run only for player units.
				if(arrowControl.isPlayerAttack_ == true && arrowControl.isHitted_ == false)
				{
					if(arrowControl.attacker_.CompareTag("Player"))
					{
						Vector3		relative 					= myTransform_.InverseTransformPoint(collision.gameObject.transform.position);
						
						if(relative.z <= 0)
						{
							arrowControl.attackPoint_			= (int)(arrowControl.attackPoint_ * 1.5f);
						}
					}
					
					bool bSkillBuildUpRangeNoDefensePoint		= false;
					
					int attackerClass							= UNIT_CLASS_HIGH_ARCHER;
					if(arrowControl.attacker_.CompareTag("Player"))
					{
						UnitControl attackerUnitControl			= arrowControl.attacker_.GetComponent<UnitControl>();
						attackerClass							= attackerUnitControl.unitInfo_.unitClass_;
						bSkillBuildUpRangeNoDefensePoint		= attackerUnitControl.bSkillBuildUpRangeNoDefensePoint_;
					}
					
					arrowControl.isHitted_						= true;
					HitRangeDamage(arrowControl.attackPoint_, arrowControl.bCritical_, -1,-1, attackerClass, bSkillBuildUpRangeNoDefensePoint);
				
					if(attackerObject_ == null)
						attackerObject_							= arrowControl.attacker_;
				}
			}
			
			// Every arrow contact cleans up the carrier, including friendly or already-used ones.
			arrowControl.CleanUp();
		}
		
		if(collision.gameObject.CompareTag("SkillRush"))
		{
			Debug.Log("SkillRush enter : " + index_);
			
			// A rush hits this unit at most once per second. DisableRushDemage clears the guard.
			if(bAlreadyRushDemage_ == false)
			{
				if(bPlayer_ == true)
				{	// 공격 대상
					
					if(collision.gameObject.GetComponent<ASkillAttackType3Control>().bPlayer_ == false)
					{
						HitActiveSkillDamage(collision.gameObject.GetComponent<ASkillAttackType3Control>().attackPoint_);
						bAlreadyRushDemage_						= true;
						Invoke("DisableRushDemage", 1.0f);
					}
				}
				else
				{
					if(collision.gameObject.GetComponent<ASkillAttackType3Control>().bPlayer_ == true)
					{
						HitActiveSkillDamage(collision.gameObject.GetComponent<ASkillAttackType3Control>().attackPoint_);
						bAlreadyRushDemage_						= true;
						Invoke("DisableRushDemage", 1.0f);
					}
				}
			}
		}
		
		if(collision.gameObject.CompareTag("SkillTrap"))
		{
			// A trap triggers only for the opposing side and is destroyed after triggering. A
			// poison trap starts the timed effect ticked in FixedUpdate; any other trap deals its
			// damage immediately.
			ASkillAttackTrapControl	trapControl					= collision.gameObject.GetComponent<ASkillAttackTrapControl>();
			if(bPlayer_ == true)
			{	// 공격 대상
				if(trapControl.bUsePlayer_ == false)
				{
					if(trapControl.bPoison_ == true)
					{
						bPoisonTrap_							= true;
						fPoisonTrapLifeTime_					= trapControl.lifeTime_;
						poisonTrapDemage_						= trapControl.attackPoint_;
						poisonTrapTimer_.Start();
					}
					else
					{
						HitActiveSkillDamage(trapControl.attackPoint_);
					}
					trapControl.DestroyMe();
				}
			}
			else
			{
				if(trapControl.bUsePlayer_ == true)
				{
					if(trapControl.bPoison_ == true)
					{
						bPoisonTrap_							= true;
						fPoisonTrapLifeTime_					= trapControl.lifeTime_;
						poisonTrapDemage_						= trapControl.attackPoint_;
						poisonTrapTimer_.Start();
					}
					else
					{
						HitActiveSkillDamage(trapControl.attackPoint_);
					}
					
					trapControl.DestroyMe();
				}
			}
		}		
	}
	
	/// <summary>
	/// Handles area skills that keep touching the unit. Each tag has its own timer, so each area
	/// deals at most one tick per Active_Skill_Hit_Time.
	/// </summary>
	void OnCollisionStay(Collision collision)
	{
		if(unitInfo_.troopsPoint_ <= 0)
			return;
		
		if(collision.gameObject.CompareTag("SkillFire"))
		{	// 화염술 공격
			
			// The timer restarts as soon as it expires, even when the area belongs to this unit's
			// own side and no damage follows.
			if(skillAttackHittedTimer_[0].GetCurrentTime() >= GlobalScript.Active_Skill_Hit_Time)
			{
				skillAttackHittedTimer_[0].Start();
				
				ASkillAttackType1Control	skillControl		= collision.gameObject.GetComponent<ASkillAttackType1Control>();
				
				if(bPlayer_ == true)
				{	// 공격 대상
					if(skillControl.bUsePlayer_ == false)
					{
						HitActiveSkillDamage(skillControl.attackPoint_);
					}
				}
				else
				{
					if(skillControl.bUsePlayer_ == true)
					{
						HitActiveSkillDamage(skillControl.attackPoint_);
					}
				}
			}
		}
		else if(collision.gameObject.CompareTag("SkillThunder"))
		{	// 낙뢰술 공격
			
			if(skillAttackHittedTimer_[1].GetCurrentTime() >= GlobalScript.Active_Skill_Hit_Time)
			{
				skillAttackHittedTimer_[1].Start();
				
				ASkillAttackType1Control	skillControl		= collision.gameObject.GetComponent<ASkillAttackType1Control>();
				
				if(bPlayer_ == true)
				{	// 공격 대상
					if(skillControl.bUsePlayer_ == false)
					{
						HitActiveSkillDamage(skillControl.attackPoint_);
					}
				}
				else
				{
					if(skillControl.bUsePlayer_ == true)
					{
						Debug.Log("skillControl.attackPoint_ : " + skillControl.attackPoint_);
						HitActiveSkillDamage(skillControl.attackPoint_);
					}
				}
			}
		}
		else if(collision.gameObject.CompareTag("SkillRocks"))
		{	// 낙석술 공격
			
			if(skillAttackHittedTimer_[2].GetCurrentTime() >= GlobalScript.Active_Skill_Hit_Time)
			{
				skillAttackHittedTimer_[2].Start();
				
				ASkillAttackType1Control	skillControl		= collision.gameObject.GetComponent<ASkillAttackType1Control>();
				
				if(bPlayer_ == true)
				{	// 공격 대상
					if(skillControl.bUsePlayer_ == false)
					{
						HitActiveSkillDamage(skillControl.attackPoint_);
					}
				}
				else
				{
					if(skillControl.bUsePlayer_ == true)
					{
						HitActiveSkillDamage(skillControl.attackPoint_);
					}
				}
			}
		}
		else if(collision.gameObject.CompareTag("SkillEpidemic"))
		{	// 전염병술 공격
			
			if(skillAttackHittedTimer_[3].GetCurrentTime() >= GlobalScript.Active_Skill_Hit_Time)
			{
				skillAttackHittedTimer_[3].Start();
				
				ASkillAttackType1Control	skillControl		= collision.gameObject.GetComponent<ASkillAttackType1Control>();
				
				if(bPlayer_ == true)
				{	// 공격 대상
					if(skillControl.bUsePlayer_ == false)
					{
						HitActiveSkillDamage(skillControl.attackPoint_);
					}
				}
				else
				{
					if(skillControl.bUsePlayer_ == true)
					{
						HitActiveSkillDamage(skillControl.attackPoint_);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Re-arms rush damage 1 s after a rush hit.
	/// </summary>
	private void DisableRushDemage()
	{
		bAlreadyRushDemage_					= false;
	}
	
	
	
	
	// 유닛 정보 처리부분
	public void SetUnitInfo(UnitInfo unitInfo)
	{
		// Assigns the stats object, chooses how many model copies to animate, and pushes name,
		// class and grade to the unit's UI.
		unitInfo_ 							= unitInfo;
		
		if(unitInfo_.unitClass_ == UNIT_CLASS_CAVALRY || unitInfo_.unitClass_ == UNIT_CLASS_HIGH_CAVALRY)
		{	// 출진병 - 낙타
			// Cavalry and all other non-siege classes animate five copies. The comment above reads
			// "cavalry – camel", and the one below reads "siege – cannon".
			animationCnt_					= 5;
		}
		else if(unitInfo_.unitClass_ == UNIT_CLASS_SIEGE || unitInfo_.unitClass_ == UNIT_CLASS_HIGH_SIEGE)
		{	// 공성병 - 대포
			animationCnt_					= 1;
		}
		else
		{
			animationCnt_					= 5;
		}
		
		if(bPlayer_ == true)
		{
			// Only player-side units have their behaviour state reset here.
			unitBehaviourState_				= STATE_WAIT;
		}
		unitUIControl_.SetUnitInfo(unitInfo_.generalName_, unitInfo_.unitClass_, unitInfo_.unitGrade_, bPlayer_, index_);
		
		
		bAlreadyRushDemage_					= false;
	}
	
	
	// 유닛 공격 부분
	public void HitMeleDamage(int attackPoiont, Vector3 position, bool bCritical, int unitNation, int unitGrade, int unitClass, bool bSkillBuildUpMeleNoDefensePoint)
	{
		// Computes incoming melee damage, applies it, updates UI and checks death. Hits on a unit
		// with no troops are ignored.
		if(unitInfo_.troopsPoint_ <= 0)
			return;

		// UI matchup indicator from GetDemageScale: 0, 1 or 2.
		int				demageScale						= 1;		
		int				returnDemagePoint;
		
		if(bPlayer_ == true)
		{	// 플레이어 유닛
			
			// Defensive leader skills apply only while the matching leader (playerList_[0] for
			// slot 0, playerList_[4] for slot 1) has troops. Id 1 always applies, id 5 only
			// against the same nation, and id 7 only against a higher grade. When the condition
			// fails, meleDefenseFactor1_ is zeroed so a stale bonus is not reused.
			if(unitManager_.fieldManager_.activatedLeaderSkillIds_[0] == 1)		// 방어력 증가(군주만 해당)
			{
				if(unitManager_.fieldManager_.playerList_[0].unitInfo_.troopsPoint_>0)
					unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo1(unitManager_.fieldManager_.activatedLeaderSkillLevels_[0], false);
			}
			else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[0] == 5)	// 방패의 기
			{
				if(unitManager_.fieldManager_.playerList_[0].unitInfo_.troopsPoint_>0)
				{
					if(unitInfo_.unitNation_ == unitNation)
					{
						unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo5(unitManager_.fieldManager_.activatedLeaderSkillLevels_[0], false);
					}
					else
					{
						unitInfo_.meleDefenseFactor1_	= 0.0f;
					}
				}
			}
			else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[0] == 7) 	// 영지의 기
			{
				if(unitManager_.fieldManager_.playerList_[0].unitInfo_.troopsPoint_>0)
				{
					if(unitInfo_.unitGrade_ < unitGrade)
					{
						unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo7(unitManager_.fieldManager_.activatedLeaderSkillLevels_[0], false);
					}
					else
					{
						unitInfo_.meleDefenseFactor1_	= 0.0f;
					}
				}
			}
			
			// The second leader slot exists only when a fifth player unit is present.
			if(unitManager_.fieldManager_.playerList_[4] != null)
			{
				if(unitManager_.fieldManager_.activatedLeaderSkillIds_[1] == 1)		// 방어력 증가(군주만 해당)
				{
					if(unitManager_.fieldManager_.playerList_[4].unitInfo_.troopsPoint_>0)
						unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo1(unitManager_.fieldManager_.activatedLeaderSkillLevels_[1], true);
				}
				else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[1] == 5)	// 방패의 기
				{
					if(unitManager_.fieldManager_.playerList_[4].unitInfo_.troopsPoint_>0)
					{
						if(unitInfo_.unitNation_ == unitNation)
						{
							unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo5(unitManager_.fieldManager_.activatedLeaderSkillLevels_[1], true);
						}
						else
						{
							unitInfo_.meleDefenseFactor2_	= 0.0f;
						}
					}
				}
				else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[1] == 7) 	// 영지의 기
				{
					if(unitManager_.fieldManager_.playerList_[4].unitInfo_.troopsPoint_>0)
					{
						if(unitInfo_.unitGrade_ < unitGrade)
						{
							unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo7(unitManager_.fieldManager_.activatedLeaderSkillLevels_[1], true);
						}
						else
						{
							unitInfo_.meleDefenseFactor2_	= 0.0f;
						}
					}
				}
			}
			
			
			// Player side: subtract the leader defense fraction, then meleDefensePoint_ as a
			// percent. For example, 200 with factors 0.1 gives 180, and defense 20 gives 180 - 36
			// = 144.
			returnDemagePoint 					= attackPoiont - (int)(attackPoiont * (unitInfo_.meleDefenseFactor1_ + unitInfo_.meleDefenseFactor2_));
						
			returnDemagePoint					-= (int)(((float)returnDemagePoint) * ((float)unitInfo_.meleDefensePoint_) * 0.01f);
			
			demageScale 						= GetDemageScale(unitClass, unitInfo_.unitClass_);
			// Class matchup comes next. For example, a soldier hitting an archer doubles 144 to
			// 288.
			returnDemagePoint 					= GetDemageByUnitToUnit(returnDemagePoint, unitClass, unitInfo_.unitClass_);
			
			// Defense-down adds a fraction of the current damage. Defense-up then multiplies by
			// fSkillBuildUpDefenseFactor_, so 0.7 keeps 70%.
			if(bSkillStateDefenseDown_ == true)
				returnDemagePoint				+= (int)(returnDemagePoint * fSkillStateDefenseDownFactor_);
			
			if(bSkillBuildUpMeleDefenseUp_ == true)
				returnDemagePoint				= (int)(returnDemagePoint * fSkillBuildUpDefenseFactor_);
			
			// Item defense is the last percentage cut. For example, 10 on 288 gives 288 - 28 =
			// 260.
			returnDemagePoint					-= (int)(returnDemagePoint * unitInfo_.meleDefenseItemFactor_ * 0.01f);
		}
		else
		{	
			// Enemy side: in world battle, defense is a percentage and defense-down adds a
			// fraction. Otherwise defense is a flat subtraction, and defense-down shrinks the
			// defense itself. For example, attack 100, defense 30, factor 0.5 gives 100 - 15 = 85.
			if(bSkillStateDefenseDown_ == true)
			{
				if(unitManager_.fieldManager_.gameUIManager_.bWorldBattleState_ == true)
				{
					returnDemagePoint 		= attackPoiont;
					returnDemagePoint		+= (int)(returnDemagePoint * fSkillStateDefenseDownFactor_);
				}
				else	// 밭 또는 감옥 공격
					returnDemagePoint 		= attackPoiont - (int)(unitInfo_.meleDefensePoint_ * (1.0f-fSkillStateDefenseDownFactor_));
			}
			else
			{
				if(unitManager_.fieldManager_.gameUIManager_.bWorldBattleState_ == true)
				{
					returnDemagePoint 		= attackPoiont;
					returnDemagePoint		-= (int)(((float)returnDemagePoint) * ((float)unitInfo_.meleDefensePoint_) * 0.01f);
				}
				else	// 밭 또는 감옥 공격
					returnDemagePoint 		= attackPoiont - unitInfo_.meleDefensePoint_;
			}
			
			demageScale 						= GetDemageScale(unitClass, unitInfo_.unitClass_);
			returnDemagePoint 					= GetDemageByUnitToUnit(returnDemagePoint, unitClass, unitInfo_.unitClass_);
			
			// Enemy-side defense-up uses the global damage-down constant instead of this unit's
			// factor.
			if(bSkillBuildUpMeleDefenseUp_ == true)
				returnDemagePoint				= (int)(returnDemagePoint * GlobalScript.Active_Skill_BuildUp_DemageDownFactor);
		}
		
		
		// The attacker's ignore-defense build-up replaces everything above with raw attack times
		// the class matchup.
		if(bSkillBuildUpMeleNoDefensePoint == true)
		{
			returnDemagePoint					= attackPoiont;
			returnDemagePoint 					= GetDemageByUnitToUnit(returnDemagePoint, unitClass, unitInfo_.unitClass_);
		}
		
		// Damage is at least 1 before immunities. The immunity flags below can still reduce it to
		// 0.
		if(returnDemagePoint <= 0)
			returnDemagePoint					= 1;
		
		
		// Class immunities. For melee, the siege immunity covers only base SIEGE; HIGH_SIEGE is
		// handled in HitRangeDamage.
		if(bSkillDefenseSoldierTypeNoDemage_ == true)
		{
			if(unitClass==GlobalScript.UNIT_CLASS_SOLDIER || unitClass==GlobalScript.UNIT_CLASS_HIGH_SOLDIER)
				returnDemagePoint 				= 0;
		}
		if(bSkillDefenseCavalryTypeNoDemage_ == true)
		{
			if(unitClass==GlobalScript.UNIT_CLASS_CAVALRY || unitClass==GlobalScript.UNIT_CLASS_HIGH_CAVALRY)
				returnDemagePoint 				= 0;
		}
		if(bSkillDefenseChocoTypeNoDemage_ == true)
		{
			if(unitClass==GlobalScript.UNIT_CLASS_CHOCO || unitClass==GlobalScript.UNIT_CLASS_HIGH_CHOCO)
				returnDemagePoint 				= 0;
		}
		if(bSkillDefenseSiegeTypeNoDemage_ == true)
		{
			if(unitClass==GlobalScript.UNIT_CLASS_SIEGE)
				returnDemagePoint 				= 0;
		}
		if(bSkillDefenseMeleNoDemage_ == true)
		{
			returnDemagePoint 					= 0;
		}
		
		if(bSkillDefenseAllNoDemage_ == true)
		{
			returnDemagePoint 					= 0;
		}
		
		if(bSkillBuildUpAllNoDemage_ == true)
		{
			returnDemagePoint 					= 0;
		}
		
		if(bSkillDefenseAllNoDemage_ == true)
		{
			returnDemagePoint 					= 0;
		}

		
		// Troops are clamped at 0. A dead unit's fog revealer range is zeroed, so a FOWRevealer
		// must be on this object.
		unitInfo_.troopsPoint_					-= returnDemagePoint;
		if(unitInfo_.troopsPoint_ <= 0)
		{
			unitInfo_.troopsPoint_ 				= 0;
			
			FOWRevealer fowRevealer				= gameObject.GetComponent<FOWRevealer>();
			fowRevealer.range.x 				= 0.0f;
			fowRevealer.range.y 				= 0.0f;
		}
		
		unitUIControl_.SetHpDown(unitInfo_.troopsPoint_, unitInfo_.startTroopsPoint_);
		
		// The damage number appears 80% of the way from the attacker to this unit. For example, an
		// attacker at x = 0 and this unit at x = 1 gives x = 0.8.
		Vector3		damageMessagePosition		= position + (myTransform_.position-position) * 0.8f;
		if(bPlayer_ == true)
		{
			unitManager_.fieldManager_.fieldUIManager_.UpdateHp(index_, unitInfo_.troopsPoint_, returnDemagePoint, damageMessagePosition, true, bPlayer_, bCritical, demageScale);
			unitManager_.fieldManager_.fieldUIManager_.CreateFieldEffect(1, index_, damageMessagePosition, bPlayer_);
		}
		else
		{
			unitManager_.fieldManager_.fieldUIManager_.UpdateEnemyHp(index_, unitInfo_.troopsPoint_, returnDemagePoint, damageMessagePosition, true, bPlayer_, bCritical, demageScale);
			unitManager_.fieldManager_.fieldUIManager_.CreateFieldEffect(2, index_, damageMessagePosition, bPlayer_);
		}
		
		// Taking a melee hit ends cloaking. HitRangeDamage does not do this.
		if(bSkillMoveCloaking_)
		{
			bSkillMoveCloaking_	= false;
			activeSkillMoveControl_.lifeTime_	= 0.0f;
		}
		
		// Runs death handling if troops just reached 0.
		UnitDieCheck();
	}
	
	/// <summary>
	/// Same pipeline as HitMeleDamage but with the range defense fields. It differs in three ways:
	/// enemy-side defense-up uses this unit's own factor, the message sits at the unit's own
	/// position, and cloaking is not broken.
	/// </summary>
	public void HitRangeDamage(int attackPoiont, bool bCritical, int unitNation, int unitGrade, int unitClass, bool bSkillBuildUpRangeNoDefensePoint)
	{
		if(unitInfo_.troopsPoint_ <= 0)
			return;
		
		int				demageScale						= 1;
		int				returnDemagePoint;
		if(bPlayer_ == true)
		{	// 플레이어 유닛
			
			if(unitManager_.fieldManager_.activatedLeaderSkillIds_[0] == 1)		// 방어력 증가(군주만 해당)
			{
				if(unitManager_.fieldManager_.playerList_[0].unitInfo_.troopsPoint_>0)
					unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo1(unitManager_.fieldManager_.activatedLeaderSkillLevels_[0], false);
			}
			else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[0] == 5)	// 방패의 기
			{
				if(unitManager_.fieldManager_.playerList_[0].unitInfo_.troopsPoint_>0)
				{
					if(unitInfo_.unitNation_ == unitNation)
					{
						unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo5(unitManager_.fieldManager_.activatedLeaderSkillLevels_[0], false);
					}
					else
					{
						unitInfo_.rangeDefenseFactor1_	= 0.0f;
					}
				}
			}
			else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[0] == 7) 	// 영지의 기
			{
				if(unitManager_.fieldManager_.playerList_[0].unitInfo_.troopsPoint_>0)
				{
					if(unitInfo_.unitGrade_ < unitGrade)
					{
						unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo7(unitManager_.fieldManager_.activatedLeaderSkillLevels_[0], false);
					}
					else
					{
						unitInfo_.rangeDefenseFactor1_	= 0.0f;
					}
				}
			}
			
			if(unitManager_.fieldManager_.playerList_[4] != null)
			{
				if(unitManager_.fieldManager_.activatedLeaderSkillIds_[1] == 1)		// 방어력 증가(군주만 해당)
				{
					if(unitManager_.fieldManager_.playerList_[4].unitInfo_.troopsPoint_>0)
						unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo1(unitManager_.fieldManager_.activatedLeaderSkillLevels_[1], true);
				}
				else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[1] == 5)	// 방패의 기
				{
					if(unitManager_.fieldManager_.playerList_[4].unitInfo_.troopsPoint_>0)
					{
						if(unitInfo_.unitNation_ == unitNation)
						{
							unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo5(unitManager_.fieldManager_.activatedLeaderSkillLevels_[1], true);
						}
						else
						{
							unitInfo_.rangeDefenseFactor2_	= 0.0f;
						}
					}
				}
				else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[1] == 7) 	// 영지의 기
				{
					if(unitManager_.fieldManager_.playerList_[4].unitInfo_.troopsPoint_>0)
					{
						if(unitInfo_.unitGrade_ < unitGrade)
						{
							unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo7(unitManager_.fieldManager_.activatedLeaderSkillLevels_[1], true);
						}
						else
						{
							unitInfo_.rangeDefenseFactor2_	= 0.0f;
						}
					}
				}
			}
			
			
			// Example: 100 with factors 0.2 gives 80; rangeDefensePoint_ 25 gives 80 - 20 = 60;
			// then matchup, defense-down/up and item percent follow as in the melee path.
			returnDemagePoint 					= attackPoiont - (int)(attackPoiont * (unitInfo_.rangeDefenseFactor1_ + unitInfo_.rangeDefenseFactor2_));
			returnDemagePoint					-= (int)(((float)returnDemagePoint) * ((float)unitInfo_.rangeDefensePoint_) * 0.01f);
			demageScale 						= GetDemageScale(unitClass, unitInfo_.unitClass_);
			returnDemagePoint 					= GetDemageByUnitToUnit(returnDemagePoint, unitClass , unitInfo_.unitClass_);
			
			if(bSkillStateDefenseDown_ == true)
				returnDemagePoint				+= (int)(returnDemagePoint * fSkillStateDefenseDownFactor_);
			
			if(bSkillBuildUpRangeDefenseUp_ == true)
				returnDemagePoint				= (int)(returnDemagePoint * fSkillBuildUpDefenseFactor_);
			
			returnDemagePoint					-= (int)(returnDemagePoint * unitInfo_.rangeDefenseItemFactor_ * 0.01f);
		}
		else
		{
			if(bSkillStateDefenseDown_ == true)
			{
				if(unitManager_.fieldManager_.gameUIManager_.bWorldBattleState_ == true)
				{
					returnDemagePoint 		= attackPoiont;
					returnDemagePoint		+= (int)(returnDemagePoint * fSkillStateDefenseDownFactor_);
				}
				else	// 밭 또는 감옥 공격
				{
					returnDemagePoint 		= attackPoiont - (int)(unitInfo_.rangeDefensePoint_ * (1.0f-fSkillStateDefenseDownFactor_));
				}
			}
			else
			{
				if(unitManager_.fieldManager_.gameUIManager_.bWorldBattleState_ == true)
				{
					returnDemagePoint 		= attackPoiont;
					returnDemagePoint		-= (int)(((float)returnDemagePoint) * ((float)unitInfo_.rangeDefensePoint_) * 0.01f);
				}
				else	// 밭 또는 감옥 공격
				{
					returnDemagePoint 		= attackPoiont - unitInfo_.rangeDefensePoint_;
				}
			}
			
			demageScale 						= GetDemageScale(unitClass, unitInfo_.unitClass_);
			returnDemagePoint 					= GetDemageByUnitToUnit(returnDemagePoint, unitClass, unitInfo_.unitClass_);
			
			if(bSkillBuildUpRangeDefenseUp_ == true)
				returnDemagePoint				= (int)(returnDemagePoint * fSkillBuildUpDefenseFactor_);
		}
		
		
		// The shooter's ignore-defense build-up, read from the attacker in OnCollisionEnter,
		// replaces the reductions with raw attack times the matchup.
		if(bSkillBuildUpRangeNoDefensePoint == true)
		{
			returnDemagePoint					= attackPoiont;
			returnDemagePoint 					= GetDemageByUnitToUnit(returnDemagePoint, unitClass, unitInfo_.unitClass_);
		}
		
		if(returnDemagePoint <= 0)
			returnDemagePoint					= 1;
		
		
		// Ranged immunities: archer types, HIGH_SIEGE shells only, all ranged, or everything.
		if(bSkillDefenseArcherTypeNoDemage_ == true)
		{
			if(unitClass==GlobalScript.UNIT_CLASS_ARCHER || unitClass==GlobalScript.UNIT_CLASS_HIGH_ARCHER)
				returnDemagePoint 				= 0;
		}
		if(bSkillDefenseSiegeTypeNoDemage_ == true)
		{
			if(unitClass == GlobalScript.UNIT_CLASS_HIGH_SIEGE)		// 대포 병 화살 데미지 무효 처리
				returnDemagePoint 				= 0;
		}
		if(bSkillDefenseRangeNoDemage_ == true)
		{
			returnDemagePoint 					= 0;
		}
		
		if(bSkillDefenseAllNoDemage_ == true)
		{
			returnDemagePoint 					= 0;
		}
		
		if(bSkillBuildUpAllNoDemage_ == true)
		{
			returnDemagePoint 					= 0;
		}
		
		if(bSkillDefenseAllNoDemage_ == true)
		{
			returnDemagePoint 					= 0;
		}
		
		
		// Apply damage with the same clamp and fog-revealer shutdown as melee.
		unitInfo_.troopsPoint_ 					-= returnDemagePoint;
		if(unitInfo_.troopsPoint_ <= 0)
		{
			unitInfo_.troopsPoint_ 				= 0;
			
			FOWRevealer fowRevealer				= gameObject.GetComponent<FOWRevealer>();
			fowRevealer.range.x 				= 0.0f;
			fowRevealer.range.y 				= 0.0f;
		}
		
		unitUIControl_.SetHpDown(unitInfo_.troopsPoint_, unitInfo_.startTroopsPoint_);
		if(bPlayer_ == true)
		{
			unitManager_.fieldManager_.fieldUIManager_.UpdateHp(index_, unitInfo_.troopsPoint_, returnDemagePoint, myTransform_.position, true, bPlayer_, bCritical, demageScale);
			unitManager_.fieldManager_.fieldUIManager_.CreateFieldEffect(1, index_, myTransform_.position, bPlayer_);
		}
		else
		{
			unitManager_.fieldManager_.fieldUIManager_.UpdateEnemyHp(index_, unitInfo_.troopsPoint_, returnDemagePoint, myTransform_.position, true, bPlayer_, bCritical, demageScale);
			unitManager_.fieldManager_.fieldUIManager_.CreateFieldEffect(2, index_, myTransform_.position, bPlayer_);
		}
		
		UnitDieCheck();
	}
	
	/// <summary>
	/// Skill damage: defense reductions, optional bypasses, minimum 1, then blocks and immunities.
	/// There is no class matchup and no critical.
	/// </summary>
	public void HitActiveSkillDamage(int skillAttackPoiont, bool bNoDefense = false)
	{
		if(unitInfo_.troopsPoint_ <= 0)
			return;
		
		int				returnDemagePoint;
		if(bPlayer_ == true)
		{	// 플레이어 유닛
			// Player side: for example, 100 with skill factors 0.2 gives 80, and
			// skillDefensePoint_ 10 gives 80 - 8 = 72.
			returnDemagePoint 					= skillAttackPoiont - (int)(skillAttackPoiont * (unitInfo_.skillDefenseFactor1_ + unitInfo_.skillDefenseFactor2_));
			returnDemagePoint					-= (int)(((float)returnDemagePoint) * ((float)unitInfo_.skillDefensePoint_) * 0.01f);
		}
		else
		{
			// Enemy side uses percentage defense in world battle, otherwise a flat subtraction,
			// which can go negative before the minimum of 1 applies.
			if(unitManager_.fieldManager_.gameUIManager_.bWorldBattleState_ == true)
			{
				returnDemagePoint 				= skillAttackPoiont;
				returnDemagePoint				-= (int)(((float)returnDemagePoint) * ((float)unitInfo_.skillDefensePoint_) * 0.01f);
			}
			else
			{	// 밭 또는 감옥 공격
				returnDemagePoint 				= skillAttackPoiont - unitInfo_.skillDefensePoint_;
			}
		}		
		
		// bNoDefense or an active skill-defense restriction both replace the result with the raw
		// skill damage.
		if(bNoDefense == true)
		{
			returnDemagePoint					= skillAttackPoiont;
		}
		
		if(bSkillStateDontSkillDefense_ == true)
		{	// 스킬 방어 제한 적용 중
			returnDemagePoint					= skillAttackPoiont;
		}
		
		if(returnDemagePoint <= 0)
			returnDemagePoint					= 1;
		
		
		
		// A single-use skill block absorbs this hit fully, then clears itself and ends its effect.
		// The long-time block absorbs every hit while it is set.
		if(bSkillDefenseBlockSkill_)
		{
			bSkillDefenseBlockSkill_ 			= false;
			activeSkillDefenseControl_.lifeTime_	= 0.0f;
			returnDemagePoint					= 0;
		}
		if(bSkillDefenseBlockSkillLongTime_)
		{
			returnDemagePoint					= 0;
		}
		
		if(bSkillBuildUpAllNoDemage_ == true)
			returnDemagePoint					= 0;
		
		if(bSkillDefenseAllNoDemage_ == true)
			returnDemagePoint					= 0;
		
		unitInfo_.troopsPoint_ 					-= returnDemagePoint;
		
		if(unitInfo_.troopsPoint_ <= 0)
		{
			unitInfo_.troopsPoint_ 				= 0;
			
			FOWRevealer fowRevealer				= gameObject.GetComponent<FOWRevealer>();
			fowRevealer.range.x 				= 0.0f;
			fowRevealer.range.y 				= 0.0f;
		}
		
		unitUIControl_.SetHpDown(unitInfo_.troopsPoint_, unitInfo_.startTroopsPoint_);
		if(bPlayer_ == true)
		{
			unitManager_.fieldManager_.fieldUIManager_.UpdateHp(index_, unitInfo_.troopsPoint_, returnDemagePoint, myTransform_.position, true, bPlayer_, false, 1);
		}
		else
		{
			unitManager_.fieldManager_.fieldUIManager_.UpdateEnemyHp(index_, unitInfo_.troopsPoint_, returnDemagePoint, myTransform_.position, true, bPlayer_, false, 1);
		}
		
		// Skill damage ends cloaking, as melee does.
		if(bSkillMoveCloaking_)
		{
			bSkillMoveCloaking_	= false;
			activeSkillMoveControl_.lifeTime_	= 0.0f;
		}
		
		UnitDieCheck();
	}
	
	/// <summary>
	/// Refreshes the HP UI for damage already subtracted elsewhere. It does not change troops or
	/// run the death check.
	/// </summary>
	public void UpdateHp(int demage)
	{
		if(bPlayer_ == true)
		{
			unitManager_.fieldManager_.fieldUIManager_.UpdateHp(index_, unitInfo_.troopsPoint_, demage, myTransform_.position, true, bPlayer_, false, 1);
		}
		else
		{
			unitManager_.fieldManager_.fieldUIManager_.UpdateEnemyHp(index_, unitInfo_.troopsPoint_, demage, myTransform_.position, true, bPlayer_, false, 1);
		}
		
		unitUIControl_.SetHpDown(unitInfo_.troopsPoint_, unitInfo_.startTroopsPoint_);
	}
	
	/// <summary>
	/// Plays a clip on every model copy. Each copy starts at a random point length/k, with k from 1
	/// to 9, so the copies do not move in lockstep; for example, a 1.2 s clip with k = 4 starts at
	/// 0.3 s. Every copy must have a clip with this name.
	/// </summary>
	public void PlayUnitAni(string aniName)
	{
		for(int cnt=0; cnt<animationCnt_; cnt++)
		{
			float		wait_time	= 	unitAnimation_[cnt].animation[aniName].length;
			int 		startTime	= 	UnityEngine.Random.Range(1, UNIT_CLASS_HIGH_SIEGE);	// 1 ~ 9
			
			unitAnimation_[cnt].animation[aniName].time = wait_time/startTime;
			
			// Samples the pose at the new time before Play so the offset shows on the first frame.
			unitAnimation_[cnt].animation.Sample();
			unitAnimation_[cnt].animation.Play(aniName);
		}
		
		// Only "Run" sets the flag. FixedUpdate clears it when it switches to "Walk".
		if(aniName == "Run")
			bRunAniState_							= true;
	}
	
	
	
	
	// 유닛 투사체 공격 처리 부분!
	public void ShootArrow()
	{
		// Fires one projectile at the current target; calls that find no target do nothing. Each
		// player unit owns six pooled arrows starting at index_*6, and each enemy unit six
		// starting at index_*6 + 30; for example, enemy index 2 uses arrows 42–47.
		if(targetEnemy_ != null)
		{
			int				startArrowIndex			= 0;
			
			if(bPlayer_ == true)
				startArrowIndex						= (index_ * 6);
			else
				startArrowIndex						= (index_ * 6) + 30;
			
			
			PathMoveControl pathMoveControl;
			
			if(unitInfo_.unitClass_ != UNIT_CLASS_HIGH_SIEGE)
			{
				// Fire arrows and siege shells are instantiated and flagged for destruction. Plain
				// arrows are reused from the pool with their trail disabled.
				if(bSkillBuildUpFireArrow_)
				{
					GameObject			tempObject		= (GameObject)Instantiate(arrowFireObject_);
					pathMoveControl						= tempObject.GetComponent<PathMoveControl>();
					pathMoveControl.bDestroy_			= true;
				}
				else
				{
					pathMoveControl						= unitManager_.resourcesManager_.arrowForUnits_[arrowCnt_+(startArrowIndex)];
					
					pathMoveControl.gameObject.SetActive(true);
					pathMoveControl.trailControl_.enabled	= false;
					pathMoveControl.bDestroy_				= false;
				}
			}
			else
			{
				GameObject			tempObject		= (GameObject)Instantiate(arrowObject_);
				pathMoveControl						= tempObject.GetComponent<PathMoveControl>();
				pathMoveControl.bDestroy_			= true;
			}
			
			
			// Aims 10% short of the target along the line from the shooter. For example, a shooter
			// at 0 and target at 1 gives an aim point of 0.9.
			Vector3		fireWay							= targetEnemy_.transform.position - ((targetEnemy_.transform.position - myTransform_.position) * 0.1f);
			rangeAttackTargetPosition_					= fireWay;
			pathMoveControl.targetPosition_				= fireWay;
			
			pathMoveControl.rootPosition_				= myTransform_.position;
			
			
			
			// Arrows are scattered by ±0.04 at the target and ±0.02 at the launch point. Siege
			// shells are scattered by ±0.03 at the target only. The stored aim point stays
			// unscattered.
			if(unitInfo_.unitClass_ != UNIT_CLASS_HIGH_SIEGE)
			{
				pathMoveControl.targetPosition_.x			+= Random.Range(-0.04f, 0.04f);
				pathMoveControl.targetPosition_.z			+= Random.Range(-0.04f, 0.04f);
				
				
				pathMoveControl.rootPosition_.x				+= Random.Range(-0.02f, 0.02f);
				pathMoveControl.rootPosition_.z				+= Random.Range(-0.02f, 0.02f);
			}
			else
			{
				pathMoveControl.targetPosition_.x			+= Random.Range(-0.03f, 0.03f);
				pathMoveControl.targetPosition_.z			+= Random.Range(-0.03f, 0.03f);
			}
			
			// The flight takes attackFlyVelocity_ seconds. The projectile lingers about 3 s after
			// landing (2.5 s for shells) before it is released.
			pathMoveControl.moveTime_					= unitInfo_.attackFlyVelocity_;
			
			
			if(unitInfo_.unitClass_ != UNIT_CLASS_HIGH_SIEGE)
				pathMoveControl.delayTime_				= unitInfo_.attackFlyVelocity_ + 3;
			else
				pathMoveControl.delayTime_				= unitInfo_.attackFlyVelocity_ + 2.5f;
			
			pathMoveControl.Create();
			
			// Advances to this unit's next pooled arrow for the rest of the volley.
			arrowCnt_++;
		}		
	}
	
	public void GenerateArrowControl()
	{
		// Places the volley's single damage carrier at the stored aim point; the arrow branch of
		// OnCollisionEnter then deals the damage on contact. Player units use pooled carrier
		// index_; enemy units use index_ + 5.
		if(targetEnemy_ != null)
		{
			int				startArrowControlIndex	= 0;
			if(bPlayer_ == true)
				startArrowControlIndex				= index_;
			else
				startArrowControlIndex				= index_ + 5;
			
			GameObject		tempArrowControl		= unitManager_.resourcesManager_.arrowControlForUnits_[startArrowControlIndex];
			tempArrowControl.SetActive(true);
			
			ArrowControl	arrowControl			= tempArrowControl.GetComponent<ArrowControl>();
			
			
			// Only player units apply offensive leader skills. The checks mirror the melee attack
			// path.
			if(bPlayer_ == true)
			{	// 플레이어 병력의 경우
				
				if(unitManager_.fieldManager_.activatedLeaderSkillIds_[0] == 2)			// 공격력 증가 (군주만 해당)
				{
					unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo2(unitManager_.fieldManager_.activatedLeaderSkillLevels_[0], false);
				}
				else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[0] == 4)		// 용맹의 기
				{
					if(targetEnemy_.CompareTag("Enemy"))
					{
						if(unitInfo_.unitNation_ == targetEnemyUnitControl_.unitInfo_.unitNation_)
						{
							unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo4(unitManager_.fieldManager_.activatedLeaderSkillLevels_[0], false);
						}
						else
						{
							unitInfo_.attackFactor1_			= 0.0f;
							Debug.Log("5555555555555555555555");
						}
					}
					else
					{
						unitInfo_.attackFactor1_			= 0.0f;
						Debug.Log("566666666666666666666666");
					}
				}
				else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[0] == 6)		// 영웅의 기
				{
					if(targetEnemy_.CompareTag("Enemy"))
					{
						if(unitInfo_.unitGrade_ < targetEnemyUnitControl_.unitInfo_.unitGrade_)
						{
							unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo5(unitManager_.fieldManager_.activatedLeaderSkillLevels_[0], false);
						}
						else
						{
							unitInfo_.attackFactor1_			= 0.0f;
							Debug.Log("777777777777777777777777777");
						}
					}
					else
					{
						unitInfo_.attackFactor1_			= 0.0f;
						Debug.Log("8888888888888888888888888888");
					}
				}
				
				
				
				
				
				if(unitManager_.fieldManager_.activatedLeaderSkillIds_[1] == 2)			// 공격력 증가 (군주만 해당)
				{
					unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo2(unitManager_.fieldManager_.activatedLeaderSkillLevels_[1], true);
				}
				else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[1] == 4)		// 용맹의 기
				{
					if(targetEnemy_.CompareTag("Enemy"))
					{
						if(unitInfo_.unitNation_ == targetEnemyUnitControl_.unitInfo_.unitNation_)
						{
							unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo4(unitManager_.fieldManager_.activatedLeaderSkillLevels_[1], true);
						}
						else
						{
							unitInfo_.attackFactor2_			= 0.0f;
						}
					}
					else
					{
						unitInfo_.attackFactor2_			= 0.0f;
					}
				}
				else if(unitManager_.fieldManager_.activatedLeaderSkillIds_[1] == 6)		// 영웅의 기
				{
					if(targetEnemy_.CompareTag("Enemy"))
					{
						if(unitInfo_.unitGrade_ < targetEnemyUnitControl_.unitInfo_.unitGrade_)
						{
							unitManager_.fieldManager_.leaderSkillManager_.SetLeaderSkillNo5(unitManager_.fieldManager_.activatedLeaderSkillLevels_[1], true);
						}
						else
						{
							unitInfo_.attackFactor2_			= 0.0f;
						}
					}
					else
					{
						unitInfo_.attackFactor2_			= 0.0f;
					}
				}
			}
			
			
			// Same attack, critical and offense-down math as the melee path. There is no rear-hit
			// bonus here; that is applied on contact in OnCollisionEnter.
			int		returnDemagePoint 				= unitInfo_.attackPoint_;
			
			returnDemagePoint						+= (int)(returnDemagePoint*(unitInfo_.attackFactor1_+unitInfo_.attackFactor2_));
			
			
			// 크리티컬
			bool bCritical							= false;
			int	random								= Random.Range(0, 100);
			
			int		criticalPoint					= unitInfo_.criticalRate_ + unitInfo_.criticalFactor1_ + unitInfo_.criticalFactor2_;
			if(criticalPoint > 75)
				criticalPoint						= 75;
			
			if(random <= criticalPoint)
			{
				bCritical							= true;
				returnDemagePoint					= unitManager_.fieldManager_.statusManager_.GetCriticalAddAttackPoint(returnDemagePoint, unitInfo_.unitGrade_);
			}
			
			if(bSkillBuildUpAllCritical_ == true)
			{
				bCritical							= true;
				returnDemagePoint					= unitManager_.fieldManager_.statusManager_.GetCriticalAddAttackPoint(returnDemagePoint, unitInfo_.unitGrade_);
			}
			
			
			// 공격력 저하
			if(bSkillStateOffenseDown_ == true)
			{
				returnDemagePoint					= returnDemagePoint - (int)(returnDemagePoint * fSkillStateOffenseDownFactor_);
			}
			
			
			// 보조병일 경우 데미지 2배 추가 계산!
			if(unitInfo_.unitClass_==UNIT_CLASS_ARCHER || unitInfo_.unitClass_==UNIT_CLASS_HIGH_ARCHER)
			{
				returnDemagePoint					*= 2;
			}
			
			arrowControl.attacker_					= gameObject;
			arrowControl.isPlayerAttack_			= bPlayer_;
			// Clearing isHitted_ re-arms the pooled carrier so the first opposing unit it touches
			// takes the hit.
			arrowControl.isHitted_					= false;
			arrowControl.attackPoint_				= returnDemagePoint;
			arrowControl.bCritical_					= bCritical;
			arrowControl.myTransform_.position		= rangeAttackTargetPosition_;
			
			arrowControl.Create();
		}
	}
	
	/// <summary>
	/// Consumes the fire-arrow build-up and spawns the fire skill at the last aim point, using this
	/// unit's useSkillId_.
	/// </summary>
	public void CreateFireSkill()
	{
		bSkillBuildUpFireArrow_						= false;
		
		ActiveSkillInfo	activeSkillInfo				= GlobalManager.Instance.GetActiveSkillInfo(unitInfo_.useSkillId_);
		
		unitManager_.fieldManager_.fieldUIManager_.activeSkillManager_.CreateActiveSkillAttackFire(activeSkillInfo, unitInfo_, rangeAttackTargetPosition_, true);
	}
	
	
	
	
	// 외부명령부분
	public void SetCommandRush(Vector3 targetPosition)
	{
		// Move order to a point. It is ignored while a clicked unit or building target is set, and
		// it re-enables pursuit.
		if(targetBuildingIndex_ >= 0 || targetUnitIndex_ >= 0)
			return;
		
		
		destinationPosition_[0] 				= targetPosition;
		destinationCnt_ 						= 0;
		addByPassWayCnt_ 						= 0;
		bAddByPassWayPoint_						= true;
		
		attackerObject_ 						= null;
		bPursuitReadyState_						= true;
		prevMoveState_ 							= true;
		
		Quaternion rotation						= Quaternion.LookRotation(targetPosition - myTransform_.position);
		myTransform_.rotation					= rotation;
		
		unitBehaviourState_						= STATE_MOVE;
		PlayUnitAni("Run");
		
		runDustEffect_.emit						= true;
	}
	
	public void SetCommandBack(Vector3 targetPosition)
	{
		// Retreat order: clears clicked targets and the attacker and enters STATE_BACK. The
		// arrival band then returns the unit to wait.
		destinationPosition_[0] 				= targetPosition;
		destinationCnt_ 						= 0;
		addByPassWayCnt_ 						= 0;
		bAddByPassWayPoint_						= true;
		
		attackerObject_ 						= null;
		
		Quaternion rotation						= Quaternion.LookRotation(targetPosition - myTransform_.position);
		myTransform_.rotation					= rotation;
		
		unitBehaviourState_						= STATE_BACK;
		PlayUnitAni("Run");
		
		targetUnitIndex_						= -1;
		targetBuildingIndex_					= -1;
		
		prevMoveState_ 							= true;
		
		runDustEffect_.emit						= true;
	}
	
	public void StopMove()
	{
		// Stops in place. SetWaitState sets the state and pose directly.
		destinationPosition_[0] 				= myTransform_.position;
		destinationCnt_ 						= 0;
		addByPassWayCnt_ 						= 0;
		
		SetWaitState();
	}
	
	
	
	
	// 스킬관련 부분
	public float GetCrossDistance(float xFactor)
	{
		// Side offset for detour waypoints. It shrinks as unitManager_.vectorCrossDistance_ grows:
		// (0.1 - min(z, 0.1)) / 0.1 × xFactor, never negative. For example, z = 0.04 and x = 0.1
		// give 0.06, and z >= 0.1 gives 0.
		float	distance;
		float	zFactor 					= unitManager_.vectorCrossDistance_;
		if(zFactor>0.1f)
			zFactor							= 0.1f;
		
		distance							= (0.1f - zFactor) / 0.1f * xFactor;
		if(distance<0.0f)
			distance						= 0.0f;
		
		return distance;
	}
	
	/// <summary>
	/// Ends the current state skill effect early by zeroing its lifetime. The UnityEngine.Object
	/// bool test skips the call when the effect is missing or destroyed.
	/// </summary>
	public void ClearStateActiveSkillEffect()
	{
		if(activeSkillStateControl_)
		{
			activeSkillStateControl_.lifeTime_	= 0.0f;
		}
	}
	
	
	public void ActiveSkillRecover(float recoverRate, bool bWait)
	{
		// Restores a fraction of starting troops, either now or 1.5 s later through
		// WaitActiveSkillRecover. For example, start 1000 at rate 0.3 gives +300, clamped to the
		// maximum.
		if(bWait == true)
		{
			fHpRate_							= recoverRate;
			Invoke("WaitActiveSkillRecover", 1.5f);
		}
		else
		{
			int			skillRecoverPoint		= (int)(unitInfo_.startTroopsPoint_ * recoverRate);
			unitInfo_.troopsPoint_				+= skillRecoverPoint;
			
			if(unitInfo_.troopsPoint_ >= unitInfo_.startTroopsPoint_)
				unitInfo_.troopsPoint_			= unitInfo_.startTroopsPoint_;
			
			if(bPlayer_ == true)
			{
				unitManager_.fieldManager_.fieldUIManager_.UpdateHp(index_, unitInfo_.troopsPoint_, skillRecoverPoint, myTransform_.position, false, bPlayer_, false, 1);
			}
			else
			{
				unitManager_.fieldManager_.fieldUIManager_.UpdateEnemyHp(index_, unitInfo_.troopsPoint_, skillRecoverPoint, myTransform_.position, false, bPlayer_, false, 1);
			}
			
			unitUIControl_.SetHpUp(unitInfo_.troopsPoint_, unitInfo_.startTroopsPoint_);
		}
	}
	
	private void WaitActiveSkillRecover()
	{
		// Deferred recover using the rate saved in fHpRate_, with the same clamp and UI update.
		int			skillRecoverPoint			= (int)(unitInfo_.startTroopsPoint_ * fHpRate_);
		unitInfo_.troopsPoint_					+= skillRecoverPoint;
		
		if(unitInfo_.troopsPoint_ >= unitInfo_.startTroopsPoint_)
			unitInfo_.troopsPoint_				= unitInfo_.startTroopsPoint_;
		
		if(bPlayer_ == true)
		{
			unitManager_.fieldManager_.fieldUIManager_.UpdateHp(index_, unitInfo_.troopsPoint_, skillRecoverPoint, myTransform_.position, false, bPlayer_, false, 1);
		}
		else
		{
			unitManager_.fieldManager_.fieldUIManager_.UpdateEnemyHp(index_, unitInfo_.troopsPoint_, skillRecoverPoint, myTransform_.position, false, bPlayer_, false, 1);
		}
		
		unitUIControl_.SetHpUp(unitInfo_.troopsPoint_, unitInfo_.startTroopsPoint_);
	}
	
	
	
	public void ActiveSkillResurrection(float hpRate)
	{
		// Only units with no troops can be revived. The revival itself happens 1.5 s later.
		if(unitInfo_.troopsPoint_>0)
			return;
		
		fHpRate_							= hpRate;
		Invoke("WaitActiveSkillResurrection", 1.5f);
	}
	
	private void WaitActiveSkillResurrection()
	{
		// Revives at a fraction of starting troops. For example, 1000 × 0.5 gives 500. The troop
		// count and the amount shown are the same value.
		unitInfo_.troopsPoint_					= (int)(unitInfo_.startTroopsPoint_ * fHpRate_);
		
		if(bPlayer_ == true)
		{
			unitManager_.fieldManager_.fieldUIManager_.UpdateHp(index_, unitInfo_.troopsPoint_, unitInfo_.troopsPoint_, myTransform_.position, false, bPlayer_, false, 1);
			unitManager_.fieldManager_.fieldUIManager_.DisableDiePlayerUnitSlot(index_);
			unitManager_.fieldManager_.fieldUIManager_.skillReady_[index_]	= false;
		}
		else
		{
			unitManager_.fieldManager_.fieldUIManager_.UpdateEnemyHp(index_, unitInfo_.troopsPoint_, unitInfo_.troopsPoint_, myTransform_.position, false, bPlayer_, false, 1);
			unitManager_.fieldManager_.fieldUIManager_.DisableDieEnemyUnitSlot(index_);
			unitManager_.fieldManager_.fieldUIManager_.ChangeEnemySkillLeader(0);
		}
		
		unitUIControl_.SetHpUp(unitInfo_.troopsPoint_, unitInfo_.startTroopsPoint_);
		
		if(bPlayer_ == true)
		{
			// 시야 (레이더) 범위 재 계산
			float			sightFactor1		= unitInfo_.sightFactor1_;
			float			sightFactor2		= unitInfo_.sightFactor2_;
			
			FOWRevealer fowRevealer				= unitManager_.fieldManager_.playerList_[index_].GetComponent<FOWRevealer>();
			if(unitManager_.fieldManager_.isDayTime_ == true)
			{
				// Rebuilds the fog revealer radius from the day or night default plus the leader
				// sight factors. sightRange_ is set 0.05 wider than the revealer.
				fowRevealer.range.x 		= GlobalScript.Default_Day_Sight_Range + (GlobalScript.Default_Day_Sight_Range * (sightFactor1+sightFactor2));
				fowRevealer.range.y 		= GlobalScript.Default_Day_Sight_Range + (GlobalScript.Default_Day_Sight_Range * (sightFactor1+sightFactor2));
				
				unitInfo_.sightRange_		= GlobalScript.Default_Day_Sight_Range + 0.05f + (GlobalScript.Default_Day_Sight_Range * (sightFactor1+sightFactor2));
			}
			else
			{
				fowRevealer.range.x 		= GlobalScript.Default_Night_Sight_Range + (GlobalScript.Default_Night_Sight_Range * (sightFactor1+sightFactor2));
				fowRevealer.range.y 		= GlobalScript.Default_Night_Sight_Range + (GlobalScript.Default_Night_Sight_Range * (sightFactor1+sightFactor2));
				
				unitInfo_.sightRange_		= GlobalScript.Default_Night_Sight_Range + 0.05f + (GlobalScript.Default_Night_Sight_Range * (sightFactor1+sightFactor2));
			}
		}
		
		
		if(bPlayer_ == true)
		{
			// Reviving a leader slot (0 or 4) reapplies leader skill effects and re-enables that
			// slot's notice.
			if(index_==0 || index_==4)
			{
				unitManager_.fieldManager_.SetLeaderSkillEffect();
				
				if(index_==0)
				{
					unitManager_.fieldManager_.SetLeaderSkillNoticeEnable(false);
				}
				else if(index_==4)
				{
					unitManager_.fieldManager_.SetLeaderSkillNoticeEnable(true);
				}
			}
		}
		
		// Resets movement, targets and skill state, then shows the unit fully opaque in its wait
		// pose.
		unitBehaviourState_					= STATE_WAIT;
		unitSteeringBehaviorsControl_.currentState_ = GlobalScript.AI_STATE_Wander;
		
		destinationPosition_[0] 			= myTransform_.position;
		destinationCnt_ 					= 0;
		addByPassWayCnt_ 					= 0;
		bAddByPassWayPoint_					= true;
		targetEnemy_						= null;
		attackerObject_						= null;
		
		InitState();
		
		unitUIControl_.gameObject.SetActive(true);
		
		SetUnitAlpha(1.0f);
		
		unitManager_.fieldManager_.fieldUIManager_.CreateFieldEffect(6, index_, Vector3.zero, bPlayer_);
		
		PlayUnitAni("Wait");
	}
	
	
	
	
	public void EnableSkillDontMove()
	{
		// The negative-skill gate used by several Enable methods. A single-use block absorbs the
		// effect once and ends the block. A long-time block ignores the effect. Both clear the
		// applied effect visual.
		if(bSkillDefenseBlockSkill_)
		{
			bSkillDefenseBlockSkill_ 			= false;
			activeSkillDefenseControl_.lifeTime_	= 0.0f;
			
			ClearStateActiveSkillEffect();
			return;
		}
		if(bSkillDefenseBlockSkillLongTime_)
		{
			ClearStateActiveSkillEffect();
			return;
		}
		
		if(bPlayer_ == true)
		{
			// 플레이어 이동 처리
			bSkillStateDontMove_				= true;
			
			destinationPosition_[0] 			= myTransform_.position;
			destinationCnt_ 					= 0;
			addByPassWayCnt_ 					= 0;
			
			// Forcing prevMoveState_ makes the next step's arrival check play the wait pose. An
			// attacking unit keeps its animation. The comment on this line reads "do not stop the
			// motion while attacking".
			if(unitBehaviourState_ != STATE_ATTACK)			// 공격 중일 때 에는 동작 멈추지 않음!
				prevMoveState_ 					= true;
		}
		else
		{
			bSkillStateDontMove_				= true;
			Debug.Log("EnableSkillDontMove : " + index_);
			
			// Enemy-side units hand rooting to the steering component.
			unitSteeringBehaviorsControl_.EnableSkillDontMove();
		}
	}
	/// <summary>
	/// Lifts rooting. Player units simply allow click orders again; enemy units notify steering.
	/// </summary>
	public void DisableSkillDontMove()
	{
		if(bPlayer_ == true)
		{
			// 플레이어 이동 처리
			bSkillStateDontMove_				= false;
		}
		else
		{
			bSkillStateDontMove_				= false;
			Debug.Log("DisableSkillDontMove : " + index_);
			
			unitSteeringBehaviorsControl_.DisableSkillDontMove();
		}
	}
	
	
	
	/// <summary>
	/// While set, HitActiveSkillDamage ignores this unit's skill defense.
	/// </summary>
	public void EnableSkillStateDontSkillDefense()
	{
		bSkillStateDontSkillDefense_			= true;
	}
	public void DisableSkillStateDontSkillDefense()
	{
		bSkillStateDontSkillDefense_			= false;
	}
	
	
	
	/// <summary>
	/// Applies only to enemy-side units, which are told by steering to attack the given unit.
	/// </summary>
	public void EnableSkillStateAttackOnlyOne(UnitControl targetUnit)
	{
		if(bPlayer_ == false)
		{
			targetOnlyOne_						= targetUnit;
			
			bSkillStateAttackOnlyOne_			= true;
			unitSteeringBehaviorsControl_.AttackOnlyOne();
		}
	}
	public void DisableSkillStateAttackOnlyOne()
	{
		bSkillStateAttackOnlyOne_				= false;
		targetOnlyOne_							= null;
	}
	
	
	
	public void EnableSkillDefenseDown(float defenseDownFactor)
	{
		// Stores the fraction added to incoming melee and range damage, unless a block stops the
		// effect.
		Debug.Log("EnableSkillDefenseDown");
		
		if(bSkillDefenseBlockSkill_)
		{
			Debug.Log("aaaaaaaaaaaaaaaaaa");
			
			bSkillDefenseBlockSkill_ 			= false;
			activeSkillDefenseControl_.lifeTime_	= 0.0f;
			
			ClearStateActiveSkillEffect();
			return;
		}
		if(bSkillDefenseBlockSkillLongTime_)
		{
			Debug.Log("bbbbbbbbbbbbbbbbbb");
			
			ClearStateActiveSkillEffect();
			return;
		}
			
		fSkillStateDefenseDownFactor_ 			= defenseDownFactor;
		bSkillStateDefenseDown_					= true;
	}
	public void DisableSkillDefenseDown()
	{
		fSkillStateDefenseDownFactor_ 			= 0.0f;
		bSkillStateDefenseDown_					= false;
	}
	
	
	
	/// <summary>
	/// Player units stop in place and wait; FixedUpdate then skips targeting and click orders.
	/// Enemy units hand confusion to steering.
	/// </summary>
	public void EnableSkillConfused()
	{
		if(bSkillDefenseBlockSkill_)
		{
			bSkillDefenseBlockSkill_ 			= false;
			activeSkillDefenseControl_.lifeTime_	= 0.0f;
			
			ClearStateActiveSkillEffect();
			return;
		}
		if(bSkillDefenseBlockSkillLongTime_)
		{
			ClearStateActiveSkillEffect();
			return;
		}
		
		if(bPlayer_ == true)
		{
			// 플레이어 이동 처리
			bSkillStateConfused_				= true;
			
			unitBehaviourState_					= STATE_WAIT;
			
			destinationPosition_[0] 			= myTransform_.position;
			destinationCnt_ 					= 0;
			addByPassWayCnt_ 					= 0;
			PlayUnitAni("Wait");
		}
		else
		{
			bSkillStateConfused_				= true;
			
			unitSteeringBehaviorsControl_.EnableSkillConfused();
		}
	}
	public void DisableSkillConfused()
	{
		if(bPlayer_ == true)
		{
			// 플레이어 이동 처리
			bSkillStateConfused_				= false;
		}
		else
		{
			bSkillStateConfused_				= false;
			
			unitSteeringBehaviorsControl_.DisableSkillConfused();
		}
	}
	
	
	
	/// <summary>
	/// Stores the fraction removed from outgoing damage.
	/// </summary>
	public void EnableSkillOffenseDown(float offenseDownFactor)
	{
		if(bSkillDefenseBlockSkill_)
		{
			bSkillDefenseBlockSkill_ 			= false;
			activeSkillDefenseControl_.lifeTime_	= 0.0f;
			
			ClearStateActiveSkillEffect();
			return;
		}
		if(bSkillDefenseBlockSkillLongTime_)
		{
			ClearStateActiveSkillEffect();
			return;
		}
		
		fSkillStateOffenseDownFactor_ 			= offenseDownFactor;
		bSkillStateOffenseDown_					= true;
	}
	public void DisableSkillOffenseDown()
	{
		fSkillStateOffenseDownFactor_ 			= 0.0f;
		bSkillStateOffenseDown_					= false;
	}
	
	
	
	/// <summary>
	/// Stores the fraction removed from movement speed in both speed bands.
	/// </summary>
	public void EnableSkillSlowMove(float slowMoveFactor)
	{
		if(bSkillDefenseBlockSkill_)
		{
			bSkillDefenseBlockSkill_ 			= false;
			activeSkillDefenseControl_.lifeTime_	= 0.0f;
			
			ClearStateActiveSkillEffect();
			return;
		}
		if(bSkillDefenseBlockSkillLongTime_)
		{
			ClearStateActiveSkillEffect();
			return;
		}
		
		fSkillStateMoveDownFactor_ 				= slowMoveFactor;
		bSkillStateSlowMove_					= true;
	}
	public void DisableSkillSlowMove()
	{
		fSkillStateMoveDownFactor_ 				= 0.0f;
		bSkillStateSlowMove_					= false;
	}
	
	
	
	/// <summary>
	/// Lengthens the attack interval. For example, 1.5 s with 0.4 becomes 2.1 s. Repeated calls
	/// compound because they build on the current value.
	/// </summary>
	public void EnableSkillSlowAttack(float fSlow)
	{
		if(bSkillDefenseBlockSkill_)
		{
			bSkillDefenseBlockSkill_ 			= false;
			activeSkillDefenseControl_.lifeTime_	= 0.0f;
			
			ClearStateActiveSkillEffect();
			return;
		}
		if(bSkillDefenseBlockSkillLongTime_)
		{
			ClearStateActiveSkillEffect();
			return;
		}
		
		Debug.Log("EnableSkillSlowAttack : " + index_);
		
		unitInfo_.attackVelocity_				= unitInfo_.attackVelocity_ + (unitInfo_.attackVelocity_ * fSlow);
	}
	/// <summary>
	/// Restores the captured interval, which also cancels any active attack speed-up.
	/// </summary>
	public void DisableSkillSlowAttack()
	{
		Debug.Log("DisableSkillSlowAttack : " + index_);
		
		unitInfo_.attackVelocity_				= fSkillBuildUpOriginAttackSpeed_;
	}
	
	
	
	/// <summary>
	/// Only enemy-side units respond, through steering.
	/// </summary>
	public void EnableSkillGoHome()
	{
		if(bSkillDefenseBlockSkill_)
		{
			bSkillDefenseBlockSkill_ 			= false;
			activeSkillDefenseControl_.lifeTime_	= 0.0f;
			
			ClearStateActiveSkillEffect();
			return;
		}
		if(bSkillDefenseBlockSkillLongTime_)
		{
			ClearStateActiveSkillEffect();
			return;
		}
		
		if(bPlayer_ == false)
		{
			unitSteeringBehaviorsControl_.GoHome();
		}
	}
	
	
	
	public void EnableSkillAttackSpeedUp(float attackSpeedUpFactor)
	{
		// Ranged classes are excluded. The interval is rebuilt from the captured value, so the
		// factor does not compound. For example, 1.5 s × 0.8 gives 1.2 s.
		if(unitInfo_.unitClass_==UNIT_CLASS_ARCHER || unitInfo_.unitClass_==UNIT_CLASS_HIGH_ARCHER 
			|| unitInfo_.unitClass_==UNIT_CLASS_HIGH_SIEGE)
		{
			return;
		}
		
		unitInfo_.attackVelocity_				= fSkillBuildUpOriginAttackSpeed_;
		
		unitInfo_.attackVelocity_ 				= unitInfo_.attackVelocity_ * attackSpeedUpFactor;
			
		fSkillBuildUpAttackSpeedFactor_			= attackSpeedUpFactor;
		bSkillBuildUpAttackSpeedUp_				= true;
	}
	public void DisableSkillAttackSpeedUp()
	{
		unitInfo_.attackVelocity_				= fSkillBuildUpOriginAttackSpeed_;
		
		fSkillBuildUpAttackSpeedFactor_			= 0.0f;
		bSkillBuildUpAttackSpeedUp_				= false;
	}
	
	
	
	/// <summary>
	/// Rebuilds attack from the captured value. For example, 100 with 0.2 gives 120. The melee and
	/// range variants write the same fields, so any of their Disable methods undoes all of them.
	/// </summary>
	public void EnableSkillAttackAllPointUp(float attackUpFactor)
	{
		unitInfo_.attackPoint_ 					= nSkillBuildUpOriginAttackPoint_;
		unitInfo_.attackPoint_ 					+= (int)(unitInfo_.attackPoint_ * attackUpFactor);
		
		fSkillBuildUpAttackPointFactor_			= attackUpFactor;
		bSkillBuildUpAttackPointUp_				= true;
	}
	public void DisableSkillAttackPointUp()
	{
		unitInfo_.attackPoint_ 					= nSkillBuildUpOriginAttackPoint_;
		
		fSkillBuildUpAttackPointFactor_			= 0.0f;
		bSkillBuildUpAttackPointUp_				= false;
	}
	
	
	
	/// <summary>
	/// Same as the all-classes version but skipped for the three ranged classes.
	/// </summary>
	public void EnableSkillAttackMelePointUp(float attackUpFactor)
	{
		if(unitInfo_.unitClass_==UNIT_CLASS_ARCHER || unitInfo_.unitClass_==UNIT_CLASS_HIGH_ARCHER
			|| unitInfo_.unitClass_==UNIT_CLASS_HIGH_SIEGE)
		{
			return;
		}
		
		unitInfo_.attackPoint_ 					= nSkillBuildUpOriginAttackPoint_;
		unitInfo_.attackPoint_ 					+= (int)(unitInfo_.attackPoint_ * attackUpFactor);
		
		fSkillBuildUpAttackPointFactor_			= attackUpFactor;
		bSkillBuildUpAttackPointUp_				= true;
	}
	public void DisableSkillAttackMelePointUp()
	{
		unitInfo_.attackPoint_ 					= nSkillBuildUpOriginAttackPoint_;
		
		fSkillBuildUpAttackPointFactor_			= 0.0f;
		bSkillBuildUpAttackPointUp_				= false;
	}
	
	
	
	/// <summary>
	/// Applies only to the three ranged classes.
	/// </summary>
	public void EnableSkillAttackRangePointUp(float attackUpFactor)
	{
		if(unitInfo_.unitClass_==UNIT_CLASS_ARCHER || unitInfo_.unitClass_==UNIT_CLASS_HIGH_ARCHER
			|| unitInfo_.unitClass_==UNIT_CLASS_HIGH_SIEGE)
		{
			unitInfo_.attackPoint_ 					= nSkillBuildUpOriginAttackPoint_;
			unitInfo_.attackPoint_ 					+= (int)(unitInfo_.attackPoint_ * attackUpFactor);
		
			fSkillBuildUpAttackPointFactor_			= attackUpFactor;
			bSkillBuildUpAttackPointUp_				= true;
		}
	}
	public void DisableSkillAttackRangePointUp()
	{
		unitInfo_.attackPoint_ 					= nSkillBuildUpOriginAttackPoint_;
		
		fSkillBuildUpAttackPointFactor_			= 0.0f;
		bSkillBuildUpAttackPointUp_				= false;
	}
	
	
	
	/// <summary>
	/// Makes every hit critical, on top of the rolled chance.
	/// </summary>
	public void EnableSkillBuildUpAttackAllCritical()
	{
		bSkillBuildUpAllCritical_			= true;
	}
	
	public void DisableSkillBuildUpAttackAllCritical()
	{
		bSkillBuildUpAllCritical_			= false;
	}
	
	/// <summary>
	/// Arms fire arrows for the next projectile volley. CreateFireSkill clears it.
	/// </summary>
	public void EnableSkillBuildUpFireArrow()
	{
		bSkillBuildUpFireArrow_				= true;
	}
	
	
	
	
	/// <summary>
	/// The defense factor is shared with the range variant, so enabling either one overwrites the
	/// multiplier the other uses. Disable clears only the flag.
	/// </summary>
	public void EnableSkillBuildUpMeleDefenseUp(float defenseUpFactor)
	{
		fSkillBuildUpDefenseFactor_			= defenseUpFactor;
		bSkillBuildUpMeleDefenseUp_			= true;
	}
	public void DisableSkillBuildUpMeleDefenseUp()
	{
		bSkillBuildUpMeleDefenseUp_			= false;
	}
	
	
	
	public void EnableSkillBuildUpRangeDefenseUp(float defenseUpFactor)
	{
		fSkillBuildUpDefenseFactor_			= defenseUpFactor;
		bSkillBuildUpRangeDefenseUp_		= true;
	}
	public void DisableSkillBuildUpRangeDefenseUp()
	{
		bSkillBuildUpRangeDefenseUp_		= false;
	}
	
	
	
	/// <summary>
	/// Player units only. The sight radius uses base 0.38 for cavalry and 0.35 otherwise, plus the
	/// leader sight factors, times sightUpFactor. For example, 0.35 with factors 0.1 gives 0.385,
	/// and × 1.5 gives 0.5775. These fixed bases are separate from the day/night constants used
	/// when reviving.
	/// </summary>
	public void EnableSkillBuildUpSightUp(float sightUpFactor)
	{
		if(bPlayer_ == true)
		{
			// 시야 (레이더) 범위 재 계산
			float			sightFactor1	= unitInfo_.sightFactor1_;
			float			sightFactor2	= unitInfo_.sightFactor2_;
			
			FOWRevealer fowRevealer			= unitManager_.fieldManager_.playerList_[index_].GetComponent<FOWRevealer>();
			
			if(unitInfo_.unitClass_==UNIT_CLASS_CAVALRY || unitInfo_.unitClass_==UNIT_CLASS_HIGH_CAVALRY)
			{
				fowRevealer.range.x 		= (0.38f + (0.38f * (sightFactor1+sightFactor2))) * sightUpFactor;
				fowRevealer.range.y 		= (0.38f + (0.38f * (sightFactor1+sightFactor2))) * sightUpFactor;
			}
			else
			{
				fowRevealer.range.x 		= (0.35f + (0.35f * (sightFactor1+sightFactor2))) * sightUpFactor;
				fowRevealer.range.y 		= (0.35f + (0.35f * (sightFactor1+sightFactor2))) * sightUpFactor;
			}
		}
	}
	/// <summary>
	/// Restores the same radius without the multiplier.
	/// </summary>
	public void DisableSkillBuildUpSightUp()
	{
		if(bPlayer_ == true)
		{
			// 시야 (레이더) 범위 재 계산
			float			sightFactor1	= unitInfo_.sightFactor1_;
			float			sightFactor2	= unitInfo_.sightFactor2_;
			
			FOWRevealer fowRevealer			= unitManager_.fieldManager_.playerList_[index_].GetComponent<FOWRevealer>();
			
			if(unitInfo_.unitClass_==UNIT_CLASS_CAVALRY || unitInfo_.unitClass_==UNIT_CLASS_HIGH_CAVALRY)
			{
				fowRevealer.range.x 		= 0.38f + (0.38f * (sightFactor1+sightFactor2));
				fowRevealer.range.y 		= 0.38f + (0.38f * (sightFactor1+sightFactor2));
			}
			else
			{
				fowRevealer.range.x 		= 0.35f + (0.35f * (sightFactor1+sightFactor2));
				fowRevealer.range.y 		= 0.35f + (0.35f * (sightFactor1+sightFactor2));
			}
		}
	}
	
	
	
	/// <summary>
	/// Lets this unit's melee hits skip the target's defense reductions; see HitMeleDamage.
	/// </summary>
	public void EnableSkillBuildUpMeleNoDefensePoint()
	{
		bSkillBuildUpMeleNoDefensePoint_	= true;
	}
	public void DisableSkillBuildUpMeleNoDefensePoint()
	{
		bSkillBuildUpMeleNoDefensePoint_	= false;
	}
	
	
	
	/// <summary>
	/// Read by opposing units from this object when its arrows hit them.
	/// </summary>
	public void EnableSkillBuildUpRangeNoDefensePoint()
	{
		bSkillBuildUpRangeNoDefensePoint_	= true;
	}
	public void DisableSkillBuildUpRangeNoDefensePoint()
	{
		bSkillBuildUpRangeNoDefensePoint_	= false;
	}
	
	
	
	/// <summary>
	/// Zeroes all melee, range and skill damage taken while set.
	/// </summary>
	public void EnableSkillBuildUpAllNoDemage()
	{
		bSkillBuildUpAllNoDemage_	= true;
	}
	public void DisableSkillBuildUpAllNoDemage()
	{
		bSkillBuildUpAllNoDemage_	= false;
	}
	
	
	
	/// <summary>
	/// Heals by this fraction of each melee hit's outgoing damage.
	/// </summary>
	public void EnableSkillBuildUpHpSteal(float hpStealFactor)
	{
		bSkillBuildUpHpSteal_				= true;
		fSkillBuildUpHpStealFactor_			= hpStealFactor;
	}
	public void DisableSkillBuildUpHpSteal()
	{
		bSkillBuildUpHpSteal_				= false;
		fSkillBuildUpHpStealFactor_			= 0.0f;
	}
	
	
	
	/// <summary>
	/// Each of these type immunities zeroes melee or range hits from the matching attacker classes;
	/// see the immunity checks in the two Hit methods.
	/// </summary>
	public void EnableSkillDefenseSoldierTypeNoDemage()
	{
		bSkillDefenseSoldierTypeNoDemage_	= true;
	}
	public void DisableSkillDefenseSoldierTypeNoDemage()
	{
		bSkillDefenseSoldierTypeNoDemage_	= false;
	}
	
	
	
	public void EnableSkillDefenseCavalryTypeNoDemage()
	{
		bSkillDefenseCavalryTypeNoDemage_	= true;
	}
	public void DisableSkillDefenseCavalryTypeNoDemage()
	{
		bSkillDefenseCavalryTypeNoDemage_	= false;
	}
	
	
	
	public void EnableSkillDefenseArcherTypeNoDemage()
	{
		bSkillDefenseArcherTypeNoDemage_	= true;
	}
	public void DisableSkillDefenseArcherTypeNoDemage()
	{
		bSkillDefenseArcherTypeNoDemage_	= false;
	}
	
	
	
	public void EnableSkillDefenseChocoTypeNoDemage()
	{
		bSkillDefenseChocoTypeNoDemage_		= true;
	}
	public void DisableSkillDefenseChocoTypeNoDemage()
	{
		bSkillDefenseChocoTypeNoDemage_		= false;
	}
	
	
	
	public void EnableSkillDefenseSiegeTypeNoDemage()
	{
		bSkillDefenseSiegeTypeNoDemage_		= true;
	}
	public void DisableSkillDefenseSiegeTypeNoDemage()
	{
		bSkillDefenseSiegeTypeNoDemage_		= false;
	}
	
	
	
	/// <summary>
	/// Zeroes every melee hit.
	/// </summary>
	public void EnableSkillDefenseMeleNoDemage()
	{
		Debug.Log("EnableSkillDefenseMeleNoDemage");
		
		bSkillDefenseMeleNoDemage_			= true;
	}
	public void DisableSkillDefenseMeleNoDemage()
	{
		Debug.Log("DisableSkillDefenseMeleNoDemage");
		
		bSkillDefenseMeleNoDemage_			= false;
	}
	
	
	
	/// <summary>
	/// Zeroes every ranged hit.
	/// </summary>
	public void EnableSkillDefenseRangeNoDemage()
	{
		bSkillDefenseRangeNoDemage_			= true;
	}
	public void DisableSkillDefenseRangeNoDemage()
	{
		Debug.Log("DisableSkillDefenseRangeNoDemage");
		
		bSkillDefenseRangeNoDemage_			= false;
	}
	
	
	
	/// <summary>
	/// Zeroes melee, range and skill damage.
	/// </summary>
	public void EnableSkillDefenseAllNoDemage()
	{
		bSkillDefenseAllNoDemage_			= true;
	}
	public void DisableSkillDefenseAllNoDemage()
	{
		bSkillDefenseAllNoDemage_			= false;
	}
	
	
	
	/// <summary>
	/// One-shot block, consumed by the next skill hit or negative effect.
	/// </summary>
	public void EnableSkillDefenseBlockSkill()
	{
		bSkillDefenseBlockSkill_			= true;
	}
	public void DisableSkillDefenseBlockSkill()
	{
		bSkillDefenseBlockSkill_			= false;
	}
	
	
	
	/// <summary>
	/// Stays in force until disabled, blocking every skill hit and negative effect meanwhile.
	/// </summary>
	public void EnableSkillDefenseBlockSkillLongTime()
	{
		bSkillDefenseBlockSkillLongTime_			= true;
	}
	public void DisableSkillDefenseBlockSkillLongTime()
	{
		bSkillDefenseBlockSkillLongTime_			= false;
	}
	
	
	
	/// <summary>
	/// Cloaking stops an ongoing attack and renders the model at half alpha. Attacking, melee hits
	/// and skill hits all end it by zeroing the move skill's lifetime.
	/// </summary>
	public void EnableSkillMoveCloaking()
	{
		bSkillMoveCloaking_					= true;
		
		if(unitBehaviourState_ == STATE_ATTACK)
		{
			unitBehaviourState_				= STATE_WAIT;
			PlayUnitAni("Wait");
		}
		
		for(int cnt=0; cnt<animationCnt_; cnt++)
		{
			unitRenderObject1_[cnt].renderer.material.color 	= new Color(1.0f,1.0f,1.0f, 0.5f);
			if(unitInfo_.unitClass_==UNIT_CLASS_CAVALRY || unitInfo_.unitClass_==UNIT_CLASS_HIGH_CAVALRY)
			{
				unitRenderObject2_[cnt].renderer.material.color		= new Color(1.0f,1.0f,1.0f, 0.5f);
			}
		}
	}
	
	
	/// <summary>
	/// Turns cloaking off and restores full alpha.
	/// </summary>
	public void DisableSkillMoveCloaking()
	{
		bSkillMoveCloaking_					= false;
		
		for(int cnt=0; cnt<animationCnt_; cnt++)
		{
			unitRenderObject1_[cnt].renderer.material.color 	= new Color(1.0f,1.0f,1.0f, 1.0f);
			if(unitInfo_.unitClass_==UNIT_CLASS_CAVALRY || unitInfo_.unitClass_==UNIT_CLASS_HIGH_CAVALRY)
			{
				unitRenderObject2_[cnt].renderer.material.color		= new Color(1.0f,1.0f,1.0f, 1.0f);
			}
		}
	}
	
	
	
	/// <summary>
	/// Sets the alpha on every animated copy. Cavalry copies also have their second render object
	/// tinted.
	/// </summary>
	public void SetUnitAlpha(float fValue)
	{
		for(int cnt=0; cnt<animationCnt_; cnt++)
		{
			unitRenderObject1_[cnt].renderer.material.color 	= new Color(1.0f,1.0f,1.0f, fValue);
			if(unitInfo_.unitClass_==UNIT_CLASS_CAVALRY || unitInfo_.unitClass_==UNIT_CLASS_HIGH_CAVALRY)
			{
				unitRenderObject2_[cnt].renderer.material.color		= new Color(1.0f,1.0f,1.0f, fValue);
			}
		}
	}
	
	
	
	/// <summary>
	/// Sets the goal and wait state without moving the transform itself. prevMoveState_ is not set,
	/// so no arrival wait pose is triggered. Dust plays for 1 s.
	/// </summary>
	public void EnableSkillMoveTeleport(Vector3 targetPosition)
	{
		destinationPosition_[0] 						= targetPosition;
		destinationCnt_ 								= 0;
		addByPassWayCnt_ 								= 0;
		bAddByPassWayPoint_								= true;
		
		unitBehaviourState_								= STATE_WAIT;
		PlayUnitAni("Wait");
		
		runDustEffect_.emit								= true;
		Invoke ("RunEffectDisable", 1.0f);
	}
	
	
	
	/// <summary>
	/// Stores the multiplier used in the far band. Disable clears only the flag.
	/// </summary>
	public void EnableSkillMoveSpeedUp(float speedFator)
	{
		bSkillMoveSpeedUp_								= true;
		speedFactor_									= speedFator;
	}
	public void DisableSkillMoveSpeedUp()
	{
		bSkillMoveSpeedUp_								= false;
	}
	
	
	
	
	
	public void UnitDieCheck()
	{	// 병력 0이되었을 때 사망처리
		// Runs once per death because STATE_DIE blocks re-entry. Enemy units notify steering.
		// Movement stops and the applied effect ends.
		if(unitBehaviourState_!=STATE_DIE && unitInfo_.troopsPoint_ <= 0 ) 
		{
			unitBehaviourState_				= STATE_DIE;
			
			if(bPlayer_ == false)
			{
				unitSteeringBehaviorsControl_.ProcessDieUnit();
			}
			
			destinationPosition_[0] 		= myTransform_.position;
			destinationCnt_ 				= 0;
			addByPassWayCnt_ 				= 0;
			bAddByPassWayPoint_				= true;
			
			ClearStateActiveSkillEffect();
			
			if(bPlayer_ == true)
			{
				// A dead leader slot (0 or 4) removes its leader skill effects and disables that
				// slot's notice.
				if(index_==0 || index_==4)
				{
					unitManager_.fieldManager_.SetLeaderSkillEffect();
				
					if(index_==0)
					{
						unitManager_.fieldManager_.SetLeaderSkillNoticeDisable(false);
					}
					else if(index_==4)
					{
						unitManager_.fieldManager_.SetLeaderSkillNoticeDisable(true);
					}
				}
			}
			
			unitUIControl_.gameObject.SetActive(false);
			
			unitManager_.fieldManager_.audioManager_.PlaySound(2);
			unitManager_.fieldManager_.fieldUIManager_.SetBattleMessageDie(bPlayer_, unitInfo_.generalName_, unitInfo_.unitGrade_);
			
			bAlreadyRushDemage_				= false;
			
			PlayUnitAni("Die");
			
			// Cancels queued arrows, carrier and fire skill so a dead unit's volley never lands.
			CancelInvoke("ShootArrow");
			CancelInvoke("GenerateArrowControl");
			CancelInvoke("CreateFireSkill");
			
			
			Invoke("RunEffectDisable", 0.5f);
			
			
			// Clears every skill effect and restores the base attack values for a possible
			// revival.
			InitState();
		}
	}
	
	
	/// <summary>
	/// Delayed call that lets a unit pursue attackers again after a click order.
	/// </summary>
	private void EnablePursuitReadyState()
	{
		bPursuitReadyState_					= true;
	}
	
	private void SetWaitState()
	{
		// Plays "Wait" with the same random start offset as PlayUnitAni, sets the wait state, and
		// schedules the dust shut-off. bRunAniState_ is left as it was.
		for(int cnt=0; cnt<animationCnt_; cnt++)
		{
			float		wait_time	= 	unitAnimation_[cnt].animation["Wait"].length;
			int 		startTime	= 	UnityEngine.Random.Range(1, UNIT_CLASS_HIGH_SIEGE);	// 1 ~ 9
			
			unitAnimation_[cnt].animation["Wait"].time = wait_time/startTime;
			
			unitAnimation_[cnt].animation.Sample();
			unitAnimation_[cnt].animation.Play("Wait");
		}
		
		unitBehaviourState_					= STATE_WAIT;
		
		Invoke("RunEffectDisable", 0.5f);
	}
	
	
	private void ClearAttackerObject()
	{
		// Ends a pursuit 2 s after it starts. A unit still pursuing stops in place and waits;
		// other states keep running.
		attackerObject_						= null;
		
		if(unitBehaviourState_ == STATE_PURSUIT)
		{
			unitBehaviourState_				= STATE_WAIT;
			
			destinationPosition_[0] 		= myTransform_.position;
			destinationCnt_ 				= 0;
			addByPassWayCnt_ 				= 0;
			PlayUnitAni("Wait");
			
			Invoke("RunEffectDisable", 0.5f);
		}
	}
	
	/// <summary>
	/// Scheduled with Invoke after stops and attacks. A new run order cancels it first.
	/// </summary>
	private void RunEffectDisable()
	{
		runDustEffect_.emit				= false;
	}
	
	private void DisableSuicideBombDemage()
	{
		bAlreadySuicideBombDemage_		= false;
	}
	
	
	
	/// <summary>
	/// Shows or hides the render objects outright. SetUnitAlpha only changes their transparency.
	/// </summary>
	public void VisibleUnit()
	{
		for(int cnt=0; cnt<animationCnt_; cnt++)
		{
			unitRenderObject1_[cnt].SetActive(true);
			if(unitInfo_.unitClass_==UNIT_CLASS_CAVALRY || unitInfo_.unitClass_==UNIT_CLASS_HIGH_CAVALRY)
			{
				unitRenderObject2_[cnt].SetActive(true);
			}
		}
	}
	
	public void InvisibleUnit()
	{
		for(int cnt=0; cnt<animationCnt_; cnt++)
		{
			unitRenderObject1_[cnt].SetActive(false);
			if(unitInfo_.unitClass_==UNIT_CLASS_CAVALRY || unitInfo_.unitClass_==UNIT_CLASS_HIGH_CAVALRY)
			{
				unitRenderObject2_[cnt].SetActive(false);
			}
		}
	}
	
	
	
	/// <summary>
	/// UI indicator for GetDemageByUnitToUnit: 0 where damage is reduced, 1 where it is unchanged,
	/// 2 where it is doubled. High-tier defenders hit by base attackers always get 0, and base
	/// defenders hit by high-tier attackers always get 2.
	/// </summary>
	private int GetDemageScale(int attackerClass, int myClass)
	{
		if(myClass>=UNIT_CLASS_HIGH_SOLDIER && attackerClass<UNIT_CLASS_HIGH_SOLDIER)
		{
			return 0;
		}
		
		
		if(myClass<UNIT_CLASS_HIGH_SOLDIER && attackerClass>=UNIT_CLASS_HIGH_SOLDIER)
		{
			return 2;
		}
		
		
		
		// 1 for class pairs the table does not list.
		int		demageScale 					= 1;
		
		if(attackerClass==UNIT_CLASS_SOLDIER || attackerClass==UNIT_CLASS_HIGH_SOLDIER)
		{
			if(myClass==UNIT_CLASS_SOLDIER || myClass==UNIT_CLASS_HIGH_SOLDIER)	// 전투 병 VS 전투 병
				demageScale = 1;
			else if(myClass==UNIT_CLASS_CAVALRY || myClass==UNIT_CLASS_HIGH_CAVALRY)	// 전투 병 VS 출진 병
				demageScale = 0;
			else if(myClass==UNIT_CLASS_ARCHER || myClass==UNIT_CLASS_HIGH_ARCHER)	// 전투 병 VS 보조 병
				demageScale = 2;
			else if(myClass==UNIT_CLASS_CHOCO || myClass==UNIT_CLASS_HIGH_CHOCO)		// 전투 병 VS 초코보
				demageScale = 1;
			else if(myClass==UNIT_CLASS_SIEGE || myClass==UNIT_CLASS_HIGH_SIEGE)		// 전투 병 VS 공성 병
				demageScale = 0;
		}
		else if(attackerClass==UNIT_CLASS_CAVALRY || attackerClass==UNIT_CLASS_HIGH_CAVALRY)
		{
			if(myClass==UNIT_CLASS_SOLDIER || myClass==UNIT_CLASS_HIGH_SOLDIER)	// 출진 병 VS 전투 병
				demageScale = 2;
			else if(myClass==UNIT_CLASS_CAVALRY || myClass==UNIT_CLASS_HIGH_CAVALRY)	// 출진 병 VS 출진 병
				demageScale = 1;
			else if(myClass==UNIT_CLASS_ARCHER || myClass==UNIT_CLASS_HIGH_ARCHER)	// 출진 병 VS 보조 병
				demageScale = 1;
			else if(myClass==UNIT_CLASS_CHOCO || myClass==UNIT_CLASS_HIGH_CHOCO)		// 출진 병 VS 초코보
				demageScale = 0;
			else if(myClass==UNIT_CLASS_SIEGE || myClass==UNIT_CLASS_HIGH_SIEGE)		// 출진 병 VS 공성 병
				demageScale = 0;
		}
		else if(attackerClass==UNIT_CLASS_ARCHER || attackerClass==UNIT_CLASS_HIGH_ARCHER)
		{
			if(myClass==UNIT_CLASS_SOLDIER || myClass==UNIT_CLASS_HIGH_SOLDIER)	// 보조 병 VS 전투 병
				demageScale = 0;
			else if(myClass==UNIT_CLASS_CAVALRY || myClass==UNIT_CLASS_HIGH_CAVALRY)	// 보조 병 VS 출진 병
				demageScale = 1;
			else if(myClass==UNIT_CLASS_ARCHER || myClass==UNIT_CLASS_HIGH_ARCHER)	// 보조 병 VS 보조 병
				demageScale = 1;
			else if(myClass==UNIT_CLASS_CHOCO || myClass==UNIT_CLASS_HIGH_CHOCO)		// 보조 병 VS 초코보
				demageScale = 2;
			else if(myClass==UNIT_CLASS_SIEGE || myClass==UNIT_CLASS_HIGH_SIEGE)		// 보조 병 VS 공성 병
				demageScale = 0;
		}
		else if(attackerClass==UNIT_CLASS_CHOCO || attackerClass==UNIT_CLASS_HIGH_CHOCO)
		{
			if(myClass==UNIT_CLASS_SOLDIER || myClass==UNIT_CLASS_HIGH_SOLDIER)	// 초코보 VS 전투 병
				demageScale = 1;
			else if(myClass==UNIT_CLASS_CAVALRY || myClass==UNIT_CLASS_HIGH_CAVALRY)	// 초코보 VS 출진 병
				demageScale = 2;
			else if(myClass==UNIT_CLASS_ARCHER || myClass==UNIT_CLASS_HIGH_ARCHER)	// 초코보 VS 보조 병
				demageScale = 0;
			else if(myClass==UNIT_CLASS_CHOCO || myClass==UNIT_CLASS_HIGH_CHOCO)		// 초코보 VS 초코보
				demageScale = 1;
			else if(myClass==UNIT_CLASS_SIEGE || myClass==UNIT_CLASS_HIGH_SIEGE)		// 초코보 VS 공성 병
				demageScale = 0;
		}
		else if(attackerClass==UNIT_CLASS_SIEGE || attackerClass==UNIT_CLASS_HIGH_SIEGE)
		{
			if(myClass==UNIT_CLASS_SOLDIER || myClass==UNIT_CLASS_HIGH_SOLDIER)	// 공성 병 VS 전투 병
				demageScale = 0;
			else if(myClass==UNIT_CLASS_CAVALRY || myClass==UNIT_CLASS_HIGH_CAVALRY)	// 공성 병 VS 출진 병
				demageScale = 0;
			else if(myClass==UNIT_CLASS_ARCHER || myClass==UNIT_CLASS_HIGH_ARCHER)	// 공성 병 VS 보조 병
				demageScale = 0;
			else if(myClass==UNIT_CLASS_CHOCO || myClass==UNIT_CLASS_HIGH_CHOCO)		// 공성 병 VS 초코보
				demageScale = 0;
			else if(myClass==UNIT_CLASS_SIEGE || myClass==UNIT_CLASS_HIGH_SIEGE)		// 공성 병 VS 공성 병
				demageScale = 0;
		}
		
		
		return demageScale;
	}
	
	/// <summary>
	/// Tier rule first: a base attacker on a high defender halves the damage, and the reverse
	/// doubles it. For example, 150 becomes 75 or 300. Otherwise the matrix applies: cavalry beats
	/// soldier, soldier beats archer, archer beats Choco, Choco beats cavalry. Each doubles against
	/// the class it beats and halves against the one beating it. Siege attackers deal 0.5, and
	/// siege defenders take 0.4.
	/// </summary>
	private int	GetDemageByUnitToUnit(int demage, int attackerClass, int myClass)
	{
		if(myClass>=UNIT_CLASS_HIGH_SOLDIER && attackerClass<UNIT_CLASS_HIGH_SOLDIER)
		{
			return (int)(demage * 0.5f);
		}
		
		
		if(myClass<UNIT_CLASS_HIGH_SOLDIER && attackerClass>=UNIT_CLASS_HIGH_SOLDIER)
		{
			return (int)(demage * 2.0f);
		}
		
		
		
		// Unrecognized class pairs return 1, not the input damage.
		int		returnDemagePoint 				= 1;
		
		if(attackerClass==UNIT_CLASS_SOLDIER || attackerClass==UNIT_CLASS_HIGH_SOLDIER)
		{
			if(myClass==UNIT_CLASS_SOLDIER || myClass==UNIT_CLASS_HIGH_SOLDIER)	// 전투 병 VS 전투 병
			{
				returnDemagePoint				= demage;
			}
			else if(myClass==UNIT_CLASS_CAVALRY || myClass==UNIT_CLASS_HIGH_CAVALRY)	// 전투 병 VS 출진 병
			{
				returnDemagePoint				= (int)(demage * 0.5f);
			}
			else if(myClass==UNIT_CLASS_ARCHER || myClass==UNIT_CLASS_HIGH_ARCHER)	// 전투 병 VS 보조 병
			{
				returnDemagePoint				= (int)(demage * 2.0f);
			}
			else if(myClass==UNIT_CLASS_CHOCO || myClass==UNIT_CLASS_HIGH_CHOCO)		// 전투 병 VS 초코보
			{
				returnDemagePoint				= demage;
			}
			else if(myClass==UNIT_CLASS_SIEGE || myClass==UNIT_CLASS_HIGH_SIEGE)		// 전투 병 VS 공성 병
			{
				returnDemagePoint				= (int)(demage * 0.4f);
			}	
		}
		else if(attackerClass==UNIT_CLASS_CAVALRY || attackerClass==UNIT_CLASS_HIGH_CAVALRY)
		{
			if(myClass==UNIT_CLASS_SOLDIER || myClass==UNIT_CLASS_HIGH_SOLDIER)	// 출진 병 VS 전투 병
			{
				returnDemagePoint				= (int)(demage * 2.0f);
			}
			else if(myClass==UNIT_CLASS_CAVALRY || myClass==UNIT_CLASS_HIGH_CAVALRY)	// 출진 병 VS 출진 병
			{
				returnDemagePoint				= demage;
			}
			else if(myClass==UNIT_CLASS_ARCHER || myClass==UNIT_CLASS_HIGH_ARCHER)	// 출진 병 VS 보조 병
			{
				returnDemagePoint				= demage;
			}
			else if(myClass==UNIT_CLASS_CHOCO || myClass==UNIT_CLASS_HIGH_CHOCO)		// 출진 병 VS 초코보
			{
				returnDemagePoint				= (int)(demage * 0.5f);
			}
			else if(myClass==UNIT_CLASS_SIEGE || myClass==UNIT_CLASS_HIGH_SIEGE)		// 출진 병 VS 공성 병
			{
				returnDemagePoint				= (int)(demage * 0.4f);
			}
		}
		else if(attackerClass==UNIT_CLASS_ARCHER || attackerClass==UNIT_CLASS_HIGH_ARCHER)
		{
			if(myClass==UNIT_CLASS_SOLDIER || myClass==UNIT_CLASS_HIGH_SOLDIER)	// 보조 병 VS 전투 병
			{
				returnDemagePoint				= (int)(demage * 0.5f);
			}
			else if(myClass==UNIT_CLASS_CAVALRY || myClass==UNIT_CLASS_HIGH_CAVALRY)	// 보조 병 VS 출진 병
			{
				returnDemagePoint				= demage;
			}
			else if(myClass==UNIT_CLASS_ARCHER || myClass==UNIT_CLASS_HIGH_ARCHER)	// 보조 병 VS 보조 병
			{
				returnDemagePoint				= demage;
			}
			else if(myClass==UNIT_CLASS_CHOCO || myClass==UNIT_CLASS_HIGH_CHOCO)		// 보조 병 VS 초코보
			{
				returnDemagePoint				= (int)(demage * 2.0f);
			}
			else if(myClass==UNIT_CLASS_SIEGE || myClass==UNIT_CLASS_HIGH_SIEGE)		// 보조 병 VS 공성 병
			{
				returnDemagePoint				= (int)(demage * 0.4f);
			}
		}
		else if(attackerClass==UNIT_CLASS_CHOCO || attackerClass==UNIT_CLASS_HIGH_CHOCO)
		{
			if(myClass==UNIT_CLASS_SOLDIER || myClass==UNIT_CLASS_HIGH_SOLDIER)	// 초코보 VS 전투 병
			{
				returnDemagePoint				= demage;
			}
			else if(myClass==UNIT_CLASS_CAVALRY || myClass==UNIT_CLASS_HIGH_CAVALRY)	// 초코보 VS 출진 병
			{
				returnDemagePoint				= (int)(demage * 2.0f);
			}
			else if(myClass==UNIT_CLASS_ARCHER || myClass==UNIT_CLASS_HIGH_ARCHER)	// 초코보 VS 보조 병
			{
				returnDemagePoint				= (int)(demage * 0.5f);
			}
			else if(myClass==UNIT_CLASS_CHOCO || myClass==UNIT_CLASS_HIGH_CHOCO)		// 초코보 VS 초코보
			{
				returnDemagePoint				= demage;
			}
			else if(myClass==UNIT_CLASS_SIEGE || myClass==UNIT_CLASS_HIGH_SIEGE)		// 초코보 VS 공성 병
			{
				returnDemagePoint				= (int)(demage * 0.4f);
			}
		}
		else if(attackerClass==UNIT_CLASS_SIEGE || attackerClass==UNIT_CLASS_HIGH_SIEGE)
		{
			if(myClass==UNIT_CLASS_SOLDIER || myClass==UNIT_CLASS_HIGH_SOLDIER)	// 공성 병 VS 전투 병
			{
				returnDemagePoint				= (int)(demage * 0.5f);
			}
			else if(myClass==UNIT_CLASS_CAVALRY || myClass==UNIT_CLASS_HIGH_CAVALRY)	// 공성 병 VS 출진 병
			{
				returnDemagePoint				= (int)(demage * 0.5f);
			}
			else if(myClass==UNIT_CLASS_ARCHER || myClass==UNIT_CLASS_HIGH_ARCHER)	// 공성 병 VS 보조 병
			{
				returnDemagePoint				= (int)(demage * 0.5f);
			}
			else if(myClass==UNIT_CLASS_CHOCO || myClass==UNIT_CLASS_HIGH_CHOCO)		// 공성 병 VS 초코보
			{
				returnDemagePoint				= (int)(demage * 0.5f);
			}
			else if(myClass==UNIT_CLASS_SIEGE || myClass==UNIT_CLASS_HIGH_SIEGE)		// 공성 병 VS 공성 병
			{
				returnDemagePoint				= (int)(demage * 0.4f);
			}
		}
		
		
		return returnDemagePoint;
	}
	
	/// <summary>
	/// Zeroes every leader slot 0 bonus in the stats. The slot 1 version below does the same for
	/// the "2" fields.
	/// </summary>
	public void ResetLeaderSkill1()
	{
		unitInfo_.moveFactor1_					= 0.0f;
		unitInfo_.sightFactor1_					= 0.0f;
		unitInfo_.attackSpeedFactor1_			= 0.0f;
		unitInfo_.skillAttackFactor1_			= 0.0f;
		unitInfo_.skillDefenseFactor1_			= 0.0f;
		unitInfo_.meleDefenseFactor1_			= 0.0f;
		unitInfo_.rangeDefenseFactor1_			= 0.0f;
		unitInfo_.attackFactor1_				= 0.0f;
		unitInfo_.criticalFactor1_				= 0;
	}
	
	public void ResetLeaderSkill2()
	{
		unitInfo_.moveFactor2_					= 0.0f;
		unitInfo_.sightFactor2_					= 0.0f;
		unitInfo_.attackSpeedFactor2_			= 0.0f;
		unitInfo_.skillAttackFactor2_			= 0.0f;
		unitInfo_.skillDefenseFactor2_			= 0.0f;
		unitInfo_.meleDefenseFactor2_			= 0.0f;
		unitInfo_.rangeDefenseFactor2_			= 0.0f;
		unitInfo_.attackFactor2_				= 0.0f;
		unitInfo_.criticalFactor2_				= 0;
	}
}
