/*
 * Shows a summary panel for one general and sends the player on to the grow-up, grade-up, build-up
 * or full-info screens. SetGeneralInfo looks up the general's UnitInfo by database id and caches
 * it in currentGeneralInfo_. It fills the labels through the StringBuilder shared via
 * corpUIManager_.gameUIManager_, then plays the panel and backdrop tweens forward. The grow, grade
 * and build buttons hide the corps UI and, 0.3 seconds later through Invoke, pass the cached
 * UnitInfo to the matching sub-control. A 0.5 second lock drops repeat clicks on those buttons and
 * on close, but the detail button has no lock.
 */
using UnityEngine;

public class GeneralManageUIControl : MonoBehaviour 
{
	public MenuCorpsUIManager		corpUIManager_;
	public GeneralFullInfoControl 	generalFullInfoControl_;
	public GeneralGrowUpUIControl 	generalGrowUpUIControl_;
	public GeneralGradeUpUIControl 	generalGradeUpUIControl_;
	public GeneralBuildUpUIControl  generalBuildUpUIControl_;
	
	public GameObject growUpButtonObj_;
	public GameObject gradeUpButtonObj_;
	public GameObject buildUpButtonObj_;
	public GameObject detailButtonObj_;
	public GameObject closeButtonObj_;
	
	public UILabel[] generalInfoText_;	
	public UILabel[] abilityNameText_;
	public UILabel[] abilityValueText_;
	public UILabel  titleText_;
	
	public UILabel growUpButtonText_;
	public UILabel gradeUpButtonText_;
	public UILabel buildUpButtonText_;
	public UILabel detailButtonText_;
	
	public UIPlayTween      generalManageUITween_;
	public UIPlayTween 		backBlockFullTween_;
	
	/// <summary>
	/// Set only by SetGeneralInfo and read by the delayed Show* methods, so SetGeneralInfo must run
	/// before any button is used.
	/// </summary>
	private UnitInfo 		currentGeneralInfo_;
	
	/// <summary>
	/// Set when a guarded button fires and cleared by EnableButton 0.5 seconds later; clicks in
	/// between return at once.
	/// </summary>
	private bool 			bDisableButton_;
	
	/// <summary>
	/// True from SetGeneralInfo until ConfirmButton or DismissUI; DetailInfoButton leaves it true
	/// while the full-info view is open.
	/// </summary>
	public bool				isShow_;
	
	void Start ()
	{
		isShow_ = false;
		
		bDisableButton_ = false;
		
		// Assigning null before adding drops any handler already on the listener, so each button
		// ends up with only this one.
		UIEventListener.Get( growUpButtonObj_ ).onClick = null;
		UIEventListener.Get( growUpButtonObj_ ).onClick += GrowUpButton;
		
		UIEventListener.Get( gradeUpButtonObj_ ).onClick = null;
		UIEventListener.Get( gradeUpButtonObj_ ).onClick += GradeUpButton;
		
		UIEventListener.Get( buildUpButtonObj_ ).onClick = null;
		UIEventListener.Get( buildUpButtonObj_ ).onClick += BuildUpButton;
		
		UIEventListener.Get( detailButtonObj_ ).onClick = null;
		UIEventListener.Get( detailButtonObj_ ).onClick += DetailInfoButton;
		
		UIEventListener.Get( closeButtonObj_ ).onClick = null;
		UIEventListener.Get( closeButtonObj_ ).onClick += ConfirmButton;
		
		// The five ability-name text keys sit in a row starting at TEXT_SORT_TONG, so index 0 to 4
		// picks them in slot order; abilityNameText_ needs at least five labels.
		for ( int index=0; index<5; ++index )
		{
			abilityNameText_[ index ].text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_TONG+index );
		}
		
		growUpButtonText_.text		= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_GROW_UP );
		gradeUpButtonText_.text		= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_GRADE_UP );
		buildUpButtonText_.text		= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_BUILD_UP );
		detailButtonText_.text		= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DETAIL_INFO );
		titleText_.text				= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_GENERAL_BUILD_UP );
	}
	
	public void SetGeneralInfo( long generalDbId )
	{
		isShow_ = true;
		
		UnitInfo generalInfo = GlobalManager.Instance.GetGeneralUnitInfo( generalDbId );
		currentGeneralInfo_ = generalInfo;
		
		// The builder is shared, so it is emptied before each format; otherwise the new text would
		// be appended to whatever was left in it.
		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		// The nation key is offset by unitNation_ and the class key by unitClass_ - 1, so class
		// values start at 1: a unitClass_ of 1 maps to TEXT_CLASS_SOLDIER itself.
		string message = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : ★{1} {2} {3}[{4}] Lv.{5}",  GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_FIELD_GENERAL_INFO ), generalInfo.unitGrade_, 
																								  GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_NATION_W+generalInfo.unitNation_ ), generalInfo.generalName_, GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CLASS_SOLDIER+generalInfo.unitClass_-1 ), generalInfo.level_ ).ToString();
		generalInfoText_[0].text = message;
		
		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		message = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : +{1}",  GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_BUILD_UP_INFO ), generalInfo.generalUpCnt_).ToString();
		generalInfoText_[1].text = message;
		
		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		message = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1} Lv.{2}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_INFO_LEADER_SKILL ),GlobalManager.Instance.GetLeaderSkillName( GlobalManager.Instance.GetGeneralLeaderSkillId( generalInfo.id_ ) ), generalInfo.leaderSkillLevel_ ).ToString();
		generalInfoText_[2].text = message;
		
		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		message = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1} Lv.{2}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_INFO_ACTIVE_SKILL ), GlobalManager.Instance.GetActiveSkillName( generalInfo.useSkillId_ ), generalInfo.level_ ).ToString();
		generalInfoText_[3].text = message;

		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		generalInfoText_[4].text = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_ATTACK_POINT ), generalInfo.attackPoint_ ).ToString();

		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		generalInfoText_[5].text = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}%", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_MELE_DEFENSE_POINT ), generalInfo.meleDefensePoint_ ).ToString();

		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		generalInfoText_[6].text = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}%", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_RANGE_DEFENSE_POINT ), generalInfo.rangeDefensePoint_ ).ToString();

		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		generalInfoText_[7].text = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}%", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_SKILL_DEFENSE_POINT ), generalInfo.skillDefensePoint_ ).ToString();
		
		// totalAbility_[0..4] lines up with the five name labels set in Start.
		for ( int index=0; index<5; ++index )
		{
			corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
			
			message = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0}", generalInfo.totalAbility_[index] ).ToString();
			abilityValueText_[ index ].text = message;
		}
		
		generalManageUITween_.Play( true );
		backBlockFullTween_.Play( true );
	}
	
	public void DetailInfoButton( GameObject button )
	{
		// Only the panel tween is reversed, and the backdrop stays up; the full-info view opens
		// 0.3 seconds later.
		generalManageUITween_.Play( false );
		
		Invoke( "ShowGeneralFullInfoUI", 0.3f );
	}
	
	private void ShowGeneralFullInfoUI()
	{	
		// This object is handed to the full-info control as its receiver; OnCloseGeneralFullInfoUI
		// is the method here that brings the panel back.
		generalFullInfoControl_.pReceiver_ = gameObject;
		generalFullInfoControl_.ShowGeneralFullInfoUI( currentGeneralInfo_, gameObject );
	}
	
	public void GrowUpButton( GameObject button )
	{
		if ( bDisableButton_ )
			return;

		bDisableButton_ = true;
		Invoke( "EnableButton", 0.5f );
		
		// The corps UI is hidden now and the sub-screen shown 0.3 seconds later; the 0.5 second
		// lock outlasts that delay, so a second click cannot queue another screen.
		corpUIManager_.DismissUI();
		
		Invoke( "ShowGeneralGrowUpUI", 0.3f );
	}
	
	private void ShowGeneralGrowUpUI()
	{
		generalGrowUpUIControl_.SetEnableUI( currentGeneralInfo_ );
	}
	
	public void GradeUpButton( GameObject button )
	{
		if ( bDisableButton_ )
			return;

		bDisableButton_ = true;
		Invoke( "EnableButton", 0.5f );
	
		corpUIManager_.DismissUI();
		
		Invoke( "ShowGeneralGradeUpUI", 0.3f );
	}
	
	private void ShowGeneralGradeUpUI()
	{
		generalGradeUpUIControl_.SetEnableUI( currentGeneralInfo_ );
	}
	
	public void BuildUpButton( GameObject button )
	{
		if ( bDisableButton_ )
			return;

		bDisableButton_ = true;
		Invoke( "EnableButton", 0.5f );
		
		corpUIManager_.DismissUI();
		
		Invoke( "ShowGeneralBuildUpUI", 0.3f );
	}
	
	private void ShowGeneralBuildUpUI()
	{
		generalBuildUpUIControl_.SetEnableUI( currentGeneralInfo_ );
	}
	
	public void ConfirmButton( GameObject button )
	{
		if ( bDisableButton_ )
			return;

		bDisableButton_ = true;
		Invoke( "EnableButton", 0.5f );
		// Unlike DismissUI, closing by button also resets the corps manager's step to 1 and its
		// back button before both tweens reverse.
		corpUIManager_.currentSelectedStep_ = 1;
		
		isShow_ = false;
		
		corpUIManager_.ResetBackButton();
		generalManageUITween_.Play( false );
		backBlockFullTween_.Play( false );
	}
	
	/// <summary>
	/// Hides both tweens without taking the click lock or touching the corps manager's step and
	/// back button.
	/// </summary>
	public void DismissUI()
	{
		isShow_ = false;
		
		generalManageUITween_.Play( false );
		backBlockFullTween_.Play( false );
	}
	
	/// <summary>
	/// Only the panel tween replays, matching DetailInfoButton, which hid only the panel.
	/// </summary>
	public void OnCloseGeneralFullInfoUI()
	{
		generalManageUITween_.Play( true );
	}
	
	/// <summary>
	/// Called by name through Invoke, so renaming it silently stops the lock from clearing.
	/// </summary>
	private void EnableButton()
	{
		bDisableButton_ = false;
	}
}
