/*
 * Drives a grade-up screen for one selected general. SetEnableUI draws the general's card, current
 * and next grade, the money cost and up to four required-item slots, and adds to needItemCash_ for
 * each required item the player lacks. A spend general is chosen through SpendGeneralChangeButton,
 * which opens a level-filtered scroll list, and OnGeneralListItemClick, which records
 * spendGeneralDbId_. A grade-up request goes out with mode 0 from OnPopupWarningOk or with mode 1
 * from OnYesAllBuyButton; RecvGeneralGradeUpSuccess prunes local lists and starts the event, and
 * EndGradeUpEvent applies the network result and redraws. Popups and delayed calls reach methods
 * by name strings, so those method names must stay as they are.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class GeneralGradeUpUIControl : MonoBehaviour {
	/// <summary>
	/// The sort codes run 0 to 10 and double as popup slot indexes: SortButton lists
	/// TEXT_NEW_SORT_1 + i for i from 0 to 10, and OnSelectSlot stores the slot index straight into
	/// currentSort_, so this order must match the order of the text ids.
	/// </summary>
	public const  int 	SORT_GRADE		= 0;		// 등급...
	public const  int 	SORT_MAX_GRADE	= 1;		// 최대 등급...
	public const  int 	SORT_LAST		= 2; 		// 최근 획득...
	public const  int 	SORT_NATION		= 3;		// 국가...
	public const  int 	SORT_CLASS		= 4;		// 병종...
	public const  int 	SORT_LEVEL		= 5;		// 레벨...
	public const  int 	SORT_TONG		= 6;		// 통솔 순...
	public const  int 	SORT_MU			= 7;		// 무력 순...
	public const  int 	SORT_JI			= 8;		// 지력 순...
	public const  int 	SORT_EXP		= 9;		// 경험치량 순...
	public const  int 	SORT_NAME		= 10;		// 이름 순...
	
	public GeneralGradeUpEventControl	gradeUpEventControl_;	
	public MenuCorpsUIManager			corpUIManager_;
	public GeneralInfoRemakeControl		generalFullInfoControl_;
	
	/// <summary>
	/// Used in list mode to choose the spend general; SetGeneralList is handed this gameObject, and
	/// OnGeneralListItemClick is the callback for a picked item.
	/// </summary>
	public GeneralHorizontalScrollListManagerEx	generalScrollListEx_;
	public ScrollPopupControl			scrollPopupControl_;	
	public PopupControl					popupControl_;
	
	public CardDeckControl				generalCardDeck_;
	public CardDeckControl				spendGeneralCardDeck_;
	
	public UIPlayTween					generalGradeUpTween_;
	public UIPlayTween					popupList_;	
	public UIPlayTween					leftSideTween_;	
	
	public GameObject 					sortButtonObj_;	
	public GameObject 					allBuyButtonObj_;	
	public GameObject 					backButtonObj_;	
	public GameObject 					gradeUpConfirmButtonObj_;	
	public GameObject 					detailInfoButtonObj_;	
	public GameObject 					detailInfoCardButtonObj_;	
	public GameObject 					spendCardChangeButtonObj_;
	public GameObject 					gradeUpItemSlotObj_;
	
	public UISprite						currentGradeStar_;
	public UISprite						nextGradeStar_;
	
	public UILabel						selectedGeneralNameText_;
	public UILabel						detailInfoButtonText_;
	public UILabel						currentGradeText_;
	public UILabel						nextGradeText_;
	public UILabel						gradeUpSpendMoneyText_;
	public UILabel						sortButtonText_;
	public UILabel						allBuyButtonText_;
	public UILabel						confirmButtonText_;
	public UILabel						selectGeneralDescText_;
	public UILabel						selectGeneralDescText2_;
	public UILabel						spendCardChangeButtonText_;
	public UILabel[]					spendItemNameText_;
	public UILabel						leftSideText_;
	public UILabel						needSpendGeneralDesc_;
	
	public UISprite[]					spendItemIcon_;
	public UISprite[]					spendItemBgIcon_;

	/// <summary>
	/// Starts at 0, which is SORT_GRADE; OnSelectSlot skips all work when the same index is chosen
	/// again.
	/// </summary>
	public int							currentSort_;		// 현재 정렬 상태...

	/// <summary>
	/// One shared builder for every label; each use clears it with Remove(0, Length) before
	/// AppendFormat, or text from the previous use would be prefixed.
	/// </summary>
	public StringBuilder 				stringBuilder_ = new StringBuilder();	

	/// <summary>
	/// Button lockout: each button handler sets it and schedules EnableButton 0.5 seconds later, so
	/// repeated taps inside that window are ignored. OnGeneralListItemClick and OnSelectSlot do not
	/// check it.
	/// </summary>
	bool          						bDisableButton_;
	/// <summary>
	/// Update sends Escape to BackButton only while this is true; SetEnableUI sets it, and
	/// BackButton and DismissUI clear it.
	/// </summary>
	public bool							isShow_;			// 지금 보여지고 있는지....

	/// <summary>
	/// Set in SetEnableUI and changed in place by EndGradeUpEvent, so any other holder of the same
	/// UnitInfo sees the new id, class, level and grade.
	/// </summary>
	UnitInfo							selectedUnitInfo_;	// 나의 장수.
	/// <summary>
	/// Set when a spend general is picked; RecvGeneralGradeUpSuccess passes it to the event control
	/// together with selectedUnitInfo_.
	/// </summary>
	UnitInfo							selectedSpendUnitInfo_;	// 소비 장수.

	bool								firstLoad_;

	/// <summary>
	/// Zero means no spend general is picked yet. SetEnableUI resets it, and
	/// RecvGeneralGradeUpSuccess removes nothing from the local lists while it is zero.
	/// </summary>
	public long  						spendGeneralDbId_;	// 소비 장수...
	/// <summary>
	/// Slots 0 to 3 are written (0 is the grade item, 1 category, 2 nation, 3 class), so the array
	/// must hold at least four entries.
	/// </summary>
	public int[]						spendItemIds_;		// 필요 아이템... 
	
	/// <summary>
	/// True only between OnYesAllBuyButton and EndGradeUpEvent; it tells EndGradeUpEvent to skip
	/// the item-list reload and is cleared there.
	/// </summary>
	bool								bCashGradeUp_;
	/// <summary>
	/// Recomputed from 0 on every redraw. Each required slot whose item count is 0 adds 25: a grade
	/// 5 general missing two of its four items gives 50, which AllBuyButton shows before the cash
	/// text.
	/// </summary>
	int									needItemCash_;

	/// <summary>
	/// Clears the labels before the screen is first filled; the loop assumes spendItemNameText_ has
	/// at least four entries.
	/// </summary>
	void Awake()
	{
		isShow_ = false;
		bCashGradeUp_ 					= false;
		bDisableButton_ 				= false;
		
		gradeUpSpendMoneyText_.text 	= string.Empty;
		selectedGeneralNameText_.text 	= string.Empty;
		currentGradeText_.text 			= string.Empty;
		nextGradeText_.text 			= string.Empty;

		for(int i=0; i<4; i++)
		{
			spendItemNameText_[i].text = string.Empty;
		}
	}
	/// <summary>
	/// Setting onClick to null first drops any delegate already on a listener, so each button ends
	/// with just the handler added here; both detail buttons share DetailInfoButton.
	/// </summary>
	void Start()
	{
		UIEventListener.Get(gradeUpConfirmButtonObj_).onClick = null;
		UIEventListener.Get(gradeUpConfirmButtonObj_).onClick += GradeUpConfirmButton;
		
		UIEventListener.Get(detailInfoButtonObj_).onClick = null;
		UIEventListener.Get(detailInfoButtonObj_).onClick += DetailInfoButton;		

		UIEventListener.Get(detailInfoCardButtonObj_).onClick = null;
		UIEventListener.Get(detailInfoCardButtonObj_).onClick += DetailInfoButton;		
		
		UIEventListener.Get(allBuyButtonObj_).onClick = null;
		UIEventListener.Get(allBuyButtonObj_).onClick += AllBuyButton;
		
		UIEventListener.Get(sortButtonObj_).onClick = null;
		UIEventListener.Get(sortButtonObj_).onClick += SortButton;

		UIEventListener.Get(spendCardChangeButtonObj_).onClick = null;
		UIEventListener.Get(spendCardChangeButtonObj_).onClick += SpendGeneralChangeButton;

		detailInfoButtonText_.text      			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DETAIL_INFO);
		sortButtonText_.text            			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1);
		allBuyButtonText_.text          			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUY_ALL);
		spendCardChangeButtonText_.text 			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SPEND_GENERAL);
		confirmButtonText_.text         			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_CONFIRM);
		selectGeneralDescText_.text     			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_SPEND_GENERAL_DESC);
		selectGeneralDescText2_.text    			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DONT_GENERAL_DESC);
	}	
	/// <summary>
	/// Escape goes through BackButton, so the 0.5 second button lockout also applies to the key.
	/// </summary>
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))         
		{
			if(true == isShow_)
			{
				BackButton(null);
			}
		}
	}

	/// <summary>
	/// Entry point for showing the screen for unitInfo; every label, slot and the spend-general
	/// state is rebuilt from scratch here.
	/// </summary>
	public void SetEnableUI(UnitInfo unitInfo)
	{
		generalGradeUpTween_.Play(true);
		
		spendGeneralDbId_ = 0;
		
		// 네트워크와 연결하기 위한 세팅...
		corpUIManager_.gameUIManager_.networkManager_.SetHandler(gameObject);	
		corpUIManager_.gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_11);
		corpUIManager_.gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_11);

		isShow_ = true;
		firstLoad_  = true;
		// Stored before the grade checks below, which read both unitInfo and selectedUnitInfo_;
		// here they are the same object.
		selectedUnitInfo_ = unitInfo;
		leftSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_TITLE);
		needSpendGeneralDesc_.gameObject.SetActive(true);
		needSpendGeneralDesc_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_SPEND_GENERAL_SELECT_DESC);

		UIEventListener.Get(backButtonObj_).onClick = null;
		// The back button is rewired on each show, with the same clear-then-add pattern as in
		// Start.
		UIEventListener.Get(backButtonObj_).onClick += BackButton;
		
		sortButtonObj_.SetActive(false);
		selectGeneralDescText_.gameObject.SetActive(false);
		selectGeneralDescText2_.gameObject.SetActive(false);

		selectedGeneralNameText_.text = unitInfo.generalName_;
		
		// 장수 카드 셋...
		generalCardDeck_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitInfo.id_), unitInfo.unitMaxGrade_);
		generalCardDeck_.SetCardUITextByDefalt(unitInfo);
		
		// 소비 장수 카드 숨기기...
		spendGeneralCardDeck_.gameObject.SetActive(false);
		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		currentGradeText_.text  =  stringBuilder_.AppendFormat("{0}", unitInfo.unitGrade_).ToString();
		currentGradeStar_.spriteName = GlobalScript.GetGradeStarString(unitInfo.unitGrade_);
		
		
		// 필요한 장수 및 아이템을 보여준다...
		needItemCash_ = 0;
		// Every slot first gets the "no item needed" text and the "None" sprite, so grades 1 to 3,
		// which need no items, show four empty slots.
		for(int i=0; i<4; i++)
		{
			spendItemNameText_[i].text = string.Empty;
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			spendItemNameText_[i].text  =  stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NO_NEED_SPEND_EQUIP)).ToString();
			
			spendItemIcon_[i].spriteName = "None";
			spendItemBgIcon_[i].spriteName = "None";
		}
		
		
		// Grades 1 to 3 only set the money cost. Grades 4, 5 and 6 also fill slot 0 with items
		// 20008, 20007 and 20006, then call SetSpendItemInfo for slots 1 to 3.
		if(unitInfo.unitGrade_ == 1)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			gradeUpSpendMoneyText_.text  =  stringBuilder_.AppendFormat("{0} {1}", GlobalScript.GRADE_UP_COST_TO_2.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		}
		else if(unitInfo.unitGrade_ == 2)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			gradeUpSpendMoneyText_.text  =  stringBuilder_.AppendFormat("{0} {1}", GlobalScript.GRADE_UP_COST_TO_3.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		}
		else if(unitInfo.unitGrade_ == 3)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			gradeUpSpendMoneyText_.text  =  stringBuilder_.AppendFormat("{0} {1}", GlobalScript.GRADE_UP_COST_TO_4.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		}
		else if(unitInfo.unitGrade_ == 4)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			gradeUpSpendMoneyText_.text  =  stringBuilder_.AppendFormat("{0} {1}", GlobalScript.GRADE_UP_COST_TO_5.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			spendItemNameText_[0].text  =  stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetItemName(20008)).ToString();

			// With a count above 0 the item icon and a grade frame are shown; with none the slot
			// stays "None" and 25 is added to needItemCash_.
			int itemCnt = GlobalManager.Instance.GetMyItemCntById(20008);
			
			if(itemCnt > 0)
			{
				spendItemIcon_[0].spriteName = GlobalManager.Instance.GetItemIconFileName(20008);
				spendItemBgIcon_[0].spriteName = GlobalScript.GetItemGradeSlotLayoutString(4);
			}
			else
			{
				spendItemIcon_[0].spriteName = "None";
				spendItemBgIcon_[0].spriteName = "None";
				
				needItemCash_ += 25;
			}

			
			// SetSpendItemInfo adds to the same needItemCash_ total, so a grade 4 general missing
			// all four items ends at 4 × 25 = 100.
			spendItemIds_[0] = 20008;			
			SetSpendItemInfo(unitInfo);		// 등급 상승에 필요한 아이템 출력...			
		}
		else if(unitInfo.unitGrade_ == 5)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			gradeUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.GRADE_UP_COST_TO_6.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			spendItemNameText_[0].text  =  stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetItemName(20007)).ToString();
			
			int itemCnt = GlobalManager.Instance.GetMyItemCntById(20007);
			
			if(itemCnt > 0)
			{
				spendItemIcon_[0].spriteName = GlobalManager.Instance.GetItemIconFileName(20007);
				spendItemBgIcon_[0].spriteName = GlobalScript.GetItemGradeSlotLayoutString(5);
			}
			else
			{
				spendItemIcon_[0].spriteName = "None";
				spendItemBgIcon_[0].spriteName = "None";
				
				needItemCash_ += 25;
			}

			spendItemIds_[0] = 20007;
			SetSpendItemInfo(unitInfo);		// 등급 상승에 필요한 아이템 출력...
		}
		else if(unitInfo.unitGrade_ == 6)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			gradeUpSpendMoneyText_.text  =  stringBuilder_.AppendFormat("{0} {1}", GlobalScript.GRADE_UP_COST_TO_7.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			spendItemNameText_[0].text  =  stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetItemName(20006)).ToString();
			
			int itemCnt = GlobalManager.Instance.GetMyItemCntById(20006);
			
			if(itemCnt > 0)
			{
				spendItemIcon_[0].spriteName = GlobalManager.Instance.GetItemIconFileName(20006);
				spendItemBgIcon_[0].spriteName = GlobalScript.GetItemGradeSlotLayoutString(6);
			}
			else
			{
				spendItemIcon_[0].spriteName = "None";
				spendItemBgIcon_[0].spriteName = "None";
				
				needItemCash_ += 25;
			}			
			
			spendItemIds_[0] = 20006;
			SetSpendItemInfo(unitInfo);		// 등급 상승에 필요한 아이템 출력...
		}

		
		// At max grade the next label shows "?", the next star repeats the current grade, and the
		// cost text is replaced by the no-more message. Otherwise the next grade is grade + 1, so
		// grade 3 shows "4".
		if(unitInfo.unitMaxGrade_ == selectedUnitInfo_.unitGrade_)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			nextGradeText_.text  =  stringBuilder_.AppendFormat("?").ToString();
			nextGradeStar_.spriteName = GlobalScript.GetGradeStarString(unitInfo.unitGrade_);
			gradeUpSpendMoneyText_.text  =  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_NO_MORE);
		}
		else
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);	
			nextGradeText_.text  =  stringBuilder_.AppendFormat("{0}", unitInfo.unitGrade_+1).ToString();
			nextGradeStar_.spriteName = GlobalScript.GetGradeStarString(unitInfo.unitGrade_+1);
		}
		
		gradeUpItemSlotObj_.SetActive(true);
		leftSideTween_.Play(true);		
	}
	/// <summary>
	/// Fills slots 1 to 3 from ids derived from the unit and adds 25 to needItemCash_ for each item
	/// the player has none of. Slot 1 uses 20001 + unitCategory_ (category 2 gives 20003), slot 2
	/// uses 20012 + unitNation_ (nation 1 gives 20013), and slot 3 uses the class-based id below.
	/// </summary>
	void SetSpendItemInfo(UnitInfo unitInfo)
	{
		stringBuilder_.Remove(0, stringBuilder_.Length);
		spendItemNameText_[1].text  =  stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetItemName(20001 + unitInfo.unitCategory_)).ToString();
		
		int itemCnt = GlobalManager.Instance.GetMyItemCntById(20001 + unitInfo.unitCategory_);
		
		if(itemCnt > 0)
		{
			spendItemIcon_[1].spriteName = GlobalManager.Instance.GetItemIconFileName(20001 + unitInfo.unitCategory_);
			spendItemBgIcon_[1].spriteName = GlobalScript.GetItemGradeSlotLayoutString(3);
		}
		else
		{
			spendItemIcon_[1].spriteName = "None";
			spendItemBgIcon_[1].spriteName = "None";
			
			needItemCash_ += 25;
		}
		
		spendItemIds_[1] = 20001 + unitInfo.unitCategory_;
		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		spendItemNameText_[2].text  =  stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetItemName(20012 + unitInfo.unitNation_)).ToString();
		// Unlike slots 1 and 3, the slot 2 id is recorded before its count check; the order has no
		// effect on the result.
		spendItemIds_[2] = 20012 + unitInfo.unitNation_;
		
		itemCnt = GlobalManager.Instance.GetMyItemCntById(20012 + unitInfo.unitNation_);
		
		if(itemCnt > 0)
		{
			spendItemIcon_[2].spriteName = GlobalManager.Instance.GetItemIconFileName(20012 + unitInfo.unitNation_);
			spendItemBgIcon_[2].spriteName = GlobalScript.GetItemGradeSlotLayoutString(5);
		}
		else
		{
			spendItemIcon_[2].spriteName = "None";
			spendItemBgIcon_[2].spriteName = "None";
			
			needItemCash_ += 25;
		}
		
		
		// Classes pair up onto one id: 1 and 6 give 20017, 2 and 7 give 20018, 3 and 8 give 20019,
		// 4 and 9 give 20020, and 5 and 10 give 20021. Any other class keeps the initial 20017.
		int spendItemId = 20017;
		if(unitInfo.unitClass_ == 1 || unitInfo.unitClass_ == 6)
		{
			spendItemId = 20017;
		}
		else if(unitInfo.unitClass_ == 2 || unitInfo.unitClass_ == 7)
		{
			spendItemId = 20018;
		}
		else if(unitInfo.unitClass_ == 3 || unitInfo.unitClass_ == 8)
		{
			spendItemId = 20019;
		}
		else if(unitInfo.unitClass_ == 4 || unitInfo.unitClass_ == 9)
		{
			spendItemId = 20020;
		}
		else if(unitInfo.unitClass_ == 5 || unitInfo.unitClass_ == 10)
		{
			spendItemId = 20021;
		}

		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		spendItemNameText_[3].text  =  stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetItemName(spendItemId)).ToString();
		
		itemCnt = GlobalManager.Instance.GetMyItemCntById(spendItemId);
		
		if(itemCnt > 0)
		{
			spendItemIcon_[3].spriteName = GlobalManager.Instance.GetItemIconFileName(spendItemId);
			spendItemBgIcon_[3].spriteName = GlobalScript.GetItemGradeSlotLayoutString(4);
		}
		else
		{
			spendItemIcon_[3].spriteName = "None";
			spendItemBgIcon_[3].spriteName = "None";
			
			needItemCash_ += 25;
		}
		
		spendItemIds_[3] = spendItemId;
	}
	
	// 장수 아이템을 선택했을 때 불리는 콜백...
	public void OnGeneralListItemClick(long selectedGeneralDbId)
	{
		// Switches back from list mode to slot mode: the slot panel and spend description come
		// back, while the sort button and list descriptions are hidden.
		spendGeneralDbId_ = selectedGeneralDbId;
		gradeUpItemSlotObj_.SetActive(true);
		sortButtonObj_.SetActive(false);
		selectGeneralDescText_.gameObject.SetActive(false);
		selectGeneralDescText2_.gameObject.SetActive(false);
		needSpendGeneralDesc_.gameObject.SetActive(true);
		
		generalScrollListEx_.DismissUI();
		
		// The picked general is looked up by dbId and shown on the spend card. The cost and items
		// are not recomputed, since SetEnableUI based them only on the selected general.
		UnitInfo gradeUpUnitInfo = GlobalManager.Instance.GetGeneralUnitInfo(selectedGeneralDbId);
		
		spendGeneralCardDeck_.gameObject.SetActive(true);
		spendGeneralCardDeck_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(gradeUpUnitInfo.id_), gradeUpUnitInfo.unitMaxGrade_);
		spendGeneralCardDeck_.SetCardUITextByDefalt(gradeUpUnitInfo);
		
		// Stored for RecvGeneralGradeUpSuccess, which hands it to the grade-up event.
		selectedSpendUnitInfo_ = gradeUpUnitInfo;
	}
	
	// 장수 변경 버튼...
	public void SpendGeneralChangeButton(GameObject button)
	{
		if(bDisableButton_ == true)
			return;
			
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		gradeUpItemSlotObj_.SetActive(false);	
		sortButtonObj_.SetActive(true);
		selectGeneralDescText_.gameObject.SetActive(true);
		selectGeneralDescText2_.gameObject.SetActive(true);
		needSpendGeneralDesc_.gameObject.SetActive(false);
		
		// Only the grade sort is reapplied here; any other sort uses the list order left by the
		// last OnSelectSlot.
		if(currentSort_ == SORT_GRADE)
		{
			GlobalManager.Instance.SortGeneralListByGrade(true);
		}
		
		Debug.Log("selectedUnitInfo_.level_ : " + selectedUnitInfo_.level_);
		Debug.Log("selectedUnitInfo_.dbId_ : " + selectedUnitInfo_.dbId_);

		// The list gets the selected general's dbId and a minimum level of grade × 10, so a grade
		// 3 general lists candidates from level 30.
		int minLevel = (selectedUnitInfo_.unitGrade_)*10;
		generalScrollListEx_.SetGeneralList(0, selectedUnitInfo_.dbId_, 0, gameObject, 0, minLevel);
	}
	
	// 등급 상승 버튼...
	public void GradeUpConfirmButton(GameObject button)
	{
		if(bDisableButton_ == true)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_TITLE),
		                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_WARNING),
		                           gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
		                           "OnPopupWarningOk", "OnPopupWarningNo");
	}

	// 등급 상승 확인...
	public void OnPopupWarningOk()
	{
		// Checks run in order: a general already at max grade gets the no-more popup; otherwise
		// the level must be exactly grade × 10 (grade 2 needs level 20); only then is the request
		// sent with mode 0.
		if(selectedUnitInfo_.unitMaxGrade_ == selectedUnitInfo_.unitGrade_)
		{
			// These popups use OnConfirmButton and OnCancelButton, which are empty, so nothing
			// else happens after they are dismissed.
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_TITLE),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_NO_MORE),
			                           gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
			                           "OnConfirmButton", "OnCancelButton");
		}
		else if(selectedUnitInfo_.level_ != selectedUnitInfo_.unitGrade_*10)
		{
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_TITLE),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_NO_MAX_LEVEL),
			                           gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
			                           "OnConfirmButton", "OnCancelButton");		
		}
		else
		{
			// Cleared before a mode 0 send so EndGradeUpEvent reloads the item list.
			bCashGradeUp_ = false;
			corpUIManager_.gameUIManager_.networkManager_.SendGeneralGradeUp(selectedUnitInfo_.dbId_, spendGeneralDbId_, 0);
		}
	}

	// 등급 상승 취소...
	public void OnPopupWarningNo()
	{
	}

	// 등급 상승 성공 시...
	public void RecvGeneralGradeUpSuccess(int result)
	{
		if(result == 0)
		{
			// The local general and item lists are pruned only when a spend general was chosen.
			if(spendGeneralDbId_ != 0)
			{
				// Removes the first general whose dbId matches the spend general, then stops.
				for(int i=0; i<GlobalManager.Instance.myGeneralUnitList_g.Count; i++)
				{
					if(GlobalManager.Instance.myGeneralUnitList_g[i].dbId_ == spendGeneralDbId_)
					{
						GlobalManager.Instance.myGeneralUnitList_g.RemoveAt(i);
						break;
					}
				}
				
				// Each dbId in networkDelItemDbIdList_g is compared with every entry of
				// myItemList_g, and matching items are removed from the local list.
				for(int i=0; i<GlobalManager.Instance.networkDelItemDbIdList_g.Count; i++)
				{
					for(int j=0; j<GlobalManager.Instance.myItemList_g.Count; j++)
					{
						if(GlobalManager.Instance.myItemList_g[j].dbId_ == GlobalManager.Instance.networkDelItemDbIdList_g[i])
						{
							GlobalManager.Instance.myItemList_g.RemoveAt(j);
						}
					}
				}		
			}
			
			spendGeneralCardDeck_.gameObject.SetActive(false);
			// Money and cash labels are refreshed because the grade-up spends money (and cash in
			// mode 1).
			corpUIManager_.gameUIManager_.myInfoManager_.UpdateMoney();
			corpUIManager_.gameUIManager_.myInfoManager_.UpdateCash();
						
			// Starts the grade-up event with both generals; EndGradeUpEvent carries the redraw
			// that follows.
			gradeUpEventControl_.SetEventInfo(selectedUnitInfo_, selectedSpendUnitInfo_);
		}
	}

	// 장수 상세보기 버튼...
	public void DetailInfoButton(GameObject button)
	{
		if(bDisableButton_ == true)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		// pReceiver_ is cleared before the full info view opens for the selected general.
		generalFullInfoControl_.pReceiver_ = null;
		generalFullInfoControl_.ShowGeneralFullInfoGuideUI(selectedUnitInfo_.dbId_, true, null);		
	}
	
	// 일괄 구매 버튼...
	public void AllBuyButton(GameObject button)
	{
		if(bDisableButton_ == true)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		// Below grade 4 no items are required, so only an info popup with empty handlers appears
		// and no cash request can be sent.
		if(selectedUnitInfo_.unitGrade_ < 4)
		{
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_TITLE),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_NO_USE_CASH),
			                           gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
			                           "OnConfirmButton", "OnCancelButton");			
		}
		else
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);	
			// Message is the needItemCash_ number followed directly by the localized text, with no
			// space: 75 gives "75" then the text.
			string message  =  stringBuilder_.AppendFormat("{0}{1}", needItemCash_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_USE_CASH)).ToString();
	
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_TITLE),
			                           message,
			                           gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
			                           "OnYesAllBuyButton", "OnNoAllBuyButton");
		}
	}
	
	// 일괄 구매 확인...
	public void OnYesAllBuyButton()
	{
		// Set before the mode 1 send so EndGradeUpEvent knows not to reload items.
		bCashGradeUp_ = true;
		corpUIManager_.gameUIManager_.networkManager_.SendGeneralGradeUp(selectedUnitInfo_.dbId_, spendGeneralDbId_, 1);
	}
	
	// 일괄 구매 포기...
	public void OnNoAllBuyButton()
	{
	}

	/// <summary>
	/// Empty target named by the info popups; dismissing them does nothing further here.
	/// </summary>
	public void OnConfirmButton()
	{
	}

	/// <summary>
	/// Empty cancel target for the same info popups.
	/// </summary>
	public void OnCancelButton()
	{
	}

	// 정렬 버튼...
	public void SortButton(GameObject button)
	{
		if(bDisableButton_ == true)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		popupList_.Play(true);
		// The popup is told to report back to this object; choosing a slot calls OnSelectSlot by
		// name with the slot index.
		scrollPopupControl_.SetMessageReceiver(gameObject);
		scrollPopupControl_.SetPopupTitle(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TITLE));
		
		List<string> strList = new List<string>();		
		// Eleven labels, one for each SORT_ code from 0 to 10, taken from consecutive text ids
		// starting at TEXT_NEW_SORT_1.
		for(int i=0; i<11; i++)
		{
			string text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + i);
			strList.Add(text);
		}
		
		scrollPopupControl_.AddPopupListItem(strList, "OnSelectSlot");
		// ResetPopupScrollPosition runs 0.1 seconds later via Invoke, after the list items have
		// been added.
		Invoke("ResetPopupScrollPosition", 0.1f);
	}
	
	// 슬롯을 선택할 시 콜백 되는 함수 : 장수 정렬 함수...
	public void OnSelectSlot(int slotIndex)
	{
		// The popup closes first, so choosing the current sort still closes it before the early
		// return.
		scrollPopupControl_.OnClosePopup(null);
		
		if(currentSort_ == slotIndex)
			return;
		
		currentSort_ = slotIndex;
		
		if(currentSort_ == SORT_GRADE)
		{
			GlobalManager.Instance.SortGeneralListByGrade(true);	
		}
		else if(currentSort_ == SORT_MAX_GRADE)
		{
			GlobalManager.Instance.SortGeneralListByMaxGrade(true);	
		}
		else if(currentSort_ == SORT_NATION)
		{
			// Nation and class sorts sort by level first and then by nation or class.
			GlobalManager.Instance.SortGeneralListByLevel(true);	
			GlobalManager.Instance.SortGeneralListByNation(true);	
		}
		else if(currentSort_ == SORT_CLASS)
		{
			GlobalManager.Instance.SortGeneralListByLevel(true);	
			GlobalManager.Instance.SortGeneralListByClass(true);	
		}
		else if(currentSort_ == SORT_LEVEL)
		{
			GlobalManager.Instance.SortGeneralListByLevel(true);	
		}
		else if(currentSort_ == SORT_TONG)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Leadership, true);	
		}
		else if(currentSort_ == SORT_MU)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Force, true);	
		}
		else if(currentSort_ == SORT_JI)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Intellect, true);	
		}
		else if(currentSort_ == SORT_LAST)
		{
			GlobalManager.Instance.SortGeneralListByLast(true);	
		}
		else if(currentSort_ == SORT_EXP)
		{
			GlobalManager.Instance.SortGeneralListByGainExp(true);	
		}
		else if(currentSort_ == SORT_NAME)
		{
			GlobalManager.Instance.SortGeneralListByName(true);	
		}
		
		// The button label comes from the same text id offset as the popup entry, so it matches
		// the chosen slot.
		sortButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + currentSort_);		
		
		// The list is rebuilt with the same dbId and grade × 10 minimum level as in
		// SpendGeneralChangeButton.
		int minLevel = (selectedUnitInfo_.unitGrade_)*10;
		generalScrollListEx_.SetGeneralList(0, selectedUnitInfo_.dbId_, 0, gameObject, 0, minLevel);
	}

	// 뒤로가기 버튼...
	public void BackButton(GameObject button)
	{
		if(bDisableButton_ == true)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		// Hides this screen and schedules the return: ShowGeneralManageUI runs after 0.3 seconds
		// and WaitShowGeneralManageUI after another 0.3, so the corps menu is back about 0.6
		// seconds after the tap.
		isShow_ = false;
		leftSideTween_.Play(false);
		generalScrollListEx_.DismissUI();
		generalGradeUpTween_.Play(false);
		
		Invoke("ShowGeneralManageUI", 0.3f);
	}
	
	// 장수 관리 메뉴 ui 보여주기...
	public void ShowGeneralManageUI()
	{
		// Reapplies the corps manager's own current sort, since list order may have been changed
		// by this screen's sort popup.
		corpUIManager_.OnSelectSlot(corpUIManager_.currentSort_);
		corpUIManager_.SetGradeFilterBar();
		Invoke("WaitShowGeneralManageUI", 0.3f);
	}
	public void WaitShowGeneralManageUI()
	{
		corpUIManager_.sideBarType2_.Play(true);
		corpUIManager_.sideButton_.Play(true);

		stringBuilder_.Remove(0, stringBuilder_.Length);	
		// The title reads name [count/slots], such as [12/30]; the count is read after any general
		// removal in RecvGeneralGradeUpSuccess.
		corpUIManager_.sideBarNameType2_.text =  stringBuilder_.AppendFormat("{0} [{1}/{2}]",
																			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_GENERAL_MANAGEMENT),
																			GlobalManager.Instance.myGeneralUnitList_g.Count,
																			GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_).ToString();		
		
		// Reopens full info for the corps manager's selected general, not for selectedUnitInfo_.
		corpUIManager_.generalInfoRemakeControl_.ShowGeneralFullInfoGuideUI(corpUIManager_.selectedGeneralDbId_, false, null);
	}
	
	/// <summary>
	/// Invoked by name 0.1 seconds after the sort popup is filled.
	/// </summary>
	void ResetPopupScrollPosition()
	{
		scrollPopupControl_.ResetPosition();
	}
	/// <summary>
	/// Invoked by name 0.5 seconds after a button handler runs; it ends the tap lockout.
	/// </summary>
	void EnableButton()
	{
		bDisableButton_ = false;
	}
	
	/// <summary>
	/// Writes the network grade-up result into selectedUnitInfo_: new id, skill and class; level
	/// back to 1; current exp, total exp and generalUpCnt_ to 0; and 10 added to levelRemainPoint_.
	/// Then the screen is redrawn with the same steps as SetEnableUI.
	/// </summary>
	public void EndGradeUpEvent()
	{
		selectedUnitInfo_.id_						= GlobalManager.Instance.networkGeneralGradeUpInfo_g.generalId_;
		selectedUnitInfo_.useSkillId_				= GlobalManager.Instance.networkGeneralGradeUpInfo_g.skillId_;
		selectedUnitInfo_.unitClass_				= GlobalManager.Instance.networkGeneralGradeUpInfo_g.generalClass_;
		selectedUnitInfo_.level_					= 1;
		selectedUnitInfo_.currentExp_				= 0;
		selectedUnitInfo_.totalExp_					= 0;
		selectedUnitInfo_.generalUpCnt_				= 0;
		selectedUnitInfo_.levelRemainPoint_		   += 10;
		
		GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo(selectedUnitInfo_.id_);
		// The new grade is read from the general table entry for the new id instead of adding 1 to
		// the old grade.
		selectedUnitInfo_.unitGrade_			= generalInfo.grade_;
		
		// 장수 카드 셋...
		generalCardDeck_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(selectedUnitInfo_.id_), selectedUnitInfo_.unitMaxGrade_);
		generalCardDeck_.SetCardUITextByDefalt(selectedUnitInfo_);
		
		// 소비 장수 카드 숨기기...
		spendGeneralCardDeck_.gameObject.SetActive(false);
		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		currentGradeText_.text  =  stringBuilder_.AppendFormat("{0}", selectedUnitInfo_.unitGrade_).ToString();
		currentGradeStar_.spriteName = GlobalScript.GetGradeStarString(selectedUnitInfo_.unitGrade_);
		
		
		// 필요한 장수 및 아이템을 보여준다...
		needItemCash_ = 0;
		// This reset sets only the slot texts; icons for grades 4 to 6 are redrawn by the branches
		// below.
		for(int i=0; i<4; i++)
		{
			spendItemNameText_[i].text = string.Empty;
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			spendItemNameText_[i].text  =  stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NO_NEED_SPEND_EQUIP)).ToString();
		}
		
		
		if(selectedUnitInfo_.unitGrade_ == 1)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			gradeUpSpendMoneyText_.text  =  stringBuilder_.AppendFormat("{0} {1}", GlobalScript.GRADE_UP_COST_TO_2.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		}
		else if(selectedUnitInfo_.unitGrade_ == 2)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			gradeUpSpendMoneyText_.text  =  stringBuilder_.AppendFormat("{0} {1}", GlobalScript.GRADE_UP_COST_TO_3.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		}
		else if(selectedUnitInfo_.unitGrade_ == 3)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			gradeUpSpendMoneyText_.text  =  stringBuilder_.AppendFormat("{0} {1}", GlobalScript.GRADE_UP_COST_TO_4.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		}
		else if(selectedUnitInfo_.unitGrade_ == 4)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			gradeUpSpendMoneyText_.text  =  stringBuilder_.AppendFormat("{0} {1}", GlobalScript.GRADE_UP_COST_TO_5.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			spendItemNameText_[0].text  =  stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetItemName(20008)).ToString();
			
			int itemCnt = GlobalManager.Instance.GetMyItemCntById(20008);
			
			if(itemCnt > 0)
			{
				spendItemIcon_[0].spriteName = GlobalManager.Instance.GetItemIconFileName(20008);
				spendItemBgIcon_[0].spriteName = GlobalScript.GetItemGradeSlotLayoutString(4);
			}
			else
			{
				spendItemIcon_[0].spriteName = "None";
				spendItemBgIcon_[0].spriteName = "None";
				
				needItemCash_ += 25;
			}
			
			spendItemIds_[0] = 20008;			
			SetSpendItemInfo(selectedUnitInfo_);		// 등급 상승에 필요한 아이템 출력...
		}
		else if(selectedUnitInfo_.unitGrade_ == 5)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			gradeUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.GRADE_UP_COST_TO_6.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			spendItemNameText_[0].text  =  stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetItemName(20007)).ToString();
			
			int itemCnt = GlobalManager.Instance.GetMyItemCntById(20007);
			
			if(itemCnt > 0)
			{
				spendItemIcon_[0].spriteName = GlobalManager.Instance.GetItemIconFileName(20007);
				spendItemBgIcon_[0].spriteName = GlobalScript.GetItemGradeSlotLayoutString(5);
			}
			else
			{
				spendItemIcon_[0].spriteName = "None";
				spendItemBgIcon_[0].spriteName = "None";
				
				needItemCash_ += 25;
			}

			spendItemIds_[0] = 20007;
			SetSpendItemInfo(selectedUnitInfo_);		// 등급 상승에 필요한 아이템 출력...
		}
		else if(selectedUnitInfo_.unitGrade_ == 6)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			gradeUpSpendMoneyText_.text  =  stringBuilder_.AppendFormat("{0} {1}", GlobalScript.GRADE_UP_COST_TO_7.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			spendItemNameText_[0].text  =  stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetItemName(20006)).ToString();
			
			int itemCnt = GlobalManager.Instance.GetMyItemCntById(20006);
			
			if(itemCnt > 0)
			{
				spendItemIcon_[0].spriteName = GlobalManager.Instance.GetItemIconFileName(20006);
				spendItemBgIcon_[0].spriteName = GlobalScript.GetItemGradeSlotLayoutString(6);
			}
			else
			{
				spendItemIcon_[0].spriteName = "None";
				spendItemBgIcon_[0].spriteName = "None";
				
				needItemCash_ += 25;
			}
			
			spendItemIds_[0] = 20006;
			SetSpendItemInfo(selectedUnitInfo_);		// 등급 상승에 필요한 아이템 출력...
		}
		
		
		// At max grade it shows "?" and the no-more text; otherwise a grade below 7 shows grade +
		// 1, so grade 4 shows "5".
		if(selectedUnitInfo_.unitMaxGrade_ == selectedUnitInfo_.unitGrade_)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			nextGradeText_.text  =  stringBuilder_.AppendFormat("?").ToString();
			nextGradeStar_.spriteName = GlobalScript.GetGradeStarString(selectedUnitInfo_.unitGrade_);			
			gradeUpSpendMoneyText_.text  =  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_NO_MORE);
		}
		else if(selectedUnitInfo_.unitGrade_ < 7)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);	
			nextGradeText_.text  =  stringBuilder_.AppendFormat("{0}", selectedUnitInfo_.unitGrade_+1).ToString();
			nextGradeStar_.spriteName = GlobalScript.GetGradeStarString(selectedUnitInfo_.unitGrade_+1);
		}
		
		// Refreshes the field status and the main menu general info from the changed UnitInfo.
		corpUIManager_.gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus(selectedUnitInfo_.dbId_, true, true);
		corpUIManager_.gameUIManager_.menuMainUIManager_.ResetGeneralInfo();
		
		// After a mode 0 grade-up the local item list is cleared, bItemDelState_g is set, and a
		// fresh list is requested with SendItemList(0). After mode 1 only the flag is reset.
		if(bCashGradeUp_ == false)
		{
			// 아이템 다시 로드...
			GlobalManager.Instance.bItemDelState_g = true;
			GlobalManager.Instance.myItemList_g.Clear();
			
			corpUIManager_.gameUIManager_.networkManager_.SendItemList(0);		
		}
		else
		{
			bCashGradeUp_ = false;		
		}
		
	}

	/// <summary>
	/// Hides the screen without the button lockout and without scheduling the return to the corps
	/// menu that BackButton sets up.
	/// </summary>
	public void DismissUI()
	{
		isShow_ = false;
		generalScrollListEx_.DismissUI();
		generalGradeUpTween_.Play(false);
	}
}
