/*
 * Fills a scroll table with card objects for the player's owned general units, or with guide-book
 * entries, and tracks which cards are selected. SetUseState sets the mode, grade filter and lock
 * visibility and clears any selection. FirstAddGeneralItem then builds the first page from
 * GlobalManager.Instance.myGeneralUnitList_g. Dragging past the bottom calls AddGeneralItem, which
 * continues from loadPosition_, and RemoveItem destroys every card and rewinds that offset. In
 * sale mode, clicks toggle selections capped at 10 and GetGeneralSalePrice prices the selected db
 * ids; in other modes, clicks are stored or forwarded to pReceiver_ through SendMessage.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

using CsProtoBuf.ReturnCode;
using CsProtoBuf.Common;
using CsProtoBuf.ClientMessage;
using CsProtoBuf.ClientNotify;

public class GeneralScrollListManager : MonoBehaviour {

	/// <summary>
	/// Target of the SendMessage notifications; while it is unset, those notifications are skipped.
	/// </summary>
	public GameObject pReceiver_;
	/// <summary>
	/// Spawned cards in load order. Each card gets its index in this list through SetGeneralData,
	/// and OnGeneralClickIndex uses that index to find it again.
	/// </summary>
	public List<GameObject> generalItemList_ = new List<GameObject>();

	public AlphaFadeControl alphaControl_;
	public UITable table_ = null;
	public UIScrollView generalListPanel_ = null;
	public UIScrollBar scrollBar_;
	public GameObject generalItem_ = null;

	/// <summary>
	/// Stays true until the first AddGeneralGuideBook resets the scroll position, so that reset
	/// happens once.
	/// </summary>
	private bool isFirstScrollBarUpdate_;

	private int currentSelectSlotIndex_;

	/// <summary>
	/// Index into myGeneralUnitList_g where the next page scan starts; every load stops once
	/// loadPosition_ + i reaches 500.
	/// </summary>
	private int loadPosition_;
	/// <summary>
	/// The last sort argument, which OnDragFinished passes back to AddGeneralItem when it loads the
	/// next page.
	/// </summary>
	private int currentSort_;

	public const int NormalState = 0;
	public const int SaleState = 1;
	public const int TeamState = 2;
	public const int GuideState = 3;
	public const int WorldTeamState = 4;
	/// <summary>
	/// Holds one of the state constants above and selects filtering, card text and click behaviour.
	/// </summary>
	public int generalListUseState_;
	/// <summary>
	/// Index into myAvatarInfo_g.teamFormations_ that IsInTeamSlot reads in TeamState.
	/// </summary>
	public int teamSlot_;
	/// <summary>
	/// Only the sale branch of FirstAddGeneralItem's first pass adds to this, once for each
	/// matching team, world-team or lock test.
	/// </summary>
	private int teamUnitCnt_;

	public const int FilterGrade1 = 1;
	public const int FilterGrade2 = 2;
	public const int FilterGrade3 = 3;
	public const int FilterGrade4 = 4;
	public const int FilterGrade5 = 5;
	public const int FilterGrade6 = 6;
	public const int FilterGrade7 = 7;
	/// <summary>
	/// Compared for exact equality with unitGrade_, so only one grade is listed at a time.
	/// </summary>
	private int gradeFilter_;

	/// <summary>
	/// Sale selections by card index and by db id, kept as two separate lists with a cap of 10
	/// each.
	/// </summary>
	public List<int> selectedGeneralSlotList_ = new List<int>();
	public List<long> selectedGeneralDbIdList_ = new List<long>();

	private bool bShowLockGeneral_;

	public const int MAX_LOADING_CNT = 60;


	void Awake()
	{
		// Hooks the drag-end callback so that overdragging the bottom pages in more cards.
		generalListPanel_.onDragFinished = this.OnDragFinished;

		isFirstScrollBarUpdate_ = true;
		loadPosition_ = 0;
		currentSelectSlotIndex_ = 0;
		generalListUseState_ = NormalState;
		teamSlot_ = 0;
		bShowLockGeneral_ = false;
		gradeFilter_ = FilterGrade1;
	}

	void OnDragFinished ()
	{
		// The sign of y in the returned offset shows which edge was overdragged, as the Top and
		// Bottom labels below mark.
		Vector3 constraint = generalListPanel_.panel.CalculateConstrainOffset(generalListPanel_.bounds.min, generalListPanel_.bounds.max);
		
		if (constraint.y > 0f)		 //Top
		{
			Debug.Log("Top!!!");
		}
		else if (constraint.y < 0f)	 //Bottom
		{
			Debug.Log("Bottom!!!");

			// Every unit has already been scanned, so there is nothing left to page in.
			if(GlobalManager.Instance.myGeneralUnitList_g.Count <= loadPosition_)
			{
				return;
			}

			// Guide cards all come from one AddGeneralGuideBook call, so guide mode has no paging.
			if(generalListUseState_ == GuideState)
			{
				return;
			}


			AddGeneralItem(currentSort_);
		}
	}

	// 리시버 세팅
	public void SetReceiver(GameObject receiver)
	{
		pReceiver_ = receiver;
	}

	public void SetUseState(int useState, int teamSlot, int gradeFilter, bool bShowLockGeneral)
	{
		generalListUseState_ = useState;
		teamSlot_ = teamSlot;
		bShowLockGeneral_ = bShowLockGeneral;
		gradeFilter_ = gradeFilter;

		// Clearing here stops selections from one mode carrying over into the next; loaders read
		// the fields set above, so call this first.
		selectedGeneralSlotList_.Clear();
		selectedGeneralDbIdList_.Clear();
	}

	// 장성 카드 추가
	public void FirstAddGeneralItem(int sort)
	{
		// Builds the first page in two passes, both starting at loadPosition_, which this method
		// does not reset; call RemoveItem first when reloading.
		teamUnitCnt_ = 0;

		currentSort_ = sort;

		Debug.Log("sort : " + sort);

		// 팀에 배치된 카드
		for(int i = 0; i < GlobalManager.Instance.myGeneralUnitList_g.Count; i++)
		{
			// The first pass walks the rest of the list, ignoring the grade filter, to list
			// team-placed units first.
			if(500 <= loadPosition_ + i)
			{
				Debug.Log("aaaaaaaaaaaaa");
				break;
			}
			
			if(GlobalManager.Instance.myGeneralUnitList_g.Count <= loadPosition_ + i)
			{
				Debug.Log("GlobalManager.Instance.myGeneralUnitList_g.Count : " + GlobalManager.Instance.myGeneralUnitList_g.Count);
				Debug.Log("loadPosition_ : " + loadPosition_);
				break;
			}

			UnitInfo unitTemp = GlobalManager.Instance.myGeneralUnitList_g[loadPosition_ + i];
			bool bLoad = false;

			// In sale mode this pass makes no cards: units with bLoad true skip the creation
			// block, and the rest hit the continue below, so only teamUnitCnt_ changes.
			if(generalListUseState_ == SaleState)
			{
				for(int j = 0; j < 5; j++)
				{
					if(unitTemp.teamIndex_[j] > 0)
					{
						bLoad = true;
						teamUnitCnt_++;
						break;
					}
				}

				if(unitTemp.worldTeamIndex_ > 0)
				{
					bLoad = true;
					teamUnitCnt_++;
				}

				if(unitTemp.bLock_)
				{
					if(bLoad == false)
					{
						bLoad = true;
						teamUnitCnt_++;
					}
				}
			}
			else
			{
				// Outside sale mode an unlocked unit gets a card only if it sits in one of its 5
				// team slots. A locked unit gets a card only when bShowLockGeneral_ is true,
				// whatever its team state.
				bLoad = true;

				for(int j = 0; j < 5; j++)
				{
					if(unitTemp.teamIndex_[j] > 0)
					{
						bLoad = false;
						break;
					}
				}

				if(unitTemp.bLock_)
				{
					if(bLoad == true)
						bLoad = false;

					if(bShowLockGeneral_ == false)
						bLoad = true;
				}
			}

			if(generalListUseState_ == SaleState)
			{
				if(bLoad == false)
				{
					continue;
				}
			}	

			if(bLoad == false)
			{
				// Unity's parent setter keeps world scale, so localScale is reset to 1 after
				// reparenting under this table.
				GameObject temp = Instantiate(generalItem_, new Vector3(0.0f, -105.0f, 0.0f), Quaternion.identity) as GameObject;
				temp.transform.parent = transform;
				temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				// Routes the card's click events back to this component.
				temp.GetComponent<ScrollItemEventHandler>().pReciver_ = gameObject;

				CardDeckControl card = temp.GetComponent<CardDeckControl>();
				card.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitTemp.id_), unitTemp.unitMaxGrade_);
				// generalItemList_.Count is the index the card will have after the Add below.
				card.SetGeneralData(unitTemp.dbId_, generalItemList_.Count);
				// Alpha 0 marks the card as unselected; OnGeneralClickIndex raises it to 1.
				card.selectImage_.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

				if(unitTemp.bLock_)
				{
					card.lockIcon_.gameObject.SetActive(true);
				}
				else
				{
					card.lockIcon_.gameObject.SetActive(false);
				}

				// TeamState marks members of formation teamSlot_, and WorldTeamState marks units
				// with a worldTeamIndex_.
				if(generalListUseState_ == TeamState)
				{
					if(IsInTeamSlot(teamSlot_, unitTemp.dbId_))
					{
						card.SetCardUITextByCost(unitTemp, true);
					}
					else
					{
						card.SetCardUITextByCost(unitTemp, false);
					}
				}
                else if (generalListUseState_ == WorldTeamState)
                {
                    if (unitTemp.worldTeamIndex_ > 0)
                    {
                        card.SetCardUITextByCost(unitTemp, true);
                    }
                    else
                    { 
                        card.SetCardUITextByCost(unitTemp, false);
                    }
                }
				else
				{
					card.SetCardUITextByDefalt(unitTemp);
				}

				generalItemList_.Add(temp);
			}
		}


		// The second pass scans up to 60 entries and skips team-placed and locked units, which the
		// first pass already covered. It also applies the grade filter unless the mode is a team
		// mode.
		for(int i = 0; i < MAX_LOADING_CNT; i++)
		{
			if(500 <= loadPosition_ + i)
			{
				Debug.Log("aaaaaaaaaaaaa");
				break;
			}

			if(GlobalManager.Instance.myGeneralUnitList_g.Count <= loadPosition_ + i)
			{
				Debug.Log("GlobalManager.Instance.myGeneralUnitList_g.Count : " + GlobalManager.Instance.myGeneralUnitList_g.Count);
				Debug.Log("loadPosition_ : " + loadPosition_);
				break;
			}

			UnitInfo unitTemp2 = GlobalManager.Instance.myGeneralUnitList_g[loadPosition_ + i];

			bool bLoad = false;
			for(int j = 0; j < 5; j++)
			{
				if(unitTemp2.teamIndex_[j] > 0)
				{
					bLoad = true;
					break;
				}
			}
			if(unitTemp2.bLock_)
				bLoad = true;

			if(bLoad == true)
				continue;

			if(generalListUseState_ != TeamState && generalListUseState_ != WorldTeamState)
			{
				if(unitTemp2.unitGrade_ != gradeFilter_)
					continue;
			}

			// 캔들 필터 조건에 부합하는 캐릭터 배치
			GameObject temp = Instantiate(generalItem_, new Vector3(0.0f, -105.0f, 0.0f), Quaternion.identity) as GameObject;
			temp.transform.parent = transform;
			temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			temp.GetComponent<ScrollItemEventHandler>().pReciver_ = gameObject;

			CardDeckControl card = temp.GetComponent<CardDeckControl>();
			card.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitTemp2.id_), unitTemp2.unitMaxGrade_);
			card.SetGeneralData(unitTemp2.dbId_, generalItemList_.Count);
			card.selectImage_.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

			if(unitTemp2.bLock_)
			{
				card.lockIcon_.gameObject.SetActive(true);
			}
			else
			{
				card.lockIcon_.gameObject.SetActive(false);
			}

			if(generalListUseState_ == TeamState)
			{
				if(IsInTeamSlot(teamSlot_, unitTemp2.dbId_))
				{
					card.SetCardUITextByCost(unitTemp2, true);
				}
				else
				{
					card.SetCardUITextByCost(unitTemp2, false);
				}
			}
            else if (generalListUseState_ == WorldTeamState)
            {
                if (unitTemp2.worldTeamIndex_ > 0)
                {
                    card.SetCardUITextByCost(unitTemp2, true);
                }
                else
                {
                    card.SetCardUITextByCost(unitTemp2, false);
                }
            }
			else
			{
				card.SetCardUITextByDefalt(unitTemp2);
			}

			generalItemList_.Add(temp);
		}

		// loadPosition_ advances by MAX_LOADING_CNT, the number of units the second pass scanned,
		// whatever the card count. The next AddGeneralItem then
		// starts from that offset into myGeneralUnitList_g.
		loadPosition_ += MAX_LOADING_CNT;

		table_.Reposition();

		Debug.Log(" 1111  loadPosition_ : " + loadPosition_);
	}

	/// <summary>
	/// In team modes this scans exactly 60 entries. In other modes it scans until 60 cards are
	/// added or the list ends.
	/// </summary>
	public void AddGeneralItem(int sort)
	{
		currentSort_ = sort;

		Debug.Log("sort : " + sort);

		Debug.Log(" 22222  loadPosition_ : " + loadPosition_);

		int loadCnt = 0;

		if(generalListUseState_ == TeamState || generalListUseState_ == WorldTeamState)
		{
			loadCnt = MAX_LOADING_CNT;
		}
		else
		{
			// 캐릭터 소유 리스트
			loadCnt = GlobalManager.Instance.myGeneralUnitList_g.Count;
		}


		int addCnt = 0;
		// Set to i only after a card is added, so it holds the scan index of the last added card.
		int loadPositionTemp = 0;
		
		for(int i = 0; i < loadCnt; i++)
		{
			if(500 <= loadPosition_ + i)
			{
				Debug.Log("aaaaaaaaaaaaa");
				break;
			}

			if(GlobalManager.Instance.myGeneralUnitList_g.Count <= loadPosition_ + i)
			{
				Debug.Log("GlobalManager.Instance.myGeneralUnitList_g.Count : " + GlobalManager.Instance.myGeneralUnitList_g.Count);
				Debug.Log("loadPosition_ : " + loadPosition_);
				break;
			}

			UnitInfo unitTemp = GlobalManager.Instance.myGeneralUnitList_g[loadPosition_ + i];
			bool bLoad = false;

			// 출시 화면 전용 처리
			if(generalListUseState_ == SaleState)
			{
				// 팀에 배치된 장성은 세일 목록에서 제거
				for(int j = 0; j < 5; j++)
				{
					if(unitTemp.teamIndex_[j] > 0)
					{
						bLoad = true;
						break;
					}
				}

				// A unit is offered for sale only if it is in no team slot, no world team and not
				// locked.
				if(unitTemp.worldTeamIndex_ > 0)
					bLoad = true;

				// 잠겨있으면 세일 안됨
				if(unitTemp.bLock_)
				{
					bLoad = true;
				}

				if(bLoad == true)
				{
					continue;
				}
			}

			// Outside sale mode, units the first load already listed from the whole list are skipped.
			if(generalListUseState_ != SaleState)
			{
				bool bShown = false;
				for(int j = 0; j < 5; j++)
				{
					if(unitTemp.teamIndex_[j] > 0)
					{
						bShown = true;
						break;
					}
				}

				if(unitTemp.bLock_)
					bShown = bShowLockGeneral_;

				if(bShown)
					continue;
			}

			if(generalListUseState_ != TeamState && generalListUseState_ != WorldTeamState)
			{
				// 캔들 필터 조건에 부합하지 않는 캐릭터는 continue
				if(unitTemp.unitGrade_ != gradeFilter_)
					continue;

				// 잠김 해제 목록 필터 경우
				if(generalListUseState_ != SaleState && bShowLockGeneral_ == false && unitTemp.bLock_)
				{
					continue;
				}
				
			}

			// 캔들 필터 조건에 부합하는 캐릭터 배치
			GameObject temp = Instantiate(generalItem_, new Vector3(0.0f, -105.0f, 0.0f), Quaternion.identity) as GameObject;
			temp.transform.parent = transform;
			temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			temp.GetComponent<ScrollItemEventHandler>().pReciver_ = gameObject;

			CardDeckControl card = temp.GetComponent<CardDeckControl>();
			card.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitTemp.id_), unitTemp.unitMaxGrade_);
			card.SetGeneralData(unitTemp.dbId_, generalItemList_.Count);
			card.selectImage_.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

			if(unitTemp.bLock_)
			{
				card.lockIcon_.gameObject.SetActive(true);
			}
			else
			{
				card.lockIcon_.gameObject.SetActive(false);
			}
		

			if(generalListUseState_ == TeamState)
			{
				if(IsInTeamSlot(teamSlot_, unitTemp.dbId_))
				{
					card.SetCardUITextByCost(unitTemp, true);
				}
				else
				{
					card.SetCardUITextByCost(unitTemp, false);
				}
			}
            else if (generalListUseState_ == WorldTeamState)
            {
                Debug.Log("aaaaaaaaa");
                
				if(unitTemp.worldTeamIndex_ > 0)
                {
                    card.SetCardUITextByCost(unitTemp, true);
                }
                else
                {
                    card.SetCardUITextByCost(unitTemp, false);
                }
            }
            else
			{
				card.SetCardUITextByDefalt(unitTemp);
			}

			generalItemList_.Add(temp);

			addCnt++;

			// The 60-card cap counts cards, not scanned entries, so a strict grade filter can make
			// one call scan far down the list.
			if(generalListUseState_ != TeamState && generalListUseState_ != WorldTeamState)
			{
				if(addCnt >= MAX_LOADING_CNT)
				{
					loadPositionTemp = i;
					break;
				}
				loadPositionTemp = i;
			}
			else
			{
				loadPositionTemp = i;
			}
		}


		// 장성 팀 목록은 카드 갯수에 의한 순증가
		if(generalListUseState_ == TeamState || generalListUseState_ == WorldTeamState)
		{
			loadPosition_ += MAX_LOADING_CNT;
		}
		else
		{
			// Example: with loadPosition_ at 60 and cards added at i = 3 and i = 10, the next page
			// starts at 71. If no card is added, the offset still moves on by 1.
			loadPosition_ += loadPositionTemp + 1;
		}

		table_.Reposition();
	}

	/// <summary>
	/// Lists guide entries from generalTable_g whose nation_ equals Sort and whose grade_ equals
	/// maxGrade_, with id_ below 10000.
	/// </summary>
	public void AddGeneralGuideBook(int Sort)
	{
		for(int i = 0; i < GlobalManager.Instance.generalTable_g.Count; i++)
		{
			GeneralInfo unit = GlobalManager.Instance.generalTable_g[i];

			if(unit == null)
			{
				Debug.Log("aaaaaaaa");
				continue;
			}

			if(unit.nation_ != Sort)
			{
				continue;
			}

			if(unit.grade_ != unit.maxGrade_)
			{
				continue;
			}

			if(unit.id_ >= 10000)
			{
				continue;
			}

			GameObject temp = Instantiate(generalItem_, new Vector3(0.0f, -105.0f, 0.0f), Quaternion.identity) as GameObject;
			temp.transform.parent = transform;
			temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			temp.GetComponent<ScrollItemEventHandler>().pReciver_ = gameObject;

			CardDeckControl card = temp.GetComponent<CardDeckControl>();
			card.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unit.id_), unit.maxGrade_);
			// Guide cards carry the table id_ in the slot where owned cards carry a db id.
			card.SetGeneralData(unit.id_, generalItemList_.Count);
			card.selectImage_.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

			card.lockIcon_.gameObject.SetActive(false);

			card.SetCardUITextByDefalt(unit);

			generalItemList_.Add(temp);
		}

		table_.Reposition();

		// 카드덱 패널 로딩완료 처리
		alphaControl_.FadeOff();

		if(isFirstScrollBarUpdate_ == true)
		{
			isFirstScrollBarUpdate_ = false;
			generalListPanel_.ResetPosition();
			scrollBar_.value = 0.0f;
		}
	}


	// 장성 스크롤 init
	public void ResetGeneralScrollUI()
	{
		currentSelectSlotIndex_ = 0;

		table_.Reposition();
	}

	// 장성 쉬트 전체 삭제
	public void RemoveItem()
	{
		currentSelectSlotIndex_ = 0;

		// Each card object is destroyed before the list is cleared, so no spawned card is left
		// behind.
		for(int i = 0; i < generalItemList_.Count; i++)
		{
			Destroy(generalItemList_[i]);
			generalItemList_[i] = null;
		}

		// Rewinding the offset lets the next FirstAddGeneralItem scan from the start of the list.
		loadPosition_ = 0;
		generalItemList_.Clear();

		table_.Reposition();
		generalListPanel_.ResetPosition();
		scrollBar_.value = 0.0f;
	}

	public void OnGeneralClickIndex(int slotIndex)
	{
		// In sale mode a click toggles the card's highlight and its slot entry. Once 10 slots are
		// held, a click on a new card is ignored.
		if(generalListUseState_ == SaleState)
		{		
			if(IsHaveSlot(slotIndex))
			{
				// 카드 선택 표시 제거
				generalItemList_[slotIndex].GetComponentInChildren<CardDeckControl>().selectImage_.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

				RemoveSlotIndex(slotIndex);
			}
			else
			{
				if(selectedGeneralSlotList_.Count >= 10)
				{
					return;
				}

				// 카드 선택 표시
				generalItemList_[slotIndex].GetComponentInChildren<CardDeckControl>().selectImage_.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

				selectedGeneralSlotList_.Add(slotIndex);
			}

			// 선택된 카드 개수 갱신
			if(pReceiver_)
			{
				// Tells the receiver the new selection count after each accepted toggle.
				pReceiver_.SendMessage("OnChangeSelectedGeneralCnt", selectedGeneralSlotList_.Count);
			}

		}
		else
		{
			// Outside sale mode the click is only recorded as the current slot.
			currentSelectSlotIndex_ = slotIndex;
		}
	}

	public void ChangeLockImage(long generalDbId, bool bLock)
	{
		for(int i = 0; i < generalItemList_.Count; i++)
		{
			// Updates the lock icon of the first card whose handler holds this db id. The card is
			// not refiltered, so a card that becomes locked stays in the list.
			if(generalItemList_[i].GetComponent<ScrollItemEventHandler>().generalDbId_ == generalDbId)
			{
				CardDeckControl card = generalItemList_[i].GetComponent<CardDeckControl>();

				if(bLock)
				{
					card.lockIcon_.gameObject.SetActive(true);
				}
				else
				{
					card.lockIcon_.gameObject.SetActive(false);
				}

				break;
			}
		}
	}


	public void OnGeneralClickGeneralDbId(long generalDbId)
	{
		Debug.Log("OnGeneralClickGeneralDbId : " + generalDbId);
		if(generalListUseState_ == SaleState)
		{		
			// 기판매 카드 여부
			if(IsHaveDbId(generalDbId))
			{
				RemoveDbId(generalDbId);
			}
			else
			{
				if(selectedGeneralDbIdList_.Count >= 10)
				{
					return;
				}

				selectedGeneralDbIdList_.Add(generalDbId);
			}

		}
		else
		{
			if(pReceiver_)
			{
				// Outside sale mode the db id is passed on to the receiver.
				pReceiver_.SendMessage("OnGeneralClickGeneralDbId", generalDbId);
			}
		}
	}


	// 판매 금액 계산
	public int GetGeneralSalePrice()
	{
		int cost = 0;

		for(int i = 0; i < selectedGeneralDbIdList_.Count; i++)
		{
			UnitInfo info = GlobalManager.Instance.GetGeneralUnitInfo(selectedGeneralDbIdList_[i]);
			if(info != null)
			{
				int temp = 0;

				// Example: grade 3, level 10, price 200 and generalUpCnt_ 2 give 3*10*200/100 =
				// 60, times 1.5 = 90, plus 1500 = 1590. Ids with no unit info add nothing to the
				// total.
				float cost1 = info.unitGrade_ * info.level_ * info.price_/100.0f*GetPriceBuildUpFactor(info.generalUpCnt_)+info.unitGrade_ * 500.0f;
				
				temp = (int)Math.Floor(cost1);

				cost += temp;
			}
		}

		return cost;
	}

	bool IsHaveSlot(int slotIndex)
	{
		for(int i = 0; i < selectedGeneralSlotList_.Count; i++)
		{
			if(selectedGeneralSlotList_[i] == slotIndex)
			{
				return true;
			}
		}

		return false;
	}

	void RemoveSlotIndex(int slotIndex)
	{
		for(int i = 0; i < selectedGeneralSlotList_.Count; i++)
		{
			if(selectedGeneralSlotList_[i] == slotIndex)
			{
				selectedGeneralSlotList_.RemoveAt(i);
			}
		}
	}

	bool IsHaveDbId(long dbId)
	{
		for(int i = 0; i < selectedGeneralDbIdList_.Count; i++)
		{
			if(selectedGeneralDbIdList_[i] == dbId)
			{
				return true;
			}
		}

		return false;
	}

	void RemoveDbId(long dbId)
	{
		for(int i = 0; i < selectedGeneralDbIdList_.Count; i++)
		{
			if(selectedGeneralDbIdList_[i] == dbId)
			{
				selectedGeneralDbIdList_.RemoveAt(i);
			}
		}
	}

	// 가격 빌드업 적용 팩터
	float GetPriceBuildUpFactor(int buildUp)
	{
		// Counts 0 and 1 give 1.0, counts 2 to 9 give 1 + 0.5*(count - 1), so 4 gives 2.5, and any
		// other value falls back to 1.0.
		if(buildUp == 0)
			return 1.0f;

		if(buildUp == 1)
			return 1.0f;
		else if(buildUp == 2)
			return 1.5f;
		else if(buildUp == 3)
			return 2.0f;
		else if(buildUp == 4)
			return 2.5f;
		else if(buildUp == 5)
			return 3.0f;
		else if(buildUp == 6)
			return 3.5f;
		else if(buildUp == 7)
			return 4.0f;
		else if(buildUp == 8)
			return 4.5f;
		else if(buildUp == 9)
			return 5.0f;

		return 1.0f;
	}

	bool IsInTeamSlot(int teamSlot, long dbId)
	{
		// Checks the first 4 db id entries of the chosen formation.
		for(int i = 0; i < 4; i++)
		{
			if(GlobalManager.Instance.myAvatarInfo_g.teamFormations_[teamSlot].generalDbIds_[i] == dbId)
			{
				return true;
			}
		}

		return false;
	}


}
