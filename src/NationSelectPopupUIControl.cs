/*
 * Runs a popup where the player picks one of five nations. Start labels the five buttons and wires
 * each one to SelectNation with its index. A pick opens a confirm dialog, and its confirm callback
 * sends the choice to the server with this object as handler. RecvNationChoiceSuccess then stores
 * the index on the avatar and opens the world main UI on result zero; on any other result it
 * returns control to the UI manager's main menu. Cancel just reopens the popup.
 */
using UnityEngine;

public class NationSelectPopupUIControl : MonoBehaviour
{
	public GameUIManager			gameUIManager_;
	public WorldMainUIManager		worldMainUIManager_;
	public PopupControl				popupControl_;
	
	public GameObject				closeButton_;
	public UIPlayTween				nationSelectPopupTween_;
	public UIPlayTween				backTween_;
	
	public GameObject[]				nationSelectButtons_;
	
	
	public UILabel					titleText_;
	public UILabel[]				nationNameTexts_;
	public UILabel[]				nationSelectButtonTexts_;
	public UILabel					noticeText1_;
	public UILabel					noticeText2_;
	public UILabel					closeButtonText_;
	
	private bool					bDisableButton_;
	/// <summary>
	/// Index of the last picked nation, 0 to 4; it is sent as a byte and, on success, written to
	/// the avatar's nation_.
	/// </summary>
	private int						selectIndex_;
	
    void Start()
    {
		bDisableButton_ = false;
	
		// Assumes all three arrays hold at least five entries; each name text id adds j to the
		// first nation name id, so those ids must be consecutive.
		for( int j = 0 ; j < 5 ; j++ )
		{
			// Clearing here drops any earlier handler before the += further down, so each button
			// fires one handler.
			UIEventListener.Get(nationSelectButtons_[j]).onClick = null;
			
			nationNameTexts_[j].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_NAME_1 + j );
			nationSelectButtonTexts_[j].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_START);
		}
		
		titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_NATION_SELECT);
		noticeText1_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_NATION_SELECT_NOTICE_1);
		noticeText2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_NATION_SELECT_NOTICE_2);
		closeButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLOSE);

		UIEventListener.Get(closeButton_).onClick += CloseButton;
		
		UIEventListener.Get(nationSelectButtons_[0]).onClick += SelectNation1Button;
		UIEventListener.Get(nationSelectButtons_[1]).onClick += SelectNation2Button;
		UIEventListener.Get(nationSelectButtons_[2]).onClick += SelectNation3Button;
		UIEventListener.Get(nationSelectButtons_[3]).onClick += SelectNation4Button;
		UIEventListener.Get(nationSelectButtons_[4]).onClick += SelectNation5Button;
    }

	public void SetUIEnable()
	{
		nationSelectPopupTween_.Play(true);
		backTween_.Play(true);
		
		// Resets the pick so a new opening never carries over the previous choice.
		selectIndex_ = 0;
	}
	
	public void CloseButton(GameObject button)
	{
		if(bDisableButton_)
			return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		nationSelectPopupTween_.Play(false);
		backTween_.Play(false);
		
		// Clears the UI manager's own button lock before calling MenuButtonMain, which hands
		// control back to that manager.
		gameUIManager_.bDisableButton_ = false;
		gameUIManager_.MenuButtonMain(null);
	}
	
	public void SelectNation1Button(GameObject button)
	{
		SelectNation(0);
	}
	
	public void SelectNation2Button(GameObject button)
	{
		SelectNation(1);
	}

	public void SelectNation3Button(GameObject button)
	{
		SelectNation(2);
	}

	public void SelectNation4Button(GameObject button)
	{
		SelectNation(3);
	}

	public void SelectNation5Button(GameObject button)
	{
		SelectNation(4);
	}
	
	private void SelectNation(int nationIndex)
	{
		if(bDisableButton_)
			return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		selectIndex_ = nationIndex;
		
		// 첫 국가 선택 이라면..
		if(GlobalManager.Instance.myAvatarInfo_g.nation_ == 10)
		{
			// Both branches open the same dialog with the same callbacks and differ only in the
			// description text; the case where nation_ is 10 uses the first-selection text.
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_NATION_SELECT)
						, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_NATION_SELECT_DESC)
						, this.gameObject
						, false
						, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM)
						, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL)
						, "OnNationSelectConfirm"
						, "OnNationSelectCancel");
		}
		else
		{
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_NATION_SELECT)
						, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_NATION_CHANGE_CONFIRM_DESC)
						, this.gameObject
						, false
						, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM)
						, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL)
						, "OnNationSelectConfirm"
						, "OnNationSelectCancel");
		}
	}
	
	public void OnNationSelectConfirm()
	{
		gameUIManager_.networkManager_.SetHandler(gameObject);
		// The reply comes back to this object because it was registered as handler just before
		// sending.
		gameUIManager_.networkManager_.SendNationChoice((byte)selectIndex_);
	}
	
	public void RecvNationChoiceSuccess(int result)
	{
		if(result == 0)
		{
			GlobalManager.Instance.myAvatarInfo_g.nation_ = selectIndex_;
			
			gameUIManager_.myInfoManager_.UpdateCash();
		
			nationSelectPopupTween_.Play(false);
			backTween_.Play(false);
			
			// The switch to the world UI waits 0.3 s after the close tweens start.
			Invoke("GoWorldMainUI", 0.3f);
		}
		else
		{
			nationSelectPopupTween_.Play(false);
			backTween_.Play(false);
			
			Invoke("GoGameMainUI", 0.3f);
		}
	}
	
	private void GoWorldMainUI()
	{
		worldMainUIManager_.SetUIEnable(true);
	}

	private void GoGameMainUI()
	{
		gameUIManager_.bDisableButton_ = false;
		gameUIManager_.MenuButtonMain(null);
	}
	
	/// <summary>
	/// Cancel replays the open tweens and resets selectIndex_ to 0, so the player can pick again.
	/// </summary>
	public void OnNationSelectCancel()
	{
		SetUIEnable();
	}	
	
    void EnableButton()
    {
        bDisableButton_ = false;
    }	
}
