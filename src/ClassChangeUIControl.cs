/*
 * Runs a class-change screen: the player may place up to four generals into slots to spend, sees a
 * success rate worked out from their max grades, and confirms to send a class-change request.
 * SetEnableUI opens the screen and empties the slots, then after 0.3 s ShowClassChangeUI fills the
 * scroll list, whose clicks toggle generals in and out of the slots. The confirm popup's OK
 * callback sends the request through the network manager. RecvClassChangeSuccess must be called
 * before RecvClassChangeSuccessClassIndex, which reads the stored flag, starts the event effect
 * and removes the spent generals. EndBuildUpEvent then applies the new class and returns to
 * general management.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClassChangeUIControl : MonoBehaviour
{
	/// <summary>
	/// Sort keys: currentSort_ holds one of these, and each is also the offset from TEXT_NEW_SORT_1
	/// of its label and the row index in the sort popup, so SORT_NAME + 1 gives the 11 popup
	/// entries.
	/// </summary>
	public const int SORT_GRADE = 0;
	public const int SORT_MAX_GRADE = 1;
	public const int SORT_LAST = 2;
	public const int SORT_NATION = 3;
	public const int SORT_CLASS = 4;
	public const int SORT_LEVEL = 5;
	public const int SORT_TONG = 6;
	public const int SORT_MU = 7;
	public const int SORT_JI = 8;
	public const int SORT_EXP = 9;
	public const int SORT_NAME = 10;
	
	public GameUIManager gameUIManager_;
	public MenuCorpsUIManager corpUIManager_;
	
	public ClassChangeEventControl classChangeEventControl_;
	public ClassChangePopupControl classChangePopup_;
	
	public ScrollPopupControl scrollPopupControl_;
	public PopupControl popupControl_;
	
	public GeneralHorizontalScrollListManagerEx generalScrollListEx_;
	/// <summary>
	/// Indexed by slot in step with slotGeneralDbIds_, generalSlotOffButtonObj_ and
	/// generalSlotText_: a filled slot shows its card and hides its placeholder text.
	/// </summary>
	public CardDeckControl[] generalCardDeck_; // size 4
	
	public UIPlayTween classChangeUITween_;
	public UIPlayTween popupList_;
	public UIPlayTween leftSideTween_;
	public UIPlayTween rightSideTween_;
	
	public GameObject sortButtonObj_;
	public GameObject sort2ButtonObj_;
	public GameObject backButtonObj_; 
	public GameObject sideButtonObj_;
	public GameObject changeConfirmButtonObj_;
	public GameObject[] generalSlotOffButtonObj_; // size 4
	
	public UILabel spendGeneralDescText_;
	public UILabel rateText_;
	public UILabel selectGeneralDescText_;
	public UILabel sort1Text_;
	public UILabel sort2Text_;
	public UILabel confirmButtonText_;
	public UILabel leftSideText_;
	public UILabel rightSideText_;
	public UILabel[] generalSlotText_; // size 4
	
	/// <summary>
	/// Starts as SORT_LAST in Awake; only OnSelectSlot changes it.
	/// </summary>
	public int currentSort_;
	
	/// <summary>
	/// One debounce flag shared by every button: a click on any of them blocks all of them until
	/// EnableButton runs 0.5 s later.
	/// </summary>
	bool bDisableButton_;
	public bool isShow_;
	
	UnitInfo selectedUnitInfo_;
	
	/// <summary>
	/// General db id per slot; 0 marks an empty slot, and every check treats only values above 0 as
	/// filled.
	/// </summary>
	long[] slotGeneralDbIds_ = new long[4];
	/// <summary>
	/// Scroll-list index per slot, -1 when empty; kept apart from the db ids and used by
	/// SetGeneralSlotOff to unselect the list item.
	/// </summary>
	int[] slotGeneralIndexs_ = new int[]{-1, -1, -1, -1};
	
	/// <summary>
	/// Sort direction passed to every sort call and shown on sort2Text_; starts true.
	/// </summary>
	bool bSortDown_;
	
	/// <summary>
	/// Zero-based requested class, shifted to one-based when sent.
	/// </summary>
	int targetClassIndex_;
	/// <summary>
	/// Reply flag held for RecvClassChangeSuccessClassIndex; only the value 1 counts as success.
	/// </summary>
	int changeSuccess_;
	/// <summary>
	/// Class index from the reply, written to the unit only in EndBuildUpEvent.
	/// </summary>
	int resultClassIndex_;
	
	void Awake()
	{
		isShow_ = false;
		currentSort_ = SORT_LAST;
		bSortDown_ = true;
	}
	
	void Update()
	{
		// Escape acts as the back button only while the screen is shown, and it still goes through
		// the debounce in BackButton.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(isShow_ == true)
			{
				BackButton(null);
			}
		}
	}
		
	// Use this for initialization
	void Start ()
	{
		bDisableButton_ = false;
		
		// Setting onClick to null before adding leaves exactly one handler on the button.
		UIEventListener.Get(sortButtonObj_).onClick = null;
		UIEventListener.Get(sortButtonObj_).onClick += SortButton;
		
		UIEventListener.Get(sort2ButtonObj_).onClick = null;
		UIEventListener.Get(sort2ButtonObj_).onClick += SortButton2;
		
		UIEventListener.Get(changeConfirmButtonObj_).onClick = null;
		UIEventListener.Get(changeConfirmButtonObj_).onClick += ChangeConfirmButton;
		
		// The slot-off buttons are cleared in the loop but bound one by one afterward, because
		// each handler hard-codes its slot index.
		for(int i=0; i<4; i++)
		{
			UIEventListener.Get(generalSlotOffButtonObj_[i]).onClick = null;
			
			generalSlotText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SPEND_GENERAL);
		}
		
		UIEventListener.Get(generalSlotOffButtonObj_[0]).onClick += GeneralSlotOffButton1;
		UIEventListener.Get(generalSlotOffButtonObj_[1]).onClick += GeneralSlotOffButton2;
		UIEventListener.Get(generalSlotOffButtonObj_[2]).onClick += GeneralSlotOffButton3;
		UIEventListener.Get(generalSlotOffButtonObj_[3]).onClick += GeneralSlotOffButton4;
		
		// 정렬
		sort1Text_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_3);
		
		// 전직 시도
		confirmButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_CLASS_CHANGE);
		
		// 무장 선택 시 동급만 선택 가능
		spendGeneralDescText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_CHANGE_NEED_SAME_GRADE);
		
		// 무장 선택 필요 없이 바로 전직 시도 가능
		selectGeneralDescText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DONT_GENERAL_DESC);
	}
	
	/// <summary>
	/// Opens the screen for unitInfo and the zero-based targetClass, empties all four slots, shows
	/// a 0% rate, and builds the header texts; the scroll list is filled 0.3 s later by
	/// ShowClassChangeUI.
	/// </summary>
	public void SetEnableUI(UnitInfo unitInfo, int targetClass)
	{
		bDisableButton_ = false;
		
		classChangeUITween_.Play(true);
		isShow_ = true;
		
		UIEventListener.Get(backButtonObj_).onClick = null;
		UIEventListener.Get(backButtonObj_).onClick += BackButton;
		
		UIEventListener.Get(sideButtonObj_).onClick = null;
		UIEventListener.Get(sideButtonObj_).onClick += SideButton;
		
		gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = string.Empty;
		gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = string.Empty;
		
		selectedUnitInfo_ = unitInfo;
		targetClassIndex_ = targetClass;
		
		if(bSortDown_ == true)
		{
			sort2Text_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_DOWN);
		}
		else
		{
			sort2Text_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_UP);
		}
		
		for(int i=0; i<4; i++)
		{
			generalCardDeck_[i].gameObject.SetActive(false);
			generalSlotText_[i].gameObject.SetActive(true);
			
			slotGeneralDbIds_[i] = 0;
			slotGeneralIndexs_[i] = -1;
		}
		
		// The string builder is shared through gameUIManager_, so it is emptied before each use or
		// the texts would run together.
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		rateText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} 0%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_CHANGE_RATE)).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		leftSideText_.text = gameUIManager_.stringBuilder_.AppendFormat("[ {0} ] {1}", selectedUnitInfo_.generalName_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_CLASS_CHANGE)).ToString();
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// Class names are looked up by offset from TEXT_CLASS_SOLDIER, so targetClass 0 gives the
		// first class name.
		rightSideText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + targetClass), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_CHANGE_TRY)).ToString();
		
		Invoke("ShowClassChangeUI", 0.3f);
	}
	
	void ShowClassChangeUI()
	{
		// Only the recent-order sort is reapplied when the screen opens; for any other key the
		// global list keeps its current order.
		if(currentSort_ == 2) // 최근 정렬
		{
			GlobalManager.Instance.SortGeneralListByLast(bSortDown_);
		}
		
		leftSideTween_.Play(true);
		rightSideTween_.Play(true);
		
		// Lists generals for the selected unit, passing its db id and max grade, with this object
		// as the receiver of list callbacks.
		generalScrollListEx_.SetGeneralList(2, selectedUnitInfo_.dbId_, 0, this.gameObject, selectedUnitInfo_.unitMaxGrade_, 0);
	}
	
	/// <summary>
	/// Hides the screen and list without the side tweens or the return to general management that
	/// BackButton and EndBuildUpEvent perform.
	/// </summary>
	public void DismissUI()
	{
		isShow_ = false;
		classChangeUITween_.Play(false);
		
		generalScrollListEx_.DismissUI();
	}
	
	/// <summary>
	/// Adds a bonus for each filled slot by that general's max grade: 7 or more gives 25, 6 gives
	/// 9, 5 gives 6, 4 gives 3, 3 or less gives 1. Grades 7, 6 and 4 give 25 + 9 + 3 = 37%, and
	/// four grade-7 generals give 100%. A slot whose general is not found adds nothing.
	/// </summary>
	void ResetRateText()
	{
		int addRate = 0;
		int totalRate = 0;
		
		for(int i=0; i<4; i++)
		{
			if(slotGeneralDbIds_[i] > 0)
			{
				UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo(slotGeneralDbIds_[i]);
				if(unitInfo != null)
				{
					if(unitInfo.unitMaxGrade_ >= 7)
					{
						addRate = 25;
					}
					else if(unitInfo.unitMaxGrade_ == 6)
					{
						addRate = 9;
					}
					else if(unitInfo.unitMaxGrade_ == 5)
					{
						addRate = 6;
					}
					else if(unitInfo.unitMaxGrade_ == 4)
					{
						addRate = 3;
					}
					else if(unitInfo.unitMaxGrade_ <= 3)
					{
						addRate = 1;
					}
					
					totalRate += addRate;
				}
			}
		}
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		rateText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_CHANGE_RATE), totalRate).ToString();
	}
	
	// 무장 목록 선택 시
	public void OnGeneralListItemClick(long generalDbId)
	{
		bool bFind = false;
		
		// 덱 슬롯에 빼기
		for(int i=0; i<4; i++)
		{
			if(slotGeneralDbIds_[i] == generalDbId)
			{
				slotGeneralDbIds_[i] = 0;
				generalCardDeck_[i].gameObject.SetActive(false);
				generalSlotText_[i].gameObject.SetActive(true);
				
				bFind = true;
				break;
			}
		}
		
		if(bFind == false)
		{
			// 덱 슬롯이 여유가 있으면 넣기
			for(int i=0; i<4; i++)
			{
				if(slotGeneralDbIds_[i] <= 0)
				{
					slotGeneralDbIds_[i] = generalDbId;
					
					UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);
					if(unitInfo != null)
					{
						generalCardDeck_[i].SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitInfo.id_), unitInfo.unitMaxGrade_);
						generalCardDeck_[i].SetCardUITextByDefalt(unitInfo);
					
						generalCardDeck_[i].gameObject.SetActive(true);
						generalSlotText_[i].gameObject.SetActive(false);
					}
					
					break;
				}
			}
		}
		
		ResetRateText();
	}
	
	/// <summary>
	/// Toggles a list index with the same first-free-slot rule as OnGeneralListItemClick: a known
	/// index is cleared to -1, a new one fills the first entry that is -1. With all four taken,
	/// nothing changes.
	/// </summary>
	public void OnGeneralListItemClickSendSlot(int slotIndex)
	{
		bool bFind = false;
		
		for(int i=0; i<4; i++)
		{
			if(slotGeneralIndexs_[i] == slotIndex)
			{
				slotGeneralIndexs_[i] = -1;
				bFind = true;
				break;
			}
		}
		if(bFind == false)
		{
			for(int i=0; i<4; i++)
			{
				if(slotGeneralIndexs_[i] <= -1)
				{
					slotGeneralIndexs_[i] = slotIndex;
					break;
				}
			}
		}
	}
	
	// 전직 무장 교체 시
	public void OnSelectChangeClass(int classIndex)
	{
		targetClassIndex_ = classIndex;
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		rightSideText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + targetClassIndex_), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_CHANGE_TRY)).ToString();
	}
	
	public void SideButton(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		// Opens the class-choice popup for the selected unit with this object as receiver.
		classChangePopup_.SetClassChangePopup(selectedUnitInfo_, this.gameObject);
	}

	/// <summary>
	/// Closes the screen with the side tweens and list, then hands back to the general management
	/// UI after 0.3 s.
	/// </summary>
	public void BackButton(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		isShow_ = false;
		
		leftSideTween_.Play(false);
		rightSideTween_.Play(false);
		
		generalScrollListEx_.DismissUI();
		classChangeUITween_.Play(false);
		
		Invoke("ShowGeneralManageUI", 0.3f);
	}
	
	/// <summary>
	/// Restores the corps list and grade filter first; the side bar appears 0.3 s later, so the
	/// whole return takes 0.6 s after BackButton or EndBuildUpEvent.
	/// </summary>
	public void ShowGeneralManageUI()
	{
		corpUIManager_.OnSelectSlot(corpUIManager_.currentSort_);
		corpUIManager_.SetGradeFilterBar(); // 1~N성급
		
		Invoke("WaitShowGeneralManageUI", 0.3f);
	}
	
	void WaitShowGeneralManageUI()
	{
		// 용병단 무장 관리
		corpUIManager_.sideBarType2_.Play(true);
		
		// 오른쪽 우측 버튼
		corpUIManager_.sideButton_.Play(true);
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// Shows owned generals over the slot limit, such as "[12/30]"; after a class change the
		// count already leaves out the generals removed in RecvClassChangeSuccessClassIndex.
		corpUIManager_.sideBarNameType2_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} [{1}/{2}]",
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_GENERAL_MANAGEMENT), GlobalManager.Instance.myGeneralUnitList_g.Count, GlobalManager.Instance.myAvatarInfo_g.generalSlotCnt_).ToString();
		
		corpUIManager_.generalInfoRemakeControl_.ShowGeneralFullInfoGuideUI(corpUIManager_.selectedGeneralDbId_, false, null);
	}
	
	public void ChangeConfirmButton(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		// Any single filled slot is enough to take the normal confirm path below.
		bool bSlot = false;
		for(int i=0; i<4; i++)
		{
			if(slotGeneralDbIds_[i] > 0)
			{
				bSlot = true;
			}
		}
		
		if(bSlot == false)
		{
			//내용: 무장을 선택하지 않으면 $쪽이 되며 전직에 성공할 확률은 몹시 낮습니다. 진행하시겠습니까?
			//제목: 전직 호위 무장
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_CLASS_CHANGE),
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_CHANGE_NO_GENERAL), this.gameObject, true,
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
			return;
		}

		//카드를 파괴하고 전직하시겠습니까?
		//전직 호위 무장
		popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_CLASS_CHANGE),
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_CHANGE_CONFIRM), this.gameObject, false,
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnPopupGrowOK", "OnCancelButton");
	}
	
	/// <summary>
	/// Sends the unit's db id, the target class converted to one-based (index 2 is sent as 3), and
	/// the four slot ids, with 0 for an empty slot. This object is set as the network handler first
	/// so the replies reach it.
	/// </summary>
	public void OnPopupGrowOK()
	{
		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		
		gameUIManager_.networkManager_.SendChangeClass(selectedUnitInfo_.dbId_, (byte) (targetClassIndex_ + 1), slotGeneralDbIds_[0], slotGeneralDbIds_[1], slotGeneralDbIds_[2], slotGeneralDbIds_[3]);
	}
	
	public void OnConfirmButton()
	{
	}
	
	public void OnCancelButton()
	{
	}

	/// <summary>
	/// Each of the four wrappers debounces and then empties its own fixed slot, 0 through 3.
	/// </summary>
	public void GeneralSlotOffButton1(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		SetGeneralSlotOff(0);
	}
	
	public void GeneralSlotOffButton2(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		SetGeneralSlotOff(1);
	}
	
	public void GeneralSlotOffButton3(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		SetGeneralSlotOff(2);
	}
	
	public void GeneralSlotOffButton4(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		SetGeneralSlotOff(3);
	}
	
	/// <summary>
	/// Tells the scroll list to unselect this slot's general by db id and by list index, then
	/// clears both arrays. The list calls must come first because they read the values being
	/// cleared.
	/// </summary>
	void SetGeneralSlotOff(int index)
	{
		generalScrollListEx_.FindGeneralDbId(slotGeneralDbIds_[index]);
		generalScrollListEx_.FindGeneralIndexAndUnSelect(slotGeneralIndexs_[index]);
		
		slotGeneralDbIds_[index] = 0;
		slotGeneralIndexs_[index] = -1;
		
		generalCardDeck_[index].gameObject.SetActive(false);
		generalSlotText_[index].gameObject.SetActive(true);
		
		ResetRateText();
	}
	
	/// <summary>
	/// Stored only; it is used by the next RecvClassChangeSuccessClassIndex call.
	/// </summary>
	public void RecvClassChangeSuccess(int success)
	{
		changeSuccess_ = success;
	}

	/// <summary>
	/// The event effect is given the requested targetClassIndex_, while the class index from the
	/// reply is kept for EndBuildUpEvent.
	/// </summary>
	public void RecvClassChangeSuccessClassIndex(int classIndex)
	{
		resultClassIndex_ = classIndex;
		
		bool bSuccess = false;
		if(changeSuccess_ == 1)
		{
			bSuccess = true;
		}
		
		// 이벤트 연출
		classChangeEventControl_.SetEventInfo(selectedUnitInfo_, bSuccess, targetClassIndex_);
		
		// 중복되지 않게 소모된 무장들은 보유 목록에서 제거한다.
		for(int i=0; i<generalScrollListEx_.selectedGeneralDbIdList_.Count; i++)
		{
			if(generalScrollListEx_.selectedGeneralDbIdList_[i] != 0)
			{
				for(int j=0; j<GlobalManager.Instance.myGeneralUnitList_g.Count; j++)
				{
					if(GlobalManager.Instance.myGeneralUnitList_g[j].dbId_ == generalScrollListEx_.selectedGeneralDbIdList_[i])
					{
						// Removes one match per id and then breaks, so j is never used again after
						// the list shifts.
						GlobalManager.Instance.myGeneralUnitList_g.RemoveAt(j);
						break;
					}
				}
			}
		}
		
		corpUIManager_.gameUIManager_.myInfoManager_.UpdateCash();
	}
	
	/// <summary>
	/// Applies the reply's class to the unit, then performs the same teardown as BackButton but
	/// without the debounce check.
	/// </summary>
	public void EndBuildUpEvent()
	{
		selectedUnitInfo_.unitClass_ = resultClassIndex_;
		
		isShow_ = false;
		
		leftSideTween_.Play(false);
		rightSideTween_.Play(false);
		
		generalScrollListEx_.DismissUI();
		classChangeUITween_.Play(false);
		
		Invoke("ShowGeneralManageUI", 0.3f);
	}
	
	public void SortButton(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		// Opens the sort popup, whose row index equals the sort constant; the chosen row is passed
		// by name to OnSelectSlot.
		popupList_.Play(true);
		
		scrollPopupControl_.SetMessageReceiver(this.gameObject);
		scrollPopupControl_.SetPopupTitle(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TITLE));
		
		List<string> textList = new List<string>();
		for(int i=0; i<SORT_NAME+1; i++)
		{
			string sort = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + i);
			textList.Add(sort);
		}
		
		scrollPopupControl_.AddPopupListItem(textList, "OnSelectSlot");
		
		// The slots are emptied as soon as the popup opens, even if no sort is picked afterward.
		for(int i=0; i<4; i++)
		{
			generalCardDeck_[i].gameObject.SetActive(false);
			generalSlotText_[i].gameObject.SetActive(true);
			
			slotGeneralDbIds_[i] = 0;
			slotGeneralIndexs_[i] = -1;
		}
		
		ResetRateText();
		
		// The popup is scrolled back to its start 0.1 s after its items are added.
		Invoke("ResetPopupScrollPosition", 0.1f);
	}
	
	public void SortButton2(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		// Flips the direction, reapplies the current key in that order, and rebuilds the list.
		bSortDown_ = !bSortDown_;
		if(bSortDown_ == true)
		{
			sort2Text_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_DOWN);
		}
		else
		{
			sort2Text_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_UP);
		}
		
		// Each constant maps to exactly one sort call; 6 to 8 share the ability sort with
		// different keys, and a value outside 0 to 10 sorts nothing.
		if(currentSort_ == 0) // 성급 정렬
		{
			GlobalManager.Instance.SortGeneralListByGrade(bSortDown_);
		}
		else if(currentSort_ == 1) // 최대 성급 정렬
		{
			GlobalManager.Instance.SortGeneralListByMaxGrade(bSortDown_);
		}
		else if(currentSort_ == 3) // 국가 정렬
		{
			GlobalManager.Instance.SortGeneralListByNation(bSortDown_);
		}
		else if(currentSort_ == 4) // 병력 정렬
		{
			GlobalManager.Instance.SortGeneralListByClass(bSortDown_);
		}
		else if(currentSort_ == 5) // 레벨 정렬
		{
			GlobalManager.Instance.SortGeneralListByLevel(bSortDown_);
		}
		else if(currentSort_ == 6) // 통
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Leadership, bSortDown_);
		}
		else if(currentSort_ == 7) // 무
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Force, bSortDown_);
		}
		else if(currentSort_ == 8) // 지
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Intellect, bSortDown_);
		}
		else if(currentSort_ == 2) // 최근 정렬
		{
			GlobalManager.Instance.SortGeneralListByLast(bSortDown_);
		}
		else if(currentSort_ == 9) // 무장 경험치 순
		{
			GlobalManager.Instance.SortGeneralListByGainExp(bSortDown_);
		}
		else if(currentSort_ == SORT_NAME) // 무장 이름순
		{
			GlobalManager.Instance.SortGeneralListByName(bSortDown_);
		}
		
		sort1Text_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + currentSort_);
		
		// The rebuilt list comes out in a new order, so the slots and their stored list indices
		// are cleared along with it.
		for(int i=0; i<4; i++)
		{
			generalCardDeck_[i].gameObject.SetActive(false);
			generalSlotText_[i].gameObject.SetActive(true);
			
			slotGeneralDbIds_[i] = 0;
			slotGeneralIndexs_[i] = -1;
		}
		
		ResetRateText();
		
		generalScrollListEx_.SetGeneralList(2, selectedUnitInfo_.dbId_, 0, this.gameObject, selectedUnitInfo_.unitMaxGrade_, 0);
	}
	
	/// <summary>
	/// Closes the popup, stores the new key, sorts by it in the current direction, updates the
	/// label and rebuilds the list.
	/// </summary>
	public void OnSelectSlot(int slotIndex)
	{
		scrollPopupControl_.OnClosePopup(null);
		
		// Picking the sort already in use skips sorting and only rebuilds the list, since the slots were emptied.
		if(currentSort_ == slotIndex)
		{
			generalScrollListEx_.SetGeneralList(2, selectedUnitInfo_.dbId_, 0, this.gameObject, selectedUnitInfo_.unitMaxGrade_, 0);
			return;
		}
		
		currentSort_ = slotIndex;
		
		if(currentSort_ == 0) // 성급 정렬
		{
			GlobalManager.Instance.SortGeneralListByGrade(bSortDown_);
		}
		else if(currentSort_ == 1) // 최대 성급 정렬
		{
			GlobalManager.Instance.SortGeneralListByMaxGrade(bSortDown_);
		}
		else if(currentSort_ == 3) // 국가 정렬
		{
			GlobalManager.Instance.SortGeneralListByNation(bSortDown_);
		}
		else if(currentSort_ == 4) // 병력 정렬
		{
			GlobalManager.Instance.SortGeneralListByClass(bSortDown_);
		}
		else if(currentSort_ == 5) // 레벨 정렬
		{
			GlobalManager.Instance.SortGeneralListByLevel(bSortDown_);
		}
		else if(currentSort_ == 6) // 통
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Leadership, bSortDown_);
		}
		else if(currentSort_ == 7) // 무
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Force, bSortDown_);
		}
		else if(currentSort_ == 8) // 지
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Intellect, bSortDown_);
		}
		else if(currentSort_ == 2) // 최근 정렬
		{
			GlobalManager.Instance.SortGeneralListByLast(bSortDown_);
		}
		else if(currentSort_ == 9) // 무장 경험치 순
		{
			GlobalManager.Instance.SortGeneralListByGainExp(bSortDown_);
		}
		else if(currentSort_ == SORT_NAME) // 무장 이름순
		{
			GlobalManager.Instance.SortGeneralListByName(bSortDown_);
		}
		
		// The label offset matches the popup row, so the shown name is the one the player picked.
		sort1Text_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + currentSort_);
		
		generalScrollListEx_.SetGeneralList(2, selectedUnitInfo_.dbId_, 0, this.gameObject, selectedUnitInfo_.unitMaxGrade_, 0);
	}
	
	void ResetPopupScrollPosition()
	{
		scrollPopupControl_.ResetPosition();
	}
	
	/// <summary>
	/// Ends the 0.5 s debounce started by any button.
	/// </summary>
	void EnableButton()
	{
		bDisableButton_ = false;
	}
}
