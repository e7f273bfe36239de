/*
 * Controls one support-friend row: the list manager fills its public fields and calls SetSlotInfo,
 * and clicks on the row or its general info button are passed to the SupportFriendUIManager in
 * pReceiver_ along with the stored values.
 */
using UnityEngine;

public class SupportFriendItemControl : MonoBehaviour {
	public SupportFriendUIManager pReceiver_ = null;
	
	public GameObject generalInfoButton_;

	public UISprite faceIconImage_;
	public UISprite faceEdgeImage_;
	public UISprite faceOutEdgeImage_;
	public UILabel slotInfoText1_;
	public UILabel slotInfoText2_;
	public UISprite startBoxImage_;
	public UISprite slotBgImage_;
	public UILabel startText_;

	/// <summary>
	/// Stays false until Start runs, so clicks before then are ignored; after each accepted click
	/// it is false again for one second.
	/// </summary>
	private bool bButtonEnable = false;

	public int slotIndex_ = 0;
	public int generalId_ = 0;
	public long friendUId_ = 0;
	public long friendDbId_ = 0;
	public string userName_ = "";
	public int cash_ = 0;
	public int money_ = 0;
	public int status_ = 0;
	
	void Start () {
		bButtonEnable = true;
		UIEventListener.Get(generalInfoButton_).onClick += this.GeneralInfoButton;
		startText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_START);
	}
	
	/// <summary>
	/// NGUI sends OnClick to the clicked object; with a receiver set, both selection callbacks run,
	/// the network one first, then the NPC one, each with the stored slot values.
	/// </summary>
	void OnClick() {
        if (!bButtonEnable)
            return;

        bButtonEnable = false;
        Invoke("EnableButton", 1.0f);

		if (pReceiver_ != null) {
			Debug.Log("aaaaaaa");
			pReceiver_.OnSelectSupportFriendNetworkSlot(slotIndex_, friendDbId_, friendUId_, userName_, status_);
			pReceiver_.OnSelectSupportFriendNPCSlot(slotIndex_, generalId_, cash_, money_);
		}
	}

	// 슬롯 정보 설정.
	public void SetSlotInfo(string faceIconName, int grade, int maxGrade, string className, string generalLevel, string infoText1, string infoText2) {
		// The name "Empty" blanks all three face sprites; any other name becomes the icon, with
		// the inner frame chosen by grade and the outer edge by maxGrade.
		if (faceIconName == "Empty") {
			faceIconImage_.spriteName = "Empty";
			faceEdgeImage_.spriteName = "Empty";
			faceOutEdgeImage_.spriteName = "Empty";
		} else {
			faceIconImage_.spriteName = faceIconName;
			faceEdgeImage_.spriteName = GlobalScript.GetGradeSlotLayoutString(grade);
			faceOutEdgeImage_.spriteName = GlobalScript.GetUnitFaceSlotOutEdgeString(maxGrade);
		}
		slotInfoText1_.text = infoText1;
		slotInfoText2_.text = infoText2;
	}

	public void GeneralInfoButton(GameObject button) {
		// Passes only the slot index; nothing happens when no receiver is set.
		if (pReceiver_ != null) {
			pReceiver_.OnSelectSupportFriendGeneralInfoSlot(slotIndex_);
		}
	}

    void EnableButton()
    {
        bButtonEnable = true;
    }	
}
