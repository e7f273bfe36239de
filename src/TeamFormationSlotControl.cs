/*
 * Handles one team-formation slot holding four general positions, numbered 0 to 3. For each
 * position it wires a change button, a disable button and an info button, and sends clicks to
 * TeamFormationUIManager with the position and its DB id from slotGeneralDbIds_. Every button in
 * the slot shares one bEnableButton_ lock, so after any press all of them ignore clicks for 0.5 s.
 * The expansion button opens a confirm popup, and its confirm sends a corps-expansion request.
 */
using UnityEngine;

public class TeamFormationSlotControl : MonoBehaviour {

	public TeamFormationUIManager teamFormationManager_;
	public GeneralInfoRemakeControl generalFullInfoControl_;
	public int slotIndex_;
	/// <summary>
	/// Indexed by position 0 to 3; Start also indexes the three button arrays and the label array
	/// from 0 to 3, so each needs at least four elements.
	/// </summary>
	public long[] slotGeneralDbIds_ = new long[4];
	public GameObject[] itemType1_;
	public GameObject itemType2_;

	public CardDeckControl[] cardDeck_;
	public GameObject[] generalChangeButton_;
	public GameObject[] disableGeneralButton_;
	public GameObject[] generalButton_;
	public UILabel[] generalChangeButtonText_;

	public GameObject expansionButton_;
	public UILabel expansionButtonText_;
	public UILabel expansionDescText_;

	public PopupControl popupControl_;

	/// <summary>
	/// Despite the name, true means the buttons are locked.
	/// </summary>
	private bool bEnableButton_;
	// Use this for initialization
	void Start () {
	
		bEnableButton_ = false;

		// Clearing onClick first drops handlers already attached, so each button calls only the
		// handler added below.
		UIEventListener.Get(expansionButton_).onClick = null;
		for(int i=0;i<4;i++)
		{
			UIEventListener.Get(generalChangeButton_[i]).onClick = null;
			UIEventListener.Get(disableGeneralButton_[i]).onClick = null;
			UIEventListener.Get(generalButton_[i]).onClick = null;
		}

		UIEventListener.Get(expansionButton_).onClick += ExpansionButton;
		UIEventListener.Get(generalChangeButton_[0]).onClick += ChangeGeneral1Button;
		UIEventListener.Get(generalChangeButton_[1]).onClick += ChangeGeneral2Button;
		UIEventListener.Get(generalChangeButton_[2]).onClick += ChangeGeneral3Button;
		UIEventListener.Get(generalChangeButton_[3]).onClick += ChangeGeneral4Button;

		UIEventListener.Get(disableGeneralButton_[0]).onClick += DisableGeneral1Button;
		UIEventListener.Get(disableGeneralButton_[1]).onClick += DisableGeneral2Button;
		UIEventListener.Get(disableGeneralButton_[2]).onClick += DisableGeneral3Button;
		UIEventListener.Get(disableGeneralButton_[3]).onClick += DisableGeneral4Button;

		UIEventListener.Get(generalButton_[0]).onClick += GeneralInfo1Button;
		UIEventListener.Get(generalButton_[1]).onClick += GeneralInfo2Button;
		UIEventListener.Get(generalButton_[2]).onClick += GeneralInfo3Button;
		UIEventListener.Get(generalButton_[3]).onClick += GeneralInfo4Button;


		for(int i=0;i<4;i++)
		{
			// Text id TEXT_TEAM_UNIT_1 + i relies on the four unit text ids being consecutive.
			generalChangeButtonText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_1 + i) + GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_CHANGE);
		}
	}
	
	/// <summary>
	/// slot must be 0 to 3, or the array index throws.
	/// </summary>
	public void EnableTeamOffButton(bool bEnable, int slot)
	{
		disableGeneralButton_[slot].SetActive(bEnable);
	}
	public void ExpansionButton(GameObject button)
	{
		if(bEnableButton_)
			return;
		bEnableButton_ = true;
		this.Invoke("EnableButton", 0.5f);
		// The popup calls OnConfirmButton or OnCancelButton on this object by name.
		popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MSG_CORP_EX_TITLE), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MSG_CORP_EX_DESC), gameObject, false,
								   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
	}
	public void OnConfirmButton()
	{
		// The request is sent straight away with no check on this side.
		teamFormationManager_.gameUIManager_.networkManager_.SendCorpsExpansion();
	}
	public void OnCancelButton()
	{
		
	}
	public void ChangeGeneral1Button(GameObject button)
	{
		ChangeGeneralButton(0);
		

	}
	public void ChangeGeneral2Button(GameObject button)
	{
		ChangeGeneralButton(1);
		

	}
	public void ChangeGeneral3Button(GameObject button)
	{
		ChangeGeneralButton(2);
		

	}
	public void ChangeGeneral4Button(GameObject button)
	{
		ChangeGeneralButton(3);
		

	}
	/// <summary>
	/// Passes both this slot's slotIndex_ and the position within it.
	/// </summary>
	void ChangeGeneralButton(int slotIndex)
	{
		if(bEnableButton_)
			return;
		bEnableButton_ = true;
		this.Invoke("EnableButton", 0.5f);

		Debug.Log("slotIndex : " + slotIndex);
		teamFormationManager_.OnChangeGeneral(slotIndex_, slotIndex, slotGeneralDbIds_[slotIndex]);
	}
	public void DisableGeneral1Button(GameObject button)
	{
		DisableGeneralButton(0);
		

	}
	public void DisableGeneral2Button(GameObject button)
	{
		DisableGeneralButton(1);
		

	}
	public void DisableGeneral3Button(GameObject button)
	{
		DisableGeneralButton(2);
		

	}
	public void DisableGeneral4Button(GameObject button)
	{
		DisableGeneralButton(3);
		

	}
	void DisableGeneralButton(int slotIndex)
	{
		if(bEnableButton_)
			return;
		bEnableButton_ = true;
		this.Invoke("EnableButton", 0.5f);

		Debug.Log("slotIndex : " + slotIndex);
		// Unlike ChangeGeneralButton, only the position and DB id are passed, not slotIndex_.
		teamFormationManager_.OnDisableGeneral(slotIndex, slotGeneralDbIds_[slotIndex]);
	}
	public void GeneralInfo1Button(GameObject button)
	{
		if(bEnableButton_)
			return;
		bEnableButton_ = true;
		this.Invoke("EnableButton", 0.5f);
		// This object is set as the info view's receiver; the call passes the stored DB id with a
		// null unit, whereas the support-friend screen passes 0 and a unit.
		generalFullInfoControl_.pReceiver_ = gameObject;
		generalFullInfoControl_.ShowGeneralFullInfoGuideUI(slotGeneralDbIds_[0], true, null);
	}
	public void GeneralInfo2Button(GameObject button)
	{
		if(bEnableButton_)
			return;
		bEnableButton_ = true;
		this.Invoke("EnableButton", 0.5f);
		generalFullInfoControl_.pReceiver_ = gameObject;
		generalFullInfoControl_.ShowGeneralFullInfoGuideUI(slotGeneralDbIds_[1], true, null);
	}
	public void GeneralInfo3Button(GameObject button)
	{
		if(bEnableButton_)
			return;
		bEnableButton_ = true;
		this.Invoke("EnableButton", 0.5f);
		generalFullInfoControl_.pReceiver_ = gameObject;
		generalFullInfoControl_.ShowGeneralFullInfoGuideUI(slotGeneralDbIds_[2], true, null);
	}
	public void GeneralInfo4Button(GameObject button)
	{
		if(bEnableButton_)
			return;
		bEnableButton_ = true;
		this.Invoke("EnableButton", 0.5f);
		generalFullInfoControl_.pReceiver_ = gameObject;
		generalFullInfoControl_.ShowGeneralFullInfoGuideUI(slotGeneralDbIds_[3], true, null);
	}
	/// <summary>
	/// Called by name through Invoke 0.5 s after a press to lift the lock.
	/// </summary>
	void EnableButton()
	{
		bEnableButton_ = false;
	}
	/// <summary>
	/// Sets the menu state back to the team formation screen after the general info view closes.
	/// </summary>
	public void OnCloseGeneralFullInfoUI()
	{
		teamFormationManager_.gameUIManager_.menuState_ = GameUIManager.MenuState.TeamFormationUI;
	}
}
