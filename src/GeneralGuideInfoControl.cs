/*
 * Unity component that shows a read-only guide panel for a general given only its id, filling
 * labels from GlobalManager's general, leader skill and active skill lookups.
 * ShowGeneralFullInfoGuideUI loads the data, writes each label through one shared StringBuilder
 * and plays the show tweens. CloseButton plays the tweens backward and messages pReceiver_ 0.3
 * seconds later. The four private formulas turn grade, category, level and the five base abilities
 * into the displayed attack and defense numbers, and every call here passes level 1.
 */
using UnityEngine;
using System.Text;

public class GeneralGuideInfoControl : MonoBehaviour
{
	public GeneralAbilityAddControl abilityAddControl_ = null;
	public CardDeckControl generalCardDeck_ = null;
	public UIPlayTween generalDetailTween_ = null;
	public UIPlayTween backBlockFullTween_ = null;
	public GameObject pReceiver_ = null;
	public GameObject closeButtonObj_ = null;
	public UILabel[] generalInfoText_ = null;
	public UILabel leaderInfoText_ = null;
	public UILabel activeInfoText_ = null;
	public UILabel leaderInfoText2_ = null;
	public UILabel activeInfoText2_ = null;
	public UILabel activeInfoText3_ = null;
	public UILabel[] abilityText_ = null;
	public UILabel closeButtonText_ = null;
	
	private long currentSelectedGeneralDbId_ = 0;
	public GeneralInfo currentUnitInfo_ = null;
	/// <summary>
	/// One builder is reused for every label, so each use must start with Remove(0, Length), or the
	/// previous label's text would be prepended.
	/// </summary>
	public StringBuilder stringBuilder_ = new StringBuilder();
	public bool isShow_ = false;

	void Start()
	{
		// Setting onClick to null first drops any delegate already on this object's listener, so a
		// click runs only CloseButton.
		UIEventListener.Get(closeButtonObj_).onClick = null;
		UIEventListener.Get(closeButtonObj_).onClick += this.CloseButton;
		closeButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLOSE);
	}

	public void ShowGeneralFullInfoGuideUI(int generalId)
	{
		isShow_ = true;

		closeButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLOSE);
		// The result is used without a null check, so generalId must exist in GlobalManager's
		// general data.
		currentUnitInfo_ = GlobalManager.Instance.GetGeneralInfo(generalId);

		generalCardDeck_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(currentUnitInfo_.id_), currentUnitInfo_.maxGrade_);
		generalCardDeck_.SetCardUITextByDefalt(currentUnitInfo_);

		stringBuilder_.Remove(0, stringBuilder_.Length);
		generalInfoText_[0].text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NAME),currentUnitInfo_.name_).ToString();

		// The displayed level cap is ten times the maximum grade; for example, a maxGrade_ of 5
		// shows Lv.50.
		int limitLevel = currentUnitInfo_.maxGrade_ * 10;
		int exp = GlobalManager.Instance.GetGeneralNeedExp(limitLevel, currentUnitInfo_.maxGrade_);

		stringBuilder_.Remove(0, stringBuilder_.Length);
		// Labels 0 and 2 through 6 are written here and index 1 is not, so generalInfoText_ needs
		// at least seven entries.
		generalInfoText_[2].text = stringBuilder_.AppendFormat("{0} : Lv.{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_LEVEL), limitLevel).ToString();
		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		// Each stat receives the five base abilities converted to float and level 1, so the panel
		// shows level-1 values.
		generalInfoText_[3].text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_ATTACK_POINT), GetAttackPointByClass(currentUnitInfo_.grade_, currentUnitInfo_.class1_, currentUnitInfo_.category_, currentUnitInfo_.originAbility_[0], currentUnitInfo_.originAbility_[1], currentUnitInfo_.originAbility_[2], currentUnitInfo_.originAbility_[3], currentUnitInfo_.originAbility_[4], 1)).ToString();
		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		generalInfoText_[4].text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_MELE_DEFENSE_POINT), GetMeleDefensePointByClass(currentUnitInfo_.grade_, currentUnitInfo_.class1_, currentUnitInfo_.category_, currentUnitInfo_.originAbility_[0], currentUnitInfo_.originAbility_[1], currentUnitInfo_.originAbility_[2], currentUnitInfo_.originAbility_[3], currentUnitInfo_.originAbility_[4], 1)).ToString();
		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		generalInfoText_[5].text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RANGE_DEFENSE_POINT), GetRangeDefensePointByClass(currentUnitInfo_.grade_, currentUnitInfo_.class1_, currentUnitInfo_.category_, currentUnitInfo_.originAbility_[0], currentUnitInfo_.originAbility_[1], currentUnitInfo_.originAbility_[2], currentUnitInfo_.originAbility_[3], currentUnitInfo_.originAbility_[4], 1)).ToString();
		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		generalInfoText_[6].text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_SKILL_DEFENSE_POINT), GetSkillDefensePointByClass(currentUnitInfo_.grade_, currentUnitInfo_.class1_, currentUnitInfo_.category_, currentUnitInfo_.originAbility_[0], currentUnitInfo_.originAbility_[1], currentUnitInfo_.originAbility_[2], currentUnitInfo_.originAbility_[3], currentUnitInfo_.originAbility_[4], 1)).ToString();

		int nSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(currentUnitInfo_.id_);
		LeaderSkillInfo leaderInfo = GlobalManager.Instance.GetLeaderSkillInfo(nSkillId);
		
		// If no leader skill is found, both leader labels keep the text from the previously shown
		// general.
		if (leaderInfo != null)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			leaderInfoText_.text = stringBuilder_.AppendFormat("{0} [Lv.{1}]", leaderInfo.name_, 1, leaderInfo.desc_).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			leaderInfoText2_.text = stringBuilder_.AppendFormat("{0}", leaderInfo.desc_).ToString();
		}
		
		ActiveSkillInfo activeInfo = GlobalManager.Instance.GetActiveSkillInfo(currentUnitInfo_.activeSkill1_);
		
		if (activeInfo != null)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			// The scale text key is TEXT_GUIDE_ACTIVE_SCALE_1 offset by skillScale_, so scale 0
			// uses that key and each higher scale uses the next key number.
			activeInfoText_.text = stringBuilder_.AppendFormat("{0} ({1})", activeInfo.name_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_ACTIVE_SCALE_1 + activeInfo.skillScale_)).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			activeInfoText2_.text = stringBuilder_.AppendFormat("{0}", activeInfo.desc_).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			activeInfoText3_.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACTIVE_COMMENT_2), activeInfo.useMp_).ToString();
		}
		else
		{
			// Only the name label is cleared, so activeInfoText2_ and activeInfoText3_ keep their
			// earlier text.
			activeInfoText_.text = string.Empty;
		}

		for (int i = 0; i < 5; ++i)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			abilityText_[i].text = stringBuilder_.AppendFormat("{0}", currentUnitInfo_.originAbility_[i]).ToString();
		}

		generalDetailTween_.Play(true);
		backBlockFullTween_.Play(true);
	}

	public void UsedItemSlotButton1(GameObject button)
	{

	}

	public void UsedItemSlotButton2(GameObject button)
	{
		
	}

	public void UsedItemSlotButton3(GameObject button)
	{
		
	}

	public void GrowUpButton(GameObject button)
	{
		
	}

	public void GradeUpButton(GameObject button)
	{
		
	}

	public void BuildUpButton(GameObject button)
	{
		
	}

	/// <summary>
	/// Hides the panel the same way CloseButton does, but without the delayed notification, so
	/// pReceiver_ is never told.
	/// </summary>
	public void DismissUI()
	{
		isShow_ = false;
		generalDetailTween_.Play(false);
		backBlockFullTween_.Play(false);
	}
	
	public void CloseButton(GameObject button)
	{
		isShow_ = false;
		generalDetailTween_.Play(false);
		backBlockFullTween_.Play(false);
		// Invoke finds OnCloseGeneralFullInfoUI by its name string, so renaming that method
		// requires changing this string as well.
		Invoke("OnCloseGeneralFullInfoUI", 0.3f);
	}

	void OnCloseGeneralFullInfoUI()
	{
		if (pReceiver_ != null)
		{
			// With default options, SendMessage logs an error if no component on pReceiver_ has a
			// method of this name.
			pReceiver_.SendMessage("OnCloseGeneralFullInfoUI");
		}
	}

	/// <summary>
	/// Replays the show tweens without refilling any labels or setting isShow_, so the panel comes
	/// back with the last general's text.
	/// </summary>
	public void OnCloseAbilityAddUI()
	{
		generalDetailTween_.Play(true);
		backBlockFullTween_.Play(true);
	}

	/// <summary>
	/// Computes melee defense as grade, plus a level term, plus weighted abilities, then truncates
	/// to int. Categories 2 to 4 share one formula. For example, category 0 with grade 3, level 1
	/// and abilities 50, 40, 30, 20, 10 gives 3 + 0.2 + (5 + 2 + 1 + 0.5 + 0.2) = 11.9, returned as
	/// 11. A category outside 0 to 4 returns 0.
	/// </summary>
	private int GetMeleDefensePointByClass(int grade, int classIndex, int category, float a1, float a2, float a3, float a4, float a5, int level)
	{
		float point = 0.0f;
		
		if (category == 0)
		{
			point = grade + level / 5.0f		+	(a1 / 10.0f + a2 / 20.0f + a3 / 30.0f + a4 / 40.0f + a5 / 50.0f);
		}
		else if (category == 1)
		{
			point = grade + level / 10.0f		+	(a1 / 30.0f + a2 / 35.0f + a3 / 40.0f + a4 / 50.0f + a5 / 60.0f);
		}
		else if (category == 2)
		{
			point = grade + level / 20.0f		+	(a1 / 30.0f + a2 / 35.0f + a3 / 40.0f + a4 / 50.0f + a5 / 60.0f);
		}
		else if (category == 3)
		{
			point = grade + level / 20.0f		+	(a1 / 30.0f + a2 / 35.0f + a3 / 40.0f + a4 / 50.0f + a5 / 60.0f);
		}
		else if (category == 4)
		{
			point = grade + level / 20.0f		+	(a1 / 30.0f + a2 / 35.0f + a3 / 40.0f + a4 / 50.0f + a5 / 60.0f);
		}
		
		return (int)point;
	}
	
	/// <summary>
	/// Uses the same shape as the melee formula with different divisors; categories 0 and 3 share
	/// one formula, and so do 2 and 4. For example, category 1 with grade 2, level 1 and abilities
	/// 70, 80, 90, 100, 120 gives 2 + 0.05 + (2 + 2 + 2 + 2 + 2) = 12.05, returned as 12. Unknown
	/// categories return 0.
	/// </summary>
	private int GetRangeDefensePointByClass(int grade, int classIndex, int category, float a1, float a2, float a3, float a4, float a5, int level)
	{
		float point = 0.0f;
		
		if (category == 0)
		{
			point = grade + level / 10.0f		+	(a1 / 10.0f + a2 / 15.0f + a3 / 20.0f + a4 / 25.0f + a5 / 30.0f);
		}
		else if (category == 1)
		{
			point = grade + level / 20.0f		+	(a1 / 35.0f + a2 / 40.0f + a3 / 45.0f + a4 / 50.0f + a5 / 60.0f);
		}
		else if (category == 2)
		{
			point = grade + level / 30.0f		+	(a1 / 35.0f + a2 / 40.0f + a3 / 45.0f + a4 / 50.0f + a5 / 60.0f);
		}
		else if (category == 3)
		{
			point = grade + level / 10.0f		+	(a1 / 10.0f + a2 / 15.0f + a3 / 20.0f + a4 / 25.0f + a5 / 30.0f);
		}
		else if (category == 4)
		{
			point = grade + level / 30.0f		+	(a1 / 35.0f + a2 / 40.0f + a3 / 45.0f + a4 / 50.0f + a5 / 60.0f);
		}
		
		return (int)point;
	}
	
	/// <summary>
	/// Divisors differ by category, with categories 0 and 4 sharing one formula. For example,
	/// category 2 with grade 1, level 1 and all abilities 50 gives 1 + 0.1 + (1 + 1 + 10 + 5 + 1) =
	/// 19.1, returned as 19. Unknown categories return 0.
	/// </summary>
	private int GetSkillDefensePointByClass(int grade, int classIndex, int category, float a1, float a2, float a3, float a4, float a5, int level)
	{
		float point = 0.0f;
		
		if (category == 0)
		{
			point = grade + level / 40.0f		+	(a1 / 50.0f + a2 / 50.0f + a3 / 15.0f + a4 / 15.0f + a5 / 50.0f);
		}
		else if (category == 1)
		{
			point = grade + level / 20.0f		+	(a1 / 25.0f + a2 / 25.0f + a3 / 20.0f + a4 / 20.0f + a5 / 50.0f);
		}
		else if (category == 2)
		{
			point = grade + level / 10.0f		+	(a1 / 50.0f + a2 / 50.0f + a3 / 5.0f + a4 / 10.0f + a5 / 50.0f);
		}
		else if (category == 3)
		{
			point = grade + level / 20.0f		+	(a1 / 50.0f + a2 / 50.0f + a3 / 10.0f + a4 / 20.0f + a5 / 50.0f);
		}
		else if (category == 4)
		{
			point = grade + level / 40.0f		+	(a1 / 50.0f + a2 / 50.0f + a3 / 15.0f + a4 / 15.0f + a5 / 50.0f);
		}
		
		return (int)point;
	}
	
	/// <summary>
	/// Attack depends on the second ability alone, multiplied by 5, 9, 4, 3 or 2.5 for categories 0
	/// to 4, then scaled by 1 + grade/8 + level/80. For example, category 1 with grade 4, level 1
	/// and a second ability of 60 gives 540 × 1.5125 = 816.75, returned as 816. For any other
	/// category the multiplier stays 1, so grade 4 returns 1.
	/// </summary>
	private int GetAttackPointByClass(int grade, int classIndex, int category, float a1, float a2, float a3, float a4, float a5, int level)
	{
		float point = 0.0f;
		
		float attackHPParameter = 1.0f;
		
		if (category == 0)
		{
			attackHPParameter = a2 * 5;
		}
		else if (category == 1)
		{
			attackHPParameter = a2 * 9;
		}
		else if (category == 2)
		{
			attackHPParameter = a2 * 4;
		}
		else if (category == 3)
		{
			attackHPParameter = a2 * 3;
		}
		else if (category == 4)
		{
			attackHPParameter = a2 * 2.5f;
		}
		
		point = (1.0f + grade / 8.0f + level / 80.0f) * attackHPParameter;
		
		return (int)point;
	}

}
