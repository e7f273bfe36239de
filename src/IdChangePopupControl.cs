/*
 * Runs a nickname change popup: Awake labels it and binds its two buttons, and SetUIEnable tweens
 * it in. ConfirmButton checks the entered text and, after a confirmation popup, OnIdChangeOK sends
 * it to the server. The reply arrives in RecvIDChangeSuccess, which applies the stored strId_ on
 * success. bInput_ blocks confirming until OnChangeInput has been called since the last reset.
 */
using UnityEngine;

public class IdChangePopupControl : MonoBehaviour
{
	public GameUIManager	gameUIManager_;
	public PopupControl		popupControl_;
	public OptionUIManager	optionUIManager_;
	
	public GameObject		confirmButton_;
	public GameObject		closeButton_;
	
	public UILabel		confirmText_;
	public UILabel		closeText_;
	public UILabel		titleText_;
	public UILabel		inputText_;
	
	public UIPlayTween	changePopupTween_;
	public UIPlayTween	backTween_;
	
	/// <summary>
	/// True only after OnChangeInput; it is reset on open, on either notice answer and on any
	/// server reply, so Confirm does nothing until new input is entered.
	/// </summary>
	private	bool		bInput_;
	private bool		bDisableButton_;
	
	/// <summary>
	/// Holds the name between the confirm and the server reply; RecvIDChangeSuccess copies it into
	/// the avatar info.
	/// </summary>
	private string		strId_;
	
	
	void Awake()
	{	
		 titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ID_CHANGE);
		confirmText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM);
		 closeText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLOSE);
		 inputText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT);
		
        UIEventListener.Get(confirmButton_).onClick = null;
        UIEventListener.Get(confirmButton_).onClick += ConfirmButton;

        UIEventListener.Get(closeButton_).onClick = null;
        UIEventListener.Get(closeButton_).onClick += CloseButton;
		
		bDisableButton_ = false;
	}
	
	
	void Start()
	{
	}
	
#region UI Open Part
	public void SetUIEnable()
	{
		changePopupTween_.Play(true);
		backTween_.Play(true);
		
		bInput_ = false;
	}
#endregion
	
#region UI Callback Part
	/// <summary>
	/// Checks run in order: fewer than 2 characters ("A" fails, "AB" passes), then the block word
	/// list; either failure shows a notice whose buttons only reset the input. Presses within 0.5
	/// seconds of the last one, on this or CloseButton, are ignored.
	/// </summary>
	public void ConfirmButton(GameObject button)
	{
		if(bDisableButton_)
		{
			return;
		}

		bDisableButton_	= true;

		Invoke("EnableButton", 0.5f);
		
		if(bInput_)
		{
			strId_ = inputText_.text;
			if(strId_.Length < 2)
			{	
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ID_CHANGE), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT_PLEASE), gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),	"OnConfirmButton", "OnCancelButton");
			}
			else if(GlobalManager.Instance.IsBlockWord(strId_))
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ID_CHANGE), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_DONT_USE_ID), gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),	"OnConfirmButton", "OnCancelButton");
			}
			else
			{		
				// Popup callbacks are passed as method name strings, so renaming OnIdChangeOK,
				// OnConfirmButton or OnCancelButton breaks them.
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ID_CHANGE), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ID_CHANGE_DESC), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),	"OnIdChangeOK", "OnCancelButton");
			}
		}
	}
	
	public void OnIdChangeOK()
	{
		gameUIManager_.networkManager_.SetHandler(gameObject);
		gameUIManager_.networkManager_.SendChangeId(strId_);
	}
    
	public void OnConfirmButton()
	{
		bInput_	= false;
		inputText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT);
	}
	
	public void OnCancelButton()
	{
		bInput_	= false;
		inputText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT);
	}
	
	public void CloseButton(GameObject button)
	{
		if(bDisableButton_)
		{
			return;
		}

		bDisableButton_	= true;

		Invoke("EnableButton", 0.5f);
		
		changePopupTween_.Play(false);
		backTween_.Play(false);		
	}
#endregion

	/// <summary>
	/// Any result resets the input field. Only result 0 updates cash, stores and shows the new name
	/// and closes the popup, so on other results the popup stays open.
	/// </summary>
	public void RecvIDChangeSuccess(int result)
	{
		bInput_				= false;
		inputText_.text		= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT);
		
		if(result == 0)
		{
			gameUIManager_.myInfoManager_.UpdateCash();
			GlobalManager.Instance.myAvatarInfo_g.nickName_ = strId_;
			gameUIManager_.myInfoManager_.myIdText_.text = GlobalManager.Instance.myAvatarInfo_g.nickName_;
		
			changePopupTween_.Play(false);
			backTween_.Play(false);	
		}
	}
	
	void EnableButton()
	{
		bDisableButton_	= false;
	}
	
	public void OnChangeInput()
	{
		bInput_	= true;
	}
}
