/*
 * Turns a leader skill id and level into stat factors written onto the player's units in the field
 * manager's player list. ApplyLeaderSkill picks a handler by id. Each handler gets a factor from
 * GlobalManager by id and level, walks the player list, filters the units, and writes the factor
 * into a slot. The bFriend flag picks the second slot of each factor pair and otherwise the first,
 * so a leader's bonus and a friend's bonus can sit side by side on one unit. Factor slots are
 * assigned, so a repeat call for the same side replaces the earlier value. The sight, move and
 * attack-speed handlers also change a base stat in place, and that change stacks on every call.
 */
using UnityEngine;

public class LeaderSkillManager : MonoBehaviour
{
	/// <summary>
	/// Supplies the unit list and the UI state that every handler reads. It must be assigned before
	/// any skill is applied, or the first access throws.
	/// </summary>
	public GameFieldManager fieldManager_;

	/// <summary>
	/// Routes a skill id to its handler. The level and the friend flag are passed through
	/// unchanged, and most handlers also receive the id so they can look up their own factor and
	/// skill info.
	/// </summary>
	public void ApplyLeaderSkill(int skillId, int skillLevel, bool bFriend)
	{
		// A friend's skill is applied only when the friend support UI reports that a friend was
		// selected. This test runs before the id checks, so an unselected friend changes nothing
		// for any id.
		if (bFriend == true)
		{
			if (fieldManager_.gameUIManager_.supportFriendUIManager_.bSelectedMyFriend_ == false)
				return;
		}

		// Id 0 returns at once. An id that matches no branch falls through the whole chain and
		// also changes nothing.
		if (skillId == 0)
		{
			return;
		}
		else if( skillId == 1 )
		{
			SetLeaderSkillNo1( skillLevel, bFriend );
		}
		else if (skillId == 2)
		{
			SetLeaderSkillNo2( skillLevel, bFriend );
		}
		else if (skillId == 3)
		{
			SetLeaderSkillNo3(skillLevel, bFriend);
		}
		else if (skillId == 8 || skillId == 11 || skillId == 14)
		{
			SetLeaderSkillAllAttackDefenseUp( skillId, skillLevel, bFriend);
		}
		else if (skillId == 9 || skillId == 12 || skillId == 15)
		{
			SetLeaderSkillAllAtttackUp(skillId, skillLevel, bFriend);
		}
		else if (skillId == 10 || skillId == 13 || skillId == 16)
		{
			SetLeaderSkillAllDefenseUp(skillId, skillLevel, bFriend);
		}
		else if(skillId >= 17 && skillId <= 21 )
		{
			SetLeaderSkillAttackDefenseUpByClass( skillId, skillLevel, bFriend );
		}
		else if(skillId >= 22 && skillId <= 26)
		{
			SetLeaderSkillDefenseUpByClass( skillId, skillLevel, bFriend );
		}
		else if(skillId >= 27 && skillId <= 31 )
		{
			SetLeaderSkillAttackUpByClass( skillId, skillLevel, bFriend );
		}
		else if(skillId == 32 || skillId == 43 || skillId == 54 || skillId == 65 || skillId == 76)
		{
			SetLeaderSkillSightUpByCategory( skillId, skillLevel, bFriend );
		}
		else if(skillId == 33 || skillId == 44 || skillId == 55 || skillId == 66 || skillId == 77)
		{
			SetLeaderSkillMoveSpeedUpByCategory( skillId, skillLevel, bFriend );
		}
		else if(skillId == 34 || skillId == 45 || skillId == 56 || skillId == 67 || skillId == 78)
		{
			SetLeaderSkillAttackSpeedUpByCategory( skillId, skillLevel, bFriend );
		}
		else if(skillId == 35 || skillId == 46 || skillId == 57 || skillId == 68 || skillId == 79)
		{
			SetLeaderSkillMeleAttackUpByCategory( skillId, skillLevel, bFriend);
		}
		else if(skillId == 36 || skillId == 47 || skillId == 58 || skillId == 69 || skillId == 80)
		{
			SetLeaderSkillRangeAttackUpByCategory( skillId, skillLevel, bFriend);
		}
		else if(skillId == 37 || skillId == 48 || skillId == 59 || skillId == 70 || skillId == 81)
		{
			SetLeaderSkill_SkillAttackUpByCategory( skillId, skillLevel, bFriend);
		}
		else if(skillId == 38 || skillId == 49 || skillId == 60 || skillId == 71 || skillId == 82)
		{
			SetLeaderSkillMeleDefenseUpByCategory( skillId, skillLevel, bFriend);
		}
		else if(skillId == 39 || skillId == 50 || skillId == 61 || skillId == 72 || skillId == 83)
		{
			SetLeaderSkillRangeDefenseUpByCategory( skillId, skillLevel, bFriend);
		}
		else if(skillId == 40 || skillId == 51 || skillId == 62 || skillId == 73 || skillId == 84)
		{
			SetLeaderSkill_SkillDefenseUpByCategory( skillId, skillLevel, bFriend);
		}
		else if( skillId == 41 || skillId == 52 || skillId == 63 || skillId == 74 || skillId == 85 )
		{
			SetLeaderSkillAttackUpByCategory( skillId, skillLevel, bFriend );
		}
		else if(skillId == 42 || skillId == 53 || skillId == 64 || skillId == 75 || skillId == 86)
		{
			SetLeaderSkillDefenseUpByCategory( skillId, skillLevel, bFriend);
		}
	}
	
	/// <summary>
	/// Scales melee and ranged defense by the share of troops that is missing. The factor is used
	/// as returned, without the 0.01 scale that most other handlers apply. With 300 of 1000 troops
	/// left and a factor of 0.5, both slots get (1 - 0.3) * 0.5 = 0.35. A unit at full strength
	/// gets 0.
	/// </summary>
	public void SetLeaderSkillNo1( int skillLevel, bool bFriend )
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(1, skillLevel);
		float fMaxTroopsPoint;
		float fCurrentTourpsPoint;
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
			
			
			// In a world battle, a unit is skipped unless it sits at team position 4 or belongs to
			// the player avatar's nation. Outside a world battle, every non-null unit passes. Each
			// handler repeats this same filter.
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_ )
				continue;
				
			// The troop ratio is read once, when the skill is applied. This method does not follow
			// later troop changes.
			fMaxTroopsPoint = unit.unitInfo_.maxTroopsPoint_;
			fCurrentTourpsPoint = unit.unitInfo_.troopsPoint_;
			
			// A friend's call writes slot 2 and the leader's call writes slot 1, so both bonuses
			// can coexist on a unit.
			if(bFriend == true)
			{
				unit.unitInfo_.meleDefenseFactor2_ = (1.0f - (fCurrentTourpsPoint/fMaxTroopsPoint)) * fSkillFactor;
				unit.unitInfo_.rangeDefenseFactor2_ = (1.0f - (fCurrentTourpsPoint/fMaxTroopsPoint)) * fSkillFactor;
			}
			else
			{
				unit.unitInfo_.meleDefenseFactor1_ = (1.0f - (fCurrentTourpsPoint/fMaxTroopsPoint)) * fSkillFactor;
				unit.unitInfo_.rangeDefenseFactor1_ = (1.0f - (fCurrentTourpsPoint/fMaxTroopsPoint)) * fSkillFactor;
			}
		}
	}

	/// <summary>
	/// Uses the same troop-loss formula as the defense variant but writes it to attack. At 250 of
	/// 500 troops with a factor of 0.4, the value is (1 - 0.5) * 0.4 = 0.2.
	/// </summary>
	public void SetLeaderSkillNo2(int skillLevel, bool bFriend)
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(2, skillLevel);
		float fMaxTroopsPoint;
		float fCurrentTourpsPoint;
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
			
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_ )
				continue;
				
			fMaxTroopsPoint = unit.unitInfo_.maxTroopsPoint_;
			fCurrentTourpsPoint = unit.unitInfo_.troopsPoint_;
			
			if(bFriend == true)
			{
				unit.unitInfo_.attackFactor2_ = (1.0f - (fCurrentTourpsPoint/fMaxTroopsPoint)) * fSkillFactor;
			}
			else
			{
				unit.unitInfo_.attackFactor1_ = (1.0f - (fCurrentTourpsPoint/fMaxTroopsPoint)) * fSkillFactor;
			}
		}
	}

	public void SetLeaderSkillNo3(int skillLevel, bool bFriend)
	{
		// The factor is cast to int, which drops any fraction: 7.9 becomes 7. It is stored without
		// any per-unit scaling.
		int nSkillFactor = (int)GlobalManager.Instance.GetLeaderSkillFactorByLevel(3, skillLevel);
	
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
			
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;

			if(bFriend == true)
			{
				unit.unitInfo_.criticalFactor2_ = nSkillFactor;
			}
			else
			{
				unit.unitInfo_.criticalFactor1_ = nSkillFactor;
			}
		}
	}

	/// <summary>
	/// Gives every filtered unit a flat attack percentage. A factor value of 15 becomes 0.15.
	/// </summary>
	public void SetLeaderSkillNo4(int skillLevel, bool bFriend )
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(4, skillLevel) * 0.01f;
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
			
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
		
			if(bFriend == true)
			{
				unit.unitInfo_.attackFactor2_ = fSkillFactor;
			}
			else
			{
				unit.unitInfo_.attackFactor1_ = fSkillFactor;
			}
		}
	}

	/// <summary>
	/// Gives a flat defense percentage to both the melee and the ranged slot. A factor value of 20
	/// becomes 0.2.
	/// </summary>
	public void SetLeaderSkillNo5(int skillLevel, bool bFriend )
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(5, skillLevel) * 0.01f;
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
			
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
			
			if(bFriend == true)
			{
				unit.unitInfo_.meleDefenseFactor2_ = fSkillFactor;
				unit.unitInfo_.rangeDefenseFactor2_ = fSkillFactor;
			}
			else
			{
				unit.unitInfo_.meleDefenseFactor1_ = fSkillFactor;
				unit.unitInfo_.rangeDefenseFactor1_ = fSkillFactor;
			}
		}
	}

	/// <summary>
	/// Same shape as the id 4 attack handler, but it reads the factor for id 6.
	/// </summary>
	public void SetLeaderSkillNo6(int skillLevel, bool bFriend )
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(6, skillLevel) * 0.01f;
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
			
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
				
			if(bFriend == true)
			{
				unit.unitInfo_.attackFactor2_ = fSkillFactor;
			}
			else
			{
				unit.unitInfo_.attackFactor1_ = fSkillFactor;
			}
		}
	}

	/// <summary>
	/// Same shape as the id 5 defense handler, but it reads the factor for id 7.
	/// </summary>
	public void SetLeaderSkillNo7(int skillLevel, bool bFriend )
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(7, skillLevel) * 0.01f;
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
			
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
			
			if(bFriend == true)
			{
				unit.unitInfo_.meleDefenseFactor2_ = fSkillFactor;
				unit.unitInfo_.rangeDefenseFactor2_ = fSkillFactor;
			}
			else
			{
				unit.unitInfo_.meleDefenseFactor1_ = fSkillFactor;
				unit.unitInfo_.rangeDefenseFactor1_ = fSkillFactor;
			}
		}
	}
	
	/// <summary>
	/// Writes one scaled factor to attack and to both defense slots of every filtered unit,
	/// whatever its class.
	/// </summary>
	void SetLeaderSkillAllAttackDefenseUp(int skillId, int skillLevel, bool bFriend )
	{
		// The factor is treated as a percentage, so multiplying by 0.01 turns 12 into 0.12. Every
		// id-based handler below scales the same way.
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
				
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_ )
				continue;
			
			if(bFriend == true)
			{
				unit.unitInfo_.attackFactor2_ = fSkillFactor;
				unit.unitInfo_.meleDefenseFactor2_ = fSkillFactor;
				unit.unitInfo_.rangeDefenseFactor2_ = fSkillFactor;
			}
			else
			{
				unit.unitInfo_.attackFactor1_ = fSkillFactor;
				unit.unitInfo_.meleDefenseFactor1_ = fSkillFactor;
				unit.unitInfo_.rangeDefenseFactor1_ = fSkillFactor;
			}
		}
	}
	
	/// <summary>
	/// Writes only the attack slot, for every filtered unit, whatever its class. Defense slots keep
	/// any earlier value.
	/// </summary>
	void SetLeaderSkillAllAtttackUp(int skillId, int skillLevel, bool bFriend )
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
		
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
			
			if(bFriend == true)
			{
				unit.unitInfo_.attackFactor2_ = fSkillFactor;
			}
			else
			{
				unit.unitInfo_.attackFactor1_ = fSkillFactor;
			}
		}
	}
	
	/// <summary>
	/// Writes both defense slots for every filtered unit and leaves attack untouched.
	/// </summary>
	void SetLeaderSkillAllDefenseUp(int skillId, int skillLevel, bool bFriend )
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
		
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
			
			if(bFriend == true)
			{
				unit.unitInfo_.meleDefenseFactor2_ = fSkillFactor;
				unit.unitInfo_.rangeDefenseFactor2_ = fSkillFactor;
			}
			else
			{
				unit.unitInfo_.meleDefenseFactor1_ = fSkillFactor;
				unit.unitInfo_.rangeDefenseFactor1_ = fSkillFactor;
			}
		}
	}
	
	/// <summary>
	/// Raises attack and defense only for units in one of two classes chosen by id. Id 17 gives
	/// classes 1 and 6, 18 gives 2 and 7, 19 gives 3 and 8, 20 gives 5 and 10, and 21 gives 4 and
	/// 9.
	/// </summary>
	void SetLeaderSkillAttackDefenseUpByClass(int skillId, int skillLevel, bool bFriend )
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		// These defaults match id 17, so an id outside 17 to 21 would act on classes 1 and 6.
		int unitClass1 = 1;
		int unitClass2 = 6;
		 
		if(skillId == 17)
		{
			unitClass1 = 1;
			unitClass2 = 6;
		}
		else if(skillId == 18)
		{
			unitClass1 = 2;
			unitClass2 = 7;
		}
		else if(skillId == 19)
		{
			unitClass1 = 3;
			unitClass2 = 8;
		}
		else if(skillId == 20)
		{
			unitClass1 = 5;
			unitClass2 = 10;
		}
		else if(skillId == 21)
		{
			unitClass1 = 4;
			unitClass2 = 9;
		}
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			// The null test wraps the body here, but the filter's continue still skips to the next
			// unit.
			if( unit != null )
			{
				if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
					&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
					continue;
				
				if(unit.unitInfo_.unitClass_ == unitClass1 || unit.unitInfo_.unitClass_ == unitClass2)
				{
					if(bFriend == true)
					{
						unit.unitInfo_.attackFactor2_ = fSkillFactor;
						unit.unitInfo_.meleDefenseFactor2_ = fSkillFactor;
						unit.unitInfo_.rangeDefenseFactor2_ = fSkillFactor;
					}
					else
					{
						unit.unitInfo_.attackFactor1_ = fSkillFactor;
						unit.unitInfo_.meleDefenseFactor1_ = fSkillFactor;
						unit.unitInfo_.rangeDefenseFactor1_ = fSkillFactor;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Uses the same id-to-class mapping as the attack-and-defense version, moved to ids 22 to 26.
	/// For example, 22 gives classes 1 and 6, and 25 gives 5 and 10.
	/// </summary>
	void SetLeaderSkillDefenseUpByClass(int skillId, int skillLevel, bool bFriend )
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		int unitClass1 = 1;
		int unitClass2 = 6;
		 
		if(skillId == 22)
		{
			unitClass1 = 1;
			unitClass2 = 6;
		}
		else if(skillId == 23)
		{
			unitClass1 = 2;
			unitClass2 = 7;
		}
		else if(skillId == 24)
		{
			unitClass1 = 3;
			unitClass2 = 8;
		}
		else if(skillId == 25)
		{
			unitClass1 = 5;
			unitClass2 = 10;
		}
		else if(skillId == 26)
		{
			unitClass1 = 4;
			unitClass2 = 9;
		}
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;	
			
			if(fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
				
			if(unit.unitInfo_.unitClass_ == unitClass1 || unit.unitInfo_.unitClass_ == unitClass2)
			{
				if(bFriend == true)
				{
					unit.unitInfo_.meleDefenseFactor2_ = fSkillFactor;
					unit.unitInfo_.rangeDefenseFactor2_ = fSkillFactor;
				}
				else
				{
					unit.unitInfo_.meleDefenseFactor1_ = fSkillFactor;
					unit.unitInfo_.rangeDefenseFactor1_ = fSkillFactor;
				}
			}
		}
	}
	
	/// <summary>
	/// Ids 27 to 31 follow the same mapping for attack alone. For example, 31 selects classes 4 and
	/// 9.
	/// </summary>
	void SetLeaderSkillAttackUpByClass(int skillId, int skillLevel, bool bFriend )
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		int unitClass1 = 1;
		int unitClass2 = 6;
		 
		if(skillId == 27)
		{
			unitClass1 = 1;
			unitClass2 = 6;
		}
		else if(skillId == 28)
		{
			unitClass1 = 2;
			unitClass2 = 7;
		}
		else if(skillId == 29)
		{
			unitClass1 = 3;
			unitClass2 = 8;
		}
		else if(skillId == 30)
		{
			unitClass1 = 5;
			unitClass2 = 10;
		}
		else if(skillId == 31)
		{
			unitClass1 = 4;
			unitClass2 = 9;
		}
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
				
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
			
			if(unit.unitInfo_.unitClass_ == unitClass1 || unit.unitInfo_.unitClass_ == unitClass2)
			{
				if(bFriend == true)
				{
					unit.unitInfo_.attackFactor2_ = fSkillFactor;
				}
				else
				{
					unit.unitInfo_.attackFactor1_ = fSkillFactor;
				}
			}
		}
	}
	
	/// <summary>
	/// Only units whose nation equals the skill's useNation_ are affected. Each call adds its own
	/// factor to the sight range, and the fog radius is recomputed from both stored factors.
	/// </summary>
	void SetLeaderSkillSightUpByCategory(int skillId, int skillLevel, bool bFriend)
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		// The skill info is fetched once per call and its nation is compared against every unit.
		LeaderSkillInfo skillInfo = GlobalManager.Instance.GetLeaderSkillInfo(skillId);
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
				
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
				
			if (unit.unitInfo_.unitNation_ == skillInfo.useNation_)
			{
				if (bFriend == true)
				{
					unit.unitInfo_.sightFactor2_ = fSkillFactor;
				}
				else
				{
					unit.unitInfo_.sightFactor1_ = fSkillFactor;
				}
					
				// Both slots are read after the write. The fog radius below therefore includes
				// this call's factor plus whatever the other side stored earlier.
				float fSightFactor1 = unit.unitInfo_.sightFactor1_;
				float fSightFactor2 = unit.unitInfo_.sightFactor2_;
				// This adds to the current range, so each call compounds. With range 10
				// and factor 0.2, the range becomes 12, with the fraction truncated.
				unit.unitInfo_.sightRange_ += (int)(unit.unitInfo_.sightRange_ * fSkillFactor);
					
				// Classes 2 and 7 get a base fog radius of 0.38, and all other classes get 0.35.
				// With factors 0.2 and 0.1 on a class 2 unit, the radius is 0.38 + 0.38 * 0.3 =
				// 0.494 on both axes.
				if(unit.unitInfo_.unitClass_ == 2
					|| unit.unitInfo_.unitClass_ == 7)
				{
					// Unlike sightRange_, the radius is rebuilt from its base on every call, so
					// repeated calls do not compound it.
					unit.gameObject.GetComponent<FOWRevealer>().range.x = 0.38f + 0.38f * (fSightFactor1 + fSightFactor2);
					unit.gameObject.GetComponent<FOWRevealer>().range.y = 0.38f + 0.38f * (fSightFactor1 + fSightFactor2);
				}
				else
				{
					unit.gameObject.GetComponent<FOWRevealer>().range.x = 0.35f + 0.35f * (fSightFactor1 + fSightFactor2);
					unit.gameObject.GetComponent<FOWRevealer>().range.y = 0.35f + 0.35f * (fSightFactor1 + fSightFactor2);
				}
			}
		}
	}
	
	/// <summary>
	/// Same pattern as the sight skill. Each call adds its own stored factor to velocity, and the
	/// added amount is truncated to an int. With 5 and 0.2, velocity goes 5
	/// to 6.
	/// </summary>
	void SetLeaderSkillMoveSpeedUpByCategory(int skillId, int skillLevel, bool bFriend)
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		// The skill info gives the nation that qualifies for the speed change.
		LeaderSkillInfo skillInfo = GlobalManager.Instance.GetLeaderSkillInfo(skillId);
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit != null )
			{
				if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
					&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
					continue;
				
				if(unit.unitInfo_.unitNation_ == skillInfo.useNation_)
				{
					// The two branches differ only in which slot they write. Each multiplies
					// velocity by the factor it has just stored.
					if (bFriend == true)
					{
						unit.unitInfo_.moveFactor2_ = fSkillFactor;
						
						float fMoveFactor2 = unit.unitInfo_.moveFactor2_;
						// A small velocity can gain nothing: 3 * 0.2 = 0.6, which truncates to 0.
						unit.unitInfo_.moveVelocity_ += (int)(unit.unitInfo_.moveVelocity_ * fMoveFactor2);
					

					}
					else
					{
						unit.unitInfo_.moveFactor1_ = fSkillFactor;
						unit.unitInfo_.moveVelocity_ += (int)(unit.unitInfo_.moveVelocity_ * unit.unitInfo_.moveFactor1_);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Attack velocity is reduced rather than raised, so it acts as an interval. With 100 and 0.2,
	/// it becomes 80. The leader and friend calls each apply their own factor.
	/// </summary>
	void SetLeaderSkillAttackSpeedUpByCategory(int skillId, int skillLevel, bool bFriend)
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		// The skill info gives the nation whose units have their attack velocity lowered.
		LeaderSkillInfo skillInfo = GlobalManager.Instance.GetLeaderSkillInfo(skillId);
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
				
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
			
			if(unit.unitInfo_.unitNation_ == skillInfo.useNation_)
			{
				if (bFriend == true)
				{
					unit.unitInfo_.attackSpeedFactor2_ = fSkillFactor;
					
					float fAttackSpeedFactor2 = unit.unitInfo_.attackSpeedFactor2_;
					// Truncation rounds the reduction down. For example, 7 * 0.2 = 1.4 takes off 1
					// and leaves 6. Each later call shrinks the value again from its new base.
					unit.unitInfo_.attackVelocity_ -= (int)(unit.unitInfo_.attackVelocity_ * fAttackSpeedFactor2);

				}
				else
				{
					unit.unitInfo_.attackSpeedFactor1_ = fSkillFactor;
					unit.unitInfo_.attackVelocity_ -= (int)(unit.unitInfo_.attackVelocity_ * unit.unitInfo_.attackSpeedFactor1_);
				}
			}
		}
	}
	
	/// <summary>
	/// Raises attack only for units that are not in the three ranged classes.
	/// </summary>
	void SetLeaderSkillMeleAttackUpByCategory(int skillId, int skillLevel, bool bFriend)
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		LeaderSkillInfo skillInfo = GlobalManager.Instance.GetLeaderSkillInfo(skillId);
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
				
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
			
			// Every class of the nation qualifies except archer, high archer and high siege. The
			// ranged variant accepts exactly those three classes, so the two variants split the
			// nation's units between them.
			if(unit.unitInfo_.unitNation_ == skillInfo.useNation_
				&& unit.unitInfo_.unitClass_ != GlobalScript.UNIT_CLASS_ARCHER
				&& unit.unitInfo_.unitClass_ != GlobalScript.UNIT_CLASS_HIGH_ARCHER
				&& unit.unitInfo_.unitClass_ != GlobalScript.UNIT_CLASS_HIGH_SIEGE)
			{
				if (bFriend == true)
				{
					unit.unitInfo_.attackFactor2_ = fSkillFactor;
					
				}
				else
				{
					unit.unitInfo_.attackFactor1_ = fSkillFactor;
				}
			}
		}
	}
	
	/// <summary>
	/// Raises attack only for the archer, high archer and high siege classes of the matching
	/// nation.
	/// </summary>
	void SetLeaderSkillRangeAttackUpByCategory(int skillId, int skillLevel, bool bFriend)
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		LeaderSkillInfo skillInfo = GlobalManager.Instance.GetLeaderSkillInfo(skillId);
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
				
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
			
			if(unit.unitInfo_.unitNation_ == skillInfo.useNation_)
			{
				if(unit.unitInfo_.unitClass_ == GlobalScript.UNIT_CLASS_ARCHER
					|| unit.unitInfo_.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_ARCHER
					|| unit.unitInfo_.unitClass_ == GlobalScript.UNIT_CLASS_HIGH_SIEGE)
				{
					if (bFriend == true)
					{
						unit.unitInfo_.attackFactor2_ = fSkillFactor;
						
					}
					else
					{
						unit.unitInfo_.attackFactor1_ = fSkillFactor;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Writes the skill attack slots, which are a separate pair from the normal attack factor.
	/// Every class of the matching nation qualifies.
	/// </summary>
	void SetLeaderSkill_SkillAttackUpByCategory(int skillId, int skillLevel, bool bFriend)
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		LeaderSkillInfo skillInfo = GlobalManager.Instance.GetLeaderSkillInfo(skillId);
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
				
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
			
			if(unit.unitInfo_.unitNation_ == skillInfo.useNation_)
			{
				if (bFriend == true)
				{
					unit.unitInfo_.skillAttackFactor2_ = fSkillFactor;
					
				}
				else
				{
					unit.unitInfo_.skillAttackFactor1_ = fSkillFactor;
				}
			}
		}
	}
	
	/// <summary>
	/// Writes both defense slots for units of the skill's nation, unlike the melee-only and
	/// ranged-only variants.
	/// </summary>
	void SetLeaderSkillDefenseUpByCategory(int skillId, int skillLevel, bool bFriend)
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		LeaderSkillInfo skillInfo = GlobalManager.Instance.GetLeaderSkillInfo(skillId);
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit != null )
			{
				if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
					&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
					continue;
				
				if(unit.unitInfo_.unitNation_ == skillInfo.useNation_)
				{
					if (bFriend == true)
					{
						unit.unitInfo_.meleDefenseFactor2_ = fSkillFactor;
						unit.unitInfo_.rangeDefenseFactor2_ = fSkillFactor;
						
					}
					else
					{
						unit.unitInfo_.meleDefenseFactor1_ = fSkillFactor;
						unit.unitInfo_.rangeDefenseFactor1_ = fSkillFactor;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only the ranged defense slot changes. Melee defense keeps any earlier value.
	/// </summary>
	void SetLeaderSkillRangeDefenseUpByCategory(int skillId, int skillLevel, bool bFriend)
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		LeaderSkillInfo skillInfo = GlobalManager.Instance.GetLeaderSkillInfo(skillId);
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
				
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
			
			if(unit.unitInfo_.unitNation_ == skillInfo.useNation_)
			{
				if (bFriend == true)
				{					
					unit.unitInfo_.rangeDefenseFactor2_ = fSkillFactor;
					
				}
				else
				{
					unit.unitInfo_.rangeDefenseFactor1_ = fSkillFactor;
				}
			}
		}
	}
	
	/// <summary>
	/// Writes the skill defense slots, which are separate from the melee and ranged defense pairs.
	/// </summary>
	void SetLeaderSkill_SkillDefenseUpByCategory(int skillId, int skillLevel, bool bFriend)
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		LeaderSkillInfo skillInfo = GlobalManager.Instance.GetLeaderSkillInfo(skillId);
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
				
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
			
			if(unit.unitInfo_.unitNation_ == skillInfo.useNation_)
			{
				if (bFriend == true)
				{
					unit.unitInfo_.skillDefenseFactor2_ = fSkillFactor;
					
				}
				else
				{
					unit.unitInfo_.skillDefenseFactor1_ = fSkillFactor;
				}
			}
		}
	}
	
	/// <summary>
	/// Only the melee defense slot changes, for every class of the matching nation.
	/// </summary>
	void SetLeaderSkillMeleDefenseUpByCategory(int skillId, int skillLevel, bool bFriend)
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		LeaderSkillInfo skillInfo = GlobalManager.Instance.GetLeaderSkillInfo(skillId);
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
			
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
			
			if(unit.unitInfo_.unitNation_ == skillInfo.useNation_)
			{
				if (bFriend == true)
				{
					unit.unitInfo_.meleDefenseFactor2_ = fSkillFactor;
					
				}
				else
				{
					unit.unitInfo_.meleDefenseFactor1_ = fSkillFactor;
				}
			}
		}
	}
	
	/// <summary>
	/// Writes the attack slot for every class of the skill's nation, with no class filter.
	/// </summary>
	void SetLeaderSkillAttackUpByCategory(int skillId, int skillLevel, bool bFriend)
	{
		float fSkillFactor = GlobalManager.Instance.GetLeaderSkillFactorByLevel(skillId, skillLevel) * 0.01f;
		LeaderSkillInfo skillInfo = GlobalManager.Instance.GetLeaderSkillInfo(skillId);
		
		foreach(UnitControl unit in fieldManager_.playerList_)
		{
			if( unit == null )
				continue;
			
			if( fieldManager_.gameUIManager_.bWorldBattleState_ == true && unit.unitInfo_.worldTeamPositionIndex_ != 4
				&& unit.unitInfo_.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
				continue;
			
			if(unit.unitInfo_.unitNation_ == skillInfo.useNation_)
			{
				if (bFriend == true)
				{
					unit.unitInfo_.attackFactor2_ = fSkillFactor;					
				}
				else
				{
					unit.unitInfo_.attackFactor1_ = fSkillFactor;
				}
			}
		}
	}
}
