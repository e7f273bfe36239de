/*
 * Fills one card widget's NGUI sprites and labels with a general's or unit's data: card art, grade
 * frame, name, level, star row, class and nation icons, and four extra labels. Separate
 * SetCardUIText* variants serve different screens. Each variant blanks some text when given null;
 * otherwise it formats text through the one shared StringBuilder, clearing it before each use.
 * When only a GeneralInfo is available, the four private Get*ByClass helpers derive the stat
 * values from its raw abilities; the UnitInfo variants instead show values already stored on the
 * unit.
 */
using UnityEngine;

public class CardDeckControl : MonoBehaviour {
	
	/// <summary>
	/// SetCardImage picks from entries 0, 1 and 2 by numeric sprite id, so the array needs at least
	/// three atlases.
	/// </summary>
	public UIAtlas[] cardAtlas_;
	
	public UISprite 	cardTexture_;
	public UISprite 	selectImage_;
	public UISprite		selectCancelImage_;
	public UILabel      selectCancelText_;
	
	public UISprite		cardEdgeImage_;
	public UISprite		cardOutEdgeImage_;
	public UISprite 	cardLayOutImage_;
	
	/// <summary>
	/// Only indices 0–3 are written. What they show depends on the last setter called: four stats,
	/// or cost, active skill, attack and troops.
	/// </summary>
	public UILabel[] 	extraUIText_;
	
	public UILabel		cardNameText_;
	public UILabel    	cardLevelText_;
	public UISprite 	classIcon_;
	public UISprite 	classBgIcon_;
	public UISprite 	nationIcon_;
	/// <summary>
	/// Setters hide indices 0–6 and then show the first unitGrade_ (or maxGrade_) entries. The
	/// array therefore needs at least seven sprites, and the grade must not exceed its length.
	/// </summary>
	public UISprite[]	starImage_;

    public UISprite     lockIcon_;

    public ScrollItemEventHandler		itemEventHandler_;

	/// <summary>
	/// Shared scratch buffer for every label. Each formatting step starts with Remove(0, Length) so
	/// text from the previous label does not carry over.
	/// </summary>
	public System.Text.StringBuilder		stringBuilder_ = new System.Text.StringBuilder();

	/// <summary>
	/// Copies the database id and slot index onto itemEventHandler_, which must be assigned;
	/// nothing in this class reads them back.
	/// </summary>
	public void SetGeneralData(long generalDbId, int slotIndex) {
		itemEventHandler_.generalDbId_ = generalDbId;
		itemEventHandler_.slotIndex_   = slotIndex;
	}

	/// <summary>
	/// The grade picks the frame sprite: 0 gives "Empty", 1–7 give General_Edge1–7, and 8 or more
	/// gives General_Edge8. A negative grade leaves the previous frame in place.
	/// </summary>
	public void SetCardImage(string fileName, int grade) {

		if(grade == 0) {
			cardEdgeImage_.spriteName = "Empty";

		} else if(grade == 1) {
			cardEdgeImage_.spriteName = "General_Edge1";

		} else if(grade == 2) {
			cardEdgeImage_.spriteName = "General_Edge2";

		} else if(grade == 3) {
			cardEdgeImage_.spriteName = "General_Edge3";
		} else if(grade == 4) {
			cardEdgeImage_.spriteName = "General_Edge4";

		} else if(grade == 5) {
			cardEdgeImage_.spriteName = "General_Edge5";
		} else if(grade == 6) {
			cardEdgeImage_.spriteName = "General_Edge6";
		} else if(grade == 7) {
			cardEdgeImage_.spriteName = "General_Edge7";
		} else if(grade >= 8){
			cardEdgeImage_.spriteName = "General_Edge8";
		}

        // These two names are not numbers and go to the first atlas. Any other fileName must parse
        // as an int, or int.Parse throws.
        if (fileName == "CardBackImage" || fileName == "Empty")
        {
            cardTexture_.atlas = cardAtlas_[0];
        }
        else
        {
            int itemId = int.Parse(fileName);

            // Ranges pick the atlas: ids up to 184259 use atlas 0, 184260–184519 use atlas 1, and
            // higher ids use atlas 2. For example, "184300" selects atlas 1.
            if (itemId <= 184259)
            {
                cardTexture_.atlas = cardAtlas_[0];
            }
            else if (itemId > 184259 && itemId <= 184519)
            {
                cardTexture_.atlas = cardAtlas_[1];
            }
            else if (itemId > 184519)
            {
                cardTexture_.atlas = cardAtlas_[2];
            }
        }

		// The sprite name is assigned after the atlas, so it is resolved against the atlas chosen
		// above.
		cardTexture_.spriteName = fileName;
	}
	
	/// <summary>
	/// Derives the four stats from the first five originAbility_ entries, with level fixed at 1 for
	/// every helper. Attack is shown as a plain number and the three defenses with a percent sign.
	/// Null blanks all four labels.
	/// </summary>
	public void SetCardUITextByUnitStatusGeneralInfo(GeneralInfo generalInfo)
	{
		if (null == generalInfo)
		{
			extraUIText_[0].text = string.Empty;
			extraUIText_[1].text = string.Empty;
			extraUIText_[2].text = string.Empty;
			extraUIText_[3].text = string.Empty;
		}
		else
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			extraUIText_[0].text = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_ATTACK_POINT)
			                                                   , GetAttackPointByClass(generalInfo.grade_, generalInfo.class1_, generalInfo.category_,
			                                                                           generalInfo.originAbility_[0], generalInfo.originAbility_[1],
			                                                                           generalInfo.originAbility_[2], generalInfo.originAbility_[3],
			                                                                           generalInfo.originAbility_[4], 1)).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);			
			extraUIText_[1].text = stringBuilder_.AppendFormat("{0}:{1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_MELE_DEFENSE_POINT)
			                                                   , GetMeleDefensePointByClass(generalInfo.grade_, generalInfo.class1_, generalInfo.category_,
			                                                                                generalInfo.originAbility_[0], generalInfo.originAbility_[1],
			                                                                                generalInfo.originAbility_[2], generalInfo.originAbility_[3],
			                                                                                generalInfo.originAbility_[4], 1)).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			extraUIText_[2].text = stringBuilder_.AppendFormat("{0}:{1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RANGE_DEFENSE_POINT)
			                                                   , GetRangeDefensePointByClass(generalInfo.grade_, generalInfo.class1_, generalInfo.category_,
			                                                                                 generalInfo.originAbility_[0], generalInfo.originAbility_[1],
			                                                                                 generalInfo.originAbility_[2], generalInfo.originAbility_[3],
			                                                                                 generalInfo.originAbility_[4], 1)).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);		
			extraUIText_[3].text = stringBuilder_.AppendFormat("{0}:{1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_SKILL_DEFENSE_POINT)
			                                                   , GetSkillDefensePointByClass(generalInfo.grade_, generalInfo.class1_, generalInfo.category_,
			                                                                                 generalInfo.originAbility_[0], generalInfo.originAbility_[1],
			                                                                                 generalInfo.originAbility_[2], generalInfo.originAbility_[3],
			                                                                                 generalInfo.originAbility_[4], 1)).ToString();
		}
	}
	
	/// <summary>
	/// Computes grade + level/k + a weighted sum of a1..a5, truncated toward zero. Categories 2–4
	/// share one formula, and any category outside 0–4 returns 0. Example for category 0, grade 3,
	/// level 1, abilities 50,40,30,20,10: 3 + 0.2 + (5 + 2 + 1 + 0.5 + 0.2) = 11.9, which gives 11.
	/// </summary>
	private int GetMeleDefensePointByClass(int grade, int classIndex, int category, float a1, float a2, float a3, float a4, float a5, int level)
	{
		float value = 0f;
		if(category == 0) 
		{
			value = grade + level/5f + (( a1 / 10 + a2 / 20 + a3 / 30 + a4 / 40 + a5 / 50 ));
		}
		else if(category == 1)
		{
			value = grade + level/10f + (( a1 / 30 + a2 / 35 + a3 / 40 + a4 / 50 + a5 / 60 ));
		}
		else if(category == 2)
		{
			value = grade + level/20f + (( a1 / 30 + a2 / 35 + a3 / 40 + a4 / 50 + a5 / 60 ));
		}
		else if(category == 3)
		{
			value = grade + level/20f + (( a1 / 30 + a2 / 35 + a3 / 40 + a4 / 50 + a5 / 60 ));
		}
		else if(category == 4)
		{
			value = grade + level/20f + (( a1 / 30 + a2 / 35 + a3 / 40 + a4 / 50 + a5 / 60 ));
		}
		
		return (int)value;
	}
	
	/// <summary>
	/// Same shape as the melee version. Categories 0 and 3 use the smaller divisors 10–30 with
	/// level/10, categories 2 and 4 are identical, and category 1 uses level/20. Example for
	/// category 1, grade 2, level 1, all abilities 70: 2 + 0.05 + 7.87 ≈ 9.92, which gives 9.
	/// </summary>
	private int GetRangeDefensePointByClass(int grade, int classIndex, int category, float a1, float a2, float a3, float a4, float a5, int level)
	{
		float value = 0f;
		if(category == 0) 
		{
			value = grade + level/10f + (( a1 / 10 + a2 / 15 + a3 / 20 + a4 / 25 + a5 / 30 ));
		}
		else if(category == 1)
		{
			value = grade + level/20f + (( a1 / 35 + a2 / 40 + a3 / 45 + a4 / 50 + a5 / 60 ));
		}
		else if(category == 2)
		{
			value = grade + level/30f + (( a1 / 35 + a2 / 40 + a3 / 45 + a4 / 50 + a5 / 60 ));
		}
		else if(category == 3)
		{
			value = grade + level/10f + (( a1 / 10 + a2 / 15 + a3 / 20 + a4 / 25 + a5 / 30 ));
		}
		else if(category == 4)
		{
			value = grade + level/30f + (( a1 / 35 + a2 / 40 + a3 / 45 + a4 / 50 + a5 / 60 ));
		}		
		return (int)value;
	}
	
	/// <summary>
	/// Weights a3 and a4 most heavily, and categories 0 and 4 share one formula. Example for
	/// category 2, grade 1, level 1, a3 = 20 and the rest 0: 1 + 0.1 + 4 = 5.1, which gives 5.
	/// Unknown categories return 0.
	/// </summary>
	private int GetSkillDefensePointByClass(int grade, int classIndex, int category, float a1, float a2, float a3, float a4, float a5, int level)
	{
		float value = 0f;
		if(category == 0) 
		{
			value = grade + level/40f + (( a1 / 50 + a2 / 50 + a3 / 15 + a4 / 15 + a5 / 50 ));
		}
		else if(category == 1)
		{
			value = grade + level/20f + (( a1 / 25 + a2 / 25 + a3 / 20 + a4 / 20 + a5 / 50 ));
		}
		else if(category == 2)
		{
			value = grade + level/10f + (( a1 / 50 + a2 / 50 + a3 / 5 + a4 / 10 + a5 / 50 ));
		}
		else if(category == 3)
		{
			value = grade + level/20f + (( a1 / 50 + a2 / 50 + a3 / 10 + a4 / 20 + a5 / 50 ));
		}
		else if(category == 4)
		{
			value = grade + level/40f + (( a1 / 50 + a2 / 50 + a3 / 15 + a4 / 15 + a5 / 50 ));
		}
		
		return (int)value;
	}
	
	/// <summary>
	/// Only a2 contributes. It is multiplied by 5, 9, 4, 3 or 2.5 for categories 0–4, and an
	/// unknown category leaves att at 1. The result is then scaled by 1 + grade/8 + level/80.
	/// Example for category 1, grade 4, level 1, a2 = 20: 180 × 1.5125 = 272.25, which gives 272.
	/// </summary>
	private int GetAttackPointByClass(int grade, int classIndex, int category, float a1, float a2, float a3, float a4, float a5, int level)
	{
		float value = 0f;
		
		float att = 1f;
		
		if(category == 0) 
		{
			att = a2*5;
		}
		else if(category == 1)
		{
			att = a2*9;
		}
		else if(category == 2)
		{
			att = a2*4;
		}
		else if(category == 3)
		{
			att = a2*3;
		}
		else if(category == 4)
		{
			att = a2*2.5f;
		}
		
		value = ( 1 + (grade/8f) + (level/80f)) * att;
		
		return (int)value;
	}
	
	
	/// <summary>
	/// Fills the same four labels as the GeneralInfo variant, but copies the attack and defense
	/// values already stored on the UnitInfo instead of deriving them.
	/// </summary>
	public void SetCardUITextByUnitStatus(UnitInfo generalInfo) {
		
		if(null == generalInfo)
		{
			extraUIText_[0].text = string.Empty;
			extraUIText_[1].text = string.Empty;
			extraUIText_[2].text = string.Empty;
			extraUIText_[3].text = string.Empty;
		}
		else
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			extraUIText_[0].text = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_ATTACK_POINT), generalInfo.attackPoint_).ToString();
	
			stringBuilder_.Remove(0, stringBuilder_.Length);
			extraUIText_[1].text = stringBuilder_.AppendFormat("{0}:{1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_MELE_DEFENSE_POINT), generalInfo.meleDefensePoint_).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			extraUIText_[2].text = stringBuilder_.AppendFormat("{0}:{1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RANGE_DEFENSE_POINT), generalInfo.rangeDefensePoint_).ToString();
				
			stringBuilder_.Remove(0, stringBuilder_.Length);		
			extraUIText_[3].text = stringBuilder_.AppendFormat("{0}:{1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_SKILL_DEFENSE_POINT), generalInfo.skillDefensePoint_).ToString();
		}
	}
	
	/// <summary>
	/// The null case hides the layout, frame, class and nation icons, class background and all
	/// seven stars, and blanks every text. Otherwise the extra labels become cost, active skill
	/// name, attack and max troops.
	/// </summary>
	public void SetCardUITextByNameAndLevelBuildup(UnitInfo generalInfo, bool bWorldInfo, int myNation, int teamPosition)
	{
		if (null == generalInfo)
		{
			extraUIText_[0].text = string.Empty;
			extraUIText_[1].text = string.Empty;
			extraUIText_[2].text = string.Empty;
			extraUIText_[3].text = string.Empty;

			cardNameText_.text = string.Empty;
			cardLevelText_.text = string.Empty;

			
			cardLayOutImage_.gameObject.SetActive(false);
			
			for(int i=0; i<7; ++i)
			{
				starImage_[i].gameObject.SetActive(false);
			}
			
			cardOutEdgeImage_.gameObject.SetActive(false);
			classIcon_.gameObject.SetActive(false);
			classBgIcon_.gameObject.SetActive(false);
			nationIcon_.gameObject.SetActive(false);

		}
		else
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);

			// On the world-info screen, the cost doubles when the unit's nation differs from
			// myNation and teamPosition is 4. For example, cost 5 shows as 10. Every other case
			// shows the raw cost.
			if (true == bWorldInfo)
			{
				if (myNation != generalInfo.unitNation_
					&& teamPosition == 4)
				{
					extraUIText_[0].text = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_COST), generalInfo.cost_ * 2).ToString();
				}
				else
				{
					extraUIText_[0].text = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_COST), generalInfo.cost_).ToString();
				}
			}
			else
			{
				extraUIText_[0].text = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_COST), generalInfo.cost_).ToString();
			}

			stringBuilder_.Remove(0, stringBuilder_.Length);
			extraUIText_[1].text = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACTIVE_SKILL), GlobalManager.Instance.GetActiveSkillName(generalInfo.useSkillId_)).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			extraUIText_[2].text = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_ATTACK_POINT), generalInfo.attackPoint_).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);		
			extraUIText_[3].text = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TROOPS_POWER), generalInfo.maxTroopsPoint_).ToString();
			
			// Re-shows the elements the null branch hides, so a card reused after a null call
			// becomes visible again.
			cardLayOutImage_.gameObject.SetActive(true);
			cardOutEdgeImage_.gameObject.SetActive(true);
			classIcon_.gameObject.SetActive(true);
			nationIcon_.gameObject.SetActive(true);
			
			cardOutEdgeImage_.spriteName = GlobalScript.GetUnitSlotOutEdgeString( generalInfo.unitMaxGrade_);
			classIcon_.spriteName = GlobalScript.GetClassIconString( generalInfo.unitClass_ );
			nationIcon_.spriteName = GlobalScript.GetUnitNationIcon( generalInfo.unitNation_ );
			
			// All seven stars are hidden first so stars left from a previously shown higher grade
			// do not remain. The lit stars all share one sprite, chosen by unitMaxGrade_.
			for(int i=0; i<7; ++i)
			{
				starImage_[i].gameObject.SetActive(false);
			}
			
			for(int i=0; i<generalInfo.unitGrade_; ++i)
			{
				starImage_[i].gameObject.SetActive(true);
				starImage_[i].spriteName = GlobalScript.GetGradeStarString ( generalInfo.unitMaxGrade_ );
			}
			
			cardNameText_.text = generalInfo.generalName_;
			
			// A name longer than 8 characters is cut to 8 plus "..", and in that case the upgrade
			// suffix is dropped. Shorter names get " +N" when generalUpCnt_ is positive.
			string name = cardNameText_.text;
			if (8 < name.Length)
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				name = name.Substring(0, 8);
				stringBuilder_.AppendFormat("{0}..", name);
				cardNameText_.text = stringBuilder_.ToString();
			}
			else if(generalInfo.generalUpCnt_ > 0)
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				cardNameText_.text = stringBuilder_.AppendFormat("{0} +{1}", generalInfo.generalName_, generalInfo.generalUpCnt_).ToString();
				
			}
			else
			{
				cardNameText_.text = generalInfo.generalName_;
			}
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			cardLevelText_.text = stringBuilder_.AppendFormat("{0}", generalInfo.level_).ToString();
		}
	}

    /// <summary>
    /// A null unit blanks only the name and level, leaving icons and stars as they were. With bUsed
    /// set, the name is replaced by the localized used-general text in red.
    /// </summary>
    public void SetCardUITextByCost(UnitInfo generalInfo, bool bUsed = false)
    {
        if (null == generalInfo)
        {
            cardNameText_.text = string.Empty;
            cardLevelText_.text = string.Empty;
        }
        else
        {
            cardOutEdgeImage_.spriteName = GlobalScript.GetUnitSlotOutEdgeString(generalInfo.unitMaxGrade_);
            classIcon_.spriteName = GlobalScript.GetClassIconString(generalInfo.unitClass_);
            nationIcon_.spriteName = GlobalScript.GetUnitNationIcon(generalInfo.unitNation_);

            for (int i = 0; i < 7; ++i)
            {
                starImage_[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < generalInfo.unitGrade_; ++i)
            {
                starImage_[i].gameObject.SetActive(true);
                starImage_[i].spriteName = GlobalScript.GetGradeStarString(generalInfo.unitMaxGrade_);
            }

            if (true == bUsed)
            {
                stringBuilder_.Remove(0, stringBuilder_.Length);
                // [ff0000] is an NGUI color tag that renders the label text red.
                cardNameText_.text = stringBuilder_.AppendFormat("[ff0000]{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_USED_GENERAL)).ToString();
            }
            else
            {
                // The name is clipped to 4 characters and followed by the cost in parentheses. For
                // example, "Abcdefg" with cost 7 shows as "Abcd(7)".
                string name = generalInfo.generalName_;

                if (4 < name.Length)
                {
                    name = name.Substring(0, 4);
                }

                stringBuilder_.Remove(0, stringBuilder_.Length);
                cardNameText_.text = stringBuilder_.AppendFormat("{0}({1})", name, generalInfo.cost_).ToString();
            }

            stringBuilder_.Remove(0, stringBuilder_.Length);
            cardLevelText_.text = stringBuilder_.AppendFormat("{0}", generalInfo.level_).ToString();
        }
    }
	
	/// <summary>
	/// The null case clears sprite names rather than hiding objects, including all seven star
	/// sprites. Otherwise the name is tinted green when the unit sits in any team.
	/// </summary>
	public void SetCardUITextByDefalt(UnitInfo generalInfo) {
		
		if(null == generalInfo)
		{
			cardNameText_.text = string.Empty;
			cardLevelText_.text = string.Empty;
			cardOutEdgeImage_.spriteName    = string.Empty;
			classIcon_.spriteName      		= string.Empty;
			classBgIcon_.spriteName    		= string.Empty;
			nationIcon_.spriteName     		= string.Empty;
			for(int i=0; i<7; ++i)
			{
				starImage_[i].spriteName = string.Empty;
			}
		}
		else
		{
			cardOutEdgeImage_.spriteName    = GlobalScript.GetUnitSlotOutEdgeString( generalInfo.unitMaxGrade_ );
			classIcon_.spriteName = GlobalScript.GetClassIconString ( generalInfo.unitClass_ );
			nationIcon_.spriteName = GlobalScript.GetUnitNationIcon ( generalInfo.unitNation_ );
			
			for(int i=0; i<7; ++i)
			{
				starImage_[i].gameObject.SetActive(false);
			}
			
			for(int i=0; i<generalInfo.unitGrade_; ++i)
			{
				starImage_[i].gameObject.SetActive(true);
				starImage_[i].spriteName = GlobalScript.GetGradeStarString ( generalInfo.unitMaxGrade_ );
			}

			// The unit counts as lined up if any of the first five teamIndex_ entries is positive,
			// so teamIndex_ needs at least five entries.
			bool bLineUp = false;
			for (int i = 0; i < 5; ++i)
			{
				if (generalInfo.teamIndex_[i] > 0)
				{
					bLineUp = true;
					break;
				}
			}

			cardNameText_.text = generalInfo.generalName_;
			
			string name = cardNameText_.text;
			// Truncation takes precedence over both the upgrade suffix and the green tag, so a
			// long name is never tinted.
			if (8 < name.Length)
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				name = name.Substring(0, 8);
				stringBuilder_.AppendFormat("{0}..", name);
				cardNameText_.text = stringBuilder_.ToString();
			}
			else if(generalInfo.generalUpCnt_ > 0)
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				if (true == bLineUp)
				{
					cardNameText_.text = stringBuilder_.AppendFormat("[00ff00]{0} +{1}", generalInfo.generalName_, generalInfo.generalUpCnt_).ToString();
				}
				else
				{
					cardNameText_.text = stringBuilder_.AppendFormat("{0} +{1}", generalInfo.generalName_, generalInfo.generalUpCnt_).ToString();
				}
				
			}
			else
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				if (true == bLineUp)
				{
					cardNameText_.text = stringBuilder_.AppendFormat("[00ff00]{0}", generalInfo.generalName_).ToString();
				}
				else
				{
					cardNameText_.text = stringBuilder_.AppendFormat("{0}", generalInfo.generalName_).ToString();
				}
			}
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			cardLevelText_.text = stringBuilder_.AppendFormat("{0}", generalInfo.level_).ToString();
		}
	}

    /// <summary>
    /// Stars are not touched here. The name is cut to 4 characters before the suffix, so "Abcdefg"
    /// with 2 upgrades shows as "Abcd +2". Null blanks the text and icon sprite names.
    /// </summary>
    public void SetCardUITextByEnemyInfo(UnitInfo generalInfo)
    {
        if (null == generalInfo)
        {
            cardNameText_.text = string.Empty;
            cardLevelText_.text = string.Empty;
            cardOutEdgeImage_.spriteName = string.Empty;
            classIcon_.spriteName = string.Empty;
            classBgIcon_.spriteName = string.Empty;
            nationIcon_.spriteName = string.Empty;
        }
        else
        {
            cardOutEdgeImage_.spriteName = GlobalScript.GetUnitSlotOutEdgeString(generalInfo.unitMaxGrade_);
            classIcon_.spriteName = GlobalScript.GetClassIconString(generalInfo.unitClass_);
            nationIcon_.spriteName = GlobalScript.GetUnitNationIcon(generalInfo.unitNation_);

            string name = generalInfo.generalName_;
            if (4 < name.Length)
            {
                name = name.Substring(0, 4);
            }

            if (generalInfo.generalUpCnt_ > 0)
            {
                stringBuilder_.Remove(0, stringBuilder_.Length);
                cardNameText_.text = stringBuilder_.AppendFormat("{0} +{1}", name, generalInfo.generalUpCnt_).ToString();
            }
            else
            {
                cardNameText_.text = name;
            }

            stringBuilder_.Remove(0, stringBuilder_.Length);
            cardLevelText_.text = stringBuilder_.AppendFormat("{0}", generalInfo.level_).ToString();
        }
    }

	/// <summary>
	/// Shows a GeneralInfo template: the class icon is cleared, the class background becomes
	/// "ClassIcon_Lock", stars are lit up to maxGrade_, and the level is fixed at 1. The name is
	/// shown without truncation, and null blanks only the name and level.
	/// </summary>
	public void SetCardUITextByDefalt(GeneralInfo generalInfo) {

		if(null == generalInfo)
		{		
			cardNameText_.text = string.Empty;
			cardLevelText_.text = string.Empty;
		}
		else
		{
			
			cardNameText_.text = generalInfo.name_;
			cardOutEdgeImage_.spriteName    = GlobalScript.GetUnitSlotOutEdgeString( generalInfo.maxGrade_ );
			classIcon_.spriteName = string.Empty;
			classBgIcon_.spriteName = "ClassIcon_Lock";
			nationIcon_.spriteName = GlobalScript.GetUnitNationIcon ( generalInfo.nation_ );
			
			for(int i=0; i<7; ++i)
			{
				starImage_[i].gameObject.SetActive(false);
			}
			
			for(int i=0; i<generalInfo.maxGrade_; ++i)
			{
				starImage_[i].gameObject.SetActive(true);
				starImage_[i].spriteName = GlobalScript.GetGradeStarString ( generalInfo.maxGrade_ );
			}
	
			stringBuilder_.Remove(0, stringBuilder_.Length);
			cardLevelText_.text = stringBuilder_.AppendFormat("{0}", 1).ToString();
		}
	}
}
