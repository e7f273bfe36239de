/*
 * Drives the title screen: it plays tweens, fills localized labels and handles button clicks on
 * its way to the game scene. Start registers this component with the scene's NetworkManager, hooks
 * up each button and then either jumps straight to the game scene or schedules a timed fade-in. A
 * start tap logs in with a UID stored in PlayerPrefs. With no UID it walks the player through
 * server select, a five-slot nation choice with a confirm dialog, and an ID/password form that is
 * checked locally before TitleManager or NetworkManager sends it. Most steps chain through Invoke
 * with method names as strings and fixed delays, so a renamed method breaks the chain without any
 * compile error.
 */
using UnityEngine;
using System.Text;

public class TitleUIManager : MonoBehaviour 
{	
	/// <summary>
	/// Set true by EnableUI one second after the fade-in starts, or by SetUIEnabled; FixedUpdate
	/// reads it.
	/// </summary>
	private bool bUIEnabled_;
	public TitleManager titleManager_;
	public NetworkManager networkManager_;
	public DailyCheckManager dailyCheckManager_;
	public FadeControl fadeControl_;
	public PopupControl popupControl_;

	public GameObject startButton_;
	public GameObject slot1Button_;
	public GameObject slot2Button_;
	public GameObject slot3Button_;
	public GameObject slot4Button_;
	public GameObject slot5Button_;
	public GameObject severSelect1Button_;
	public GameObject severSelect2Button_;
	public GameObject backButton_;
	public GameObject nationSelectConfirmButton_;
	public GameObject nationSelectCancelButton_;

	public GameObject generateButton_;
	public GameObject newAccountButton_;
	public GameObject dailyCheckButton_;
	public GameObject pastLoginButton_;

	public UIPlayTween topTween_;
	public UIPlayTween bottomTween_;
	public UIPlayTween nickNameTween_;
	public UIPlayTween[] nationIconTween_;
	public UIPlayTween[] nationSlotTween_;
	public UIPlayTween side1Tween_;
	public UIPlayTween side2Tween_;
	public UIPlayTween nationSelectConfirmTween_;
	public UIPlayTween nationSelectConfirmBackTween_;
	public UIPlayTween titleNameTween_;
	public UIPlayTween startReadyTextTween_;
	public UIPlayTween selectSeverSpriteTween_;
	public UIPlayTween[] selectSeverButton_;
	public UIPlayTween dailyCheckTween_;
	public UIPlayTween pastButtonTween_;
	
	public UILabel startReadyText_;
	public UILabel verText_;
	public UILabel loadingText_;
	public UISprite nationSelectIconSprite_;
	public UISprite nationIconSprite_;
	public UILabel nationSelectName_;
	public UILabel nationTopText1_;
	public UILabel nationTopText2_;
	public UILabel nationNoticeText_;
	public UILabel[] nationSlotNameText_;
	public UILabel nationSelectText1_;
	public UILabel nationSelectText2_;
	public UILabel nationSelectText3_;
	public UILabel nationSelectText4_;
	public UILabel nationSelectText5_;
	public UILabel nationSelectText6_;
	public UILabel nationSelectConfirmText_;
	public UILabel nationSelectCancelText_;
	public UILabel idText_;
	public UILabel idText2_;
	public UILabel pwText_;
	public UILabel pwText2_;
	public UILabel generateText_;
	public UILabel sideBarName1_;
	public UILabel sideBarName2_;
	public	UILabel IDChangeText_;
	public	UILabel PWChangeText_;

	public	UILabel userMentText_;
	public	UILabel nickNameCreateTitleText_;
	public	UILabel passworCreateTitleText_;
	public	UILabel passworCreateDescText_;
	
	public UILabel serverSelectTitleText_;
	public UILabel serverNameText1_;
	public UILabel serverNameText2_;
	public UILabel serverAfterText_;

	public UILabel generalSelectConfirmLeaderSkillTitleText_;
	public UILabel generalSelectConfirmActiveSkillTitleText_;

	public	UILabel	gameStartText_;
	public	UILabel	pastLoginText_;

	public	UILabel	idInputDescText_;
	public	UILabel passwordInputDescText_;

	/// <summary>
	/// Filled by the Slot buttons and later sent with SendUserGenerate. It keeps the last slot
	/// tapped, even if that slot's confirm dialog was cancelled.
	/// </summary>
	public byte currentNation_;
	
	/// <summary>
	/// Shared scratch buffer for the nation confirm texts. Every use clears it with Remove(0,
	/// Length) first; otherwise each label would carry the text of the one before it.
	/// </summary>
	public StringBuilder stringBuilder_ = new StringBuilder();
	
	bool bStartReady_;
	public bool bTouchEnable_;
	public bool bPastLogin_;
	
	/// <summary>
	/// One-shot gate for StartButton. Awake clears it, and only Start's post-tutorial branch arms
	/// it, so a start tap is ignored while the scene is heading to the game on its own. StartButton
	/// disarms it again, and nothing else in the class re-arms it.
	/// </summary>
	bool bNetworkStartButtonReady_;
	bool quitPopupReady_;
	int dailyCheck_;
	
	private void ProcessMessages()
	{
	}
	
	private void Awake()
	{
		bNetworkStartButtonReady_ = false;
	}
	
	// Use this for initialization
	void Start () 
	{
		bTouchEnable_ = false;
		bUIEnabled_ = false;
		bStartReady_ = false;
		bPastLogin_ = false;
		
		quitPopupReady_ = false;
		
		// Replaces whatever NetworkManager was set in the inspector with the one on the object
		// named exactly "NetworkManager". If no such object exists, Find returns null and
		// GetComponent throws.
		GameObject net = GameObject.Find("NetworkManager");
		networkManager_ = net.GetComponent<NetworkManager>();
		// Registers this component with the network layer before any button can fire.
		networkManager_.SetTitleUIHandler(this);
		
		dailyCheck_ = 0;
		
		// Handlers are added with +=, so each referenced button object must be assigned. Only the
		// first server-select button gets a handler here.
		UIEventListener.Get(startButton_).onClick +=  StartButton;
		UIEventListener.Get(slot1Button_).onClick +=  Slot1Button;
		UIEventListener.Get(slot2Button_).onClick +=  Slot2Button;
		UIEventListener.Get(slot3Button_).onClick +=  Slot3Button;
		UIEventListener.Get(slot4Button_).onClick +=  Slot4Button;
		UIEventListener.Get(slot5Button_).onClick +=  Slot5Button;
		UIEventListener.Get(severSelect1Button_).onClick +=  SeverSelect1Button;
		UIEventListener.Get(backButton_).onClick +=  BackButton;
		UIEventListener.Get(nationSelectConfirmButton_).onClick +=  NationSelectConfirmButton;
		UIEventListener.Get(nationSelectCancelButton_).onClick +=  NationSelectCancelButton;
		UIEventListener.Get(generateButton_).onClick +=  GenerareButton;
		UIEventListener.Get(newAccountButton_).onClick +=  NewAccountButton;
		UIEventListener.Get(dailyCheckButton_).onClick +=  DailyCheckButton;
		UIEventListener.Get(pastLoginButton_).onClick += PastLoginButton;

		startReadyText_.text			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TOUCH_TO_SCREEN);
		sideBarName1_.text 				= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_SIDE_NAME_NATION);
		userMentText_.text				= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_USER_MAKE_TEXT);
		
		serverSelectTitleText_.text		= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SERVER_SELECT_TITLE);
		serverNameText1_.text			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SERVER_NAME_1);
		serverNameText2_.text			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SERVER_NAME_2);
		serverAfterText_.text			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SERVER_AFTER_OPEN_DESC);
		
		// GetInt returns 0 for a missing key, so a device that has never stored this key takes the
		// tutorial branch below.
		int tutorial = PlayerPrefs.GetInt("IsPlayedTutorial");
		
		// 튜토리얼이 진행중이면 자동으로 SceneGame으로 이동
		if(tutorial == 0)
		{
			titleManager_.GoSceneGame();
		}
		else
		{
			// In this branch the intro timeline runs as follows: fade-in at 0 s (the UI is enabled
			// 1 s later in EnableUI), title at 1 s, and "touch to screen" text at 2 s.
			loadingText_.gameObject.SetActive(false);
			bNetworkStartButtonReady_ = true;
			
			Invoke("FadeIn", 0f);
			Invoke("ShowTitleName", 1f);
			Invoke("ShowStartReadyText", 2f);
		}

		// Normalizes the stored sound flag: 1 stays 1, while 0, a missing key or any other value
		// is written back as 0.
		if (PlayerPrefs.GetInt("PlaySound") == 1)
			PlayerPrefs.SetInt("PlaySound", 1);
		else if (PlayerPrefs.GetInt("PlaySound") == 0)
			PlayerPrefs.SetInt("PlaySound", 0);
		else
			PlayerPrefs.SetInt("PlaySound", 0);
		
		Debug.Log("uid : " + PlayerPrefs.GetString("UID"));
		Debug.Log("default : " + PlayerPrefs.GetString("Deafault"));
		// GetString returns an empty string for a missing key, so the past-login button's tween
		// plays forward only when no UID is stored.
		if (PlayerPrefs.GetString("UID") == string.Empty)
		{
			Debug.Log("test----------------------------");
			pastButtonTween_.Play(true);
		}

		verText_.text = "E_V." + GlobalScript.CURRENT_VERSION;
	}
	
	void FixedUpdate () 
	{		
		if(bUIEnabled_)
		{
		
		}
		
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			
		}
	}
	
	/// <summary>
	/// Closes the server-select sprite, then opens the nation selection panel.
	/// </summary>
	public void SeverSelect1Button(GameObject button)
	{
		selectSeverSpriteTween_.Play(false);
		SelectCharacter();
	}
	
	public void DailyCheckButton(GameObject button)
	{
		// bTouchEnable_ is set just below, so a second tap during the fade-out is ignored.
		if(bTouchEnable_) return;

		
		// Copying today's date into BeforeDate makes CheckDailyToday go straight to GoSceneGame on
		// later calls with the same TodayDate.
		PlayerPrefs.SetInt("BeforeDate", PlayerPrefs.GetInt("TodayDate"));
		bTouchEnable_ = true;
		GoSceneGame();
	}
	
	void ShowTitleName()
	{
		titleNameTween_.Play(true);
	}
	
	void ShowStartReadyText()
	{
		bStartReady_ = true;
		startReadyTextTween_.Play(true);
	}
	
	/// <summary>
	/// The button argument is not read, which is why StartButton and NewAccountButton pass null.
	/// </summary>
	public void ServerSelect(GameObject button)
	{
		Debug.Log("ServerSelect");
		selectSeverSpriteTween_.Play(true);
	}
	
	// * 버튼 -----------------------------------
	public void StartButton(GameObject button)
	{
		if(!bNetworkStartButtonReady_) return;
		bNetworkStartButtonReady_ = false;

		// Clears the global login-ready flag before any login is sent.
		GlobalManager.Instance.bNetworkLoginReadyState_g = false;
		
		pastButtonTween_.Play(false);
		startReadyText_.gameObject.SetActive(false);

		// An empty UID becomes "0", which falls through to server select. A non-numeric stored UID
		// makes Convert.ToInt64 throw a FormatException. A zero or negative value also goes to
		// server select instead of logging in.
		string uid = PlayerPrefs.GetString("UID");
		if(uid.Length == 0) uid = "0";

		long login_id = System.Convert.ToInt64(uid);

		if(login_id > 0)
		{
			titleManager_.SendLogin(login_id);
		}
		else
		{
			ServerSelect(null);
		}
	}

	/// <summary>
	/// Compares two PlayerPrefs dates. When they differ, the daily-check UI opens after 0.5 s;
	/// otherwise the game scene loads at once.
	/// </summary>
	public void CheckDailyToday()
	{
		if(PlayerPrefs.GetInt("BeforeDate") != PlayerPrefs.GetInt("TodayDate"))
		{
			Invoke("DailyCheckTween", 0.5f);
		}
		else
		{
			GoSceneGame();
		}
	}
	
	/// <summary>
	/// Plays the daily-check panel and its dimmed back, fills the panel from DailyCheckManager, and
	/// shows its popup 0.5 s later.
	/// </summary>
	public void DailyCheckTween()
	{
		dailyCheckTween_.Play(true);
		dailyCheckManager_.SetDailyCheckInfo();
		Invoke("DailyCheckPopup", 0.5f);
		nationSelectConfirmBackTween_.Play(true);
	}
	
	public void DailyCheckPopup()
	{
		dailyCheckManager_.DailyCheckPopupShow();
	}
	
	/// <summary>
	/// Plays the nation-select panel forward and sets its localized texts. nationIconTween_,
	/// nationSlotTween_ and nationSlotNameText_ each need at least five elements. Each slot label
	/// joins a per-slot text with a suffix: slots 0 and 4 use GENERAL_SELECT_6, and slots 1 to 3
	/// use GENERAL_SELECT_7. SetNationSelectConfirm builds the same pairs for nationSelectText3_.
	/// </summary>
	public void SelectCharacter()
	{
		
		topTween_.Play(true);
		bottomTween_.Play(true);

		side1Tween_.Play(true);
		
		for(int i = 0; i < 5; ++i) {
			nationIconTween_[i].Play(true);
			nationSlotTween_[i].Play(true);
		}
		
		nationTopText1_.text 	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_SELECT_NOTICE_TOP_1);
		nationTopText2_.text 	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_SELECT_NOTICE_TOP_2);
		nationNoticeText_.text 	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_SELECT_NOTICE_FLOW);

		nationSelectConfirmText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM);
		nationSelectCancelText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL);
		
		idText_.text 			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT);
		generateText_.text 		= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERATE);
		pwText_.text 			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_PW_INPUT);

		nickNameCreateTitleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NICK_NAME_CREATE_TITLE);
		passworCreateTitleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PASSWORD_CREATE_TITLE);
		passworCreateDescText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PASSWORD_CREATE_DESC);

		nationSlotNameText_[0].text	 =	GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_1) + GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_6);
		nationSlotNameText_[1].text	 =	GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_2) + GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_7);
		nationSlotNameText_[2].text	 =	GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_3) + GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_7);
		nationSlotNameText_[3].text	 =	GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_4) + GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_7);
		nationSlotNameText_[4].text	 =	GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_5) + GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_6);
	
		// Hiding the start button keeps it from firing again behind the panel.
		startButton_.SetActive(false);
	}

	/// <summary>
	/// Each slot button pairs a GlobalScript nation constant with the index that
	/// SetNationSelectConfirm uses to pick which general to show.
	/// </summary>
	public void Slot1Button(GameObject button)
	{
		currentNation_ = GlobalScript.Nation_W;
		SetNationSelectConfirm(0);
	}

	public void Slot2Button(GameObject button)
	{
		currentNation_ = GlobalScript.Nation_C;
		SetNationSelectConfirm(1);
	}
	
	public void Slot3Button(GameObject button)
	{
		currentNation_ = GlobalScript.Nation_O;
		SetNationSelectConfirm(2);
	}
	
	public void Slot4Button(GameObject button)
	{
		currentNation_ = GlobalScript.Nation_H;
		SetNationSelectConfirm(3);
	}
	
	public void Slot5Button(GameObject button)
	{
		currentNation_ = GlobalScript.Nation_G;
		SetNationSelectConfirm(4);
	}
	
	/// <summary>
	/// Reverses the nickname form, then reopens the nation panel after 0.5 s so the two tweens do
	/// not overlap. ShowNationSelect does not reset texts, because SelectCharacter set them
	/// already.
	/// </summary>
	public void BackButton(GameObject button)
	{
		side2Tween_.Play(false);
		nickNameTween_.Play(false);
		
		Invoke("ShowNationSelect", 0.5f);
	}
	
	/// <summary>
	/// Opens the ID/password form in recovery mode. bPastLogin_ makes GenerareButton call
	/// SendUserRecorvery instead of creating an account.
	/// </summary>
	public void PastLoginButton(GameObject button)
	{
		pastButtonTween_.Play(true);
		nickNameTween_.Play(true);

		IDChangeText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_CHANGE);
		PWChangeText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_PW_CHANGE);
		
		userMentText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_USER_RECOVERY_TEXT);

		passworCreateDescText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_PASSWORD_CREATE_DESC);
		
		bPastLogin_ = true;
	}
	

	void ShowNationSelect()
	{
		topTween_.Play(true);
		bottomTween_.Play(true);
		
		side1Tween_.Play(true);
		
		for(int i = 0; i < 5; ++i) {
			nationIconTween_[i].Play(true);
			nationSlotTween_[i].Play(true);
		}
	}
	
	/// <summary>
	/// Plays every nation-select tween in reverse, then opens the nickname form 0.5 s later.
	/// currentNation_ keeps the chosen nation for GenerareButton.
	/// </summary>
	public void NationSelectConfirmButton(GameObject button)
	{
		nationSelectConfirmTween_.Play(false);
		nationSelectConfirmBackTween_.Play(false);
		topTween_.Play(false);
		bottomTween_.Play(false);
		
		side1Tween_.Play(false);
		
		for(int i = 0; i < 5; ++i)
		{
			nationIconTween_[i].Play(false);
			nationSlotTween_[i].Play(false);
		}
		
		Invoke("ShowGenerateNickName", 0.5f);
	}
	
	void ShowGenerateNickName()
	{		
		nickNameTween_.Play(true);
	}
	
	/// <summary>
	/// Closes only the confirm dialog; the nation panel stays open for another choice.
	/// </summary>
	public void NationSelectCancelButton(GameObject button)
	{
		nationSelectConfirmTween_.Play(false);
		nationSelectConfirmBackTween_.Play(false);
	}
	
	/// <summary>
	/// Checks run in a fixed order and stop at the first failure, each showing a popup: ID shorter
	/// than 2, ID still equal to its localized prompt, ID longer than 10, password shorter than 4,
	/// password still equal to its prompt, then (for new accounts only) a blocked word. For
	/// example, ID "ab" with password "1234" passes every length check.
	/// </summary>
	public void GenerareButton(GameObject button)
	{
		Debug.Log("idText_.text : " + idText_.text);
		
		Debug.Log("idText_.text.Length : " + idText_.text.Length);
		Debug.Log("pwText_.text.Length : " + pwText_.text.Length);

		if (bPastLogin_ == false)
		{
			if (idText_.text.Length < 2)
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_GENERATE_ID), 
					  					   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT_PLEASE),
										   gameObject,
					  					   true, 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
										   "OnConfirmButton",
										   "OnCancelButton");
			}
			else if (idText_.text == GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT))
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_GENERATE_ID), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT_PLEASE),
										   gameObject,
										   true, 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
										   "OnConfirmButton",
										   "OnCancelButton");
			}
			else if (idText_.text.Length > 10)
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_GENERATE_ID), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT_OVER_TEXT),
										   gameObject,
										   true, 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
										   "OnConfirmButton",
										   "OnCancelButton");
			}
			else if (pwText_.text.Length < 4)
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_GENERATE_ID), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_PW_INPUT_PLEASE),
										   gameObject,
										   true, 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
										   "OnConfirmButton",
										   "OnCancelButton");
			}
			else if (pwText_.text == GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_PW_INPUT))
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_GENERATE_ID), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_PW_INPUT_PLEASE),
										   gameObject,
										   true, 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
										   "OnConfirmButton",
										   "OnCancelButton");
			}
			else if (GlobalManager.Instance.IsBlockWord(idText_.text) == true)
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_GENERATE_ID), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_DONT_USE_ID),
										   gameObject,
										   true, 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
										   "OnConfirmButton",
										   "OnCancelButton");
			}
			else
			{
				// Only input that passed every check above reaches this send, together with the
				// nation chosen earlier.
				titleManager_.SendUserGenerate(idText_.text, pwText_.text, currentNation_);
			}
		}
		else
		{
			// The recovery path repeats the same checks except the blocked-word one, then sends
			// through NetworkManager.
			if (idText_.text.Length < 2)
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_GENERATE_ID), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT_PLEASE),
										   gameObject,
										   true, 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
										   "OnConfirmButton",
										   "OnCancelButton");
			}
			else if (idText_.text == GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT))
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_GENERATE_ID), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT_PLEASE),
										   gameObject,
										   true, 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
										   "OnConfirmButton",
										   "OnCancelButton");
			}
			else if (idText_.text.Length > 10)
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_GENERATE_ID), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT_OVER_TEXT),
										   gameObject,
										   true, 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
										   "OnConfirmButton",
										   "OnCancelButton");
			}
			else if (pwText_.text.Length < 4)
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_GENERATE_ID), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_PW_INPUT_PLEASE),
										   gameObject,
										   true, 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
										   "OnConfirmButton",
										   "OnCancelButton");
			}
			else if (pwText_.text == GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_PW_INPUT))
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_GENERATE_ID), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_PW_INPUT_PLEASE),
										   gameObject,
										   true, 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
										   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
										   "OnConfirmButton",
										   "OnCancelButton");
			}
			else
			{
				networkManager_.SendUserRecorvery(idText_.text, pwText_.text);
			}			
		}
	}
	
	/// <summary>
	/// Unlike the validation popups, which always pass true, callers choose bOnlyConfirm here. The
	/// button names and the two handler names are the same.
	/// </summary>
	public void ShowPopup(string title, string msg, bool bOnlyConfirm)
	{
		popupControl_.SetShowPopup(title, 
								   msg,
								   gameObject,
								   bOnlyConfirm, 
								   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
								   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
								   "OnConfirmButton",
								   "OnCancelButton");
	}

	/// <summary>
	/// Clearing the stored UID means a later StartButton sees an empty UID and also goes to server
	/// select instead of logging in.
	/// </summary>
	public void NewAccountButton(GameObject button)
	{
		PlayerPrefs.SetString("UID", string.Empty);
		ServerSelect(null);
	}

	public void SetUIEnabled(bool enable)
	{
		bUIEnabled_ = enable;
	}
	
	/// <summary>
	/// Opens the confirm dialog for slot 0–4 and fills it from a fixed general ID per slot. Any
	/// other index only plays the dialog tweens and sets the two skill titles.
	/// </summary>
	void SetNationSelectConfirm(int selectIndex)
	{
		nationSelectConfirmTween_.Play(true);
		nationSelectConfirmBackTween_.Play(true);
		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		
		if(selectIndex == 0)
		{
			GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo(109);

			nationIconSprite_.spriteName = GlobalScript.GetUnitNationIcon(generalInfo.nation_);
			
			// Writes the portrait, the name and texts 1 and 2. The slot-specific lines after it
			// must stay after this call.
			SetSelectNationText(generalInfo);
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			nationSelectText3_.text = stringBuilder_.AppendFormat("{0}{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_1),
													  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_6)).ToString();
			
			nationSelectText6_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_TYPE_5);
		}
		else if(selectIndex == 1)
		{
			GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo(349);
			
			nationIconSprite_.spriteName = GlobalScript.GetUnitNationIcon(generalInfo.nation_);
			
			SetSelectNationText(generalInfo);
			
			stringBuilder_.Remove(0, stringBuilder_.Length);

			// Only slot 1 does this: it overwrites the active-skill line that SetSelectNationText
			// just wrote, so the order of the two writes decides what the label shows.
			nationSelectText2_.text = stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SKILL_2)).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			nationSelectText3_.text = stringBuilder_.AppendFormat("{0}{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_2),
			                                            			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_7)).ToString();

			nationSelectText6_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_TYPE_5);
		}
		else if(selectIndex == 2)
		{
			GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo(126);
			
			nationIconSprite_.spriteName = GlobalScript.GetUnitNationIcon(generalInfo.nation_);
			
			SetSelectNationText(generalInfo);
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			nationSelectText3_.text = stringBuilder_.AppendFormat("{0}{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_3),
			                                            	GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_7)).ToString();
			
			nationSelectText6_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_TYPE_1);
		}
		else if(selectIndex == 3)
		{
			GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo(355);
			
			nationIconSprite_.spriteName = GlobalScript.GetUnitNationIcon(generalInfo.nation_);
			
			SetSelectNationText(generalInfo);
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			nationSelectText3_.text = stringBuilder_.AppendFormat("{0}{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_4),
			                                            			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_7)).ToString();
			
			nationSelectText6_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_TYPE_1);
		}
		else if(selectIndex == 4)
		{
			GeneralInfo generalInfo = GlobalManager.Instance.GetGeneralInfo(344);
			
			nationIconSprite_.spriteName = GlobalScript.GetUnitNationIcon(generalInfo.nation_);
			
			SetSelectNationText(generalInfo);
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			nationSelectText3_.text = stringBuilder_.AppendFormat("{0}{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_5),
			                                            GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_SELECT_6)).ToString();
			
			nationSelectText6_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_GENERAL_TYPE_2);
		}

		generalSelectConfirmLeaderSkillTitleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_LEADER_SKILL);
		generalSelectConfirmActiveSkillTitleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACTIVE_SKILL);
	}

	/// <summary>
	/// Fills the shared portrait, name and skill lines for a general. The leader skill comes
	/// through GetGeneralLeaderSkillId and the active skill from activeSkill1_. Each line is
	/// formatted as "name : desc", so a skill named "A" with description "B" shows "A : B".
	/// </summary>
	void SetSelectNationText(GeneralInfo generalInfo)
	{
		LeaderSkillInfo leaderSkillInfo = GlobalManager.Instance.GetLeaderSkillInfo(
										  GlobalManager.Instance.GetGeneralLeaderSkillId(generalInfo.id_));
		
		ActiveSkillInfo activeSkillInfo = GlobalManager.Instance.GetActiveSkillInfo(generalInfo.activeSkill1_);
		
		nationSelectIconSprite_.spriteName = generalInfo.resourceFileName_;
		nationSelectName_.text = generalInfo.name_;
		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		nationSelectText1_.text = stringBuilder_.AppendFormat("{0} : {1}", leaderSkillInfo.name_, leaderSkillInfo.desc_).ToString();
		
		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		nationSelectText2_.text = stringBuilder_.AppendFormat("{0} : {1}", activeSkillInfo.name_, activeSkillInfo.desc_).ToString();
	}
	
	void FadeIn()
	{
		fadeControl_.FadeIn();
		Invoke("EnableUI", 1f);
	}
	
	void EnableUI()
	{
		bUIEnabled_ = true;
	}
	
	/// <summary>
	/// Second step of GoSceneGame: it shows the loading label, then waits 0.1 s so the label can be
	/// drawn before loading begins.
	/// </summary>
	void WaitGoSceneGame()
	{
		Debug.Log("GoSceneGame : " + Time.time);
		loadingText_.gameObject.SetActive(true);
		Invoke("WaitGoSceneGame2", 0.1f);
	}
	
	void WaitGoSceneGame2()
	{
		// Starts loading "SceneGame" asynchronously; the scene must be in the build settings.
		Application.LoadLevelAsync("SceneGame");
	}
	
	/// <summary>
	/// Fades out, then 0.5 s later shows the loading label, and 0.1 s after that starts the scene
	/// load, for about 0.6 s in all.
	/// </summary>
	public void GoSceneGame()
	{
		fadeControl_.FadeOut();
		Debug.Log("aaaaa : " + Time.time);
		Invoke("WaitGoSceneGame", 0.5f);
	}
	
	
	/// <summary>
	/// Each popup raised by this class is given this gameObject with the names "OnConfirmButton"
	/// and "OnCancelButton", so these two method names must not change.
	/// </summary>
	public void OnConfirmButton()
	{
		
	}
	public void OnCancelButton()
	{
		
	}
	
	public void QuitEvent()
	{
		quitPopupReady_ = false;
	}
	
	/// <summary>
	/// Application.Quit has no effect in the editor.
	/// </summary>
	public void QuitMessageConfirm()
	{
		Application.Quit();
	}
	
	public void RecvDailyCheckSuccess()
	{
		quitPopupReady_ = false;
	}
	
}
