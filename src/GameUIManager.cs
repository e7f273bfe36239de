/*
 * Drives the lobby menu UI. Awake fits every camera to the screen, wires the six HUD tab buttons
 * plus the cash and option buttons, and finds the NetworkManager; Start fills localized labels and
 * decides whether to launch the tutorial. Each menu switch follows one pattern: ignore clicks
 * while bDisableButton_ is set, set it and schedule EnableButton, dismiss whatever menuState_ says
 * is showing, update menuState_ and the tab highlight, then open the new screen later with a named
 * Invoke. FixedUpdate turns the resources manager's load flag into bStartReady_, which StartMainUI
 * consumes once.
 */
using UnityEngine;
using System.Text;

public class GameUIManager : MonoBehaviour {

	/// <summary>
	/// Names the screen now showing. DisableMenuUI reads it to choose what to dismiss, so callers
	/// run DisableMenuUI before overwriting it.
	/// </summary>
	public MenuState menuState_;
	public NetworkManager networkManager_ = null;
	public AudioManager audioManager_ = null;

	public GameObject[] lobbyCameraRoots_;
	public GameObject[] fieldCameraRoots_;

	public PopupControl popupControl_ = null;
	public FadeControl fadeControl_ = null;
	public ResourcesManager resourtcesManager_;
	public GameFieldManager gameFieldManager_;

	//ui
	public MyInfoManager myInfoManager_;

	public TeamFormationUIManager teamFormationUIManager_;
	public SupportFriendUIManager supportFriendUIManager_;
	public BattleReadyUIManager battleReadyUIManager_;
	public ResultUIManager resultUIManager_;

	public MenuMainUIManager menuMainUIManager_;
	public MenuMissionUIManager menuMissionUIManager_;
	public MenuCorpsUIManager menuCorpsUIManager_;
	public MenuDrawUIManager drawUIManager_;
	public MenuShopUIManager shopUIManager_;
	public GuideBookUIManager guideBookUIManager_;
	public MenuFriendMailUIManager friendUIManager_;
	public OptionUIManager optionManager_;
	public AchievementUIManager achievementManager_;
	public WorldMainUIManager worldMainUIManager_;

	public GameObject sideOptionButtonObj_;
	public GameObject cashChargeButtonObj_;

	public UILabel[] hudMenuTexts_;
	public GameObject[] hudMenuButtons_;
	public GameObject[] hudMenuButtonSelectImg_;
	/// <summary>
	/// Tween controls, indexed directly: 0 to 5 are played forward by ShowMainUI and backward when
	/// leaving MainMenu, and DisableMenuUI's fallback branch indexes up to SideBarType2.
	/// </summary>
	public UIPlayTween[] menuEnableContols_;

	/// <summary>
	/// This label and noticeFlowText2_ are always given the same text, by the menu buttons and by
	/// SetSystemNotice.
	/// </summary>
	public GameObject noticeFlowText_;

	public GameObject noticeFlowText2_;

	public GameObject firstStartGuide_;
	public UILabel debugText_;
	public UILabel optionText_;
	public UILabel debugText2_;
	public UILabel debugText3_;
	public UILabel debugText4_;
	public UILabel debugText5_;
	public UILabel debugText6_;
	public StringBuilder stringBuilder_ = new StringBuilder();

	/// <summary>
	/// Chosen by the caller just before ShowShopUI is scheduled: false from the shop tab, true from
	/// the cash button and GoShopUI.
	/// </summary>
	bool bCashUI_;
	/// <summary>
	/// Click lock shared by the menu buttons and the Escape key. A handler sets it and schedules
	/// EnableButton, and clicks are ignored until that runs, typically 1 second later.
	/// </summary>
	public bool bDisableButton_;
	/// <summary>
	/// Set once in FixedUpdate when resources finish loading, and cleared by StartMainUI, so the
	/// main UI starts at most once per load.
	/// </summary>
	public bool bStartReady_;
	public bool bWorldBattleState_;
	public bool bFriendlyMacth_;

	public bool bAutoRepeatPlay_;

	/// <summary>
	/// Each value maps to one dismiss branch in DisableMenuUI. A new value needs a branch there, or
	/// leaving that screen falls through to the generic tween reset.
	/// </summary>
	public enum MenuState{
		MainMenu = 0,
		CorpsMenu,
		DrawMenu,
		ShopMenu,
		WorldMenu,
		FriendsMenu,
		QuestUI,
		ResultUI,
		TeamFormationUI,
		FriendsSelectUI,
		BattleReadyUI,
		GuideBookMenu,
		OptionMenu,
		Achievement,
		ItemFormationUI
	};

	bool quitPopupReady_;

	public const int SideBarType1 = 5;
	/// <summary>
	/// Used as an array index into menuEnableContols_ by DisableMenuUI, so that array needs at
	/// least 12 entries.
	/// </summary>
	public const int SideBarType2 = 11;

	public string[] productListString_;

	// Use this for initialization
	void Awake ()
	{
		bAutoRepeatPlay_ = false;
		// Asks the Google billing plugin for the products named in the inspector list before any
		// shop screen opens.
		GoogleIAB.queryInventory(productListString_);

		GoogleIAB.setAutoVerifySignatures(true);

		Camera[] cameraList = Camera.allCameras;

		// Integer division makes these matches exact. For height 960: 960/3*2 = 640, so only width
		// 640 matches, giving orthographicSize 960*(640/960)/640 = 1.0. For 1280x720: 1280/16*9 =
		// 720 matches, giving 1280*0.6667/720 ≈ 1.185.
		if((Screen.height/3*2) == Screen.width)
		{
			foreach(Camera camera in cameraList)
			{
				camera.orthographicSize = ((float)(Screen.height) *(640.0f/960.0f))/(float)Screen.width;
			}
		}
		else if((Screen.height/16*9) == Screen.width)
		{
			foreach(Camera camera in cameraList)
			{
				camera.orthographicSize = ((float)(Screen.height) *(640.0f/960.0f))/(float)Screen.width;				
			}
		}
		else if((Screen.height/16*10) == Screen.width)
		{
			foreach(Camera camera in cameraList)
			{
				camera.orthographicSize = ((float)(Screen.height) *(640.0f/960.0f))/(float)Screen.width;				
			}
		}
		else
		{
			// Any other resolution keeps its orthographic size and instead has its aspect forced
			// to 2:3.
			foreach(Camera camera in cameraList)
			{
				camera.aspect = 0.6666667f;
			}
		}

		// Field cameras stay off until StartTutorial or other field code turns them on; indexes 0
		// and 1 must exist.
		for(int i=0; i<2; ++i)
		{
			fieldCameraRoots_[i].SetActive(false);
		}


		// Clearing onClick before adding a handler means each button ends up with exactly one
		// delegate, even if Awake runs on a re-enabled object.
		for(int i=0; i<6; ++i)
		{
			GameObject button 	= hudMenuButtons_[i];

			UIEventListener.Get(button).onClick = null;
		}

		// Tab order is fixed: 0 main, 1 corps, 2 draw, 3 shop, 4 world, 5 friends.
		// hudMenuButtonSelectImg_, hudMenuTexts_ and the TEXT_MAIN + i labels in Start use the
		// same index order.
		UIEventListener.Get(hudMenuButtons_[0]).onClick += MenuButtonMain;
		UIEventListener.Get(hudMenuButtons_[1]).onClick += MenuButtonCorps;
		UIEventListener.Get(hudMenuButtons_[2]).onClick += MenuButtonDraw;
		UIEventListener.Get(hudMenuButtons_[3]).onClick += MenuButtonShop;
		UIEventListener.Get(hudMenuButtons_[4]).onClick += MenuButtonWorld;
		UIEventListener.Get(hudMenuButtons_[5]).onClick += MenuButtonFriends;

		UIEventListener.Get(cashChargeButtonObj_).onClick = null;

		UIEventListener.Get(cashChargeButtonObj_).onClick += CashChargeButtonObj;

		UIEventListener.Get(sideOptionButtonObj_).onClick = null;
		UIEventListener.Get(sideOptionButtonObj_).onClick += SideOptionButtonObj;

		bDisableButton_ = false;
		bStartReady_ = false;
		// Any networkManager_ set in the inspector is replaced here. If no object with that name
		// exists, the GetComponent call on null throws.
		GameObject obj = GameObject.Find("NetworkManager"); // 이름으로 찾아낸다.
		networkManager_ 		= obj.GetComponent<NetworkManager>();

		MonoBehaviour.print("GameUIManager Awkae : "+ 	Time.time);
		bWorldBattleState_ = false;
		bFriendlyMacth_ = false;
	}
	
	// Use this for initialization
	void Start () 
	{

		// Start runs after every Awake, so GlobalManager text lookups are done here rather than in
		// Awake.
		noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_1);
		noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_1);	
		quitPopupReady_ = false;
		print("noticeFlowText_.localSize : "+noticeFlowText_.GetComponent<UILabel>().localSize);
		print("noticeFlowText2_.localSize : "+noticeFlowText2_.GetComponent<UILabel>().localSize);
		for(int i=0; i<6; ++i)
		{
			hudMenuButtonSelectImg_[i].gameObject.SetActive(false);
		}
		
		// Only the main tab's highlight starts visible, matching the initial MainMenu state.
		hudMenuButtonSelectImg_[0].gameObject.SetActive(true);
		menuState_ = MenuState.MainMenu;

		optionText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC);

		for(int i=0; i<6; ++i)
		{
			hudMenuTexts_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIN + i);
		}

		// The last entry of the clear list is taken as the current cleared quest id. An empty list
		// resets it to 0.
		if(GlobalManager.Instance.networkNormalQuestClearList_g.Count > 0)
		{
			GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_ = GlobalManager.Instance.networkNormalQuestClearList_g[GlobalManager.Instance.networkNormalQuestClearList_g.Count-1].questId_;
		}
		else
		{
			GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_ = 0;
		}

		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install always starts the
		// tutorial.
		int IsPlayTutorial = PlayerPrefs.GetInt("IsPlayedTutorial");
		if(IsPlayTutorial == 0)
		{
			print("aaaaa");
			StartTutorial();
		}
		else
		{
			// On the first non-tutorial launch the start guide stays visible and the flag is
			// stored. Later launches hide the guide right away.
			int IsFirstPlay = PlayerPrefs.GetInt("IsFirstPlay");
			if(IsFirstPlay == 0)
			{
				PlayerPrefs.SetInt("IsFirstPlay", 1);

			}
			else
			{
				firstStartGuide_.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Escape only opens the quit popup from the main menu and when no popup is already up.
		if(true == Input.GetKeyDown(KeyCode.Escape) && false == popupControl_.bShow_ && MenuState.MainMenu == menuState_)
		{
            print("MenuState.MainMenu");
			if(true == bDisableButton_)
			{
				return;
			}
					
			bDisableButton_ = true;
			// The 0.3 s lock keeps repeated Escape presses from stacking popups. The popup itself
			// appears 0.1 s later.
			Invoke("EnableButton", 0.3f);
			Invoke("ShowExitPopup", 0.1f);
		}
	}

	void ShowExitPopup()
	{
		// The last two string arguments match the names of QuitMessageConfirm and
		// QuitMessageCancel below, so they must stay in step if those methods are renamed.
		popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_QUIT),
		                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_QUIT),
		                           this.gameObject, false,
		                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
		                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
		                           "QuitMessageConfirm", "QuitMessageCancel");
	}

	void FixedUpdate()
	{
		// The load flag is cleared as soon as it is seen, so this hand-off happens once per load.
		if(resourtcesManager_.bLoadReady_ == true)
		{
			resourtcesManager_.bLoadReady_ = false;
			bStartReady_ = true;
		}
	}

	public void QuitEvent()
	{
		quitPopupReady_ = false;
	}

	public void StartMainUI()
	{
		// Does nothing until FixedUpdate has seen the load finish. bStartReady_ is cleared here,
		// so repeat calls are ignored.
		if(true == bStartReady_)
		{
			MonoBehaviour.print(" WaitFadeIn Start : "+   Time.time);
			networkManager_.SetHandler(null);
			networkManager_.SendWorldMyInfo();
			bStartReady_ = false;
			// Like every Invoke in this class, this looks the method up by its string name, so
			// renaming a target method silently stops it from running.
			Invoke("ShowMainUI", 0.0f);
			Invoke("WaitFadeIn", 0.2f);
		}
	}

	void StartTutorial()
	{
		// Switches from the lobby camera to both field cameras and shows the field loading screen
		// before handing control to the field manager.
		audioManager_.StopBgm();
		lobbyCameraRoots_[0].SetActive(false);
		fieldCameraRoots_[0].SetActive(true);
		fieldCameraRoots_[1].SetActive(true);
		gameFieldManager_.fieldUIManager_.loadingControl_.gameObject.SetActive(true);
		gameFieldManager_.StartTutorial();
	}

	public void MenuButtonMain(GameObject button)
	{
		if(true == bDisableButton_)
		{
			return;
		}
		
		// The lock is set before the early returns below, and EnableButton is already scheduled,
		// so the lock still clears even when nothing else happens.
		bDisableButton_ = true;
		Invoke("EnableButton", 1.0f);
		bAutoRepeatPlay_ = false;
		firstStartGuide_.SetActive(false);

		noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_1);	
		noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_1);	

		// While a draw is running, the tab only updates the notice text and does not switch
		// screens.
		if(drawUIManager_.drawUIControl_.bStartDraw_)
		{
			return;
		}

		// Re-selecting the current tab does nothing, so the main tweens are not replayed.
		if(MenuState.MainMenu == menuState_)
		{
			return;
		}

		// DisableMenuUI must run while menuState_ still names the old screen, and before the state
		// is overwritten.
		DisableMenuUI();
		menuState_ = MenuState.MainMenu;

		for(int i=0; i<6; ++i)
		{
			hudMenuButtonSelectImg_[i].gameObject.SetActive(false);
		}
		
		hudMenuButtonSelectImg_[0].gameObject.SetActive(true);

		Invoke("ShowMainUI", 0.5f);
	}
	
	public void MenuButtonCorps(GameObject button)
	{
		if(true == bDisableButton_)
		{
			return;
		}
		// Unlike most tabs, this one has no same-state check, so tapping Corps while on Corps
		// dismisses and reopens it.
		noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_8);	
		noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_8);	
		
		bDisableButton_ = true;
		Invoke("EnableButton", 1.0f);
		bAutoRepeatPlay_ = false;
		firstStartGuide_.SetActive(false);
		if(drawUIManager_.drawUIControl_.bStartDraw_)
		{
			return;
		}
		DisableMenuUI();
		menuState_ = MenuState.CorpsMenu;

		for(int i=0; i<6; ++i)
		{
			hudMenuButtonSelectImg_[i].gameObject.SetActive(false);
		}
		
		hudMenuButtonSelectImg_[1].gameObject.SetActive(true);
		// The new screen opens 1 s later, giving the dismiss animation time to finish.
		Invoke("ShowCorpsUI", 1.0f);


	}
	
	public void MenuButtonDraw(GameObject button)
	{
		if(true == bDisableButton_)
		{
			return;
		}


		bDisableButton_ = true;
		noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_25);	
		noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_25);	
		Invoke("EnableButton", 1.0f);
		bAutoRepeatPlay_ = false;
		firstStartGuide_.SetActive(false);
		if(drawUIManager_.drawUIControl_.bStartDraw_)
		{
			return;
		}
		if(MenuState.DrawMenu == menuState_)
		{
			return;
		}
		DisableMenuUI();
		menuState_ = MenuState.DrawMenu;

		for(int i=0; i<6; ++i)
		{
			hudMenuButtonSelectImg_[i].gameObject.SetActive(false);
		}
		
		hudMenuButtonSelectImg_[2].gameObject.SetActive(true);
		Invoke("ShowDrawUI", 1.0f);
	}

	public void MenuButtonShop(GameObject button)
	{
		if(true == bDisableButton_)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 1.0f);
		noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_26);	
		noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_26);
		bAutoRepeatPlay_ = false;
		firstStartGuide_.SetActive(false);

		if(drawUIManager_.drawUIControl_.bStartDraw_)
		{
			return;
		}
		
		if(MenuState.ShopMenu == menuState_)
		{
			return;
		}


		DisableMenuUI();
		menuState_ = MenuState.ShopMenu;
		for(int i=0; i<6; ++i)
		{
			hudMenuButtonSelectImg_[i].gameObject.SetActive(false);
		}
		
		hudMenuButtonSelectImg_[3].gameObject.SetActive(true);

		bCashUI_ = false;
		Invoke("ShowShopUI", 1.0f);
	}

	public void MenuButtonWorld(GameObject button)
	{
		if(true == bDisableButton_)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 1.0f);
		bAutoRepeatPlay_ = false;
		firstStartGuide_.SetActive(false);
		// This tab skips the draw check and the same-state check, and leaves the tab highlights
		// and notice text unchanged.
		DisableMenuUI();
		menuState_ = MenuState.WorldMenu;
		Invoke("ShowWorldUI", 1.0f);
	}

	public void MenuButtonFriends(GameObject button)
	{
		print("MenuButtonFriends");
		if(true == bDisableButton_)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 1.0f);
		bAutoRepeatPlay_ = false;
		firstStartGuide_.SetActive(false);
		noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_27);	
		noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_27);	
		if(drawUIManager_.drawUIControl_.bStartDraw_)
		{
			return;
		}
		
		if(MenuState.FriendsMenu == menuState_)
		{
			return;
		}
		DisableMenuUI();
		menuState_ = MenuState.FriendsMenu;
		for(int i=0; i<6; ++i)
		{
			hudMenuButtonSelectImg_[i].gameObject.SetActive(false);
		}
		
		hudMenuButtonSelectImg_[5].gameObject.SetActive(true);
		Invoke("ShowFriendMsgUI", 1.0f);
	}

	/// <summary>
	/// This button has no click lock. Each tap dismisses the current screen and schedules another
	/// ShowOptionUI.
	/// </summary>
	public void SideOptionButtonObj(GameObject button)
	{
		DisableMenuUI();
		firstStartGuide_.SetActive(false);
		noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_2);
		noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_2);
		menuState_ = MenuState.OptionMenu;

		Invoke("ShowOptionUI", 1.0f);
	}
	
	/// <summary>
	/// Reaches the shop like tab 3, but in cash mode and starting at step 1.
	/// </summary>
	public void CashChargeButtonObj(GameObject button)
	{
		if(true == bDisableButton_)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 1.0f);
		firstStartGuide_.SetActive(false);
		noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_26);	
		noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_26);	
		if(drawUIManager_.drawUIControl_.bStartDraw_)
		{
			return;
		}
		
		if(MenuState.ShopMenu == menuState_)
		{
			return;
		}
		
		DisableMenuUI();
		menuState_ = MenuState.ShopMenu;
		for(int i=0; i<6; ++i)
		{
			hudMenuButtonSelectImg_[i].gameObject.SetActive(false);
		}
		
		hudMenuButtonSelectImg_[3].gameObject.SetActive(true);
		// Set before ShowShopUI runs, so the shop opens on step 1.
		shopUIManager_.currentSelectedStep_ = 1;
		bCashUI_ = true;
		Invoke("ShowShopUI", 1.0f);
	}

	/// <summary>
	/// Cash-mode shop entry for other scripts to call. It has no click lock and no draw check.
	/// </summary>
	public void GoShopUI()
	{
		DisableMenuUI();
		menuState_ = MenuState.ShopMenu;
		for(int i=0; i<6; ++i)
		{
			hudMenuButtonSelectImg_[i].gameObject.SetActive(false);
		}
		
		hudMenuButtonSelectImg_[3].gameObject.SetActive(true);
		shopUIManager_.currentSelectedStep_ = 1;
		bCashUI_ = true;
		Invoke("ShowShopUI", 1.0f);
	}
	
	public void ShowOptionUI()
	{
		optionManager_.SetUIEnable(true);
	}
	
	/// <summary>
	/// Opens the mission screen at its last view, using the QuestUI state.
	/// </summary>
	public void MenuButtonLastQuest()
	{
		if(true == bDisableButton_)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 1.0f);
		DisableMenuUI();
		menuState_ = MenuState.QuestUI;

		Invoke("ShowLastMissionUI", 1.0f);
	}

	/// <summary>
	/// The four quest buttons differ only in notice text and in the mission index, 0 to 3, given to
	/// SetUIEnable.
	/// </summary>
	public void MenuButtonQuest1()
	{
		if(true == bDisableButton_)
		{
			return;
		}

		bDisableButton_ = true;
		noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_17);	
		noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_17);	
		Invoke("EnableButton", 1.0f);
		DisableMenuUI();
		menuState_ = MenuState.QuestUI;
		Invoke("ShowMission1UI", 1.0f);
	}
	
	public void MenuButtonQuest2()
	{
		if(true == bDisableButton_)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 1.0f);
		noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_19);	
		noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_19);	
		DisableMenuUI();
		menuState_ = MenuState.QuestUI;
		Invoke("ShowMission2UI", 1.0f);
	}
	
	public void MenuButtonQuest3()
	{
		if(true == bDisableButton_)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 1.0f);
		noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_24);	
		noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_24);	
		DisableMenuUI();
		menuState_ = MenuState.QuestUI;
		Invoke("ShowMission3UI", 1.0f);
	}
	
	public void MenuButtonQuest4()
	{
		if(true == bDisableButton_)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 1.0f);
		noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_22);	
		noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_22);	

		DisableMenuUI();
		menuState_ = MenuState.QuestUI;
		Invoke("ShowMission4UI", 1.0f);
	}

	public void SetResultUI()
	{
		DisableMenuUI();
		// The fade starts at 0.5 s and the result screen appears at 1.0 s, so the screen is fading
		// in when the results show.
		Invoke("WaitFadeIn", 0.5f);

		menuState_ = MenuState.ResultUI;
		Invoke("ShowResultUI", 1.0f);
	}

	void ShowResultUI()
	{
		resultUIManager_.SetUIEnable(true);
	}

	public void ShowMainUI()
	{
		// Mirrors DisableMenuUI's MainMenu branch: here the six tweens play forward, and there
		// they play backward.
		menuMainUIManager_.SetUIEnable(true);

		for(int i=0; i<6; ++i)
		{
			menuEnableContols_[i].Play(true);
		}
	}

	public void SetMissionUI()
	{
		DisableMenuUI();
		Invoke("WaitFadeIn", 0.4f);
		menuState_ = MenuState.QuestUI;

		Invoke("ShowLastMissionUI", 1.0f);
	}
	
	void ShowLastMissionUI()
	{
		menuMissionUIManager_.ShowLastUIEnable();
	}

	void ShowMission1UI()
	{
		menuMissionUIManager_.SetUIEnable(true, 0);
	}
	
	void ShowMission2UI()
	{
		menuMissionUIManager_.SetUIEnable(true, 1);
	}
	
	void ShowMission3UI()
	{
		menuMissionUIManager_.SetUIEnable(true, 2);
	}
	
	void ShowMission4UI()
	{
		menuMissionUIManager_.SetUIEnable(true, 3);
	}

	void ShowCorpsUI()
	{
		menuCorpsUIManager_.SetUIEnable(true);
	}

	void ShowDrawUI()
	{
		drawUIManager_.SetUIEnable(true);
	}
	
	/// <summary>
	/// Reads bCashUI_ when the Invoke fires, so the value set by the last caller wins.
	/// </summary>
	void ShowShopUI()
	{
		shopUIManager_.SetUIEnable(true, bCashUI_);
	}
	
	void ShowFriendMsgUI()
	{
		friendUIManager_.SetUIEnable(true);
	}
	
	void ShowWorldUI()
	{
		worldMainUIManager_.SetUIEnable(true);
	}
	
	/// <summary>
	/// Closes only the screen named by menuState_. Every named MenuState has its own branch, so the
	/// final else runs only for a value outside the enum's named members.
	/// </summary>
	public void DisableMenuUI()
	{
		if(MenuState.MainMenu == menuState_)
		{
			for(int i=0; i<6; ++i)
			{
				menuEnableContols_[i].Play(false);
			}
		}
		else if(MenuState.QuestUI == menuState_)
		{
			menuMissionUIManager_.DismissUI();
		}
		else if(MenuState.TeamFormationUI == menuState_)
		{
			teamFormationUIManager_.DismissUI();
		}
		else if(MenuState.ItemFormationUI == menuState_)
		{
			// Item formation shares the corps manager, so it is dismissed the same way as
			// CorpsMenu.
			menuCorpsUIManager_.DismissUI();
		}
		else if(MenuState.FriendsSelectUI == menuState_)
		{
			supportFriendUIManager_.DismissUI();
		}
		else if(MenuState.BattleReadyUI == menuState_)
		{
			battleReadyUIManager_.DismissUI();
		}
		else if(MenuState.ResultUI == menuState_)
		{
			resultUIManager_.DismissUI();
		}
		else if(MenuState.CorpsMenu == menuState_)
		{
			menuCorpsUIManager_.DismissUI();
		}
		else if(MenuState.DrawMenu == menuState_)
		{
			drawUIManager_.DismissUI();
		}
		else if(MenuState.GuideBookMenu == menuState_)
		{
			guideBookUIManager_.DismissUI();
		}
		else if(MenuState.OptionMenu == menuState_)
		{
			// Leaving the options screen also resets the side option button to exactly one
			// SideOptionButtonObj handler.
			optionManager_.DismissUI();
			UIEventListener.Get(sideOptionButtonObj_).onClick = null;
			UIEventListener.Get(sideOptionButtonObj_).onClick += SideOptionButtonObj;
		}
		else if(MenuState.FriendsMenu == menuState_)
		{
			// The friends screen and its mail panel are dismissed separately.
			friendUIManager_.DismissUI();
			friendUIManager_.mailUIControl_.DismissUI();
		}
		else if(MenuState.Achievement == menuState_)
		{
			achievementManager_.DismissUI();
		}
		else if(MenuState.ShopMenu == menuState_)
		{
			shopUIManager_.DismissUI();
		}
		else if(MenuState.WorldMenu == menuState_)
		{
			worldMainUIManager_.DismissUI();
		}
		else
		{
			// Fallback: plays tweens 5 through 11 backward, with 5 and 11 also played explicitly.
			menuEnableContols_[5].Play(false);
			menuEnableContols_[SideBarType2].Play(false);
			
			for(int i=5; i<SideBarType2; ++i)
			{
				menuEnableContols_[i].Play(false);
			}
		}
	}
	
	/// <summary>
	/// The target of every delayed lock release. Named by string in the Invoke calls.
	/// </summary>
	void EnableButton()
	{
		bDisableButton_ = false;
	}
	
	public void WaitFadeIn()
	{
		fadeControl_.FadeIn();
	}

	/// <summary>
	/// Replaces both scrolling notice labels. The next menu button press overwrites this text with
	/// its own help string.
	/// </summary>
	public void SetSystemNotice(string strNotice)
	{
		noticeFlowText_.GetComponent<UILabel>().text = strNotice;
		noticeFlowText2_.GetComponent<UILabel>().text = strNotice;
	}

	public void OnConfirmButton() {
		
	}
	
	public void OnCancelButton() {
		
	}
	
	/// <summary>
	/// Called through the exit popup's confirm button name. It closes the application.
	/// </summary>
	public void QuitMessageConfirm()
	{
		Application.Quit();
	}

	public void QuitMessageCancel()
	{
		quitPopupReady_ = false;
	}
	
	public void RecvDailyCheckSuccess(){

	}


}
