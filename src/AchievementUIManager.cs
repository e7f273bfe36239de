/*
 * Controls the achievement menu screen. SetUIEnable resets the four category tabs, wires the tabs
 * and the back button, shows the side bar and requests the achievement list from the network
 * manager. RecvAchieveListSuccess then fills the list for the current category. A tab click
 * switches category and refills the list; back or Escape returns to the main menu through
 * GameUIManager. All button handlers share one 0.5 s lock, bDisableButton_, so rapid clicks on
 * different buttons are dropped too.
 */
using UnityEngine;

public class AchievementUIManager : MonoBehaviour
{
	public GameUIManager gameUIManager_;
	public AchievementScrollListManager achievementList_;
	
	public GameObject backButton_;
	
	public GameObject[] tabButtons_;
	
	public UISprite[] tabButtonImages_;
	
	public UIPlayTween sideBarTween_;
	public UILabel sideBarName_;
	
	public UILabel[] tabButtonTexts_;
	
	/// <summary>
	/// This flag gates the Escape key: it is set by SetUIEnable and cleared by BackButton and
	/// DismissUI.
	/// </summary>
	public bool bEnabledUI_ = false;
	
	bool bDisableButton_ = false;
	
	int currentCategoty_ = 1;
	
	bool quitPopupReady_ = false;

	void Awake()
	{
		bEnabledUI_ = false;
		
		bDisableButton_ = false;
		
	    currentCategoty_ = 1;
	}
	
	void Start()
	{
		quitPopupReady_ = false;
	}
	
	void Update()
	{
		// Escape acts only while this screen is enabled, and then goes through the same lock as
		// the back button.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(bEnabledUI_)
			{
				BackButton(null);
			}
		}
	}
	
	public void SetUIEnable(bool bEnable)
	{
		bEnabledUI_ = bEnable;
		
		// The tab arrays need at least four entries. Clearing onClick before re-adding keeps
		// repeated SetUIEnable calls from stacking handlers.
		for(int i = 0 ; i < 4 ; i++)
		{
			UIEventListener.Get(tabButtons_[i]).onClick = null;
			tabButtonImages_[i].spriteName = "button_empty_n";
			
			tabButtonTexts_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACHIEVEMENT_CATEGORY_1 + i);
		}
		
		// Tab 1 is highlighted to match currentCategoty_, which is reset to 1 below.
		tabButtonImages_[0].spriteName = "bt_s_purple";
		
		UIEventListener.Get(tabButtons_[0]).onClick += Tab1Button;
		UIEventListener.Get(tabButtons_[1]).onClick += Tab2Button;
		UIEventListener.Get(tabButtons_[2]).onClick += Tab3Button;
		UIEventListener.Get(tabButtons_[3]).onClick += Tab4Button;
		
		UIEventListener.Get(backButton_).onClick = null;
		UIEventListener.Get(backButton_).onClick += BackButton;
		
		currentCategoty_ = 1;
		
		sideBarName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACHIEVEMENT);
		sideBarTween_.Play(true);
		
		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		gameUIManager_.networkManager_.SendAchievementList(0);
	}
	
	public void RecvAchieveListSuccess()
	{
		SetAchievementList();
		
	}
	
	public void SetAchievementList()
	{
		achievementList_.SetItemList(currentCategoty_);
	}
	
	public void DismissUI()
	{
		bEnabledUI_ = false;
		sideBarTween_.Play(false);
		
		achievementList_.DismissUI();
	}
	
	public void BackButton(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		
		Invoke("EnableButton", 0.5f);
		
		Debug.Log("BackButton");
		bEnabledUI_ = false;
		// GameUIManager's own button flag is cleared before it is asked to show the main menu.
		gameUIManager_.bDisableButton_ = false;
		gameUIManager_.MenuButtonMain(null);
	}
	
    public void EscapeButton()
	{
		if(bDisableButton_)
			return;
		
		// Unlike BackButton, this path resets quitPopupReady_ and leaves bEnabledUI_ unchanged.
		quitPopupReady_ = false;
		
		bDisableButton_ = true;
		
		Invoke("EnableButton", 0.5f);
		
		Debug.Log("BackButton");
		gameUIManager_.bDisableButton_ = false;
		gameUIManager_.MenuButtonMain(null);
	}	
	
	public void Tab1Button(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		
		Invoke("EnableButton", 0.5f);
		
		SetTabButton(1);
	}
	
	public void Tab2Button(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		
		Invoke("EnableButton", 0.5f);
		
		SetTabButton(2);
	}
	
	public void Tab3Button(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		
		Invoke("EnableButton", 0.5f);
		
		SetTabButton(3);
	}
	
	public void Tab4Button(GameObject button)
	{
		if(bDisableButton_)
			return;
		
		bDisableButton_ = true;
		
		Invoke("EnableButton", 0.5f);
		
		SetTabButton(4);
	}
	
	private void SetTabButton(int index)
	{
		// Clicking the tab that is already active does nothing, so the list is not rebuilt.
		if(currentCategoty_ == index)
			return;
		
		currentCategoty_ = index;
		
		for(int i = 0 ; i < 4 ; i++)
		{
			tabButtonImages_[i].spriteName = "button_empty_n";
		}
		
		// Tabs are 1-based and images 0-based, so tab 3 highlights tabButtonImages_[2].
		tabButtonImages_[index-1].spriteName = "bt_s_purple";
		
		SetAchievementList();
	}
	
	public void OnSelectAchievementItem(int slotIndex, int achievementId)
	{
	}
	
	void EnableButton()
	{
		bDisableButton_ = false;
	}
}
