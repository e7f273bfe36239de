/*
 * Shows a compact summary panel for one general looked up by id, and leads on to the grow-up,
 * grade-up and build-up screens. ShowGeneralFullInfoGuideUI fetches the UnitInfo, fills the name,
 * star row, class icon and stat labels through the shared stringBuilder_, and then plays the show
 * tweens. The id and UnitInfo it stores are what the action buttons and CloseButton use later, so
 * it must run before any of them. Each action button hides this panel and the corps manager, then
 * opens its target screen 0.3 s later through Invoke. CloseButton hides the panel, calls
 * generalInfoRemakeControl_ with the stored id and later notifies pReceiver_.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneralAllInfoControl : MonoBehaviour {

	public GeneralAbilityAddControl abilityAddControl_;
	public MenuCorpsUIManager corpUIManager_;
	public GeneralInfoRemakeControl	generalInfoRemakeControl_;
	public GeneralGrowUpUIControl generalGrowUpUIControl_;
	public GeneralGradeUpUIControl generalGradeUpUIControl_;
	public GeneralBuildUpUIControl generalBuildUpUIControl_;

	public UIPlayTween generalDetailTween_;
	public UIPlayTween backBlockFullTween_;
	
	/// <summary>
	/// Receives an OnCloseGeneralFullInfoUI message 0.3 s after CloseButton; nothing in this class
	/// assigns it.
	/// </summary>
	public GameObject pReceiver_;	



	public UILabel	generalName_;
	/// <summary>
	/// GradeSort and ChangeStar index this array from 0 to 6, so it needs at least seven entries.
	/// </summary>
	public UISprite[] usedStarObj_;
	public UISprite	usedClassObj_;
	
	public UILabel classInfoText_;
	public UILabel levelInfoText_;
	public UILabel plusInfoText_;

	


	
	public GameObject growUpButtonObj_;
	public GameObject gradeUpButtonObj_;
	public GameObject buildUpButtonObj_;	
	public GameObject closeButtonObj_;
	public GameObject xButtonObj_;

	public UILabel	leaderInfoText_;
	public UILabel	activeInfoText_;
	public UILabel atkInfoText_;
	public UILabel costInfoText_;
	public UILabel meleeDefInfoText_;
	public UILabel longDefInfoText_;
	public UILabel magicDefInfoText_;

	public UILabel[] abilityText_;

	
	public UILabel growUpButtonText_;
	public UILabel gradeUpButtonText_;
	public UILabel buildUpButtonText_;	
	public UILabel closeButtonText_;

	long		currentSelectedGeneralDbId_;
	
	public UnitInfo currentUnitInfo_;

	/// <summary>
	/// Scratch buffer shared by every label build; each build first empties it with Remove(0,
	/// Length), because AppendFormat appends and would otherwise stack onto the previous label's
	/// text.
	/// </summary>
	public System.Text.StringBuilder	stringBuilder_ = new System.Text.StringBuilder();


	/// <summary>
	/// Id from the last ShowGeneralFullInfoGuideUI call, handed back to generalInfoRemakeControl_
	/// by CloseButton.
	/// </summary>
	long generalInfoID_;

	/// <summary>
	/// True from ShowGeneralFullInfoGuideUI until DismissUI or CloseButton runs.
	/// </summary>
	public bool isShow_;
	
	// Use this for initialization
	void Start () 
	{
		
		// Only growUpButtonObj_ is tested; the other four button objects are expected to be
		// assigned whenever it is. Setting onClick to null before adding drops any earlier
		// delegate, so each button ends up with only this handler.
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
			
			UIEventListener.Get(xButtonObj_).onClick = null;		
			UIEventListener.Get(xButtonObj_).onClick += XButton;		
		}


		if( growUpButtonObj_ )
		{
			growUpButtonText_.text 	= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_GROW_UP );
			gradeUpButtonText_.text	= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_GRADE_UP );
			buildUpButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_BUILD_UP );
			closeButtonText_.text 	= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DETAIL_INFO );					
		}
	}
	
	
	
	
	/// <summary>
	/// Loads the UnitInfo for generalId and writes it into the panel. Labels take the form
	/// "text:value" or "text : value", and the three defense values get a trailing percent sign.
	/// </summary>
	public void ShowGeneralFullInfoGuideUI( long generalId )
	{
		isShow_ = true;
		generalInfoID_ = generalId;
		// 대상 장수 정보 획득하기
		currentUnitInfo_ = GlobalManager.Instance.GetGeneralUnitInfo( generalId );
		
		// 정보 갱신		
		generalName_.text = currentUnitInfo_.generalName_;

		// The star row comes from the current and maximum grade, and the class icon and label from
		// unitClass_.
		GradeSort(currentUnitInfo_.unitGrade_, currentUnitInfo_.unitMaxGrade_);
		ClassImage(currentUnitInfo_.unitClass_);
		
		stringBuilder_.Remove(0, stringBuilder_.Length );		
		levelInfoText_.text = stringBuilder_.AppendFormat("{0}:{1}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_LEVEL ) , currentUnitInfo_.level_ ). ToString();
		
		stringBuilder_.Remove(0, stringBuilder_.Length );		
		plusInfoText_.text = stringBuilder_.AppendFormat("{0}:{1}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_BUILD_UP ) , currentUnitInfo_.generalUpCnt_ ). ToString();
		
		// The leader skill is found through the general's template id_, while the active skill
		// comes from the unit's own useSkillId_.
		int idLeaderSkill = GlobalManager.Instance.GetGeneralLeaderSkillId( currentUnitInfo_.id_ );
		LeaderSkillInfo info = GlobalManager.Instance.GetLeaderSkillInfo( idLeaderSkill );
		// With no leader skill found, the label is cleared.
		if( info != null )
		{
			stringBuilder_.Remove(0, stringBuilder_.Length );	
			leaderInfoText_.text = stringBuilder_.AppendFormat("{0} : {1}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_LEADER_SKILL_INFO ) , info.name_ ). ToString();
		}
		else
		{
			leaderInfoText_.text = string.Empty;
		}
		
		ActiveSkillInfo infoActive = GlobalManager.Instance.GetActiveSkillInfo( currentUnitInfo_.useSkillId_ );
		if( infoActive != null )
		{
			stringBuilder_.Remove(0, stringBuilder_.Length );
			activeInfoText_.text = stringBuilder_.AppendFormat("{0} : {1}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ACTIVE_SKILL_INFO ) , infoActive.name_ ). ToString();
		}
		else
		{
			activeInfoText_.text = string.Empty;
		}


		stringBuilder_.Remove(0, stringBuilder_.Length );	
		atkInfoText_.text = stringBuilder_.AppendFormat("{0} : {1}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_ATTACK_POINT ) , currentUnitInfo_.attackPoint_ ). ToString();
		
		stringBuilder_.Remove(0, stringBuilder_.Length );	
		costInfoText_.text = stringBuilder_.AppendFormat("{0} : {1}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_GENERAL_COST ) , currentUnitInfo_.cost_ ). ToString();
		

		stringBuilder_.Remove(0, stringBuilder_.Length );	
		meleeDefInfoText_.text = stringBuilder_.AppendFormat("{0} : {1}%" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_MELEE_DEFENSE ) , currentUnitInfo_.meleDefensePoint_ ). ToString();
		stringBuilder_.Remove(0, stringBuilder_.Length );	
		longDefInfoText_.text = stringBuilder_.AppendFormat("{0} : {1}%" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_RANGE_DEFENSE ) , currentUnitInfo_.rangeDefensePoint_ ). ToString();
		stringBuilder_.Remove(0, stringBuilder_.Length );	
		magicDefInfoText_.text = stringBuilder_.AppendFormat("{0} : {1}%" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_SKILL_DEFENSE ) , currentUnitInfo_.skillDefensePoint_ ). ToString();


		// Each of the five ability labels shows total plus level points. For example,
		// totalAbility_ 40 and levelPoint_ 3 give "43". abilityText_, totalAbility_ and
		// levelPoint_ each need at least five entries.
		for( int i = 0 ; i < 5 ; ++i )
		{
			stringBuilder_.Remove(0, stringBuilder_.Length );			
			abilityText_[i].text = stringBuilder_.AppendFormat("{0}" , currentUnitInfo_.totalAbility_[i] + currentUnitInfo_.levelPoint_[i] ) . ToString();			
		}

		
		// The show tweens start only after every label has been written.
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

	/// <summary>
	/// Closes through DismissUI, which also resets the corps manager step; CloseButton does not.
	/// </summary>
	public void XButton( GameObject button )
	{
		Debug.Log("XButton");
		DismissUI();
	}

	
	// 성장시키기
	public void GrowUpButton( GameObject button )
	{
		// Dismisses both this panel and the corps manager, then opens the grow-up screen 0.3 s
		// later. Invoke finds the target by its string name, so renaming ShowGeneralGrowUpUI
		// without changing the string stops the screen from opening.
		DismissUI();
		corpUIManager_.DismissUI ();
		Invoke("ShowGeneralGrowUpUI", 0.3f);		
	}
	void ShowGeneralGrowUpUI()
	{
		// Passes the UnitInfo stored by the last ShowGeneralFullInfoGuideUI call.
		generalGrowUpUIControl_.SetEnableUI( currentUnitInfo_ );		
	}


	// 등급 업하기
	public void GradeUpButton( GameObject button )
	{	
		// Runs the same hide-then-delay sequence as GrowUpButton, with the grade-up screen as the
		// target.
		DismissUI();
		corpUIManager_.DismissUI ();
		Invoke("ShowGeneralGradeUpUI", 0.3f);
		
	}	
	void ShowGeneralGradeUpUI()
	{
		generalGradeUpUIControl_.SetEnableUI( currentUnitInfo_ );		
	}

	
	// 빌드 업하기
	public void BuildUpButton( GameObject button )
	{		
		// Runs the same hide-then-delay sequence, with the build-up screen as the target.
		DismissUI();
		corpUIManager_.DismissUI ();
		Invoke("ShowGeneralBuildUpUI", 0.3f);		
	}
	void ShowGeneralBuildUpUI()
	{
		generalBuildUpUIControl_.SetEnableUI( currentUnitInfo_ );		
	}	
	
	/// <summary>
	/// Plays both tweens in reverse to hide the panel and sets the corps manager's
	/// currentSelectedStep_ to 1.
	/// </summary>
	public void DismissUI()
	{
		isShow_ = false;
		corpUIManager_.currentSelectedStep_ = 1;

		generalDetailTween_.Play(false);
		backBlockFullTween_.Play(false);		
	}

	/// <summary>
	/// Reverses the tweens without touching currentSelectedStep_. It then calls
	/// generalInfoRemakeControl_ at once with the stored id, false and null, and notifies
	/// pReceiver_ after 0.3 s.
	/// </summary>
	public void CloseButton( GameObject button )
	{
		isShow_ = false;

		generalDetailTween_.Play(false);
		backBlockFullTween_.Play(false);
	
		Invoke("OnCloseGeneralFullInfoUI", 0.3f );	

		generalInfoRemakeControl_.ShowGeneralFullInfoGuideUI(generalInfoID_, false, null);

	}
	void OnCloseGeneralFullInfoUI()
	{
		// SendMessage calls a method named OnCloseGeneralFullInfoUI on the components of
		// pReceiver_; when pReceiver_ is null, nothing is sent.
		if ( pReceiver_ != null )
		{
			pReceiver_.SendMessage("OnCloseGeneralFullInfoUI");
		}		
	}

	/// <summary>
	/// Replays the show tweens without rebuilding any labels, so the panel shows the text from the
	/// last ShowGeneralFullInfoGuideUI.
	/// </summary>
	public void OnCloseAbilityAddUI()
	{
		generalDetailTween_.Play(true);
		backBlockFullTween_.Play(true);
	}	

	/// <summary>
	/// Draws the seven-position star row. ChangeStar first paints stars 1..MaxGrade with the sprite
	/// for MaxGrade. Positions above Grade but within MaxGrade then become empty stars, and
	/// positions above MaxGrade become "None". For example, with Grade 3 and MaxGrade 5, stars 1–3
	/// keep GradeStar5, 4–5 become GradeStarEmpty and 6–7 become None.
	/// </summary>
	public void GradeSort(int Grade, int MaxGrade)
	{
		int i;
		ChangeStar(MaxGrade);		
		for (i=1; i<8; i++)
		{
			if ( i <= Grade)
			{
				continue;
			}
			else
			{
				if ( i <= MaxGrade)
				{
					usedStarObj_[i-1].spriteName = "GradeStarEmpty";
				}
				else
				{
					usedStarObj_[i-1].spriteName = "None";
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the first Grade stars to the sprite matching Grade, for Grade 1 to 7 only. Any other
	/// value leaves every star unchanged, so filled positions keep their earlier sprite.
	/// </summary>
	public void ChangeStar(int Grade)
	{
		if (Grade == 1)
		{
			for (int i=1; i<=Grade; i++)
			{
				usedStarObj_[i-1].spriteName = "GradeStar1";
			}
		}
		else if (Grade == 2)
		{
			for (int i=1; i<=Grade; i++)
			{
				usedStarObj_[i-1].spriteName = "GradeStar2";
			}				
		}
		else if (Grade == 3)
		{
			for (int i=1; i<=Grade; i++)
			{
				usedStarObj_[i-1].spriteName = "GradeStar3";
			}				
		}
		else if (Grade == 4)
		{
			for (int i=1; i<=Grade; i++)
			{
				usedStarObj_[i-1].spriteName = "GradeStar4";
			}				
		}
		else if (Grade == 5)
		{
			for (int i=1; i<=Grade; i++)
			{
				usedStarObj_[i-1].spriteName = "GradeStar5";
			}				
		}
		else if (Grade == 6)
		{
			for (int i=1; i<=Grade; i++)
			{
				usedStarObj_[i-1].spriteName = "GradeStar6";
			}				
		}
		else if (Grade == 7)
		{
			for (int i=1; i<=Grade; i++)
			{
				usedStarObj_[i-1].spriteName = "GradeStar7";
			}				
		}
	}
	
	//특정한 한 명의 병과 이미지를 띄우기 적합한 함수
	//매개변수는 인자(npc마다)
	public void ClassImage(int Class)
	{
		// Class 0 clears only the icon and leaves classInfoText_ as it was. Values below 0 or
		// above 10 change neither the icon nor the label.
		if ( Class == 0 )
		{
			usedClassObj_.spriteName = string.Empty;
		}		
		else if ( Class == 1 || Class == 6 )
		{
			// Classes n and n+5 share one icon and one label for n from 1 to 5. The label is the
			// localized short class name with a fixed suffix appended.
			usedClassObj_.spriteName = "ClassIcon_1";
			stringBuilder_.Remove( 0 , stringBuilder_.Length );			
			classInfoText_.text = stringBuilder_.AppendFormat("{0}병", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_CLASS_SOLDIER ) ). ToString();
		}
		else if ( Class == 2 || Class == 7)
		{
			usedClassObj_.spriteName = "ClassIcon_2";
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			classInfoText_.text = stringBuilder_.AppendFormat("{0}병", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_CLASS_CAVALRY ) ). ToString();
		}
		else if ( Class == 3 || Class == 8 )
		{
			usedClassObj_.spriteName = "ClassIcon_3";
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			classInfoText_.text = stringBuilder_.AppendFormat("{0}병", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_CLASS_ARCHER ) ). ToString();
		}
		else if ( Class == 4 || Class == 9 )
		{
			usedClassObj_.spriteName = "ClassIcon_4";
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			classInfoText_.text = stringBuilder_.AppendFormat("{0}병", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_CLASS_CHOCO ) ). ToString();
		}
		else if ( Class == 5 || Class == 10 )
		{
			usedClassObj_.spriteName = "ClassIcon_5";
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			classInfoText_.text = stringBuilder_.AppendFormat("{0}병", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_CLASS_SIEGE ) ). ToString();
		}		
	}	 
}
