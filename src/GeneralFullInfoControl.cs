/*
 * Shows the detailed panel for a UnitInfo passed in by the caller: card image, level and
 * experience, stats, skills, three equipment slots and a breakdown of each ability score.
 * ShowGeneralFullInfoUI stores the unit and a receiver object, fills every label through the
 * shared stringBuilder_ and plays the show tweens. The stat-add buttons hide the panel and open
 * the ability-add screen 0.2 s later, passing this object along. OnCloseAbilityAddUI replays the
 * show tweens. CloseButton hides the panel and notifies the stored receiver 0.3 s later, while
 * DismissUI hides it without notifying anyone.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneralFullInfoControl : MonoBehaviour {


	public GeneralAbilityAddControl abilityAddControl_;
	public CardDeckControl	generalCardDeck_;
	
	public UIPlayTween generalDetailTween_;
	public UIPlayTween backBlockFullTween_;
	
	/// <summary>
	/// Receiver passed to ShowGeneralFullInfoUI; CloseButton later sends it
	/// OnCloseGeneralFullInfoUI.
	/// </summary>
	public GameObject pReceiver_;
	public GameObject[] usedEquipButtonObj_;
	
	public GameObject resetButtonObj_;	
	public GameObject[] addButtonObj_;	
	public GameObject growUpButtonObj_;
	public GameObject gradeUpButtonObj_;
	public GameObject buildUpButtonObj_;	
	public GameObject closeButtonObj_;

	public UILabel[] generalInfoText_;
	public UILabel 	leaderInfoText_;
	public UILabel 	activeInfoText_;
	public UILabel 	secretInfoText_;


	
	public UILabel[] equipNameText_;
	public UILabel[] equipCategoryText_;
	public UILabel[] equipLevelText_;
	public UILabel[] equipSpecText_;
	public UISprite[] equipItemIcon_;
	
	public UILabel abilityInfoMainText_;
	
	public UILabel[] abilityText_;
	
	public UILabel resetButtonText_;	
	public UILabel[] addButtonText_;	
	public UILabel growUpButtonText_;
	public UILabel gradeUpButtonText_;
	public UILabel buildUpButtonText_;	
	public UILabel closeButtonText_;

	/// <summary>
	/// Set to the unit's dbId_ each time the panel is shown.
	/// </summary>
	long		currentSelectedGeneralDbId_;
	
	public UnitInfo currentUnitInfo_;

	/// <summary>
	/// Scratch buffer for every label. It is emptied with Remove(0, Length) before each
	/// AppendFormat; otherwise the new text would be appended to the previous label.
	/// </summary>
	public System.Text.StringBuilder	stringBuilder_ = new System.Text.StringBuilder();

	
	public bool isShow_;
	
	// Use this for initialization
	void Start () 
	{
		
		
		// Unlike the action buttons below, these registrations are not guarded.
		// usedEquipButtonObj_ needs three entries, addButtonObj_ needs five, and resetButtonObj_
		// must be set.
		UIEventListener.Get(usedEquipButtonObj_[0]).onClick = null;
		UIEventListener.Get(usedEquipButtonObj_[0]).onClick += UsedItemSlotButton1;
		UIEventListener.Get(usedEquipButtonObj_[1]).onClick = null;		
		UIEventListener.Get(usedEquipButtonObj_[1]).onClick += UsedItemSlotButton2;		
		UIEventListener.Get(usedEquipButtonObj_[2]).onClick = null;		
		UIEventListener.Get(usedEquipButtonObj_[2]).onClick += UsedItemSlotButton3;		
		
		UIEventListener.Get(resetButtonObj_).onClick = null;		
		UIEventListener.Get(resetButtonObj_).onClick += ResetButton;		
	

		// 스탯 상승 버튼들
		UIEventListener.Get(addButtonObj_[0]).onClick = null;		
		// All five stat buttons share AddButton, which ignores its button argument, so each one
		// opens the same ability-add screen for the current unit.
		UIEventListener.Get(addButtonObj_[0]).onClick += AddButton;		
		UIEventListener.Get(addButtonObj_[1]).onClick = null;		
		UIEventListener.Get(addButtonObj_[1]).onClick += AddButton;								
		UIEventListener.Get(addButtonObj_[2]).onClick = null;		
		UIEventListener.Get(addButtonObj_[2]).onClick += AddButton;								
		UIEventListener.Get(addButtonObj_[3]).onClick = null;		
		UIEventListener.Get(addButtonObj_[3]).onClick += AddButton;								
		UIEventListener.Get(addButtonObj_[4]).onClick = null;		
		UIEventListener.Get(addButtonObj_[4]).onClick += AddButton;		
		
		
		// Only growUpButtonObj_ is tested; the other three action buttons and their labels are
		// expected to be assigned together with it.
		if( growUpButtonObj_ )
		{
			UIEventListener.Get(growUpButtonObj_).onClick = null;
			UIEventListener.Get(growUpButtonObj_).onClick += GrowUpButton;		
			
			UIEventListener.Get(gradeUpButtonObj_).onClick = null;
			UIEventListener.Get(gradeUpButtonObj_).onClick += GradeUpButton;		
			
			UIEventListener.Get(buildUpButtonObj_).onClick = null;		
			UIEventListener.Get(buildUpButtonObj_).onClick += BuildUpButton;					
			
			UIEventListener.Get(closeButtonObj_).onClick = null;		
			UIEventListener.Get(closeButtonObj_).onClick += CloseButton;					
		}
		
		// 카테고리 변경
		for( int i = 0 ; i < 3 ; ++i)
		{
			// The category text ids are consecutive from TEXT_ITEM_WEAPON, one per equipment slot
			// 0..2.
			equipCategoryText_[i].text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ITEM_WEAPON + i );
		}
		
		if( growUpButtonObj_ )
		{
			resetButtonText_.text 	= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_RESET_GROW_POINT );
			
			growUpButtonText_.text 	= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_GROW_UP );
			gradeUpButtonText_.text	= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_GRADE_UP );
			buildUpButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_BUILD_UP );
			closeButtonText_.text 	= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CLOSE );					
		}
	}
	
	/// <summary>
	/// Must run before AddButton or CloseButton, because both use the unit and receiver it stores.
	/// </summary>
	public void ShowGeneralFullInfoUI( UnitInfo generalInfo , GameObject pReceiver )
	{
		isShow_ = true;
		currentUnitInfo_ = generalInfo;
		currentSelectedGeneralDbId_ = generalInfo.dbId_;

		pReceiver_ = pReceiver;
		
		// 정보 갱신
		generalCardDeck_.SetCardImage( GlobalManager.Instance.GetGeneralResourceName( generalInfo.id_ )  , generalInfo.unitMaxGrade_ );
		// The card image uses the template resource for id_ and the maximum grade; the card text
		// then comes from the whole UnitInfo.
		generalCardDeck_.SetCardUITextByDefalt( generalInfo );
		

		// 텍스트 데이터 갱신		
		stringBuilder_.Remove(0, stringBuilder_.Length );		
		generalInfoText_[0].text 	= stringBuilder_.AppendFormat("{0} : {1}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NAME ) , generalInfo.generalName_ ). ToString();
		stringBuilder_.Remove(0, stringBuilder_.Length );		
		generalInfoText_[1].text 	= stringBuilder_.AppendFormat("{0} : {1}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_INFO_GENERAL_COST ) , generalInfo.cost_ ). ToString();

		// When level equals ten times unitGrade_, the required experience is looked up at the
		// current level, otherwise at the next one. For example, grade 2 at level 20 asks for (20,
		// 2), and grade 2 at level 15 asks for (16, 2).
		int cc = (generalInfo.unitGrade_ * 10);
		int needExp;
		if ( generalInfo.level_ == cc )
		{
			needExp = GlobalManager.Instance.GetGeneralNeedExp( generalInfo.level_ , generalInfo.unitGrade_ );
		}
		else 
		{
			needExp = GlobalManager.Instance.GetGeneralNeedExp( generalInfo.level_ + 1 , generalInfo.unitGrade_ );
		}

		stringBuilder_.Remove(0, stringBuilder_.Length );		
		// Produces text such as "<level text> : Lv.15 (120/300)" from level_, currentExp_ and
		// needExp.
		generalInfoText_[2].text 	= stringBuilder_.AppendFormat("{0} : Lv.{1} ({2}/{3})",  GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_LEVEL ) ,generalInfo.level_ , generalInfo.currentExp_ , needExp  ). ToString();
		stringBuilder_.Remove(0, stringBuilder_.Length );		
		generalInfoText_[3].text = stringBuilder_.AppendFormat("{0} : {1}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_ATTACK_POINT ) , generalInfo.attackPoint_  ). ToString();
		stringBuilder_.Remove(0, stringBuilder_.Length );		
		generalInfoText_[4].text = stringBuilder_.AppendFormat("{0} : {1}%" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_MELE_DEFENSE_POINT ) ,  generalInfo.meleDefensePoint_  ). ToString();
		stringBuilder_.Remove(0, stringBuilder_.Length );		
		generalInfoText_[5].text = stringBuilder_.AppendFormat("{0} : {1}%" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_RANGE_DEFENSE_POINT ) , generalInfo.rangeDefensePoint_  ). ToString();
		stringBuilder_.Remove(0, stringBuilder_.Length );		
		generalInfoText_[6].text = stringBuilder_.AppendFormat("{0} : {1}%" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_SKILL_DEFENSE_POINT ) , generalInfo.skillDefensePoint_  ). ToString();



		
		int idLeaderSkill = GlobalManager.Instance.GetGeneralLeaderSkillId( generalInfo.id_ );
		LeaderSkillInfo info = GlobalManager.Instance.GetLeaderSkillInfo( idLeaderSkill );
		// If no leader skill is found, leaderInfoText_ is not written and keeps its previous text;
		// the active-skill label below is cleared in the same case.
		if( info != null )
		{
			stringBuilder_.Remove(0, stringBuilder_.Length );	
			leaderInfoText_.text 	= stringBuilder_.AppendFormat("{0}[Lv.{1}] : {2}", info.name_ , generalInfo.leaderSkillLevel_, info.desc_  ). ToString();
		}
		
		ActiveSkillInfo infoActive = GlobalManager.Instance.GetActiveSkillInfo( generalInfo.useSkillId_ );
		if( infoActive != null )
		{
			stringBuilder_.Remove(0, stringBuilder_.Length );
			activeInfoText_.text = stringBuilder_.AppendFormat("{0}[Lv.{1}] : {2}", infoActive.name_, generalInfo.activeSkillLevel_, infoActive.desc_  ). ToString();
		}
		else
		{
			activeInfoText_.text = string.Empty;			
		}		

		// 시크릿 스킬은 장수에게 정보가 없다.
		secretInfoText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NO_SPECIAL_SKILL );
		
		
		// 장비 아이템 세팅		
		List<int> specs;
		// There are three equipment slots, so equipItemInfos_ and each slot label or icon array
		// need at least three entries. An empty slot clears its texts and shows the "Empty" icon.
		for( int i = 0 ; i < 3 ; ++i )
		{
			if ( generalInfo.equipItemInfos_[i] != null )
			{
				// The color string for the item's grade is prefixed to the item name.
				string colorStr = GlobalScript.GetGradeColorStr( generalInfo.equipItemInfos_[i].grade_);
				stringBuilder_.Remove(0, stringBuilder_.Length );	
				equipNameText_[i].text 		= stringBuilder_.AppendFormat("{0}{1}" , colorStr , GlobalManager.Instance.GetItemName( generalInfo.equipItemInfos_[i].id_ )).ToString();
				
				specs = GlobalManager.Instance.GetItemSpec( generalInfo.equipItemInfos_[i].id_);
				stringBuilder_.Remove(0, stringBuilder_.Length );	
				// GetItemSpec must return at least five values. For example, {3, 0, 2, 0, 1} gives
				// "+3 +0 +2 +0 +1".
				equipSpecText_[i].text 		= stringBuilder_.AppendFormat("+{0} +{1} +{2} +{3} +{4}" , specs[0] , specs[1] , specs[2] ,  specs[3] , specs[4] ).ToString();

				equipItemIcon_[i].spriteName 	= GlobalManager.Instance.GetItemIconFileName( generalInfo.equipItemInfos_[i].id_ );
				stringBuilder_.Remove(0, stringBuilder_.Length );	
				equipLevelText_[i].text 		= stringBuilder_.AppendFormat("Lv.{0}" , generalInfo.equipItemInfos_[i].level_ ).ToString();
			}
			else
			{
				equipNameText_[i].text 	= string.Empty;
				equipLevelText_[i].text	= string.Empty;
				equipSpecText_[i].text 	= string.Empty;
				equipItemIcon_[i].spriteName 	= "Empty";
			}
		}

		// 스탯 증가
		stringBuilder_.Remove(0, stringBuilder_.Length );	
		// The heading includes the remaining ability points, taken from levelRemainPoint_.
		abilityInfoMainText_.text 	= stringBuilder_.AppendFormat("{0}[{1} {2}]" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_INFO_GENERAL_ABILITY ) , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_GENERAL_ABILITY_POINT ) , generalInfo.levelRemainPoint_  ). ToString();

		// Template data for the general; originAbility_ supplies the base term of each breakdown
		// and needs five entries.
		GeneralInfo rGeneral = GlobalManager.Instance.GetGeneralInfo( generalInfo.id_ );

		for( int i = 0 ; i < 5 ; ++i )
		{			
			// The last term is whatever remains after the base, level points and generalUpCnt_,
			// and generalUpCnt_ is subtracted from every one of the five abilities. For example,
			// total 60, origin 45, levelPoint 8 and generalUpCnt_ 3 give 4, shown as "60 = 45 + 8
			// + 3 + 4".
			int addPoint = generalInfo.totalAbility_[i] - rGeneral.originAbility_[i] - generalInfo.levelPoint_[i] - generalInfo.generalUpCnt_;
			stringBuilder_.Remove(0, stringBuilder_.Length );			
			// The ability names come from consecutive text ids starting at TEXT_SORT_TONG.
			abilityText_[i].text = stringBuilder_.AppendFormat("{0} {1} = {2} + {3} + {4} + {5}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_TONG + i ) , generalInfo.totalAbility_[i] , rGeneral.originAbility_[i] , generalInfo.levelPoint_[i] ,  generalInfo.generalUpCnt_ , addPoint   ) . ToString();			
		}
		
		
		generalDetailTween_.Play(true);
		backBlockFullTween_.Play(true);


	}

	public void UsedItemSlotButton1( GameObject button )
	{
		
	}

	public void UsedItemSlotButton2( GameObject button )
	{
		
	}

	public void UsedItemSlotButton3( GameObject button )
	{
		
	}
	
	public void ResetButton( GameObject button )
	{
	}


	/// <summary>
	/// Hides this panel and opens the ability-add screen 0.2 s later; Invoke finds the delayed
	/// method by its string name.
	/// </summary>
	public void AddButton( GameObject button )
	{
		generalDetailTween_.Play(false);
		backBlockFullTween_.Play(false);
		
		Invoke("ShowAbilityAddUI", 0.2f );

	}
	
	void ShowAbilityAddUI()
	{
		// Hands currentUnitInfo_ and this GameObject to the ability-add control.
		abilityAddControl_.ShowAbilityAddUI( currentUnitInfo_ , this.gameObject );
	}

   // 성장시키기
	public void GrowUpButton( GameObject button )
	{
		
	}
	// 등급 업하기
	public void GradeUpButton( GameObject button )
	{	
		
	}
	
	// 빌드 업하기
	public void BuildUpButton( GameObject button )
	{		
		
	}
	
	


	
	
	/// <summary>
	/// Hides the panel without notifying pReceiver_, unlike CloseButton.
	/// </summary>
	public void DismissUI()
	{
		isShow_ = false;

		generalDetailTween_.Play(false);
		backBlockFullTween_.Play(false);		
	}

	/// <summary>
	/// Reverses the tweens at once; 0.3 s later OnCloseGeneralFullInfoUI passes the close on to
	/// pReceiver_.
	/// </summary>
	public void CloseButton( GameObject button )
	{
		isShow_ = false;

		generalDetailTween_.Play(false);
		backBlockFullTween_.Play(false);
	
		Invoke("OnCloseGeneralFullInfoUI", 0.3f );	
		
	}
	void OnCloseGeneralFullInfoUI()
	{
		// Nothing is sent when the receiver given to ShowGeneralFullInfoUI was null.
		if ( pReceiver_ != null )
		{
			pReceiver_.SendMessage("OnCloseGeneralFullInfoUI");
		}		
	}

	/// <summary>
	/// Replays the show tweens without refreshing any labels, so text changes appear only after the
	/// next ShowGeneralFullInfoUI.
	/// </summary>
	public void OnCloseAbilityAddUI()
	{
		generalDetailTween_.Play(true);
		backBlockFullTween_.Play(true);
	}
}
