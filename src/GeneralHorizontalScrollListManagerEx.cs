using UnityEngine;
using System.Collections.Generic;

public class GeneralHorizontalScrollListManagerEx : MonoBehaviour {
	// 이 UI의 사용 용도
	public const int State_TeamFormation = 0;
	public const int State_GeneralGrowUp = 1;
	public const int State_ClassChange = 2;

	/////////////////////////////////////////////////////////////////////
	/////////////////////////// 상속 가능한 변수 ////////////////////////
	/////////////////////////////////////////////////////////////////////
	
	// 아이템 좌클릭시 전달받을 gameobject
	public GameObject pReciver_;	

	// UI에서 생성된 장군 아이템 리스트
	public List<long> generalDbIdList_ = new List<long> ();
	
	// 선택된 슬롯
	public List<int> selectedSlotIndexList_ = new List<int> ();

	// 선택된 장군의 generalDbId
	public List<long> selectedGeneralDbIdList_ = new List<long> ();

	// 드래그 가능한 아이템
	public UIWrapContent generalWrapContent_;

	// 장군 아이템을 보여줄 패널
	public UIScrollView generalListPanel_;

	// 장군 그리드 애니메이액션
	public UIPlayTween generalListTween_;

	// 6x6장군들
	public GameObject[] itemObj_;

	/////////////////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////
	
	// 사용중 상태인 장군 색상
	private Color enableColor_ = new Color(1f, 1f, 1f, 1f);
	
	// 사용중이 아닐때 장군 1x1 이미지 색상
	private Color disableColor_ = new Color(1f, 1f, 1f, 0f);
	
	// 장군 리스트 위치 초기화
	private Vector3 listPosition_ = new Vector3(0f, 0f, 0f);

	// 장군 리스트 내부 위치 초기화
	private Vector2 offSetPosition_ = new Vector2(0f, 0f);

	// 장군 리스트 선택 취소 텍스트
	private string selectCancelText_;

	// 리스트에서 제외되는 generalDbId, 장군연무팀 편성시
	private long exceptGeneralDbId_;	

	// 진형 장군 리스트, 장군 성장, 장군 교체 모드
	private int generalListUseState_;

	// 리스트뷰가 보여지고 있는지 확인
	private bool isShow_;

	// 현재 선택된 3x3 장군연무팀 슬롯
	private int currentSelectSlotIndex_;

	// 게임UI매니저
	public GameUIManager gameUIManager_;

	private void Awake()
	{
		isShow_ = false;
		// NGUI calls SetItemData whenever a pooled card scrolls into a new data index.
		generalWrapContent_.onInitializeItem = SetItemData;

		selectCancelText_ = GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_SELECTED_CANCEL);
	}

	// 장군리스트를 보여준다.
	public void SetGeneralList(int state, long exceptGeneralDbId, int gradeFilter, GameObject pReciver, int classChangeTargetGrade, int limiteLevel)
	{
		generalListUseState_ = state;
		exceptGeneralDbId_ = exceptGeneralDbId;
		pReciver_ = pReciver;

		generalDbIdList_.Clear();

		// 장군 리스트 초기화
		ClearSelectedGeneralList ();


		// 편성된 장군 찾아서 기준을 만족하면 리스트에 보여주기
		UnitInfo target;
		for (int i = 0; i < GlobalManager.Instance.myGeneralUnitList_g.Count; i++) {
			// 장군 아이디로 장군정보 얻기
			target = GlobalManager.Instance.myGeneralUnitList_g [i];
			if (target != null) {
				// 잠긴 장군 리스트에서 제외
				if (target.bLock_) {
					continue;
				}

				// 등급 필터가 0이 아니면 등급 비교
				if (gradeFilter > 0 && gradeFilter != target.unitGrade_) {
					continue;
				}

				// 리스트에서 제외되는 장군은 제외
				if (exceptGeneralDbId != 0 && exceptGeneralDbId == target.dbId_)
					continue;

				// 제한레벨이하가 아님
				if(limiteLevel > target.level_)
					continue;
				
				// 제한레벨이상이고 장군 레벨이 낮음 (레벨업하면 교체, 연무에 사용 가능)
				if(limiteLevel > 0) {
					if(target.unitGrade_ * 10 > target.level_)
						continue;
				}

				// 장군 연무팀에 편성된 장군은 제외
				bool isInTeam = false;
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

				// 교체 모드에서는 다른 장군 체크, 5급 이상 장군은 장군교체에 들어 갈 수 없음
				if (generalListUseState_ == State_ClassChange) {
					// target.unitMaxGrade_ : 어떤 등급이든 교체에 들어 갈 수 없음
					// classChangeTargetGrade : target.unitMaxGrade_ 보다 낮은 등급은 들어 갈 수 없음
					if(target.unitMaxGrade_ < classChangeTargetGrade)
						continue;
					
					// 5급 장군은 교체에 들어 갈 수 없음
					// 7급 장군의 장군 아이디는 10000을 넘지 링크 기본이미지로 사용됨
					if (target.id_ >= 10000) {
						continue;
					}
				}
				generalDbIdList_.Add(target.dbId_);
			}
		}

		// 0.1초 카드 애니메이션을 로딩하니까 0.0과 0.1의 차이점을 알수 없음(버벅거림을 방지)
		// 장군리스트가 보이는 것은 내부적으로 0.1초 후에 보여줌
		Invoke("ShowGeneralList",	0.1f);
	}
	
	// 장군리스트가 보이는 타이밍으로 조정한 코드
	private void ShowGeneralList()
	{
		Debug.Log("generalDbIdList_.Count : " + generalDbIdList_.Count);
		// 장군그리드 애니메이션
		generalListTween_.Play(true);

		// 장군 리스트에 보여줄 장군의 숫자 설정로 최대 탐색 갯수 조정
		if (generalDbIdList_.Count > 0) {
			// maxIndex limits how far the wrap content scrolls through generalDbIdList_.
			generalWrapContent_.maxIndex = generalDbIdList_.Count;
		}
		// 장군 리스트에 보여줄 장군이 없으면 6x6의 리스트에 빈장군을 채우기 위해 1로 설정
		else {
			// With no generals, 1 keeps the wrap content valid, and every card falls into the
			// empty-card branch.
			generalWrapContent_.maxIndex = 1;
		}

		for (int i = 0; i < 6; i++)
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);

			// 장군 리스트를 알파벳 순서로 정렬 함
			itemObj_[i].name = gameUIManager_.stringBuilder_.AppendFormat("0{0}", i).ToString();
		}
		generalWrapContent_.SortAlphabetically();
		generalWrapContent_.WrapContent();
		
		// 지도 UI 최초 오픈시 리스트 초기화
		generalListPanel_.Scroll(0.0F);

		generalListPanel_.gameObject.transform.localPosition = listPosition_;
		// Position and clip offset are both zeroed; resetting only one leaves the view shifted.
		generalListPanel_.panel.clipOffset = offSetPosition_;

		isShow_ = true;

		// The six visible cards are filled directly with data indexes 0 to 5, since the list was
		// just reset to its start.
		for (int i = 0; i < 6; i++)
		{
			SetItemData(itemObj_[i], i, i);
		}
	}

	// 장군리스트를 보이지 않게 함
	public void DismissUI()
	{
		// The guard stops a second reverse tween when the list is already hidden.
		if (isShow_)
		{
			isShow_ = false;
			generalListTween_.Play(false);
		}
	}
	
	// 아이템 정보 업데이트
	void SetItemData(GameObject go, int wrapIndex, int realIndex)
	{
		Debug.Log ("go : " + go.name + ", wrapIndex : " + wrapIndex + ", realIndex : " + realIndex);

		// -1 이 되면 그 다음에 정상 값으로 돌아오는게 아니라 엄청 큰 값이 됨. 강제로 막아야 함
		if (realIndex < 0)
			return;
		
		// wrap content에 추가된 아이템 순서를 기준으로 데이타를 적용함
		int xPosition = realIndex;
		
		// CardDeckControl 스크립트를 찾음
		CardDeckControl scrollItem = go.GetComponentInChildren<CardDeckControl>();
		if (scrollItem == null)
			return;
		
		// 장군리스트에서 장군 데이타가 없으면 빈카드로 설정
		if (xPosition >= generalDbIdList_.Count) {
			// 장군 이미지와 책뒷면
			scrollItem.SetCardImage ("Empty", 0);
			
			// CardDeckControl 에 있는 UI 요소들 기본값으로 설정
			UnitInfo tempUnitInfo = null;
			scrollItem.SetCardUITextByDefalt(tempUnitInfo);
			
			// 선택표시 없애기
			scrollItem.selectImage_.color = disableColor_;
			// 장군 빼기 텍스트 표시
			scrollItem.selectCancelText_.text = string.Empty;

			// 잘못 터치되었을때 해당 하는 장군DB아이디와 슬롯번호 초기화
			scrollItem.SetGeneralData(0, 0);

			// 장군 빼기 표시
			scrollItem.selectCancelImage_.color = disableColor_;
			return;
		}
		
		UnitInfo target = GlobalManager.Instance.GetGeneralUnitInfo (generalDbIdList_ [xPosition]);
		
		// 장군리스트에 장군이 있으면
		if (target != null) {
			go.GetComponent<ScrollItemEventHandler>().pReciver_ = gameObject;

			// 장군 이미지 책 뒷면
			scrollItem.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(target.id_), target.unitMaxGrade_);

			scrollItem.SetGeneralData (target.dbId_, xPosition);
			
			// 리스트가 바뀌었을 수 있기 때문에 미리 선택되어 있는 장군 처리
			if(IsHaveSlot(xPosition)) {
				// 선택표시 켜기
				scrollItem.selectImage_.color = new Color(1f, 1f, 1f, 1f);
				// 장군 빼기 텍스트 표시
				scrollItem.selectCancelText_.text = selectCancelText_;

				// 장군 빼기 표시
				scrollItem.selectCancelImage_.color = enableColor_;
			}
			else {
				// 선택표시 없애기
				scrollItem.selectImage_.color = new Color(1f, 1f, 1f, 0f);
				// 장군 빼기 표시 없애기
				scrollItem.selectCancelImage_.color = disableColor_;
				scrollItem.selectCancelText_.text = string.Empty;
			}

			// CardDeckControl 에 있는 UI 요소들 설정
			scrollItem.SetCardUITextByDefalt(target);
		}
		// 장군리스트에 장군이 없으면
		else {
			// 장군 이미지 책 뒷면
			scrollItem.SetCardImage("CardBackImage", 0);
			
			scrollItem.SetCardUITextByDefalt(target);
			
			// 선택표시 없애기
			scrollItem.selectImage_.color = disableColor_;
			// 장군 빼기 텍스트 표시
			scrollItem.selectCancelText_.text = string.Empty;

			// 잘못 터치되었을때 해당 하는 장군DB아이디와 슬롯번호 초기화
			scrollItem.SetGeneralData(0, 0);

			// 장군 빼기 표시
			scrollItem.selectCancelImage_.color = disableColor_;
		}
	}

	// 장군 슬롯 눌렀을때 장군 데이타를 리턴
	public void OnGeneralClickGeneralDbId(long generalDbId)
	{
		// 장군연무팀, 슬롯이펙트는 SceneFormation에서 처리중.
		if (generalListUseState_== State_TeamFormation) {
			pReciver_.SendMessage ("OnGeneralListItemClick", generalDbId);
		}
		// 장군성장, 슬롯에 이미지 표시
		else if (generalListUseState_== State_GeneralGrowUp) {
			Debug.Log ("aaaa");
			// 마지막에 눌러진 것을 슬롯에 추가
			if (FindGeneralDbId (generalDbId) == false) {
				if (selectedGeneralDbIdList_.Count < 5) {
					Debug.Log ("bbbb");
					selectedGeneralDbIdList_.Add (generalDbId);
					// 몇번째 슬롯인지 보냄.
					pReciver_.SendMessage ("OnGeneralListItemClick", selectedGeneralDbIdList_.Count);
				}
			}
			// 눌러진 것을 다시 누른 경우, 슬롯을 지움
			else {
			Debug.Log ("cccc");
				pReciver_.SendMessage ("OnGeneralListItemClick", selectedGeneralDbIdList_.Count);
			}
		}
		// 장군교체, 슬롯에 이미지 표시
		else if (generalListUseState_== State_ClassChange) {
			// 마지막에 눌러진 것을 슬롯에 추가
			if (FindGeneralDbId (generalDbId) == false) {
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
		// wrap content에 추가된 아이템 순서를 기준으로 데이타를 적용함
		int xPosition = slotIndex;
		
		// 중심점을 기준으로 6개의 장군 이미지를 처리함
		if (xPosition > 5) {
			// Map a data index onto one of the six reused card objects, e.g. index 13 → 13 % 6 =
			// 1. This relies on GetComponentsInChildren returning the cards in the order set by
			// the "00".."05" names.
			xPosition %= 6;
		}
		
		Debug.Log ("slotIndex : " + slotIndex + " , xPosition : " + xPosition);

		// 팀편성
		if (generalListUseState_== State_TeamFormation) {
			// In team formation only the index is stored; no card is marked here.
			currentSelectSlotIndex_ = slotIndex;
		}
		// 장군성장, 슬롯에 이미지 표시
		else if (generalListUseState_== State_GeneralGrowUp) {
			// 마지막에 눌러진 것을 슬롯에 추가
			if(FindGeneralIndex(slotIndex)) {
				CardDeckControl[] scrollItemList = generalWrapContent_.GetComponentsInChildren<CardDeckControl>();

				scrollItemList[xPosition].selectImage_.color = disableColor_;
				scrollItemList[xPosition].selectCancelImage_.color = disableColor_;
				scrollItemList[xPosition].selectCancelText_.text = string.Empty;
			}
			else {
				// Growth allows 5 marked cards and class change 4, matching the dbId limits in
				// OnGeneralClickGeneralDbId.
				if(selectedSlotIndexList_.Count < 5) {
					CardDeckControl[] scrollItemList = generalWrapContent_.GetComponentsInChildren<CardDeckControl>();

					scrollItemList[xPosition].selectImage_.color = enableColor_;
					scrollItemList[xPosition].selectCancelImage_.color = enableColor_;
					scrollItemList[xPosition].selectCancelText_.text = selectCancelText_;
					Debug.Log ("selectCancelText_ : " + selectCancelText_);

					selectedSlotIndexList_.Add(slotIndex);
				}
			}
		}
		// 장군교체, 슬롯에 이미지 표시
		else if (generalListUseState_== State_ClassChange) {
			// 마지막에 눌러진 것을 슬롯에 추가
			if(FindGeneralIndex(slotIndex)) {
				CardDeckControl[] scrollItemList = generalWrapContent_.GetComponentsInChildren<CardDeckControl>();
				
				scrollItemList[xPosition].selectImage_.color = disableColor_;
				scrollItemList[xPosition].selectCancelImage_.color = disableColor_;
				scrollItemList[xPosition].selectCancelText_.text = string.Empty;
			}
			else {
				if(selectedSlotIndexList_.Count < 4) {
					CardDeckControl[] scrollItemList = generalWrapContent_.GetComponentsInChildren<CardDeckControl>();
					
					scrollItemList[xPosition].selectImage_.color = enableColor_;
					scrollItemList[xPosition].selectCancelImage_.color = enableColor_;
					scrollItemList[xPosition].selectCancelText_.text = selectCancelText_;

					selectedSlotIndexList_.Add(slotIndex);
				}
			}

			// Class change reports the slot on every tap, both select and deselect.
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
	
	// 슬롯에 장군이 있나 확인하고 있으면 색깔표시 하기
	private bool IsHaveSlot(int slotIndex)
	{
		for (int i = 0; i < selectedSlotIndexList_.Count; i++) {
			if(slotIndex == selectedSlotIndexList_[i]) {
				return true;
			}
		}
		return false;
	}
	
	// 슬롯을 해지 하기
	public void FindGeneralIndexAndUnSelect(int slotIndex)
	{
		// Cards are unmarked only if the index was selected; otherwise nothing changes.
		if(FindGeneralIndex (slotIndex)) {
			// wrap content에 추가된 아이템 순서를 기준으로 데이타를 적용함
			int xPosition = slotIndex;

			// 중심점을 기준으로 6개의 장군 이미지를 처리함
			if (xPosition > 5) {
				xPosition %= 6;
			}

			CardDeckControl[] scrollItemList = generalWrapContent_.GetComponentsInChildren<CardDeckControl>();
			scrollItemList[xPosition].selectImage_.color = disableColor_;
			scrollItemList[xPosition].selectCancelImage_.color = disableColor_;
			scrollItemList[xPosition].selectCancelText_.text = string.Empty;
		}
	}
	
	// 선택된 리스트 초기화 하기
	public void ClearSelectedGeneralList()
	{
		selectedGeneralDbIdList_.Clear();
		selectedSlotIndexList_.Clear ();
	}
}
