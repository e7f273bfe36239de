/*
 * Shows one commander's detail screen: card, grade stars, five-stat breakdown, leader and active
 * skill, and three equipment slots, and sends its buttons on to other screens.
 * ShowGeneralFullInfoGuideUI picks the unit, either a friend's UnitInfo or the local one from
 * GlobalManager, and fills every label. DismissItemEquipUI brings the screen back for the same
 * unit and repeats only the stats, skills and gear part after equipment changes. The buttons share
 * the bDisableButton_ debounce flag, and most actions hide this screen with the two tweens, then
 * open the next screen through Invoke after a short delay. Unequipping runs popup, confirm
 * callback, network request, then RecvItemSlotClearSuccess, with selectedItemOffSlot_ carrying the
 * slot across. The lock flag is stored in PlayerPrefs.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The public references belong to the GameObject's setup. Start and the fill methods use every
/// button, label and manager without null checks, so each one must be set.
/// </summary>
public class GeneralInfoRemakeControl : MonoBehaviour
{
	/// <summary>
	/// Reached for the network manager, the status manager, the general list and the player info
	/// manager, and its DismissUI hides the corps screen whenever an upgrade or class change screen
	/// takes over.
	/// </summary>
	public MenuCorpsUIManager			corpUIManager_;
	/// <summary>
	/// Opened by ShowItemEquipUI with the current unit, its dbId and the slot filter.
	/// </summary>
	public ItemFormationUIManager		itemFormaionUIManager_;
	public GeneralAbilityAddControl		abilityAddControl_;
	public GeneralStatAddControl		generalStatAddControl_;
	/// <summary>
	/// The grow-up, grade-up and build-up screens each receive currentUnitInfo_ through
	/// SetEnableUI, 0.3 s after this screen and the corps screen start hiding.
	/// </summary>
	public GeneralGrowUpUIControl		generalGrowUpUIControl_;
	public GeneralGradeUpUIControl		generalGradeUpUIControl_;
	public GeneralBuildUpUIControl		generalBuildUpUIControl_;
	/// <summary>
	/// Draws the commander card from the resource name of the unit id and the unit's max grade.
	/// </summary>
	public CardDeckControl				generalCardDeck_;
	/// <summary>
	/// Both tweens are always played together: Play(true) brings the detail panel and its
	/// full-screen backing in, and Play(false) takes them out.
	/// </summary>
	public UIPlayTween					generalDetailTween_;
	public UIPlayTween					backBlockFullTween_;
	/// <summary>
	/// Popups get this GameObject plus callback method names as strings, so OnConfirmButton,
	/// OnCancelButton and the three OnItem…OffOk methods must keep those exact names.
	/// </summary>
	public PopupControl					popupControl_;
	/// <summary>
	/// Its isShow_ blocks Escape handling in Update while the class popup is open. It is given the
	/// current unit and this GameObject, and OnSelectChangeClass is the public method that
	/// continues from a chosen class.
	/// </summary>
	public ClassChangePopupControl		classPopupControl_;
	public ClassChangeUIControl			classChangeUIControl_;
	
	/// <summary>
	/// Gets an "OnCloseGeneralFullInfoUI" message through SendMessage after the close delay. It may
	/// stay null, and then closing only hides this screen.
	/// </summary>
	public GameObject		pReceiver_;
	
	public GameObject		growUpButtonObj_;
	public GameObject		gradeUpButtonObj_;
	public GameObject		buildUpButtonObj_;
	public GameObject		reinforceButtonObj_;
	public GameObject		addButtonObj_;
	public GameObject		closeButtonObj_;
	public GameObject		lockButtonObj_;
	public GameObject		classChangeButtonObj_;
	/// <summary>
	/// Index 0 is weapon, 1 armor, 2 vehicle. Start wires exactly three entries, so the array needs
	/// at least three.
	/// </summary>
	public GameObject[]		equipItemButtonObj_;
	/// <summary>
	/// Unequip buttons with the same slot order as equipItemButtonObj_.
	/// </summary>
	public GameObject[]		equipItemOffButtonObj_;
	
	public UILabel			lockButtonText_;
	public UILabel			classChangeButtonText_;
	/// <summary>
	/// These five per-slot arrays use the same index 0..2 as equipItemInfos_ and are written for
	/// all three slots on every refresh.
	/// </summary>
	public UISprite[]		equipItemBg_;
	public UISprite[]		equipItemIcon_;
	public UILabel[]		equipItemButtonText_;
	public UILabel[]		equipItemNameText_;
	public UILabel[]		equipItemSpecText_;
	/// <summary>
	/// GradeSort writes StarObj_[0] to StarObj_[6], so seven star sprites are needed.
	/// </summary>
	public UISprite[]		StarObj_;
	/// <summary>
	/// Index 0 is the leader skill heading and 1 the active skill heading.
	/// </summary>
	public UILabel[]		skillText_;
	/// <summary>
	/// Entries 0..7 are written: attack, three defenses, troops, class, same-commander count and
	/// max-grade count.
	/// </summary>
	public UILabel[]		generalInfoText_;
	/// <summary>
	/// Each stat row needs four labels: [0] base plus max-grade ups, [1] equipment and set total,
	/// [2] build-up troops, [3] level points. The five rows follow stat index 0..4.
	/// </summary>
	public UILabel[]		tongTotalStat_;
	public UILabel[]		muTotalStat_;
	public UILabel[]		jiTotalStat_;
	public UILabel[]		jungTotalStat_;
	public UILabel[]		maeTotalStat_;
	public UILabel			leaderInfoText1_;
	public UILabel			leaderInfoText2_;
	public UILabel			activeInfoText1_;
	public UILabel			activeInfoText2_;
	public UILabel			activeInfoText3_;
	public UILabel			addPointText_;
	/// <summary>
	/// One total per stat in index order 0..4, each the sum of the four columns of that stat's row.
	/// </summary>
	public UILabel[]		abilityText_;
	
	private long			currentSelectedGeneralDbId_;
	/// <summary>
	/// Set only by ShowGeneralFullInfoGuideUI and used by every handler without a null check, so
	/// that method must have run with a found unit first. LockButton and RecvItemSlotClearSuccess
	/// change this object directly.
	/// </summary>
	public UnitInfo			currentUnitInfo_;
	/// <summary>
	/// Written by the three equip buttons and read by ShowItemEquipUI after the delay.
	/// </summary>
	private int				itemFilter_;
	/// <summary>
	/// Holds the chosen class across the 0.3 s delay between OnSelectChangeClass and
	/// ShowClassChangeUI.
	/// </summary>
	private int				selectedClassIndex_;
	/// <summary>
	/// Slot 0..2 of the unequip request now waiting for a server reply.
	/// </summary>
	private int				selectedItemOffSlot_;
	/// <summary>
	/// Public. Update reads it to decide whether Escape closes the screen. CloseButton and
	/// DismissUI clear it, and both show methods set it.
	/// </summary>
	public bool				isShow_;
	/// <summary>
	/// One flag shared by all debounced buttons and by Escape. Some handlers clear it again through
	/// the timed EnableButton, while grow-up, grade-up and reinforce leave it set until the screen
	/// is shown again.
	/// </summary>
	private bool			bDisableButton_;
	/// <summary>
	/// Keeps the onlyInfo value of the most recent ShowGeneralFullInfoGuideUI. DismissItemEquipUI
	/// does not change it.
	/// </summary>
	private bool			bOnlyInfo_;
	
	/// <summary>
	/// A single builder reused for every label. Each use starts with Remove(0, Length), and leaving
	/// that out would put the previous label's text in front of the new one.
	/// </summary>
	public StringBuilder	stringBuilder_ = new StringBuilder();
	
	/// <summary>
	/// Resets the flags before Start runs, so the first Escape press or button click is not
	/// blocked.
	/// </summary>
	void Awake()
	{
		bDisableButton_ = false;
		isShow_ = false;
		bOnlyInfo_ = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Each listener is cleared before adding, so exactly one handler is attached per button.
		UIEventListener.Get( growUpButtonObj_ ).onClick = null;
		UIEventListener.Get( growUpButtonObj_ ).onClick += GrowUpButton;
		UIEventListener.Get( gradeUpButtonObj_ ).onClick = null;
		UIEventListener.Get( gradeUpButtonObj_ ).onClick += GradeUpButton;
		UIEventListener.Get( buildUpButtonObj_ ).onClick = null;
		UIEventListener.Get( buildUpButtonObj_ ).onClick += BuildUpButton;
		UIEventListener.Get( reinforceButtonObj_ ).onClick = null;
		UIEventListener.Get( reinforceButtonObj_ ).onClick += ReinforceButton;
		UIEventListener.Get( addButtonObj_ ).onClick = null;
		UIEventListener.Get( addButtonObj_ ).onClick += addButton;
		UIEventListener.Get( closeButtonObj_ ).onClick = null;
		UIEventListener.Get( closeButtonObj_ ).onClick += CloseButton;
		
		// The three equip slot buttons, in slot order weapon, armor, vehicle.
		UIEventListener.Get( equipItemButtonObj_[0] ).onClick = null;
		UIEventListener.Get( equipItemButtonObj_[0] ).onClick += EquipItemWeaponButton;
		UIEventListener.Get( equipItemButtonObj_[1] ).onClick = null;
		UIEventListener.Get( equipItemButtonObj_[1] ).onClick += EquipItemArmorButton;
		UIEventListener.Get( equipItemButtonObj_[2] ).onClick = null;
		UIEventListener.Get( equipItemButtonObj_[2] ).onClick += EquipItemVehicleButton;
		// The three unequip buttons, in the same slot order.
		UIEventListener.Get( equipItemOffButtonObj_[0] ).onClick = null;
		UIEventListener.Get( equipItemOffButtonObj_[0] ).onClick += EquipItemWeaponOffButton;
		UIEventListener.Get( equipItemOffButtonObj_[1] ).onClick = null;
		UIEventListener.Get( equipItemOffButtonObj_[1] ).onClick += EquipItemArmorOffButton;
		UIEventListener.Get( equipItemOffButtonObj_[2] ).onClick = null;
		UIEventListener.Get( equipItemOffButtonObj_[2] ).onClick += EquipItemVehicleOffButton;
		
		UIEventListener.Get( lockButtonObj_ ).onClick = null;
		UIEventListener.Get( lockButtonObj_ ).onClick += LockButton;
		UIEventListener.Get( classChangeButtonObj_ ).onClick = null;
		UIEventListener.Get( classChangeButtonObj_ ).onClick += ClassChangeButton;
		
		// Makes this object the receiver of network replies. The unequip confirmations set it
		// again before sending.
		corpUIManager_.gameUIManager_.networkManager_.SetHandler( this.gameObject );
		
		// Sets the slot headers once to the localized weapon, shield and vehicle texts.
		// AppendFormat with "{0}" only copies the text.
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		equipItemButtonText_[ 0 ].text = stringBuilder_.AppendFormat( "{0}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ITEM_WEAPON ) ).ToString();
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		equipItemButtonText_[ 1 ].text = stringBuilder_.AppendFormat( "{0}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ITEM_SHIELD ) ).ToString();
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		equipItemButtonText_[ 2 ].text = stringBuilder_.AppendFormat( "{0}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ITEM_VEHICLE ) ).ToString();
		// The class change button caption is also set once here and not refreshed later.
		classChangeButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_CLASS_CHANGE );
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Escape closes the screen only while it is shown and the class popup is not. The popup
		// gets the key first.
		if( Input.GetKeyDown( KeyCode.Escape ) == true && isShow_ == true && classPopupControl_.isShow_ == false )
		{
			// Escape obeys the same debounce as the buttons, so holding or repeating the key
			// cannot start several closes at once.
			if( bDisableButton_ == true )
			{
				return;
			}
			
			bDisableButton_ = true;
			// Debounce. Further presses are ignored until EnableButton runs 0.3 s later.
			Invoke( "EnableButton" , 0.3f );
			
			Debug.Log( "aaa" );
			// CloseButton does not use its button argument, so null is passed.
			CloseButton( null );
		}
	}
	
	/// <summary>
	/// Entry point for the screen. friendUnitInfo, when not null, is shown instead of the locally
	/// stored commander looked up by generalDbId. onlyInfo hides the upgrade actions for this
	/// showing.
	/// </summary>
	public void ShowGeneralFullInfoGuideUI( long generalDbId , bool onlyInfo , UnitInfo friendUnitInfo )
	{
		// Plays the show tweens and clears the debounce. Clearing it here is what lets grow-up,
		// grade-up and reinforce respond again after they left the flag set.
		generalDetailTween_.Play( true );
		backBlockFullTween_.Play( true );
		bDisableButton_ = false;
		isShow_ = true;
		bOnlyInfo_ = onlyInfo;
		
		// Called with the id that was passed in, before the unit is resolved, so it runs even when
		// the lookup below finds nothing or a friend's unit is shown.
		corpUIManager_.gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus( generalDbId , true , true );
		if( friendUnitInfo != null )
		{
			currentUnitInfo_ = friendUnitInfo;
		}
		else
		{
			currentUnitInfo_ = GlobalManager.Instance.GetGeneralUnitInfo( generalDbId );
		}
		
		// With no unit info, nothing below runs and every label keeps its previous contents.
		if( currentUnitInfo_ != null )
		{
			// The button names the opposite action. A locked unit shows the unlock text, and an
			// unlocked unit shows the lock text.
			if( currentUnitInfo_.bLock_ == true )
			{
				lockButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_GENERAL_UNLOCK );
			}
			else
			{
				lockButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_GENERAL_LOCK );
			}
			
			// Hides the upgrade buttons. The equip, unequip and stat-add handlers also check
			// bOnlyInfo_, because those buttons stay visible.
			if( onlyInfo == true )
			{
				growUpButtonObj_.SetActive( false );
				gradeUpButtonObj_.SetActive( false );
				buildUpButtonObj_.SetActive( false );
				reinforceButtonObj_.SetActive( false );
				addButtonObj_.SetActive( false );
				classChangeButtonObj_.SetActive( false );
			}
			else
			{
				growUpButtonObj_.SetActive( true );
				gradeUpButtonObj_.SetActive( true );
				buildUpButtonObj_.SetActive( true );
				reinforceButtonObj_.SetActive( true );
				addButtonObj_.SetActive( true );
				classChangeButtonObj_.SetActive( true );
			}

			// The card and the stars both depend on the grade: the card uses unitMaxGrade_, and
			// the stars use both unitGrade_ and unitMaxGrade_.
			generalCardDeck_.SetCardImage( GlobalManager.Instance.GetGeneralResourceName( currentUnitInfo_.id_ ) , currentUnitInfo_.unitMaxGrade_ );
			generalCardDeck_.SetCardUITextByDefalt( currentUnitInfo_ );
			
			GradeSort(currentUnitInfo_.unitGrade_, currentUnitInfo_.unitMaxGrade_);
			
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			// Labels 0..3 show attack and the melee, range and skill defenses. The three defenses
			// get a percent sign, and attack does not.
			generalInfoText_[ 0 ].text = stringBuilder_.AppendFormat( "{0} : {1}" , 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_ATTACK_POINT ) , currentUnitInfo_.attackPoint_ ).ToString();
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			generalInfoText_[ 1 ].text = stringBuilder_.AppendFormat( "{0} : {1}%" , 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_MELEE_DEFENSE ) , currentUnitInfo_.meleDefensePoint_ ).ToString();
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			generalInfoText_[ 2 ].text = stringBuilder_.AppendFormat( "{0} : {1}%" , 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_RANGE_DEFENSE ) , currentUnitInfo_.rangeDefensePoint_ ).ToString();
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			generalInfoText_[ 3 ].text = stringBuilder_.AppendFormat( "{0} : {1}%" , 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_SKILL_DEFENSE ) , currentUnitInfo_.skillDefensePoint_ ).ToString();
			
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			generalInfoText_[ 4 ].text = stringBuilder_.AppendFormat( "{0} : {1}" , 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_TROOPS_POWER ) , currentUnitInfo_.maxTroopsPoint_ ).ToString();
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			generalInfoText_[ 5 ].text = stringBuilder_.AppendFormat( "{0} : {1}" , 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_CLASS ) ,
					GlobalManager.Instance.GetLocalText( GlobalScript.GetClassName( currentUnitInfo_.unitClass_ ) ) ).ToString();
			
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			// The same-commander build-up count is shown out of a fixed 100.
			generalInfoText_[ 6 ].text = stringBuilder_.AppendFormat( "{0} : {1}/100" , 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SAME_GENERAL_BUILD_UP_TEXT ) , currentUnitInfo_.sameGeneralUpCnt_ ).ToString();
			// Sums the five per-category max-grade counts plus the exception count, shown against
			// 100. Example: counts 10, 5, 0, 3, 2 and exception 4 show 24/100.
			int remainAbilityPoint = 0;
			for( int index = 0; index < 5; index++ )
			{
				remainAbilityPoint += currentUnitInfo_.maxGradeCategoryUpCnt_[ index ];
			}
			remainAbilityPoint += currentUnitInfo_.maxGradeUpExceptionGeneralCnt_;
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			generalInfoText_[ 7 ].text = stringBuilder_.AppendFormat( "{0} : {1}/100" , 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAX_GRADE_BUILD_UP_TEXT ) , remainAbilityPoint ).ToString();

			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			skillText_[ 0 ].text = stringBuilder_.AppendFormat( "{0} ( {1} )" , 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_LEADER_SKILL_INFO ) ,
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_LEADER_SKILL_TEXT ) ).ToString();
			
			// The leader skill is found through the commander id (id_), while the active skill
			// below comes from the unit's own useSkillId_.
			int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId( currentUnitInfo_.id_ );
			LeaderSkillInfo leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo( leaderSkillId );
			// With no leader skill found, the leader texts keep whatever they showed before.
			if( leaderSkillInfo != null )
			{
				stringBuilder_.Remove( 0 , stringBuilder_.Length );
				leaderInfoText1_.text = stringBuilder_.AppendFormat( "{0} [Lv.{1}]" , leaderSkillInfo.name_ , currentUnitInfo_.leaderSkillLevel_ ).ToString();
				stringBuilder_.Remove( 0 , stringBuilder_.Length );
				leaderInfoText2_.text = stringBuilder_.AppendFormat( "{0}" , leaderSkillInfo.desc_ ).ToString();
			}
			
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			skillText_[ 1 ].text = stringBuilder_.AppendFormat( "{0} ( {1} )" , 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ACTIVE_SKILL_INFO ) ,
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ACTIVE_SKILL_TEXT ) ).ToString();
			
			
			// Unlike the leader skill, a missing active skill clears its three labels in the else
			// branch.
			ActiveSkillInfo activeSkillInfo = GlobalManager.Instance.GetActiveSkillInfo( currentUnitInfo_.useSkillId_ );
			if( activeSkillInfo != null )
			{
				stringBuilder_.Remove( 0 , stringBuilder_.Length );
				// TEXT_GUIDE_ACTIVE_SCALE_1 + skillScale_ relies on the scale texts having
				// consecutive ids.
				activeInfoText1_.text = stringBuilder_.AppendFormat( "{0} ({1}) [Lv.{2}]" , 
					activeSkillInfo.name_ , 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_GUIDE_ACTIVE_SCALE_1 + activeSkillInfo.skillScale_ ) , 
					currentUnitInfo_.activeSkillLevel_ ).ToString();
				stringBuilder_.Remove( 0 , stringBuilder_.Length );
				activeInfoText2_.text = stringBuilder_.AppendFormat( "{0}" , activeSkillInfo.desc_ ).ToString();
				
				int finalMp = activeSkillInfo.useMp_;
				if( activeSkillInfo.levelEffectType_ == 3 )
				{
					// Skills with levelEffectType_ 3 cost one less MP per level above 1, but never
					// less than 1. Example: useMp_ 10 at level 4 gives 10 - 3 = 7. At level 15 it
					// would be -4, so it is clamped to 1.
					finalMp = finalMp - ( currentUnitInfo_.activeSkillLevel_ - 1 );
					if( finalMp < 1 )
					{
						finalMp = 1;
					}
				}
				
				stringBuilder_.Remove( 0 , stringBuilder_.Length );
				activeInfoText3_.text = stringBuilder_.AppendFormat( "{0} : {1}" ,
						GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ACTIVE_COMMENT_2 ) ,
						finalMp ).ToString();
			}
			else
			{
				activeInfoText1_.text = string.Empty;
				activeInfoText2_.text = string.Empty;
				activeInfoText3_.text = string.Empty;
			}
			
			// generalInfo supplies originAbility_ for the five base stats below and is not checked
			// for null.
			GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo( currentUnitInfo_.id_ );
			
			// totalEquipAbility collects the equipment part of each of the five stats: item specs
			// with their grade bonus from all three slots, then the set bonus.
			int[] totalEquipAbility = new int[ 5 ];
			List<ItemInfo> equipItemInfos = new List<ItemInfo>();
			
			// The three slots are copied into a local list so that the loops below can index by
			// slot. A null entry marks an empty slot.
			ItemInfo item			= currentUnitInfo_.equipItemInfos_[ 0 ];
			equipItemInfos.Add( item );
			item					= currentUnitInfo_.equipItemInfos_[ 1 ];
			equipItemInfos.Add( item );
			item					= currentUnitInfo_.equipItemInfos_[ 2 ];
			equipItemInfos.Add( item );
			
			for( int index = 0; index < 3; index++ )
			{
				if( equipItemInfos[ index ] != null )
				{
					// The loops read spec entries 0..4, so the list returned for an item id must
					// hold at least five values in stat order.
					List<int> itemSpec = GlobalManager.Instance.GetItemSpec( equipItemInfos[ index ].id_ );
					
					for( int index2 = 0; index2 < 5; index2++ )
					{
						totalEquipAbility[ index2 ] += itemSpec[ index2 ];
						
						if( itemSpec[ index2 ] > 0 )
						{
							// Only stats the item actually grants (positive spec) get the grade_ *
							// buildUp_ bonus. Zero or negative entries are added unchanged.
							// Example: spec 12, grade_ 3, buildUp_ 2 gives 12 + 6 = 18 toward the
							// total.
							totalEquipAbility[ index2 ] += ( equipItemInfos[ index ].grade_ * equipItemInfos[ index ].buildUp_ );
						}
						
					}
					
					stringBuilder_.Remove( 0 , stringBuilder_.Length );
					equipItemNameText_[ index ].text = stringBuilder_.AppendFormat( "{0}" , equipItemInfos[ index ].name_ ).ToString();
					// The slot frame follows the item grade, and the icon comes from the item's
					// own file name.
					equipItemBg_[ index ].spriteName = GlobalScript.GetItemGradeSlotLayoutString( equipItemInfos[ index ].grade_ );
					equipItemIcon_[ index ].spriteName = equipItemInfos[ index ].iconFileName_;
					
					// The spec list is changed in place only after the totals above are summed.
					// Doing this before would add the grade_ * buildUp_ bonus twice into
					// totalEquipAbility.
					for( int index2 = 0; index2 < 5; index2++ )
					{
						if( itemSpec[ index2 ] > 0 )
						{
							// The per-slot text shows the same boosted values that went into the
							// totals, so the slot line and the column total agree.
							itemSpec[ index2 ] += ( equipItemInfos[ index ].grade_ * equipItemInfos[ index ].buildUp_ );
						}
					}
					
					stringBuilder_.Remove( 0 , stringBuilder_.Length );
					equipItemSpecText_[ index ].text =
							stringBuilder_.AppendFormat( "{0} {1} {2} {3} {4}" ,
							itemSpec[ 0 ] ,
							itemSpec[ 1 ] ,
							itemSpec[ 2 ] ,
							itemSpec[ 3 ] ,
							itemSpec[ 4 ] ).ToString();
				}
				else
				{
					stringBuilder_.Remove( 0 , stringBuilder_.Length );
					equipItemNameText_[ index ].text = stringBuilder_.AppendFormat( "{0} {1}" , 
							GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_TEAM_ITEM ) ,
							GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NOTHING ) ).ToString();
					// An empty slot uses the grade 1 frame and the "None" icon.
					equipItemBg_[ index ].spriteName = GlobalScript.GetItemGradeSlotLayoutString( 1 );
					equipItemIcon_[ index ].spriteName = "None";
					equipItemSpecText_[ index ].text = string.Empty;
				}
			}
			
			
			// The ids of the equipped set are gathered for the set bonus lookup, which gets all
			// three ids at once.
			int[] equipItemIds = new int[ 3 ];
			for( int index = 0; index < 3; index++ )
			{
				if( equipItemInfos[ index ] != null )
				{
					equipItemIds[ index ] = equipItemInfos[ index ].id_;
				}
				else
				{
					// An empty slot is passed to the set lookup as id 0.
					equipItemIds[ index ] = 0;
				}
			}
			
			// The set bonus depends on the combination of the three ids together, and its entries
			// are added by stat position into the equipment column.
			List<int> setItemSpec = GlobalManager.Instance.GetSetItemSpec( equipItemIds[ 0 ] , equipItemIds[ 1 ] , equipItemIds[ 2 ] );
			
			// The set bonus is added by position for as many entries as the list holds. An empty
			// list adds nothing, and more than five entries would run past totalEquipAbility.
			for( int index = 0; index < setItemSpec.Count; index++ )
			{
				totalEquipAbility[ index ] += setItemSpec[ index ];
			}
			
			for( int index = 0; index < 5; index++ )
			{
				// Identical for all five stats: generalUpCnt_ * unitGrade_. Example: 4 ups at
				// grade 5 gives 20.
				int buildUpTroops = ( int )( currentUnitInfo_.generalUpCnt_ * currentUnitInfo_.unitGrade_ );
				// Base stat from the commander's definition plus the ups spent in this category.
				// Example: origin 80 with 6 category ups gives 86.
				int maxGradeAbility = ( int )generalInfo.originAbility_[ index ] + currentUnitInfo_.maxGradeCategoryUpCnt_[ index ];
				
				// 구버전호환 - 이전 공용 최대치는 별 승급 무기와 같이 최대 상승 최대치 값으로 변경
				if( currentUnitInfo_.dungeonFlag_ == 0 && currentUnitInfo_.unitMaxGrade_ == 7 )
					maxGradeAbility += currentUnitInfo_.sameGeneralUpCnt_;
				
				// Sends the four column values of this stat to its row: index 0 tong, 1 mu, 2 ji,
				// 3 jung, 4 mae.
				if( index == 0 )
				{
					tongTotalStat_[ 0 ].text = maxGradeAbility.ToString();
					tongTotalStat_[ 1 ].text = totalEquipAbility[ index ].ToString();
					tongTotalStat_[ 2 ].text = buildUpTroops.ToString();
					tongTotalStat_[ 3 ].text = currentUnitInfo_.levelPoint_[ index ].ToString();
				}
				else if( index == 1 )
				{
					muTotalStat_[ 0 ].text = maxGradeAbility.ToString();
					muTotalStat_[ 1 ].text = totalEquipAbility[ index ].ToString();
					muTotalStat_[ 2 ].text = buildUpTroops.ToString();
					muTotalStat_[ 3 ].text = currentUnitInfo_.levelPoint_[ index ].ToString();
				}
				else if( index == 2 )
				{
					jiTotalStat_[ 0 ].text = maxGradeAbility.ToString();
					jiTotalStat_[ 1 ].text = totalEquipAbility[ index ].ToString();
					jiTotalStat_[ 2 ].text = buildUpTroops.ToString();
					jiTotalStat_[ 3 ].text = currentUnitInfo_.levelPoint_[ index ].ToString();
				}
				else if( index == 3 )
				{
					jungTotalStat_[ 0 ].text = maxGradeAbility.ToString();
					jungTotalStat_[ 1 ].text = totalEquipAbility[ index ].ToString();
					jungTotalStat_[ 2 ].text = buildUpTroops.ToString();
					jungTotalStat_[ 3 ].text = currentUnitInfo_.levelPoint_[ index ].ToString();
				}
				else if( index == 4 )
				{
					maeTotalStat_[ 0 ].text = maxGradeAbility.ToString();
					maeTotalStat_[ 1 ].text = totalEquipAbility[ index ].ToString();
					maeTotalStat_[ 2 ].text = buildUpTroops.ToString();
					maeTotalStat_[ 3 ].text = currentUnitInfo_.levelPoint_[ index ].ToString();
				}
				
				stringBuilder_.Remove( 0 , stringBuilder_.Length );
				// TEXT_SORT_TONG + index relies on the five stat-name texts having consecutive
				// ids. The value is the four columns added up. Example: 86 + 18 + 20 + 3 = 127.
				abilityText_[ index ].text = stringBuilder_.AppendFormat( "{0} : {1}" ,
						GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_TONG + index ) ,
						( maxGradeAbility + totalEquipAbility[ index ] + 
						currentUnitInfo_.generalUpCnt_ * currentUnitInfo_.unitGrade_ + currentUnitInfo_.levelPoint_[ index ] ) ).ToString();
			}
			
			// addPointText_ shows the unspent level points (levelRemainPoint_), which the stat-add
			// screen opened by addButton works with.
			addPointText_.text = currentUnitInfo_.levelRemainPoint_.ToString();
		}
	}
	
	/// <summary>
	/// Refreshes the stats, skills and gear after equipment changes. It leaves the lock text,
	/// button visibility, card, stars and remaining points as they were, and keeps the current
	/// bOnlyInfo_.
	/// </summary>
	public void DismissItemEquipUI()
	{
		// Runs the same stat, skill and gear formulas as ShowGeneralFullInfoGuideUI for the
		// current unit, so a change to one calculation has to be made in both methods. It re-plays
		// the show tweens to bring the panel back.
		generalDetailTween_.Play( true );
		backBlockFullTween_.Play( true );
		bDisableButton_ = false;
		isShow_ = true;
		
		// Uses the unit's own dbId_ from currentUnitInfo_, so a unit must already have been shown.
		corpUIManager_.gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus( currentUnitInfo_.dbId_ , true , true );
		
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		generalInfoText_[ 0 ].text = stringBuilder_.AppendFormat( "{0} : {1}" , 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_ATTACK_POINT ) , currentUnitInfo_.attackPoint_ ).ToString();
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		generalInfoText_[ 1 ].text = stringBuilder_.AppendFormat( "{0} : {1}%" , 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_MELEE_DEFENSE ) , currentUnitInfo_.meleDefensePoint_ ).ToString();
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		generalInfoText_[ 2 ].text = stringBuilder_.AppendFormat( "{0} : {1}%" , 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_RANGE_DEFENSE ) , currentUnitInfo_.rangeDefensePoint_ ).ToString();
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		generalInfoText_[ 3 ].text = stringBuilder_.AppendFormat( "{0} : {1}%" , 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_SKILL_DEFENSE ) , currentUnitInfo_.skillDefensePoint_ ).ToString();
		
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		generalInfoText_[ 4 ].text = stringBuilder_.AppendFormat( "{0} : {1}" , 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_TROOPS_POWER ) , currentUnitInfo_.maxTroopsPoint_ ).ToString();
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		generalInfoText_[ 5 ].text = stringBuilder_.AppendFormat( "{0} : {1}" , 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_CLASS ) ,
				GlobalManager.Instance.GetLocalText( GlobalScript.GetClassName( currentUnitInfo_.unitClass_ ) ) ).ToString();
		
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		// Same label layout as in ShowGeneralFullInfoGuideUI, rebuilt from the updated unit.
		generalInfoText_[ 6 ].text = stringBuilder_.AppendFormat( "{0} : {1}/100" , 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SAME_GENERAL_BUILD_UP_TEXT ) , currentUnitInfo_.sameGeneralUpCnt_ ).ToString();
		int remainAbilityPoint = 0;
		for( int index = 0; index < 5; index++ )
		{
			remainAbilityPoint += currentUnitInfo_.maxGradeCategoryUpCnt_[ index ];
		}
		remainAbilityPoint += currentUnitInfo_.maxGradeUpExceptionGeneralCnt_;
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		generalInfoText_[ 7 ].text = stringBuilder_.AppendFormat( "{0} : {1}/100" , 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAX_GRADE_BUILD_UP_TEXT ) , remainAbilityPoint ).ToString();

		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		skillText_[ 0 ].text = stringBuilder_.AppendFormat( "{0} ( {1} )" , 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_LEADER_SKILL_INFO ) ,
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_LEADER_SKILL_TEXT ) ).ToString();
		
		int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId( currentUnitInfo_.id_ );
		LeaderSkillInfo leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo( leaderSkillId );
		if( leaderSkillInfo != null )
		{
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			leaderInfoText1_.text = stringBuilder_.AppendFormat( "{0} [Lv.{1}]" , leaderSkillInfo.name_ , currentUnitInfo_.leaderSkillLevel_ ).ToString();
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			leaderInfoText2_.text = stringBuilder_.AppendFormat( "{0}" , leaderSkillInfo.desc_ ).ToString();
		}
		
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		skillText_[ 1 ].text = stringBuilder_.AppendFormat( "{0} ( {1} )" , 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ACTIVE_SKILL_INFO ) ,
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ACTIVE_SKILL_TEXT ) ).ToString();
		
		
		ActiveSkillInfo activeSkillInfo = GlobalManager.Instance.GetActiveSkillInfo( currentUnitInfo_.useSkillId_ );
		if( activeSkillInfo != null )
		{
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			activeInfoText1_.text = stringBuilder_.AppendFormat( "{0} ({1}) [Lv.{2}]" , 
				activeSkillInfo.name_ , 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_GUIDE_ACTIVE_SCALE_1 + activeSkillInfo.skillScale_ ) , 
				currentUnitInfo_.activeSkillLevel_ ).ToString();
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			activeInfoText2_.text = stringBuilder_.AppendFormat( "{0}" , activeSkillInfo.desc_ ).ToString();
			
			// Same MP rule as in the first fill method: levelEffectType_ 3 drops the cost by level
			// − 1, with a floor of 1.
			int finalMp = activeSkillInfo.useMp_;
			if( activeSkillInfo.levelEffectType_ == 3 )
			{
				finalMp = finalMp - ( currentUnitInfo_.activeSkillLevel_ - 1 );
				if( finalMp < 1 )
				{
					finalMp = 1;
				}
			}
			
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			activeInfoText3_.text = stringBuilder_.AppendFormat( "{0} : {1}" ,
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_ACTIVE_COMMENT_2 ) ,
					finalMp ).ToString();
		}
		else
		{
			activeInfoText1_.text = string.Empty;
			activeInfoText2_.text = string.Empty;
			activeInfoText3_.text = string.Empty;
		}
		
		GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo( currentUnitInfo_.id_ );
		
		// Totals are rebuilt from zero on every call, so equipment removed since the last fill no
		// longer counts.
		int[] totalEquipAbility = new int[ 5 ];
		List<ItemInfo> equipItemInfos = new List<ItemInfo>();
		
		ItemInfo item			= currentUnitInfo_.equipItemInfos_[ 0 ];
		equipItemInfos.Add( item );
		item					= currentUnitInfo_.equipItemInfos_[ 1 ];
		equipItemInfos.Add( item );
		item					= currentUnitInfo_.equipItemInfos_[ 2 ];
		equipItemInfos.Add( item );
		
		for( int index = 0; index < 3; index++ )
		{
			if( equipItemInfos[ index ] != null )
			{
				// A fresh spec list is fetched for each slot, and the bonus is again added to it
				// only after the totals are summed.
				List<int> itemSpec = GlobalManager.Instance.GetItemSpec( equipItemInfos[ index ].id_ );
				
				for( int index2 = 0; index2 < 5; index2++ )
				{
					totalEquipAbility[ index2 ] += itemSpec[ index2 ];
					
					if( itemSpec[ index2 ] > 0 )
					{
						totalEquipAbility[ index2 ] += ( equipItemInfos[ index ].grade_ * equipItemInfos[ index ].buildUp_ );
					}
				}
				
				stringBuilder_.Remove( 0 , stringBuilder_.Length );
				equipItemNameText_[ index ].text = stringBuilder_.AppendFormat( "{0}" , equipItemInfos[ index ].name_ ).ToString();
				equipItemBg_[ index ].spriteName = GlobalScript.GetItemGradeSlotLayoutString( equipItemInfos[ index ].grade_ );
				equipItemIcon_[ index ].spriteName = equipItemInfos[ index ].iconFileName_;
				
				for( int index2 = 0; index2 < 5; index2++ )
				{
					if( itemSpec[ index2 ] > 0 )
					{
						itemSpec[ index2 ] += ( equipItemInfos[ index ].grade_ * equipItemInfos[ index ].buildUp_ );
					}
				}

				stringBuilder_.Remove( 0 , stringBuilder_.Length );
				equipItemSpecText_[ index ].text =
						stringBuilder_.AppendFormat( "{0} {1} {2} {3} {4}" ,
						itemSpec[ 0 ] ,
						itemSpec[ 1 ] ,
						itemSpec[ 2 ] ,
						itemSpec[ 3 ] ,
						itemSpec[ 4 ] ).ToString();
			}
			else
			{
				stringBuilder_.Remove( 0 , stringBuilder_.Length );
				equipItemNameText_[ index ].text = stringBuilder_.AppendFormat( "{0} {1}" , 
						GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_TEAM_ITEM ) ,
						GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NOTHING ) ).ToString();
				equipItemBg_[ index ].spriteName = GlobalScript.GetItemGradeSlotLayoutString( 1 );
				equipItemIcon_[ index ].spriteName = "None";
				equipItemSpecText_[ index ].text = string.Empty;
			}
		}
		
		
		int[] equipItemIds = new int[ 3 ];
		for( int index = 0; index < 3; index++ )
		{
			if( equipItemInfos[ index ] != null )
			{
				equipItemIds[ index ] = equipItemInfos[ index ].id_;
			}
			else
			{
				equipItemIds[ index ] = 0;
			}
		}
		
		// An empty slot again goes to the set lookup as id 0.
		List<int> setItemSpec = GlobalManager.Instance.GetSetItemSpec( equipItemIds[ 0 ] , equipItemIds[ 1 ] , equipItemIds[ 2 ] );
		
		for( int index = 0; index < setItemSpec.Count; index++ )
		{
			totalEquipAbility[ index ] += setItemSpec[ index ];
		}
		
		for( int index = 0; index < 5; index++ )
		{
			int buildUpTroops = ( int )( currentUnitInfo_.generalUpCnt_ * currentUnitInfo_.unitGrade_ );
			// Base stat plus max-grade ups, with the same extra sameGeneralUpCnt_ for dungeonFlag_
			// 0 and max grade 7 as in the first fill method.
			int maxGradeAbility = ( int )generalInfo.originAbility_[ index ] + currentUnitInfo_.maxGradeCategoryUpCnt_[ index ];
			
			// 구버전호환 - 이전 공용 최대치는 별 승급 무기와 같이 최대 상승 최대치 값으로 변경
			if( currentUnitInfo_.dungeonFlag_ == 0 && currentUnitInfo_.unitMaxGrade_ == 7 )
				maxGradeAbility += currentUnitInfo_.sameGeneralUpCnt_;
				
			if( index == 0 )
			{
				tongTotalStat_[ 0 ].text = maxGradeAbility.ToString();
				tongTotalStat_[ 1 ].text = totalEquipAbility[ index ].ToString();
				tongTotalStat_[ 2 ].text = buildUpTroops.ToString();
				tongTotalStat_[ 3 ].text = currentUnitInfo_.levelPoint_[ index ].ToString();
			}
			else if( index == 1 )
			{
				muTotalStat_[ 0 ].text = maxGradeAbility.ToString();
				muTotalStat_[ 1 ].text = totalEquipAbility[ index ].ToString();
				muTotalStat_[ 2 ].text = buildUpTroops.ToString();
				muTotalStat_[ 3 ].text = currentUnitInfo_.levelPoint_[ index ].ToString();
			}
			else if( index == 2 )
			{
				jiTotalStat_[ 0 ].text = maxGradeAbility.ToString();
				jiTotalStat_[ 1 ].text = totalEquipAbility[ index ].ToString();
				jiTotalStat_[ 2 ].text = buildUpTroops.ToString();
				jiTotalStat_[ 3 ].text = currentUnitInfo_.levelPoint_[ index ].ToString();
			}
			else if( index == 3 )
			{
				jungTotalStat_[ 0 ].text = maxGradeAbility.ToString();
				jungTotalStat_[ 1 ].text = totalEquipAbility[ index ].ToString();
				jungTotalStat_[ 2 ].text = buildUpTroops.ToString();
				jungTotalStat_[ 3 ].text = currentUnitInfo_.levelPoint_[ index ].ToString();
			}
			else if( index == 4 )
			{
				maeTotalStat_[ 0 ].text = maxGradeAbility.ToString();
				maeTotalStat_[ 1 ].text = totalEquipAbility[ index ].ToString();
				maeTotalStat_[ 2 ].text = buildUpTroops.ToString();
				maeTotalStat_[ 3 ].text = currentUnitInfo_.levelPoint_[ index ].ToString();
			}
			
			stringBuilder_.Remove( 0 , stringBuilder_.Length );
			abilityText_[ index ].text = stringBuilder_.AppendFormat( "{0} : {1}" ,
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_TONG + index ) ,
					( maxGradeAbility + totalEquipAbility[ index ] + 
					currentUnitInfo_.generalUpCnt_ * currentUnitInfo_.unitGrade_ + currentUnitInfo_.levelPoint_[ index ] ) ).ToString();
		}
	}
	
	public void ClassChangeButton( GameObject button )
	{
		// Debounced for 0.3 s through EnableButton.
		if( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke( "EnableButton" , 0.3f );
		
		// Commanders with id 10000 or above only get an explanatory popup and cannot open class
		// change.
		if( currentUnitInfo_.id_ >= 10000 )
		{
			popupControl_.SetShowPopup( GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_CLASS_CHANGE ) ,
										GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CLASS_CHANGE_NO_NPC_DESC ) ,
										this.gameObject ,
										true ,
										GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CONFIRM ) ,
										GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CANCEL ) ,
										"OnConfirmButton" ,
										"OnCancelButton" );
		}
		else if( currentUnitInfo_.unitMaxGrade_ <= 5 &&
				currentUnitInfo_.unitMaxGrade_ != currentUnitInfo_.unitGrade_ )
		{
			popupControl_.SetShowPopup( GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_CLASS_CHANGE ) ,
										GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CLASS_CHANGE_NO_MAX_GRADE_DESC ) ,
										this.gameObject ,
										true ,
										GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CONFIRM ) ,
										GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CANCEL ) ,
										"OnConfirmButton" ,
										"OnCancelButton" );
		}
		else
		{
			classPopupControl_.SetClassChangePopup( this.currentUnitInfo_ , this.gameObject );
		}
	}

	/// <summary>
	/// Continues after a class is picked: the index is stored, and this screen and the corps screen
	/// start hiding.
	/// </summary>
	public void OnSelectChangeClass( int classIndex )
	{
		this.selectedClassIndex_ = classIndex;
		DismissUI();
		corpUIManager_.DismissUI();
		
		// The class change screen opens 0.3 s after both screens start hiding.
		Invoke( "ShowClassChangeUI" , 0.3f );
	}
	
	private void ShowClassChangeUI()
	{
		// Opens the class change screen for the same unit with the class index stored earlier.
		classChangeUIControl_.SetEnableUI( this.currentUnitInfo_ , this.selectedClassIndex_ );
	}
	
	/// <summary>
	/// Flips the lock flag on the shown unit and writes it to the device at once. No network
	/// request is sent.
	/// </summary>
	public void LockButton( GameObject button )
	{
		if( bDisableButton_ == true )
		{
			return;
		}

		bDisableButton_ = true;
		Invoke( "EnableButton" , 0.3f );
		
		// The lock state is kept in PlayerPrefs under "General" + dbId_, as 1 for locked and 0 for
		// unlocked. It is stored on the device only, so it does not follow the player to another
		// device.
		currentUnitInfo_.bLock_ = ( currentUnitInfo_.bLock_ == true ) ? false : true;
		
		// 잠금기능 서버로 저장하지 않고 단말내부에서 처리
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		// Builds the key from the unit's database id. Example: dbId_ 12345 gives "General12345".
		string prefsKeyString = stringBuilder_.AppendFormat( "General{0}" , currentUnitInfo_.dbId_ ).ToString();
		if( currentUnitInfo_.bLock_ == true )
		{
			PlayerPrefs.SetInt( prefsKeyString , 1 );
			lockButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_GENERAL_UNLOCK );
		}
		else
		{
			PlayerPrefs.SetInt( prefsKeyString , 0 );
			lockButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_GENERAL_LOCK );
		}
		
		// The list view redraws its lock icons so they match the new state.
		corpUIManager_.corpsGeneralListManager_.ChangeLockImage();
	}

	/// <summary>
	/// Runs through Invoke by name, so the method name must stay "EnableButton".
	/// </summary>
	private void EnableButton()
	{
		bDisableButton_ = false;
	}
	
	/// <summary>
	/// Info-only mode returns before anything happens. Otherwise the panel hides and the stat-add
	/// screen opens 0.3 s later. No debounce is used here.
	/// </summary>
	public void addButton( GameObject button )
	{
		if( bOnlyInfo_ == true ) return;
	
		generalDetailTween_.Play( false );
		backBlockFullTween_.Play( false );
		
		Invoke( "ShowStatAddContorl" , 0.3f );
	}
	
	/// <summary>
	/// Equip buttons hide this panel and open the item formation screen for one slot.
	/// DismissItemEquipUI is the public method that brings the panel back with updated gear.
	/// </summary>
	public void EquipItemWeaponButton( GameObject button )
	{
		if( bOnlyInfo_ == true ) return;
	
		generalDetailTween_.Play( false );
		backBlockFullTween_.Play( false );
		
		itemFilter_ = 0;
		
		// itemFilter_ is read when ShowItemEquipUI fires 0.1 s later: 0 weapon, 1 armor, 2
		// vehicle.
		Invoke( "ShowItemEquipUI" , 0.1f );
	}
	
	public void EquipItemArmorButton( GameObject button )
	{
		if( bOnlyInfo_ == true ) return;
	
		generalDetailTween_.Play( false );
		backBlockFullTween_.Play( false );
		
		itemFilter_ = 1;
		
		Invoke( "ShowItemEquipUI" , 0.1f );
	}
	
	public void EquipItemVehicleButton( GameObject button )
	{
		if( bOnlyInfo_ == true ) return;
	
		generalDetailTween_.Play( false );
		backBlockFullTween_.Play( false );
		
		itemFilter_ = 2;
		
		Invoke( "ShowItemEquipUI" , 0.1f );
	}
	
	/// <summary>
	/// Checked in order: info-only mode, then empty slot, then debounce. Only a filled slot in
	/// normal mode opens the confirm popup.
	/// </summary>
	public void EquipItemWeaponOffButton( GameObject button )
	{
		if( bOnlyInfo_ == true ) return;
	
		// Nothing to unequip in an empty slot, so no popup appears and the debounce is not
		// started.
		if( currentUnitInfo_.equipItemInfos_[ 0 ] == null )
		{
			return;
		}
		
		if( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke( "EnableButton" , 0.3f );
		
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		string popupTitle = stringBuilder_.AppendFormat( "{0} {1}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_TEAM_ITEM ) ,
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_GENERAL_UNLOCK ) ).ToString();

		// Confirm calls OnItemWeaponOffOk on this object, and cancel calls OnCancelButton.
		popupControl_.SetShowPopup( popupTitle,
									GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_ITEM_OFF_CONFIRM ) ,
									this.gameObject ,
									false ,
									GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CONFIRM ) ,
									GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CANCEL ) ,
									"OnItemWeaponOffOk" ,
									"OnCancelButton" );
		
	}
	
	public void EquipItemArmorOffButton( GameObject button )
	{
		if( bOnlyInfo_ == true ) return;
	
		if( currentUnitInfo_.equipItemInfos_[ 1 ] == null )
		{
			return;
		}
		
		if( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke( "EnableButton" , 0.3f );
		
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		string popupTitle = stringBuilder_.AppendFormat( "{0} {1}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_TEAM_ITEM ) ,
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_GENERAL_UNLOCK ) ).ToString();
		
		// Confirm calls OnItemArmorOffOk.
		popupControl_.SetShowPopup( popupTitle ,
									GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_ITEM_OFF_CONFIRM ) ,
									this.gameObject ,
									false ,
									GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CONFIRM ) ,
									GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CANCEL ) ,
									"OnItemArmorOffOk" ,
									"OnCancelButton" );
		
	}
	
	public void EquipItemVehicleOffButton( GameObject button )
	{
		if( bOnlyInfo_ == true ) return;
	
		if( currentUnitInfo_.equipItemInfos_[ 2 ] == null )
		{
			return;
		}
		
		if( bDisableButton_ == true )
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke( "EnableButton" , 0.3f );
		
		stringBuilder_.Remove( 0 , stringBuilder_.Length );
		string popupTitle = stringBuilder_.AppendFormat( "{0} {1}" , GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_TEAM_ITEM ) ,
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_GENERAL_UNLOCK ) ).ToString();
		
		// Confirm calls OnItemVehicleOffOk.
		popupControl_.SetShowPopup( popupTitle,
									GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_ITEM_OFF_CONFIRM ) ,
									this.gameObject ,
									false ,
									GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CONFIRM ) ,
									GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CANCEL ) ,
									"OnItemVehicleOffOk" ,
									"OnCancelButton" );
		
	}
	
	public void OnItemWeaponOffOk()
	{
		// Remembers the slot so RecvItemSlotClearSuccess knows which slot the server reply refers
		// to. The handler is set again so the reply comes back to this object.
		selectedItemOffSlot_ = 0;
		corpUIManager_.gameUIManager_.networkManager_.SetHandler( this.gameObject );
		// Sends the commander's dbId_ and the dbId_ of the item in weapon slot 0. The local slot
		// stays as it is until the success reply arrives.
		corpUIManager_.gameUIManager_.networkManager_.SendItemSlotClear( currentUnitInfo_.dbId_ , currentUnitInfo_.equipItemInfos_[ 0 ].dbId_ );
	}
	
	public void OnItemArmorOffOk()
	{
		// Armor slot 1, handled the same way as the weapon slot.
		selectedItemOffSlot_ = 1;
		corpUIManager_.gameUIManager_.networkManager_.SetHandler( this.gameObject );
		corpUIManager_.gameUIManager_.networkManager_.SendItemSlotClear( currentUnitInfo_.dbId_ , currentUnitInfo_.equipItemInfos_[ 1 ].dbId_ );
	}
	
	public void OnItemVehicleOffOk()
	{
		// Vehicle slot 2, handled the same way as the weapon slot.
		selectedItemOffSlot_ = 2;
		corpUIManager_.gameUIManager_.networkManager_.SetHandler( this.gameObject );
		corpUIManager_.gameUIManager_.networkManager_.SendItemSlotClear( currentUnitInfo_.dbId_ , currentUnitInfo_.equipItemInfos_[ 2 ].dbId_ );
	}
	
	public void RecvItemSlotClearSuccess()
	{
		// The item's owner id is cleared before the slot is nulled, because the reference to the
		// item is lost once the slot is null. selectedItemOffSlot_ must still be the slot the
		// request was sent for.
		currentUnitInfo_.equipItemInfos_[ selectedItemOffSlot_ ].usedGeneralDbId_ = 0;
		currentUnitInfo_.equipItemInfos_[ selectedItemOffSlot_ ] = null;
		
		// Redraws the panel without the removed item, then refreshes the player info through
		// UpdateCash.
		DismissItemEquipUI();
		corpUIManager_.gameUIManager_.myInfoManager_.UpdateCash();
	}
	
	/// <summary>
	/// The cancel callback named in every popup opened here. It does nothing, so cancelling leaves
	/// the unit and its slots unchanged.
	/// </summary>
	public void OnCancelButton()
	{
		
	}
	
	private void ShowItemEquipUI()
	{
		// Passes the unit, its dbId_ and the slot filter chosen by the equip button that scheduled
		// this call.
		itemFormaionUIManager_.ShowItemFormationUI( currentUnitInfo_ , currentUnitInfo_.dbId_ , itemFilter_ );
	}
	
	public void ShowStatAddContorl()
	{
		// Public and called through Invoke by name. It gives the stat-add screen the current unit
		// and this GameObject.
		generalStatAddControl_.ShowAbilityAddUI( currentUnitInfo_ , this.gameObject );
	}
	
	// 별점 갯수 정렬
	public void GradeSort( int Grade, int MaxGrade )
	{
		// Stars 1..7 map to StarObj_[0..6]. Example: Grade 3, MaxGrade 5 fills stars 1–5 with
		// "GradeStar5", then sets 4–5 to "GradeStarEmpty" and 6–7 to "None".
		ChangeStar( MaxGrade );
		
		// Loops over star positions 1..7. Positions up to Grade keep the sprite ChangeStar gave
		// them, and the rest become empty or hidden.
		for( int Index = 1; Index < 8 ; Index++ )
		{
			if( Index <= Grade ) continue;
			
			if( Index <= MaxGrade )
				StarObj_[Index - 1].spriteName = "GradeStarEmpty";
			else
				StarObj_[Index - 1].spriteName = "None";
		}
	}
	
	// 별 별점갯수 만큼
	public void ChangeStar( int Grade )
	{
		// Every earned star uses the sprite of the max grade. Values outside 1..7 change no sprite
		// here.
		if ( Grade == 1 )
		{
			for( int Index = 1; Index <= Grade ; Index++ )
				StarObj_[Index - 1].spriteName = "GradeStar1";
		}
		else if ( Grade == 2 )
		{
			for( int Index = 1; Index <= Grade ; Index++ )
				StarObj_[Index - 1].spriteName = "GradeStar2";
		}
		else if ( Grade == 3 )
		{
			for( int Index = 1; Index <= Grade ; Index++ )
				StarObj_[Index - 1].spriteName = "GradeStar3";
		}
		else if ( Grade == 4 )
		{
			for( int Index = 1; Index <= Grade ; Index++ )
				StarObj_[Index - 1].spriteName = "GradeStar4";
		}
		else if ( Grade == 5 )
		{
			for( int Index = 1; Index <= Grade ; Index++ )
				StarObj_[Index - 1].spriteName = "GradeStar5";
		}
		else if ( Grade == 6 )
		{
			for( int Index = 1; Index <= Grade ; Index++ )
				StarObj_[Index - 1].spriteName = "GradeStar6";
		}
		else if ( Grade == 7 )
		{
			for( int Index = 1; Index <= Grade ; Index++ )
				StarObj_[Index - 1].spriteName = "GradeStar7";
		}
	}
	
	/// <summary>
	/// Hides the panel and clears isShow_ without notifying pReceiver_, unlike CloseButton. The
	/// upgrade and class change handlers use it when another screen takes over.
	/// </summary>
	public void DismissUI()
	{
		isShow_ = false;
		generalDetailTween_.Play( false );
		backBlockFullTween_.Play( false );
	}
	
	public void GrowUpButton( GameObject button )
	{
		if( bDisableButton_ == true )
		{
			return;
		}
		
		// No timed re-enable here. The flag is cleared again by ShowGeneralFullInfoGuideUI or
		// DismissItemEquipUI.
		bDisableButton_ = true;
		
		// Hides this screen and the corps screen, then opens the grow-up screen after 0.3 s, while
		// both hide tweens are running.
		DismissUI();
		corpUIManager_.DismissUI();
		
		Invoke( "ShowGeneralGrowUpUI" , 0.3f );
	}
	
	private void ShowGeneralGrowUpUI()
	{
		generalGrowUpUIControl_.SetEnableUI( currentUnitInfo_ );
	}

	public void GradeUpButton( GameObject button )
	{
		if( bDisableButton_ == true )
		{
			return;
		}
		
		// As with grow-up, the flag stays set until a show method clears it.
		bDisableButton_ = true;
		
		DismissUI();
		corpUIManager_.DismissUI();
		
		Invoke( "ShowGeneralGradeUpUI" , 0.3f );
	}
	
	private void ShowGeneralGradeUpUI()
	{
		generalGradeUpUIControl_.SetEnableUI( currentUnitInfo_ );
	}
	
	public void BuildUpButton( GameObject button )
	{
	}
	
	/// <summary>
	/// This handler, wired to the reinforce button, is the one that opens generalBuildUpUIControl_.
	/// </summary>
	public void ReinforceButton( GameObject button )
	{
		if( bDisableButton_ == true )
		{
			return;
		}
		
		// Left set until the screen is shown again.
		bDisableButton_ = true;
		
		DismissUI();
		corpUIManager_.DismissUI();
		
		Invoke( "ShowGeneralBuildUpUI" , 0.3f );
	}
	
	private void ShowGeneralBuildUpUI()
	{
		generalBuildUpUIControl_.SetEnableUI( currentUnitInfo_ );
	}
	
	/// <summary>
	/// Has no debounce check of its own. Escape sets the flag before calling it, and a click on the
	/// close button does not check the flag.
	/// </summary>
	public void CloseButton( GameObject button )
	{
		isShow_ = false;
		generalDetailTween_.Play( false );
		backBlockFullTween_.Play( false );
		
		// pReceiver_ is notified 0.3 s after the hide tweens start. Without a receiver, the close
		// only hides this screen.
		Invoke( "OnCloseGeneralFullInfoUI" , 0.3f );
	}
	
	/// <summary>
	/// Runs through Invoke after the close. It forwards the same message name to pReceiver_ when
	/// one is set.
	/// </summary>
	private void OnCloseGeneralFullInfoUI()
	{
		if( pReceiver_ != null )
		{
			pReceiver_.SendMessage( "OnCloseGeneralFullInfoUI" );
		}
	}

	/// <summary>
	/// The confirm callback of the two explanatory class change popups. It does nothing, so
	/// confirming only dismisses the message.
	/// </summary>
	public void OnConfirmButton()
	{
		
	}
	
	/// <summary>
	/// An empty method on this GameObject, which ShowStatAddContorl hands to the stat-add screen.
	/// </summary>
	public void OnCloseAbilityAddUI()
	{
		
	}
}
