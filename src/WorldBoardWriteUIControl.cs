/*
 * Collects and sends one board post. SetUIEnable shows the panel with the hint text and clears the
 * typed flag, and OnChangeInput marks that the player typed. ConfirmButton masks blocked words and
 * sends the message to the tab chosen in WorldBoardUIControl. RecvBoardRecordSuccess hides the
 * panel and hands control back to the board, refreshing cash and money when the post succeeded.
 */
using UnityEngine;

public class WorldBoardWriteUIControl : MonoBehaviour 
{
	public GameUIManager gameUIManager_;

	public WorldBoardUIControl boardUIControl_;
	public GameObject confirmButton_;
	public GameObject cancelButton_;
	public UILabel confirmText_;
	public UILabel cancelText_;
	public UILabel titleText_;
	public UILabel inputText_;
	public UIPlayTween boardWriteTween_;
	public UIPlayTween backTween_;

	/// <summary>
	/// Until OnChangeInput runs after the panel opens, Confirm sends nothing, so the hint text is
	/// never posted.
	/// </summary>
	private bool bInput_;
	private bool bDisableButton_;
	private string strMsg_;

	void Awake()
	{
		bInput_ = false;
		bDisableButton_ = false;
		strMsg_ = string.Empty;;

		titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_BOARD_WRITE);
		confirmText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM);
		cancelText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL);
		inputText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_BOARD_MAX_INPUT_CNT);

		//button
		UIEventListener.Get (confirmButton_).onClick = null;
		UIEventListener.Get (confirmButton_).onClick += ConfirmButton;

		UIEventListener.Get (cancelButton_).onClick = null;
		UIEventListener.Get (cancelButton_).onClick += CancelButton;
	}

	public void SetUIEnable()
	{
		boardWriteTween_.Play(true);
		backTween_.Play(true);

		bInput_ = false;
		inputText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_BOARD_MAX_INPUT_CNT);
	}

	public void OnChangeInput()
	{
		bInput_ = true;
	}
	
	public void ConfirmButton(GameObject button)
	{
		if(bDisableButton_ == true)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
	
		if(bInput_ == true)
		{
			strMsg_ = inputText_.text;
			// Each occurrence of a blocked word becomes a single "*". For example, with "bad"
			// blocked, "so bad" becomes "so *". String.Replace matches case-sensitively.
			foreach(System.Collections.Generic.KeyValuePair<string, string> bWord in GlobalManager.Instance.blockWordTable_g)
			{
				string blockStr = bWord.Value;
				strMsg_ = strMsg_.Replace(blockStr, "*");
			}
			
			int nationTab = 0;
			if(boardUIControl_.currentNationTab_ == 0)
			{
				nationTab = GlobalScript.NATION;
			}
			else
			{
				nationTab = GlobalManager.Instance.myAvatarInfo_g.nation_;
			}
			gameUIManager_.networkManager_.SetHandler(gameObject);
			gameUIManager_.networkManager_.SendWorldBoardWrite((byte)nationTab, strMsg_);
		}
		// Cleared whether or not a post was sent, so a repeat confirm needs fresh input.
		bInput_ = false;
	}
	
	public void CancelButton(GameObject button)
	{
		if(bDisableButton_ == true)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		bInput_ = false;
		boardWriteTween_.Play(false);
		backTween_.Play(false);
		
		// Cancel reopens the board on the player's own nation tab, not the tab that was showing.
		boardUIControl_.SetEnableUI();
	}

	public void RecvBoardRecordSuccess(int result)
	{
		boardWriteTween_.Play(false);
		backTween_.Play(false);
		
		if(result == 0) //success
		{
			gameUIManager_.myInfoManager_.UpdateCash();
			gameUIManager_.myInfoManager_.UpdateMoney();
			boardUIControl_.BackToUI();
		}
		else
		{
			// A failed post also returns to the player's own nation tab through SetEnableUI, with
			// no page or tab kept.
			boardUIControl_.SetEnableUI();
		}
	}

	void EnableButton()
	{
		bDisableButton_ = false;
	}
}
