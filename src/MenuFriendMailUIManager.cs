/*
 * Runs the friend/mail side menu. SetUIEnable wires four slot buttons and a back button, fills the
 * labels and plays the show tweens. Each slot button updates the help text, hides the bars, and
 * after 1 s opens the friend list, friend search or mail screen. Back and Escape restore the help
 * text and return through gameUIManager_.MenuButtonMain. One bDisableButton_ flag, cleared 0.5 s
 * later by EnableButton, locks all debounced handlers together.
 */
using UnityEngine;

public class MenuFriendMailUIManager : MonoBehaviour
{
	public GameUIManager gameUIManager_;
	
	public FriendUIControl friendUIControl_;
	public FriendFindUIControl findFriendUIControl_;
	public MailUIControl mailUIControl_;

    public GameObject[] slotButtons_;
	public GameObject backButton_;	
	
	public UIPlayTween sideBarType2_;	
	public UIPlayTween[] slotBar_;		
	public UILabel[] slotBarName_;		
	public UISprite[] slotBarClearIcon_;		
	public UISprite[] slotBarLockIcon_;		
	public UILabel[] slotBarStaminaText_;		
	public UILabel[] slotBarLevelCntText_;		
	public UILabel[] slotBarSkilledText_;	
		
	public UILabel sideBarName_;

	bool quitPopupReady_;
	
	/// <summary>
	/// Gates the Escape key. Set by SetUIEnable, cleared by BackButton and DismissUI.
	/// </summary>
	public bool bEnabledUI_;
	
	bool bDisableButton_;
	
	void Awake()
	{
		bEnabledUI_ = false;		

		bDisableButton_ = false;
	}

	void Start()
	{		
		quitPopupReady_ = false;
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is ignored while the shared popup is showing. BackButton gets null as its
			// button.
			if(bEnabledUI_ == true && gameUIManager_.popupControl_.bShow_ == false)
			{
			    BackButton(null);
			}
		}
	}
	
	public void SetUIEnable(bool bEnable)
	{
        // The bEnable argument is not read, so every call enables the menu.
        bEnabledUI_ = true;
		
		// Needs at least four slot buttons. Each handler is nulled before being added, so repeated
		// calls keep one handler per button.
		for(int i = 0; i < 4; ++i)
		{
			UIEventListener.Get(slotButtons_[i]).onClick = null;
		}

		UIEventListener.Get(slotButtons_[0]).onClick += FriendListButton;			
		UIEventListener.Get(slotButtons_[1]).onClick += FriendFindButton;			
		UIEventListener.Get(slotButtons_[2]).onClick += MailListButton;
		UIEventListener.Get(slotButtons_[3]).onClick += FriendInviteButton;
		UIEventListener.Get(backButton_).onClick = null;				
		UIEventListener.Get(backButton_).onClick += BackButton;					

		sideBarName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND);

        gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_27);
        gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_27);
    
		sideBarType2_.Play(true);

		// Labels come from consecutive keys starting at TEXT_FRIEND_LIST: bar 0 uses that key and
		// bar 2 uses the key two past it.
		for(int i = 0; i < 3; i++)
		{
			slotBarName_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FRIEND_LIST + i);
		}		
		
		// Only bars 0 to 2 are shown here, but the hide loops touch 0 to 4, so slotBar_ needs at
		// least five entries.
		for(int i = 0; i < 3; i++)
		{
			slotBarClearIcon_[i].gameObject.SetActive(false);
			slotBarLockIcon_[i].gameObject.SetActive(false);	
			
			slotBarStaminaText_[i].text = string.Empty;		
			slotBarLevelCntText_[i].text = string.Empty;		
			slotBarSkilledText_[i].text = string.Empty;		
					
			slotBar_[i].Play(true);
		}
	}
	
	/// <summary>
	/// Hides every bar and the side bar, then dismisses only those child screens whose bEnabledUI_
	/// is true.
	/// </summary>
	public void DismissUI()
	{
		bEnabledUI_ = false;
		
		for(int i = 0; i < 5; i++)
		{
			slotBar_[i].Play(false);
		}
		
		sideBarType2_.Play(false);
		
		if(friendUIControl_.bEnabledUI_ == true)
		{
			friendUIControl_.DismissUI();
		}		
		
		if(findFriendUIControl_.bEnabledUI_ == true)
		{
			findFriendUIControl_.DismissUI();
		}			
		
		if(mailUIControl_.bEnabledUI_ == true)
		{
			mailUIControl_.DismissUI();
		}
	}
	
	/// <summary>
	/// Plays no hide tweens itself. It restores the help text, clears this menu's and
	/// gameUIManager_'s bDisableButton_ flags and hands control to MenuButtonMain.
	/// </summary>
	public void BackButton(GameObject button)
	{
		if(bDisableButton_)
		{
			return;
		}
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

        gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_27);
        gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_27);

		bEnabledUI_ = false;
		gameUIManager_.bDisableButton_ = false;
		gameUIManager_.MenuButtonMain(null);
	}
	
	/// <summary>
	/// Same as BackButton, except it resets quitPopupReady_ and leaves bEnabledUI_ unchanged.
	/// </summary>
	public void EscapeButton()
	{
		if(bDisableButton_)
		{
			return;
		}
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

        gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_27);
        gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_27);

		quitPopupReady_ = false;
        gameUIManager_.bDisableButton_ = false;
		gameUIManager_.MenuButtonMain(null);
	}
	
	
	public void FriendListButton(GameObject button)
	{
		if(bDisableButton_)
		{
			return;
		}
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
        gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_28);
        gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_28);
    
		// Hides all five bars. The friend screen opens after 1 s, which is longer than the 0.5 s
		// click lock.
		for(int i = 0; i < 5; i++)
		{
			slotBar_[i].Play(false);
		}
		
		sideBarType2_.Play(false);

		// Invoked by name, as are ShowFriendFindUI and ShowMailListUI; renaming a target breaks
		// its button.
		Invoke("ShowFriendListUI", 1.0f);
	}
	
	void ShowFriendListUI()
	{
		friendUIControl_.ShowFriendUI();
	}
	
	
	public void FriendFindButton(GameObject button)
	{
		if(bDisableButton_)
		{
			return;
		}
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

        gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_29);
        gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_29);
    
		for(int i = 0; i < 5; i++)
		{
			slotBar_[i].Play(false);
		}
		
		sideBarType2_.Play(false);

		Invoke("ShowFriendFindUI", 1.0f);
	}
	
	void ShowFriendFindUI()
	{
		findFriendUIControl_.ShowFriendFindUI();
	}
	
	
	public void MailListButton(GameObject button)
	{
		if(bDisableButton_)
		{
			return;
		}
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

        gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_30);
        gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_30);
    
		for(int i = 0; i < 5; i++)
		{
			slotBar_[i].Play(false);
		}
		
		sideBarType2_.Play(false);

		Invoke("ShowMailListUI", 1.0f);
	}
	
	void ShowMailListUI()
	{
		mailUIControl_.ShowMailUI();
	}

	/// <summary>
	/// Has no click lock and opens nothing: it only swaps the help text.
	/// </summary>
	public void FriendInviteButton(GameObject button)
	{		
        gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_31);
        gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_31);
	}
	
	/// <summary>
	/// Called by name through Invoke from every locked handler in this class.
	/// </summary>
	private void EnableButton()
	{
		bDisableButton_ = false;
	}
}
