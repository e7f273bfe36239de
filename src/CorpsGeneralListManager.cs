/*
 * Builds and shows a scrolling grid of the player's generals, four to a row, filtered by lock
 * state and grade; in sale state it also drops locked generals, world-team members and team
 * members. SetGeneralList fills generalDbIdList_ and, 0.1 s later, ShowGeneralList sets the wrap
 * bounds and draws the four row objects through SetItemData, which the wrap content also calls as
 * rows are reused. In sale state, clicks toggle entries in two selection lists, each capped at
 * ten. The slot list drives the highlights and the count sent to pReceiver_, and
 * GetGeneralSalePrice totals the db-id list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorpsGeneralListManager : MonoBehaviour {

	public GameUIManager gameUIManager_;
	public UIWrapContent generalWrapContent_;
	public UIPlayTween generalListTween_;
	public UIPlayTween generalScrollBarTween_;
	public UIScrollView generalListPanel_;

	/// <summary>
	/// Filtered db ids in display order; list position p appears at row p/4, column p%4, and slot
	/// selections store that position.
	/// </summary>
	public List<long> generalDbIdList_ = new List<long>();

	/// <summary>
	/// List positions picked in sale state; SetItemData reads it for the highlight.
	/// selectedGeneralDbIdList_ is filled separately by OnGeneralClickGeneralDbId.
	/// </summary>
	public List<int> selectedGeneralSlotList_= new List<int>();
	public List<long> selectedGeneralDbIdList_ = new List<long>();
	public GameObject[] corpsTableObj_;
	/// <summary>
	/// Scroll reset values; the clip offset is the negation of the position, so the visible area
	/// stays put when the list is moved back to the top.
	/// </summary>
	private Vector3 listPosition_ = new Vector3 (0f, 170f, 0f);
	private Vector2 offSetPosition_ = new Vector2 (0f, -170f);

	public GameObject pReceiver_;

	private bool isShow_;

	public const int NormalState = 0;
	public const int SaleState = 1;
	public const int TeamState = 2;
	public const int GuideState = 3;
	public const int WorldTeamState = 4;
	/// <summary>
	/// One of the state constants; SetItemData reads it for the cost text and the click handlers
	/// read it for sale selection.
	/// </summary>
	private int generalListUseState_;
	private int teamSlot_;
	private int currentSelectSlotIndex_;
	
	void Awake () {
		isShow_ = false;
		currentSelectSlotIndex_ = 0;
		// The wrap content calls SetItemData whenever it reuses a row object, passing the row's
		// real index, which is zero or negative.
		generalWrapContent_.onInitializeItem = SetItemData;
	}

	/// <summary>
	/// Rebuilds the list and clears both selections. A gradeFilter of 0 or less keeps every grade,
	/// and bShowLockGeneral false drops locked generals. Sale state also skips a general that is
	/// locked, has a worldTeamIndex_ above zero, or has a positive value in any of its first five
	/// team indexes.
	/// </summary>
	public void SetGeneralList(int state, int teamSlot, bool bShowLockGeneral, int gradeFilter) {
		generalListUseState_ = state;
		teamSlot_ = teamSlot;
		currentSelectSlotIndex_ = 0;
		selectedGeneralSlotList_.Clear();
		selectedGeneralDbIdList_.Clear();
		generalDbIdList_.Clear();

		for (int i=0; i<GlobalManager.Instance.myGeneralUnitList_g.Count; i++) {
			UnitInfo unitInfo = GlobalManager.Instance.myGeneralUnitList_g [i];
			if (unitInfo != null) {
				if (!bShowLockGeneral && unitInfo.bLock_)
					continue;
				if (gradeFilter > 0 && gradeFilter != unitInfo.unitGrade_)
					continue;
			}
			if (state == SaleState) {
				if (unitInfo.bLock_)
					continue;
				if (unitInfo.worldTeamIndex_ > 0)
					continue;
				bool bInTeam = false;
				for (int j=0; j<5; j++) {
					if (unitInfo.teamIndex_[j] > 0) {
						bInTeam = true;
						break;
					}
				}
				if (bInTeam)
					continue;
			}
			generalDbIdList_.Add (unitInfo.dbId_);
		}
		Invoke ("ShowGeneralList", 0.1f);
	}

	private void ShowGeneralList() {
		Debug.Log ("generalDbIdList_.Count : " + generalDbIdList_.Count);
		generalListTween_.Play (true);
		
		if (generalDbIdList_.Count > 0) {
			// Rows run at negative indexes, so minIndex is minus the row count: 9 generals give
			// 9/4 = 2, plus 1 for the remainder, so minIndex is -3.
			int maxIndex = generalDbIdList_.Count/4;
			if ((generalDbIdList_.Count % 4) > 0) {
				maxIndex += 1;
			}
			generalWrapContent_.minIndex = maxIndex * -1; 
		}
		else
			generalWrapContent_.minIndex = -1;
		
		// Naming the rows 0 to 3 lets SortAlphabetically put them in index order before
		// WrapContent positions them.
		for (int i=0; i<4; i++) {
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			
			corpsTableObj_[i].name = gameUIManager_.stringBuilder_.AppendFormat("{0}", i).ToString();
		}
		
		generalWrapContent_.SortAlphabetically();
		generalWrapContent_.WrapContent();
		generalListPanel_.Scroll(0f);
		
		generalListPanel_.gameObject.transform.localPosition = listPosition_;
		generalListPanel_.panel.clipOffset = offSetPosition_;
		
		isShow_ = true;
		
		// Draws the first screen directly with real indexes 0, -1, -2, -3.
		for (int i=0; i<4; i++) {
			SetItemData(corpsTableObj_[i], i, i * -1);
		}
	}
	
	public void DismissUI() {
		if (isShow_) {
			isShow_ = false;
			generalListTween_.Play (false);
		}
	}

	/// <summary>
	/// Fills one row's four cards from dataIndex = -realIndex; realIndex -2 shows positions 8 to
	/// 11. A position past the list end gets an empty card with id and index 0, and an id with no
	/// unit info shows a card back. A real unit gets this object as its click receiver, its
	/// highlight and lock icon, and cost text flagged by team membership in team states, or default
	/// text otherwise.
	/// </summary>
	private void SetItemData(GameObject go, int wrapIndex, int realIndex){
		int dataIndex = realIndex * -1;
		CorpsListTableControl slotTableControl = go.GetComponent<CorpsListTableControl> ();
		for (int i=0; i<4; i++) {
			if ((dataIndex*4 + i) >= generalDbIdList_.Count) {
				slotTableControl.cardDeckControl_[i].SetCardImage ("Empty", 0);
				UnitInfo ownerUnitData_ = null;
				slotTableControl.cardDeckControl_[i].SetCardUITextByDefalt(ownerUnitData_);
				slotTableControl.cardDeckControl_[i].selectImage_.color = new Color(1f, 1f, 1f, 0f);
				slotTableControl.cardDeckControl_[i].lockIcon_.gameObject.SetActive(false);
				slotTableControl.cardDeckControl_[i].SetGeneralData(0, 0);
			}
			else {
				UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo(generalDbIdList_[(dataIndex*4 + i)]);
				if (unitInfo == null) {
					slotTableControl.cardDeckControl_[i].SetCardImage ("CardBackImage", 0);
					slotTableControl.cardDeckControl_[i].SetCardUITextByDefalt(unitInfo);
					slotTableControl.cardDeckControl_[i].selectImage_.color = new Color(1f, 1f, 1f, 0f);
					slotTableControl.cardDeckControl_[i].lockIcon_.gameObject.SetActive(false);
					slotTableControl.cardDeckControl_[i].SetGeneralData(0, 0);
				}
				else {
					slotTableControl.cardDeckControl_[i].gameObject.GetComponent<ScrollItemEventHandler>().pReciver_ = gameObject;
					slotTableControl.cardDeckControl_[i].SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitInfo.id_), unitInfo.unitMaxGrade_);
					slotTableControl.cardDeckControl_[i].SetGeneralData(unitInfo.dbId_, (dataIndex*4 + i));
					if (IsHaveSlot(dataIndex*4 + i))
						slotTableControl.cardDeckControl_[i].selectImage_.color = new Color(1f, 1f, 1f, 1f);
					else
						slotTableControl.cardDeckControl_[i].selectImage_.color = new Color(1f, 1f, 1f, 0f);
					if (unitInfo.bLock_)
						slotTableControl.cardDeckControl_[i].lockIcon_.gameObject.SetActive(true);
					else
						slotTableControl.cardDeckControl_[i].lockIcon_.gameObject.SetActive(false);
					if (generalListUseState_ == TeamState) {
						if (IsInTeamSlot(teamSlot_, unitInfo.dbId_)) {
							slotTableControl.cardDeckControl_[i].SetCardUITextByCost(unitInfo, true);
						}
						else
							slotTableControl.cardDeckControl_[i].SetCardUITextByCost(unitInfo, false);
					}
					else if (generalListUseState_ == WorldTeamState) {
						if (unitInfo.worldTeamIndex_ > 0)
							slotTableControl.cardDeckControl_[i].SetCardUITextByCost(unitInfo, true);
						else
							slotTableControl.cardDeckControl_[i].SetCardUITextByCost(unitInfo, false);
					}
					else {
						slotTableControl.cardDeckControl_[i].SetCardUITextByDefalt(unitInfo);
					}
				}
			}
		}
	}

	public void SetReceiver (GameObject receiver) {
		pReceiver_ = receiver;
	}

	public void OnGeneralClickIndex(int slotIndex) {
		Debug.Log ("OnGeneralClickIndex : " + slotIndex);
		if (generalListUseState_ == SaleState) {
			// Maps the list position to an on-screen card. Position 18 gives row 4, which wraps to
			// 0, and column 2, so the first row object returned by GetComponentsInChildren is
			// highlighted.
			int yPosition = slotIndex / 4;
			if (yPosition > 3) {
				yPosition = yPosition % 4;
			}
			int xPosition = slotIndex % 4;
			Debug.Log ("yPosition : " + yPosition);
			Debug.Log ("xPosition : " + xPosition);
			if (IsHaveSlot(slotIndex)) {
				CorpsListTableControl[] slotTable = generalWrapContent_.GetComponentsInChildren<CorpsListTableControl>();
				slotTable[yPosition].cardDeckControl_[xPosition].selectImage_.color = new Color(1f, 1f, 1f, 0f);
				RemoveSlotIndex(slotIndex);
			}
			else {
				// Adding stops at ten selections; removing is always allowed.
				if (selectedGeneralSlotList_.Count >= 10)
					return;
				CorpsListTableControl[] slotTable = generalWrapContent_.GetComponentsInChildren<CorpsListTableControl>();
				slotTable[yPosition].cardDeckControl_[xPosition].selectImage_.color = new Color(1f, 1f, 1f, 1f);
				selectedGeneralSlotList_.Add(slotIndex);
			}
			if (pReceiver_)
				pReceiver_.SendMessage("OnChangeSelectedGeneralCnt", selectedGeneralSlotList_.Count);
		}
		else {
			currentSelectSlotIndex_ = slotIndex;
		}
	}

	/// <summary>
	/// Redraws the four rows as first shown, so lock icons pick up changed unit data.
	/// </summary>
	public void ChangeLockImage() {
		for (int i=0; i<4; i++) {
			SetItemData(corpsTableObj_[i], i, i * -1);
		}
	}

	public void OnGeneralClickGeneralDbId(long generalDbId) {
		Debug.Log ("OnGeneralClickGeneralDbId : " + generalDbId);
		Debug.Log ("generalListUseState_ : " + generalListUseState_);
		if (generalListUseState_ == SaleState) {
			if (IsHaveDbId(generalDbId)) {
				RemoveDbId(generalDbId);
			}
			else {
				if (selectedGeneralDbIdList_.Count >= 10)
					return;
				selectedGeneralDbIdList_.Add(generalDbId);
			}
		}
	}

	bool IsHaveSlot(int slotIndex) {
		for (int i=0; i<selectedGeneralSlotList_.Count; i++) {
			if (selectedGeneralSlotList_[i] == slotIndex)
				return true;
		}
		return false;
	}

	void RemoveSlotIndex(int slotIndex) {
		for (int i=0; i<selectedGeneralSlotList_.Count; i++) {
			if (selectedGeneralSlotList_[i] == slotIndex)
				selectedGeneralSlotList_.RemoveAt(i);
		}
	}

	bool IsHaveDbId(long dbId) {
		for (int i=0; i<selectedGeneralDbIdList_.Count; i++) {
			if (selectedGeneralDbIdList_[i] == dbId)
				return true;
		}
		return false;
	}

	void RemoveDbId(long dbId) {
		for (int i=0; i<selectedGeneralDbIdList_.Count; i++) {
			if (selectedGeneralDbIdList_[i] == dbId)
				selectedGeneralDbIdList_.RemoveAt(i);
		}
	}

	public void ClearSelectedGeneral() {
		selectedGeneralSlotList_.Clear();
		selectedGeneralDbIdList_.Clear();
	}

	/// <summary>
	/// Compares only the first four general ids of formation teamSlot.
	/// </summary>
	bool IsInTeamSlot(int teamSlot, long dbId) {
		for (int i=0; i<4; i++) {
			if (GlobalManager.Instance.myAvatarInfo_g.teamFormations_[teamSlot].generalDbIds_[i] == dbId) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each general is worth floor(grade × level × price_ / 100 × build-up factor + grade × 500).
	/// For grade 3, level 10, price_ 100 and build-up 2: 30 × 1.5 = 45, plus 1500, gives 1545. Ids
	/// with no unit info add nothing.
	/// </summary>
	public int GetGeneralSalePrice() {
		int totalPrice = 0;
		for (int i=0; i<selectedGeneralDbIdList_.Count; i++) {
			UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo (selectedGeneralDbIdList_[i]);
			if (unitInfo != null) {
				int price = 0;
				float fPrice = (float)unitInfo.unitGrade_ * (float)unitInfo.level_ * unitInfo.price_ / 100f * GetPriceBuildUpFactor(unitInfo.generalUpCnt_) + unitInfo.unitGrade_ * 500f; 
				price = (int) System.Math.Floor (fPrice);
				totalPrice += price;
			}
		}
		return totalPrice;
	}

	/// <summary>
	/// Build-ups 0 and 1 give 1, and each further step adds 0.5, reaching 5 at 9; any other value
	/// gives 1.
	/// </summary>
	float GetPriceBuildUpFactor(int buildUp) {
		if (buildUp == 0) {
			return 1;
		}
		else if (buildUp == 1) {
			return 1;
		}
		else if (buildUp == 2) {
			return 1.5f;
		}
		else if (buildUp == 3) {
			return 2;
		}
		else if (buildUp == 4) {
			return 2.5f;
		}
		else if (buildUp == 5) {
			return 3;
		}
		else if (buildUp == 6) {
			return 3.5f;
		}
		else if (buildUp == 7) {
			return 4;
		}
		else if (buildUp == 8) {
			return 4.5f;
		}
		else if (buildUp == 9) {
			return 5;
		}
		return 1;
	}
}
