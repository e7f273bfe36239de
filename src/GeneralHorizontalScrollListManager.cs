using UnityEngine;
using System.Collections.Generic;

public class GeneralHorizontalScrollListManager : MonoBehaviour {
	// 한번에 로딩할 장군 아이템 숫자
	public const int MAX_LOADING_CNT = 50;

	// 이 UI의 사용 용도
	public const int State_TeamFormation = 0;
	public const int State_GeneralGrowUp = 1;
	public const int State_ClassChange = 2;

	// 장군 등급 필터
	public const int FilterTotal = 0;
	public const int FilterGrade1 = 1;
	public const int FilterGrade2 = 2;
	public const int FilterGrade3 = 3;
	public const int FilterGrade4 = 4;
	public const int FilterGrade5 = 5;
	public const int FilterGrade6 = 6;
	public const int FilterGrade7 = 7;

	// 세로 정렬 그리드
	public UIGrid grid_;

	// 세로 스크롤리스트
	public UIScrollView generalListPanel_;

	// 세로 스크롤리스트
	public UIScrollBar scrollBar_;

	// UI용 장군 아이템
	public GameObject generalItem_;

	// 아이템 클릭시 전달받을 gameobject
	public GameObject pReciver_;
	
	// UI에서 생성된 장군 아이템 리스트
	public List<GameObject> generalItemList_ = new List<GameObject> ();

	// 장군 아이템을 몇개까지 로딩했는지
	private int loadPosition_;	
	
	// 현재 선택된 3x3 장군연무팀 슬롯
	private int currentSelectSlotIndex_;

	// 정렬순서
	private int currentSort_;

	// 지금 이 UI는 무슨 용도로 사용되는지
	public int currentState_;

	// 장군성장에서 사용되는 것으로 현재 선택된 재료 카운트
	private int selectedCnt_;

	// 장군 선택 취소 텍스트
	private string selectCancelText_;

	// 리스트에서 제외되는 generalDbId, 장군연무팀 편성시
	private long exceptGeneralDbId_;

	// 리스트에서 레벨 이상의 장군은 제외&잠금은 제외
	private int limiteLevel_;

	// 리스트에서 얼마나 스크롤 됐는지 기억
	// 이전 화면으로 돌아왔을때 기억해서 다시 보여주기 위해
	public float lastScrollBarValue_;

	// 장군교체시 진급할 목표 장군 등급
	private int classChangeTargetGrade_;


	// 선택된 슬롯
	public List<int> selectedSlotIndexList_ = new List<int> ();

	// 선택된 장군의 generalDbId
	public List<long> selectedGeneralDbIdList_ = new List<long> ();

	// 사용중 상태인 장군 색상
	private Color enableColor_ = new Color(1f, 1f, 1f, 1f);

	// 사용중이 아닐때 장군 1x1 이미지 색상
	private Color disableColor_ = new Color(1f, 1f, 1f, 0f);

	//	장군 리스트 필터위한 장군 등급
	private int gradeFilter_;

	public GeneralHorizontalScrollListManager()
	{
	}

	// 유틸리티와 함께 초기화
	void Awake() {
		// UI 아이템이 하나도 로딩되지 않았음
		loadPosition_ = 0;

		// 장군연무팀에 선택된 슬롯 아이템 없음
		currentSelectSlotIndex_ = 0;

		// 현재 선택된 재료 갯수 없음
		selectedCnt_ = 0;

		// 드래그 중지되면 DragFinished 콜백 함수 호출
		generalListPanel_.onDragFinished = OnDragFinished;

		// 임시, 팀편성 상태로 초기화
		currentState_ = State_TeamFormation;

		// 기준 장군은 없음
		exceptGeneralDbId_ = 0;
	}

	// Use this for initialization
	void Start () {
		// 내 장군 리스트 정렬하기
		GlobalManager.Instance.SortGeneralListByGrade (true);

		// Read once here and reused as the cancel label on every selected card.
		selectCancelText_ = GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_SELECTED_CANCEL);
	}

	// 드래그가 끝나면 스크롤하면서 아이템 로딩하기
	private void OnDragFinished()
	{
		// 패널 위치
		var cr = generalListPanel_.panel.CalculateConstrainOffset((Vector2)generalListPanel_.bounds.min, (Vector2)generalListPanel_.bounds.max);
		
		// A positive x offset is taken as the content being dragged past its end, so the next
		// batch is loaded.
		if (cr.x > 0f)
		{
			Debug.Log("Bottom!!!");

			// 더이상 로딩할 장군이 없음
			if(GlobalManager.Instance.myGeneralUnitList_g.Count <= loadPosition_) {
				return;
			}
			// 클래스 체인지는 끝까지 로딩함
			else if(currentState_ == State_ClassChange) {
				// Class change and level-limited lists were already loaded whole in one call, so
				// dragging adds nothing.
				return;
			}
			// 레벨 제한이 있을 경우는 로딩 하지 않음
			else if(limiteLevel_ > 0) {
				return;
			}

			//그리드(패널) 안에 다 로딩된 경우는 50개씩 끊어서 로딩
			AddGeneralItem(currentSort_, exceptGeneralDbId_, limiteLevel_);
		}
		
		if (cr.x < 0f)
			Debug.Log("tp!!!");
	}

	// 장군 슬롯 눌렀을때 장군 데이타를 리턴
	public void OnGeneralClickGeneralDbId(long generalDbId)
	{
		// 장군연무팀, 슬롯이펙트는 SceneFormation에서 처리중.
		if (currentState_ == State_TeamFormation) {
			pReciver_.SendMessage ("OnGeneralListItemClick", generalDbId);
		}
		// 장군성장, 슬롯에 이미지 표시
		else if (currentState_ == State_GeneralGrowUp) {
			// 마지막에 눌러진 것을 슬롯에 추가
			if (FindGeneralDbId (generalDbId) == false) {
				// Growth takes at most 5 materials; further picks are ignored until one is
				// removed.
				if (selectedGeneralDbIdList_.Count < 5) {
					// The receiver gets the new count, so the first pick is slot 1.
					selectedGeneralDbIdList_.Add (generalDbId);
					// 몇번째 슬롯인지 보냄.
					pReciver_.SendMessage ("OnGeneralListItemClick", selectedGeneralDbIdList_.Count);
				}
			}
			// 눌러진 것을 다시 누른 경우, 슬롯을 지움
			else {
				// FindGeneralDbId has already removed the id, so this count is the one after
				// removal.
				pReciver_.SendMessage ("OnGeneralListItemClick", selectedGeneralDbIdList_.Count);
			}
		}
		// 장군교체, 슬롯에 이미지 표시
		else if (currentState_ == State_ClassChange) {
			// 마지막에 눌러진 것을 슬롯에 추가
			if (FindGeneralDbId (generalDbId) == false) {
				// Class change takes at most 4 generals, and the receiver gets the dbId rather
				// than a slot number.
				if (selectedGeneralDbIdList_.Count < 4) {
					selectedGeneralDbIdList_.Add (generalDbId);
					pReciver_.SendMessage ("OnGeneralListItemClick", generalDbId);
				}
			}
			// 눌러진 것을 다시 누른 경우, 슬롯을 지움
			else {
				pReciver_.SendMessage ("OnGeneralListItemClick", generalDbId);
			}
		}
	}

	// 해당 장군의 generalDbId 있나 확인하고 있으면 지우기
	public bool FindGeneralDbId(long generalDbId)
	{
		// The match is removed as a side effect, so a call both tests and deselects.
		for (int i = 0; i < selectedGeneralDbIdList_.Count; i++) {
			if(generalDbId == selectedGeneralDbIdList_[i]) {
				selectedGeneralDbIdList_.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	// 장군 슬롯 눌렀을때 슬롯 인덱스 리턴
	public void OnGeneralClickIndex(int slotIndex)
	{
		// 장군연무팀, 슬롯이펙트는 SceneFormation에서 처리중.
		if (currentState_ == State_TeamFormation) {
			// 이전에 선택된 효과 끄기
			generalItemList_ [currentSelectSlotIndex_].GetComponentInChildren<CardDeckControl> ().selectImage_.color = disableColor_;
			// 이번에 선택된 효과 켜기
			generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectImage_.color = enableColor_;
			
			// 이번에 선택된 슬롯 저장
			currentSelectSlotIndex_ = slotIndex;
		}
		// 장군성장, 슬롯에 이미지 표시
		else if (currentState_ == State_GeneralGrowUp) {
			// 마지막에 눌러진 것을 슬롯에 추가
			if(FindGeneralIndex(slotIndex) == false) {
				if(selectedSlotIndexList_.Count < 5) {
					selectedSlotIndexList_.Add(slotIndex);
					
					generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectImage_.color = enableColor_;
					generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectCancelImage_.color = enableColor_;
					generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectCancelText_.text = selectCancelText_;
				}
			}
			// 눌러진 것을 다시 누른 경우, 슬롯을 지움
			else {
				generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectImage_.color = disableColor_;
				generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectCancelImage_.color = disableColor_;
				generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectCancelText_.text = string.Empty;
			}
		}
		// 장군교체, 슬롯에 이미지 표시
		else if (currentState_ == State_ClassChange) {
			// 마지막에 눌러진 것을 슬롯에 추가
			if(FindGeneralIndex(slotIndex) == false) {
				if(selectedSlotIndexList_.Count < 4) {
					selectedSlotIndexList_.Add(slotIndex);
					
					generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectImage_.color = enableColor_;
					generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectCancelImage_.color = enableColor_;
					generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectCancelText_.text = selectCancelText_;
				}
			}
			// 눌러진 것을 다시 누른 경우, 슬롯을 지움
			else {
				generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectImage_.color = disableColor_;
				generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectCancelImage_.color = disableColor_;
				generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectCancelText_.text = string.Empty;
			}
			
			// 이번에 선택된 슬롯 저장			
			pReciver_.SendMessage ("OnGeneralListItemClickSendSlot", slotIndex);
		}
	}

	// 해당 슬롯이 있는지 확인하고 있으면 지우기
	private bool FindGeneralIndex(int slotIndex)
	{
		for (int i = 0; i < selectedSlotIndexList_.Count; i++) {
			if(slotIndex == selectedSlotIndexList_[i]) {
				selectedSlotIndexList_.RemoveAt(i);
				return true;  
			}
		}
		return false;
	}

	// 해당 슬롯이 있는지 확인하고 있으면 지우기
	public void FindGeneralIndexAndUnSelect(int slotIndex)
	{
		if(FindGeneralIndex (slotIndex)) {
			generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectImage_.color = disableColor_;
			generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectCancelImage_.color = disableColor_;
			generalItemList_ [slotIndex].GetComponentInChildren<CardDeckControl> ().selectCancelText_.text = string.Empty;
		}
	}
	
	// 선택된 슬롯 이펙트 끄기
	public void DisableSelectedGeneralSlot()
	{
		if (generalItemList_.Count > 0) {
			generalItemList_ [currentSelectSlotIndex_].GetComponentInChildren<CardDeckControl> ().selectImage_.color = disableColor_;
			// 선택이 풀릴때 처음 슬롯으로 이동하는 것으로 바뀜
			currentSelectSlotIndex_ = 0;
		}
	}

	// 선택된 슬롯 정보 끄기
	public void DisableCanelInfoGeneralSlot()
	{
		for (int i = 0; i < selectedSlotIndexList_.Count; i++) { 
			generalItemList_ [selectedSlotIndexList_[i]].GetComponentInChildren<CardDeckControl> ().selectImage_.color = disableColor_;
			generalItemList_ [selectedSlotIndexList_[i]].GetComponentInChildren<CardDeckControl> ().selectCancelImage_.color = disableColor_;
			generalItemList_ [selectedSlotIndexList_[i]].GetComponentInChildren<CardDeckControl> ().selectCancelText_.text = string.Empty;
		}
	}
	
	// 선택된 리스트 초기화 하기
	public void ClearSelectedGeneralList()
	{
		selectedGeneralDbIdList_.Clear();
		selectedSlotIndexList_.Clear ();
	}

	// 장군 슬롯 UI 사용상태 변경
	public void SetListState(int currentState, GameObject pReciver, int classChangeTargetGrade, int gradeFilter)
	{
		currentState_ = currentState;
		pReciver_ = pReciver;
		classChangeTargetGrade_ = classChangeTargetGrade;
		gradeFilter_ = gradeFilter;

		// 선택된 장군 효과 끄기
		DisableSelectedGeneralSlot ();
		// This must run before the lists are cleared, because it reads selectedSlotIndexList_ to
		// find the cards to unmark.
		DisableCanelInfoGeneralSlot ();

		// 장군 리스트 초기화
		selectedSlotIndexList_.Clear ();
		selectedGeneralDbIdList_.Clear ();
	}

	// 장군 아이템을 로딩. MAX_LOADING_CNT 한번에 로딩할 갯수
	public void AddGeneralItem(int sort, long exceptGeneralDbId, int limiteLevel = 0)
	{
		currentSort_ = sort;
		exceptGeneralDbId_ = exceptGeneralDbId;
		limiteLevel_ = limiteLevel;
		Debug.Log("limiteLevel_ : " + limiteLevel_);
		
		int loadingMaxCnt = MAX_LOADING_CNT;
		if (limiteLevel > 0) {
			// 레벨 제한이 있으면 끝까지 불러오게
			loadingMaxCnt = GlobalManager.Instance.myGeneralUnitList_g.Count;
		}

		// 클래스 교체에서는 모든 장군을 로딩
		if(currentState_ == State_ClassChange) {
			loadingMaxCnt = GlobalManager.Instance.myGeneralUnitList_g.Count;
		}

		// 등급 필터사용중일 경우 모든 장군을 로딩
		if (gradeFilter_ != FilterTotal) {
			loadingMaxCnt = GlobalManager.Instance.myGeneralUnitList_g.Count;
		}
		
		// 한번에 로딩할때 모든 장군을 읽어보고 갯수 비교하기
		int addCnt = 0;
		int lastLoadedIndex = 0;	// 로딩이 중지되는 마지막 위치 확인
		for (int i = 0; i < loadingMaxCnt; i++) {
			// 최대 보유 장군 수
			if(500 <= loadPosition_ + i) {
				break;
			}

			// 보유 장군 수가 다 읽었음
			if(GlobalManager.Instance.myGeneralUnitList_g.Count <= loadPosition_ + i) {
				break;
			}
			
			UnitInfo target = GlobalManager.Instance.myGeneralUnitList_g[loadPosition_ + i];
			
			// 제한레벨이하가 아님
			if(limiteLevel > target.level_)
				continue;

			// 제한레벨이상이고 장군 레벨이 낮음 (레벨업하면 교체, 연무에 사용 가능)
			if(limiteLevel > 0) {
				// Under a level limit a general also needs level ≥ grade × 10, e.g. grade 3 needs
				// level 30.
				if(target.unitGrade_ * 10 > target.level_)
					continue;
			}
			
			// 리스트에서 제외되는 장군은 제외
			if(exceptGeneralDbId != 0 && exceptGeneralDbId == target.dbId_)
				continue;
			
			// 장군 연무팀에 편성된 장군은 제외
			bool isInTeam = false;
			// Any positive entry among the first five team indexes means the general is in a team.
			for (int j = 0; j < 5; j++) {
				if(target.teamIndex_[j] > 0) {
					isInTeam = true;
					break;
				}
			}
			if(isInTeam)
				continue;
			
			// 세계맵 장군 연무팀에 편성된 장군은 제외
			if(target.worldTeamIndex_ > 0)
				continue;
			
			// 잠긴 장군 리스트에서 제외
			if(target.bLock_)
				continue;
			
			// 교체 모드에서는 다른 장군 체크, 5급 이상 장군은 장군교체에 들어 갈 수 없음
			if (currentState_ == State_ClassChange) {
				// target.unitMaxGrade_ : 어떤 등급이든 교체에 들어 갈 수 없음
				// classChangeTargetGrade_ : target.unitMaxGrade_ 보다 낮은 등급은 들어 갈 수 없음
				if(target.unitMaxGrade_ < classChangeTargetGrade_)
					continue;
				
				// 5급 장군은 교체에 들어 갈 수 없음
				// 7급 장군의 장군 아이디는 10000을 넘지 링크 기본이미지로 사용됨
				if (target.id_ >= 10000) {
					continue;
				}
			}
			// 장군 성장용, 등급 필터가 0이 아니면 등급 비교
			else {
				if (gradeFilter_ > FilterTotal && gradeFilter_ != target.unitGrade_ && currentState_ == State_GeneralGrowUp) {
					continue;
				}
			}
			
			// 조건을 만족한 아이템 세로 리스트에 추가하기
			GameObject generalItem = (GameObject) Instantiate (generalItem_, new Vector3 (0, 0, 0), Quaternion.identity);
			// Parenting to this object puts the card under the grid, so Reposition lays it out.
			generalItem.transform.parent = transform;
			generalItem.transform.localScale = new Vector3 (1f, 1f, 1f);
			generalItem.GetComponent<ScrollItemEventHandler>().pReciver_ = gameObject;
			
			CardDeckControl cardDeck = generalItem.GetComponentInChildren<CardDeckControl>();
			// 뷰 활성, 선택표시 없애기
			cardDeck.selectImage_.color = new Color(1f, 1f, 1f, 0f);
			cardDeck.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(target.id_), target.unitMaxGrade_);
			// The slot index is the list count before Add. It therefore equals this item's
			// position in generalItemList_, which OnGeneralClickIndex indexes directly.
			cardDeck.SetGeneralData (target.dbId_, generalItemList_.Count);
			cardDeck.SetCardUITextByDefalt(target);
			
			// 리스트에 장군 아이템 추가
			generalItemList_.Add(generalItem);
			
			// 지금까지 로딩된 장군 아이템 수 계산
			addCnt++;

			// 로딩 제한 갯수에 도달했으면 중지. 단 한번에 끊어서 로딩되는 것은 예외로 함
			if (gradeFilter_ != FilterTotal && addCnt >= MAX_LOADING_CNT) {
				lastLoadedIndex = i;
				break;
			}
			lastLoadedIndex = i;
		}

		// 장군 필터링이 되면 마지막으로 로딩된 위치를 저장해 두었다가 다시 그 다음 위치부터 로딩 하도록 수정
		if(gradeFilter_ != FilterTotal) {
			// With a grade filter, the next batch starts after the last general actually added. If
			// the 50th match is at i = 119, loadPosition_ grows by 120. Skipped entries after the
			// last added one are scanned again next time.
			loadPosition_ += (lastLoadedIndex + 1);
		}
		// 장군 전체 모드
		else {
			// Without a filter the position always moves by 50, however many items were added.
			loadPosition_ += MAX_LOADING_CNT;
		}

		// 아이템을 추가한 후에는 그리드를 제정렬해줘야 함
		grid_.Reposition ();
	}
	// UI가 변경되면 위치 초기화
	public void ResetUI()
	{
		currentSelectSlotIndex_ = 0;

		grid_.Reposition ();
	}
	
	// 아이템 삭제하기
	public void RemoveItem()
	{
		// Resetting to 0 makes the next AddGeneralItem start from the first owned general.
		loadPosition_ = 0;
		currentSelectSlotIndex_ = 0;
		
		for (int i = 0; i < generalItemList_.Count; i++) {
			Destroy(generalItemList_ [i]);
			generalItemList_ [i] = null;
		}
		generalItemList_.Clear ();
		
		grid_.Reposition ();
		
		// 장군리스트 맨 윗단에서 표시되게 함.
		generalListPanel_.ResetPosition();
		// The scroll bar is set to 0 as well as the panel, so both show the start of the list.
		scrollBar_.value = 0f;
	}
}
