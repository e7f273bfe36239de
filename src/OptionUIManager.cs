/*
 * Runs the in-game options screen as a small state machine keyed by currentSelectedStep_. Step 0
 * is the root list, 1 the option panel, 2 coupon code entry, 3 the help submenu, and 31 to 33 its
 * three help lists. SetUIEnable wires every button and shows step 0. Each slot click calls
 * DismissUI to tween out the current step's widgets, changes the step, and schedules EnableSlot
 * 0.3 seconds later to tween in the new ones. BackGuideButton, EscapeButton and the Escape key
 * walk back up toward step 0 and then to the main menu, while sound and auto-battle choices
 * persist in PlayerPrefs and are applied in Awake.
 */
using UnityEngine;

/// <summary>
/// Delayed steps use MonoBehaviour.Invoke with method names given as strings, so EnableSlot,
/// EnableButton, UsegoldPopup, ResetOptionHelpScrollUI and the WaitOptionHelpList methods must keep
/// their exact names or the delayed calls silently stop happening.
/// </summary>
public class OptionUIManager : MonoBehaviour
{
    /// <summary>
    /// Shared hub used throughout: network manager, audio manager, menu state, the two scrolling
    /// notice labels, a reusable StringBuilder and the main-menu handler.
    /// </summary>
    public GameUIManager gameUIManager_ = null;
    /// <summary>
    /// Shared popup; its bShow_ flag blocks the Escape key in Update while a popup is open, and it
    /// is given OnConfirmButton and OnCancelButton as callbacks by name.
    /// </summary>
    public PopupControl popuControl_ = null;
    public AlphaFadeControl alphaControl_ = null;
    public ScrollPopupControl scrollPopupControl_ = null;
    /// <summary>
    /// Filled for help steps 31 to 33; this object is handed to it through SetReceiver each time
    /// one of those steps is entered.
    /// </summary>
    public OptionHelpScrollListManager optionHelpScrollListManager_ = null;
    public IdChangePopupControl idChangePopupControl_ = null;

    /// <summary>
    /// Indexed 0 to 4; SetUIEnable binds index n to OptionButtonSlot(n+1), so the array needs at
    /// least five entries.
    /// </summary>
    public GameObject[] slotButtons_ = null;
    public GameObject sideBackButtonObj2_ = null;   /**< 왼쪽사이드 뒤로가기버튼 */
    public GameObject codeInputButton_ = null;  /**< 쿠폰입력 버튼 */
    public GameObject soundOnButton_ = null;    /**< 사운드 ON */
    public GameObject soundOffButton_ = null; /**< 사운드 OFF */
    public GameObject autoBattleOnButton_ = null;   /**< 자동전투 ON */
    public GameObject autoBattleOffButton_ = null;  /**< 자동전투 OFF */
    public GameObject sideOptionButtonObj_ = null;  /**< 계정연동 버튼 */
    public GameObject peopleConfirmButtonObj_ = null;   /**< 개발인력 확인버턴 */
    public GameObject changeButtonObj_ = null;  /**< 패스워드 변경버튼 */
    public GameObject IdChangeButtonObj_ = null;    /**< 아이디 변경버튼 */

    public UIPlayTween sideBarType1_ = null;
    public UIPlayTween sideBarType2_ = null;
    /// <summary>
    /// Only the first three entries are played, in steps 0 and 3.
    /// </summary>
    public UIPlayTween[] slotBar_ = null;
    /// <summary>
    /// Four option-row tweens, played in and out only for step 1.
    /// </summary>
    public UIPlayTween[] slotOptionBar_ = null;
    public UIPlayTween sideOptionBar_ = null;
    public UIPlayTween codeInputOption_ = null;
    public UIPlayTween changePasswordTween_ = null;
    public UIPlayTween optionHelpListTween_ = null;
    public UIPlayTween scrollBarTween_ = null;
    /// <summary>
    /// Played forward by SideOptionButtonObj while in step 1 and reversed by
    /// PeopleConfirmButtonObj.
    /// </summary>
    public UIPlayTween peoplePanelTween_ = null;    /**< 개발인력 확인창 */
    public UIPlayTween noticePanelTween_ = null;

    /// <summary>
    /// Entries 0 to 2 are relabelled with help titles in step 3 and restored when EnableSlot shows
    /// step 0 again.
    /// </summary>
    public UILabel[] slotBarName_ = null;   /**< 각 슬롯의 이름 텍스트 */
    public UILabel[] slotBarOptionName_ = null;
    /// <summary>
    /// This and the three text arrays below are cleared for indices 0 to 4 in SetUIEnable, so each
    /// needs five entries.
    /// </summary>
    public UISprite[] slotBarClearIcon_ = null;
    public UISprite[] slotBarLockIcon_ = null;
    public UILabel[] slotBarStaminaText_ = null;
    public UILabel[] slotBarLevelCntText_ = null;
    public UILabel[] slotBarSkilledText_ = null;
    public UILabel sideBarNameType1_ = null;
    public UILabel sideBarNameType2_ = null;
    public UILabel codeInputText_ = null;   /**< 발급된 쿠폰코드값을 입력하는 입력창 */
    public UILabel optionText_ = null;  /**< 슬롯 클릭하면 나오는 해당 슬롯 이름 텍스트 */
    public UISprite soundOptionOnImage_ = null; /**< 사운드 ON 된상태 */
    public UISprite soundOptionOffImage_ = null;    /**< 사운드 OFF 된 상태 */
    public UISprite autoOptionOnImage_ = null;  /**< 자동전투켜진 상태  */
    public UISprite autoOptionOffImage_ = null; /**< 자동전투꺼진 상태  */

    public UIInput inputManager_ = null;

    /// <summary>
    /// True while the current step's UI is shown; Update only honours Escape when it is set.
    /// DismissUI clears it, and EnableSlot or OptionUIShow set it again.
    /// </summary>
    private bool bEnabledUI_ = false;
    /// <summary>
    /// Debounce for back navigation: set on entry to BackGuideButton or EscapeButton and cleared by
    /// EnableButton 0.5 seconds later, so repeated presses in that window are ignored.
    /// </summary>
    private bool bDisableButton_ = false;

    /// <summary>
    /// Values in use: 0 root, 1 options, 2 coupon entry, 3 help submenu, and 31, 32, 33 for the
    /// help lists reached from slots 1, 2, 3 of step 3.
    /// </summary>
    public int currentSelectedStep_ = 0;    /**< 현재 선택된 메뉴레벨  */
    public long selectedGeneralDbId_ = 0;

    /// <summary>
    /// Assigned in Start only; the sound and auto-battle state that drives the UI is read from
    /// PlayerPrefs instead.
    /// </summary>
    public bool soundFlag_ = true;     /**< 사운드 켜져있는상태 체크 */
    public bool autoBattle_ = false;        /**< 자동전투 꺼져있는상태 체크 */
    /// <summary>
    /// Set true only when EnableSlot shows step 1; SideOptionButtonObj uses it to choose between
    /// the people panel and the gold-usage popup.
    /// </summary>
    public bool goldFlag_ = false;      /**< 골드버튼 초기액션 체크 */
    /// <summary>
    /// Assigned false in Start and EscapeButton.
    /// </summary>
    private bool quitPopupReady_ = false;


    // Use this for initialization
    void Awake()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so sound starts on until the off button
        // stores 1.
        if (PlayerPrefs.GetInt("PlaySound") == 0)   /* 사운드가 ON인경우 */
        {
            // The first argument is dimmed and the second shown at full brightness, so here the
            // off image is greyed and the on image lit.
            SetAlphaGray(soundOptionOffImage_, soundOptionOnImage_);

            // Both playback and mute are set, in the same order SoundOnButton uses.
            gameUIManager_.audioManager_.audio.Play();  /* 재생 */
            gameUIManager_.audioManager_.audio.mute = false;
        }
        else    /* 사운드가 OFF 인경우 */
        {
            SetAlphaGray(soundOptionOnImage_, soundOptionOffImage_);

            gameUIManager_.audioManager_.audio.Stop();  /* 재생 중지 */
            gameUIManager_.audioManager_.audio.mute = true;
        }

        // Also 0 when the key is missing, so auto battle defaults to off; 0 means off here, the
        // reverse of the PlaySound meaning.
        if (PlayerPrefs.GetInt("AutoBattle") == 0)   /* 자동전투가 OFF인경우 */
        {
            SetAlphaGray(autoOptionOffImage_, autoOptionOnImage_);
        }
        else    /* 자동전투가 ON 인경우 */
        {
            SetAlphaGray(autoOptionOnImage_, autoOptionOffImage_);
        }
    }

    /**
 * @fn	void OptionUIManager::Start()
 *
 * @brief	UI 인에이블 설정, 골드 초기화, 초기스텝 설정<br>
 * 			기본세팅부.
 *
 * @date	WED,23,2013
 */
    // Use this for initialization
    void Start()
    {
        // Resets field values only; the persisted sound and auto-battle state was already applied
        // from PlayerPrefs in Awake, which Unity runs before Start.
        bEnabledUI_ = false;
        bDisableButton_ = false;
        quitPopupReady_ = false;
        goldFlag_ = false;
        currentSelectedStep_ = 0;

        soundFlag_ = true;
        autoBattle_ = false;
    }

    /**
	 * @fn	void OptionUIManager::Update()
	 *
	 * @brief	팝업이뜨면 컨트롤부터 하게할것 <br>
	 * 			팝업체크부.
	 *
	 * @date	WED,23,2013
	 */
    void Update()
    {
        // Escape acts like the side back button, but only while this screen's UI is enabled and no
        // popup is showing, so an open popup takes the key first.
        if (Input.GetKeyDown(KeyCode.Escape) && bEnabledUI_ && !popuControl_.bShow_)
        {
            BackGuideButton(null);
        }
    }


    /**
 * @fn	void OptionUIManager::SetUIEnable(bool bEnable)
 *
 * @brief	패킷 전송부(-금장쓰기, 쿠폰번호입력)<br>
 * 			버튼 리스너 추가 및 버튼 골드 사용 체크유무 설정
 *
 * @date	WED,23,2013
 */
    public void SetUIEnable(bool bEnable)
    {
        // This object is registered as the network handler before the gold-consumption request
        // goes out, the same order CodeInputButton uses.
        gameUIManager_.networkManager_.SetHandler(gameObject);  // 네트워크 실행
        gameUIManager_.networkManager_.SendGoldConsumption();   // 골드 소모량 전송.

        bEnabledUI_ = bEnable;

        // Each listener is cleared before being added, so calling SetUIEnable again does not stack
        // duplicate handlers on a button.
        for (int j = 0; j < 5; j++)
        {
            UIEventListener.Get(slotButtons_[j]).onClick = null;
        }
        // One binding per slot serves every step, because each slot handler branches on
        // currentSelectedStep_.
        UIEventListener.Get(slotButtons_[0]).onClick += OptionButtonSlot1;
        UIEventListener.Get(slotButtons_[1]).onClick += OptionButtonSlot2;
        UIEventListener.Get(slotButtons_[2]).onClick += OptionButtonSlot3;
        UIEventListener.Get(slotButtons_[3]).onClick += OptionButtonSlot4;
        UIEventListener.Get(slotButtons_[4]).onClick += OptionButtonSlot5;

        UIEventListener.Get(sideOptionButtonObj_).onClick = null;
        UIEventListener.Get(sideOptionButtonObj_).onClick += SideOptionButtonObj;

        UIEventListener.Get(changeButtonObj_).onClick = null;
        UIEventListener.Get(changeButtonObj_).onClick += ChangeButtonObj;

        UIEventListener.Get(IdChangeButtonObj_).onClick = null;
        UIEventListener.Get(IdChangeButtonObj_).onClick += IDChangeButton;

        UIEventListener.Get(sideBackButtonObj2_).onClick = null;
        UIEventListener.Get(sideBackButtonObj2_).onClick += BackGuideButton;

        UIEventListener.Get(codeInputButton_).onClick = null;
        UIEventListener.Get(codeInputButton_).onClick += CodeInputButton;
        UIEventListener.Get(soundOnButton_).onClick = null;
        UIEventListener.Get(soundOnButton_).onClick += SoundOnButton;
        UIEventListener.Get(soundOffButton_).onClick = null;
        UIEventListener.Get(soundOffButton_).onClick += SoundOffButton;
        UIEventListener.Get(autoBattleOnButton_).onClick = null;
        UIEventListener.Get(autoBattleOnButton_).onClick += AutoBattleOnButton;
        UIEventListener.Get(autoBattleOffButton_).onClick = null;
        UIEventListener.Get(autoBattleOffButton_).onClick += AutoBattleOffButton;
        UIEventListener.Get(peopleConfirmButtonObj_).onClick = null;
        UIEventListener.Get(peopleConfirmButtonObj_).onClick += PeopleConfirmButtonObj;



        // Root labels should match what the slot handlers do at step 0: slot 1 opens options, 2
        // the help submenu, 3 a mail composer, 4 and 5 coupon entry.
        slotBarName_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_1);
        slotBarName_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_3);	// 3.저장
        slotBarName_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_4);	// 4.쿠폰번호입력
        slotBarName_[3].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_5);	// 5.문의하기
        slotBarName_[4].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_5);	// 5.문의하기


        // Clear and lock icons and the per-slot stat texts are hidden or emptied for all five
        // slots, since the option screen shows none of them.
        for (int a = 0; a < 5; a++)
        {
            slotBarClearIcon_[a].gameObject.SetActive(false);
            slotBarLockIcon_[a].gameObject.SetActive(false);

            slotBarStaminaText_[a].text = string.Empty;
            slotBarLevelCntText_[a].text = string.Empty;
            slotBarSkilledText_[a].text = string.Empty;
        }

        // Tells the shared UI manager that the option menu is now the active menu.
        gameUIManager_.menuState_ = GameUIManager.MenuState.OptionMenu;

        goldFlag_ = false;

        sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC); //기타

        // The step must be 0 before OptionUIShow, because its DismissUI call picks which tweens to
        // reverse from this value.
        currentSelectedStep_ = 0;   // 현재선택 스텝을 0으로 설정.
        OptionUIShow(currentSelectedStep_);
    }

    /**
 * @fn	void OptionUIManager::OptionUIShow(int State)
 *
 * @brief	기타 스텝의 UI설정<br>
 * 			기타 프레임 스테이트 0 설정.
 *
 * @date	WED,23,2013
 */
    private void OptionUIShow(int State)
    {
        // Only state 0 is handled; any other value leaves the UI unchanged.
        if (State == 0) // SHOW UI 00.
        {
            sideBarNameType1_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC);    // 기타.
            // At step 0 this reverses the root tweens and sets optionText_ to the etc text, which
            // the next assignment to optionText_ then overwrites.
            this.DismissUI();
            sideBarType2_.Play(true);
            optionText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_7);

            sideOptionBar_.Play(true);

            for (int i = 0; i < 3; i++)
            {
                slotBar_[i].Play(true);
            }

            // Set last because the DismissUI call above cleared it.
            bEnabledUI_ = true;
        }
    }


    /**
 * @fn	void OptionUIManager::BackGuideButton(GameObject button)
 *
 * @brief	각 스텝 또는 슬롯 UI설정부.
 *
 * @date	WED,23,2013
 */
    public void BackGuideButton(GameObject button)
    {
        // Presses are ignored until EnableButton runs.
        if (bDisableButton_) return;
        bDisableButton_ = true;

        // DismissUI must run while currentSelectedStep_ still holds the step being left, because
        // it chooses the tweens to reverse from that value.
        DismissUI();
        Invoke("EnableButton", 0.5f);

        // Help lists 31 to 33 return to the help submenu (3), steps 1, 2 and 3 return to the root
        // (0), and at the root the screen closes. Example: from 32 the step becomes 3, and 0.3
        // seconds later EnableSlot plays the three slot bars with help titles.
        if (currentSelectedStep_ == 31)
        {
            currentSelectedStep_ = 3;
            Invoke("EnableSlot", 0.3f);
        }
        else if (currentSelectedStep_ == 32)
        {
            currentSelectedStep_ = 3;
            Invoke("EnableSlot", 0.3f);
        }
        else if (currentSelectedStep_ == 33)
        {
            currentSelectedStep_ = 3;
            Invoke("EnableSlot", 0.3f);
        }
        else if (currentSelectedStep_ != 0)
        {
            currentSelectedStep_ = 0;
            Invoke("EnableSlot", 0.3f);
        }
        else if (currentSelectedStep_ == 0)
        {
            // Leaving the screen: the main manager's own debounce flag is cleared before its
            // main-menu handler runs.
            bEnabledUI_ = false;
            gameUIManager_.bDisableButton_ = false;
            gameUIManager_.MenuButtonMain(null);
        }
    }

    /// <summary>
    /// Same back navigation as BackGuideButton, but it also clears quitPopupReady_; at step 0,
    /// bEnabledUI_ has already been cleared by DismissUI.
    /// </summary>
    public void EscapeButton()
    {
        if (bDisableButton_) return;

        quitPopupReady_ = false;
        bDisableButton_ = true;
        DismissUI();
        Invoke("EnableButton", 0.5f);

        if (currentSelectedStep_ == 31)
        {
            currentSelectedStep_ = 3;
            Invoke("EnableSlot", 0.3f);
        }
        else if (currentSelectedStep_ == 32)
        {
            currentSelectedStep_ = 3;
            Invoke("EnableSlot", 0.3f);
        }
        else if (currentSelectedStep_ == 33)
        {
            currentSelectedStep_ = 3;
            Invoke("EnableSlot", 0.3f);
        }
        else if (currentSelectedStep_ != 0)
        {
            currentSelectedStep_ = 0;
            Invoke("EnableSlot", 0.3f);
        }
        else if (currentSelectedStep_ == 0)
        {
            gameUIManager_.bDisableButton_ = false;
            gameUIManager_.MenuButtonMain(null);
        }
    }

    /// <summary>
    /// Invoked 0.3 seconds after a step change. It reads the new currentSelectedStep_ and tweens in
    /// that step's widgets, so callers must set the step before scheduling it.
    /// </summary>
    private void EnableSlot()
    {
        bEnabledUI_ = true;
        // Root: restores slot names 0 to 3, which step 3 overwrote with help titles, and clears
        // goldFlag_.
        if (currentSelectedStep_ == 0)
        {
            slotBarName_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_1);
            slotBarName_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_3);
            slotBarName_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_4);
            slotBarName_[3].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_5);

            sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC);

            sideOptionBar_.Play(true);
            optionText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_7);

            goldFlag_ = false;
            for (int a = 0; a < 5; a++)
            {
                slotBarStaminaText_[a].text = string.Empty;
                slotBarLevelCntText_[a].text = string.Empty;
                slotBarSkilledText_[a].text = string.Empty;
            }

            sideBarType2_.Play(true);

            for (int b = 0; b < 3; b++)
            {
                slotBar_[b].Play(true);
            }
        }
        else if (currentSelectedStep_ == 1)
        {
            // Options panel: the only step that sets goldFlag_, which changes what
            // SideOptionButtonObj does. Both scrolling notice labels get the same help text, as in
            // steps 2 and 3.
            sideBarType2_.Play(true);
            sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION);
            sideOptionBar_.Play(true);
            optionText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_6);
            goldFlag_ = true;

            gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_5);
            gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_5);

            for (int c = 0; c < 4; c++)
            {
                slotOptionBar_[c].Play(true);
            }

        }
        else if (currentSelectedStep_ == 2)
        {
            // Coupon entry: only the side bar and the code input panel are shown.
            sideBarType2_.Play(true);
            sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_5);
            gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_6);
            gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_6);
            codeInputOption_.Play(true);

        }
        else if (currentSelectedStep_ == 3)
        {
            sideBarType2_.Play(true);
            sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_3);

            gameUIManager_.noticeFlowText_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_4);
            gameUIManager_.noticeFlowText2_.GetComponent<UILabel>().text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_TEXT_4);

            // TEXT_HELP_SLOT_1 + d relies on the three help titles having consecutive text ids; d
            // = 2 gives TEXT_HELP_SLOT_1 + 2.
            for (int d = 0; d < 3; d++)
            {
                slotBar_[d].Play(true);
                slotBarName_[d].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_HELP_SLOT_1 + d);
            }
        }
        else if (currentSelectedStep_ == 31)
        {
            // Each help list shows its title in the side bar, and the matching ShowOptionHelpList
            // method fills the list.
            sideBarType2_.Play(true);
            sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_HELP_SLOT_1);
            ShowOptionHelpList();
        }
        else if (currentSelectedStep_ == 32)
        {
            sideBarType2_.Play(true);
            sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_HELP_SLOT_2);
            ShowOptionHelpList2();
        }
        else if (currentSelectedStep_ == 33)
        {
            sideBarType2_.Play(true);
            sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_HELP_SLOT_3);
            ShowOptionHelpList3();
        }
    }

    /// <summary>
    /// Scheduled 0.5 seconds after a back press to lift the debounce.
    /// </summary>
    private void EnableButton()
    {
        bDisableButton_ = false;
    }

    /// <summary>
    /// DismissUI runs before the step check, so at steps other than 0 and 3 the current panel is
    /// reversed and nothing new is scheduled.
    /// </summary>
    public void OptionButtonSlot1(GameObject button)
    {
        DismissUI();
        if (currentSelectedStep_ == 0)
        {
            currentSelectedStep_ = 1;
            Invoke("EnableSlot", 0.3f);
        }
        else if (currentSelectedStep_ == 3)
        {
            currentSelectedStep_ = 31;
            // This object is handed to the help list manager before the list is filled; step 31
            // then appears through EnableSlot.
            optionHelpScrollListManager_.SetReceiver(gameObject);
            Invoke("EnableSlot", 0.3f);
        }
    }

    /// <summary>
    /// Unlike slots 1, 4 and 5, DismissUI only runs inside a matching branch, so clicks at other
    /// steps leave the screen untouched.
    /// </summary>
    public void OptionButtonSlot2(GameObject button)
    {
        if (currentSelectedStep_ == 0)
        {
            DismissUI();
            // From the root, slot 2 opens the help submenu; from the submenu it opens list 32.
            currentSelectedStep_ = 3;
            Invoke("EnableSlot", 0.3f);
        }
        else if (currentSelectedStep_ == 3)
        {
            DismissUI();
            currentSelectedStep_ = 32;
            optionHelpScrollListManager_.SetReceiver(gameObject);
            Invoke("EnableSlot", 0.3f);
        }
    }

    /// <summary>
    /// At step 0 this opens a mail composer through Application.OpenURL with a mailto link, without
    /// changing the step or hiding any UI.
    /// </summary>
    public void OptionButtonSlot3(GameObject button)
    {
        if (currentSelectedStep_ == 0)
        {
            Application.OpenURL("mailto:support@contact.example?subject=오류사항 신고 혹은 문의하기&body=내용을 입력해주세요.");
        }
        else if (currentSelectedStep_ == 3)
        {
            DismissUI();
            currentSelectedStep_ = 33;
            optionHelpScrollListManager_.SetReceiver(gameObject);
            Invoke("EnableSlot", 0.3f);
        }
    }

    /// <summary>
    /// From the root, slot 4 leads to coupon entry (step 2).
    /// </summary>
    public void OptionButtonSlot4(GameObject button)
    {
        DismissUI();
        if (currentSelectedStep_ == 0)
        {
            currentSelectedStep_ = 2;
            Invoke("EnableSlot", 0.3f);
        }
    }

    /// <summary>
    /// Same behaviour as OptionButtonSlot4.
    /// </summary>
    public void OptionButtonSlot5(GameObject button)
    {
        DismissUI();
        if (currentSelectedStep_ == 0)
        {
            currentSelectedStep_ = 2;
            Invoke("EnableSlot", 0.3f);
        }
    }

    // (기타>)계정연동
    public void SideOptionButtonObj(GameObject button)
    {
        // goldFlag_ is true only after step 1 was shown, so from the options panel this opens the
        // people panel; otherwise the gold-usage popup appears after a 0.5 second delay.
        if (goldFlag_)
        {
            peoplePanelTween_.Play(true);
        }
        else
        {
            Invoke("UsegoldPopup", 0.5f);
        }
    }

    /// <summary>
    /// Builds the gold-usage popup text from the player's useGold_, choosing the next reward
    /// threshold and the reward text that goes with it. Thresholds step by 1000, except the first
    /// at 500.
    /// </summary>
    public void UsegoldPopup()
    {
        // The StringBuilder is shared through gameUIManager_, so it is emptied first; otherwise
        // earlier text would precede the new message.
        gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);

        string title = string.Empty;

        // The ranges are half-open and together cover every value: below 500, then [500,1000),
        // [1000,2000), and so on up to 9000 and above. Example: useGold_ = 2500 falls in
        // [2000,3000), so the popup shows 3,000 as the next threshold, TEXT_CASH_REWARD_3, and the
        // current usage 2500.
        if (GlobalManager.Instance.myAvatarInfo_g.useGold_ < 500)
        {
            // The format fills the next-reward label and threshold, the reward title and reward
            // text, a blank line, then the gold-usage label and the current useGold_ value.
            title = gameUIManager_.stringBuilder_.AppendFormat("{0} : 500\n{1} : {2}\n\n{3} : {4}"
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEXT_CASH_REWARD) //다음 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_TITLE)// 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_9) //캐시 식물 중 하나
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_USE_GOLD) //금사용량
                            , GlobalManager.Instance.myAvatarInfo_g.useGold_) //금사용량
                            .ToString();
        }
        else if (GlobalManager.Instance.myAvatarInfo_g.useGold_ >= 500 && GlobalManager.Instance.myAvatarInfo_g.useGold_ < 1000)
        {
            title = gameUIManager_.stringBuilder_.AppendFormat("{0} : 1,000\n{1} : {2}\n\n{3} : {4}"
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEXT_CASH_REWARD) //다음 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_TITLE)// 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_1) //캐시 식물 중 하나
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_USE_GOLD) //금사용량
                            , GlobalManager.Instance.myAvatarInfo_g.useGold_) //금사용량
                            .ToString();
        }
        else if (GlobalManager.Instance.myAvatarInfo_g.useGold_ >= 1000 && GlobalManager.Instance.myAvatarInfo_g.useGold_ < 2000)
        {
            title = gameUIManager_.stringBuilder_.AppendFormat("{0} : 2,000\n{1} : {2}\n\n{3} : {4}"
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEXT_CASH_REWARD) //다음 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_TITLE)// 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_2) //캐시 식물 중 하나

                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_USE_GOLD) //금사용량
                            , GlobalManager.Instance.myAvatarInfo_g.useGold_) //금사용량
                            .ToString();
        }
        else if (GlobalManager.Instance.myAvatarInfo_g.useGold_ >= 2000 && GlobalManager.Instance.myAvatarInfo_g.useGold_ < 3000)
        {
            title = gameUIManager_.stringBuilder_.AppendFormat("{0} : 3,000\n{1} : {2}\n\n{3} : {4}"
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEXT_CASH_REWARD) //다음 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_TITLE)// 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_3) //캐시 식물 중 하나

                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_USE_GOLD) //금사용량
                            , GlobalManager.Instance.myAvatarInfo_g.useGold_) //금사용량
                            .ToString();
        }
        else if (GlobalManager.Instance.myAvatarInfo_g.useGold_ >= 3000 && GlobalManager.Instance.myAvatarInfo_g.useGold_ < 4000)
        {
            title = gameUIManager_.stringBuilder_.AppendFormat("{0} : 4,000\n{1} : {2}\n\n{3} : {4}"
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEXT_CASH_REWARD) //다음 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_TITLE)// 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_4) //캐시 식물 중 하나

                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_USE_GOLD) //금사용량
                            , GlobalManager.Instance.myAvatarInfo_g.useGold_) //금사용량
                            .ToString();
        }
        else if (GlobalManager.Instance.myAvatarInfo_g.useGold_ >= 4000 && GlobalManager.Instance.myAvatarInfo_g.useGold_ < 5000)
        {
            title = gameUIManager_.stringBuilder_.AppendFormat("{0} : 5,000\n{1} : {2}\n\n{3} : {4}"
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEXT_CASH_REWARD) //다음 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_TITLE)// 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_2) //캐시 식물 중 하나

                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_USE_GOLD) //금사용량
                            , GlobalManager.Instance.myAvatarInfo_g.useGold_) //금사용량
                            .ToString();
        }
        else if (GlobalManager.Instance.myAvatarInfo_g.useGold_ >= 5000 && GlobalManager.Instance.myAvatarInfo_g.useGold_ < 6000)
        {
            title = gameUIManager_.stringBuilder_.AppendFormat("{0} : 6,000\n{1} : {2}\n\n{3} : {4}"
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEXT_CASH_REWARD) //다음 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_TITLE)// 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_5) //캐시 식물 중 하나

                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_USE_GOLD) //금사용량
                            , GlobalManager.Instance.myAvatarInfo_g.useGold_) //금사용량
                            .ToString();
        }
        else if (GlobalManager.Instance.myAvatarInfo_g.useGold_ >= 6000 && GlobalManager.Instance.myAvatarInfo_g.useGold_ < 7000)
        {
            title = gameUIManager_.stringBuilder_.AppendFormat("{0} : 7,000\n{1} : {2}\n\n{3} : {4}"
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEXT_CASH_REWARD) //다음 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_TITLE)// 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_6) //캐시 식물 중 하나

                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_USE_GOLD) //금사용량
                            , GlobalManager.Instance.myAvatarInfo_g.useGold_) //금사용량
                            .ToString();
        }
        else if (GlobalManager.Instance.myAvatarInfo_g.useGold_ >= 7000 && GlobalManager.Instance.myAvatarInfo_g.useGold_ < 8000)
        {
            title = gameUIManager_.stringBuilder_.AppendFormat("{0} : 8,000\n{1} : {2}\n\n{3} : {4}"
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEXT_CASH_REWARD) //다음 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_TITLE)// 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_2) //캐시 식물 중 하나

                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_USE_GOLD) //금사용량
                            , GlobalManager.Instance.myAvatarInfo_g.useGold_) //금사용량
                            .ToString();
        }
        else if (GlobalManager.Instance.myAvatarInfo_g.useGold_ >= 8000 && GlobalManager.Instance.myAvatarInfo_g.useGold_ < 9000)
        {
            title = gameUIManager_.stringBuilder_.AppendFormat("{0} : 9,000\n{1} : {2}\n\n{3} : {4}"
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEXT_CASH_REWARD) //다음 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_TITLE)// 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_7) //캐시 식물 중 하나

                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_USE_GOLD) //금사용량
                            , GlobalManager.Instance.myAvatarInfo_g.useGold_) //금사용량
                            .ToString();
        }
        else if (GlobalManager.Instance.myAvatarInfo_g.useGold_ >= 9000)
        {
            // Open-ended top range: every value from 9000 up shows 10,000 as the next threshold.
            title = gameUIManager_.stringBuilder_.AppendFormat("{0} : 10,000\n{1} : {2}\n\n{3} : {4}"
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEXT_CASH_REWARD) //다음 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_TITLE)// 캐시 보상
                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_REWARD_8) //캐시 식물 중 하나

                            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_USE_GOLD) //금사용량
                            , GlobalManager.Instance.myAvatarInfo_g.useGold_) //금사용량
                            .ToString();
        }

        // Shows the popup with this object as receiver and OnConfirmButton and OnCancelButton as
        // its callbacks, named by string.
        popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_USE_GOLD)//금 사용하기
            , title, gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM)//확인
            , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL)//취소
            , "OnConfirmButton", "OnCancelButton");
    }

    /// <summary>
    /// Sends the label's current text as the coupon code after registering this object as handler,
    /// then clears the label; no local check for empty text is made.
    /// </summary>
    public void CodeInputButton(GameObject button)
    {
        gameUIManager_.networkManager_.SetHandler(gameObject);  // 네트워크 실행
        gameUIManager_.networkManager_.SendCouponCode(codeInputText_.text);
        codeInputText_.text = string.Empty;
    }

    public void SoundOnButton(GameObject button)
    {
        // Only acts when the stored state is off (1), so repeated presses do not restart playback.
        if (PlayerPrefs.GetInt("PlaySound") == 1)   /* 사운드OFF 상태일경우 */
        {
            PlayerPrefs.SetInt("PlaySound", 0);

            SetAlphaGray(soundOptionOffImage_, soundOptionOnImage_);

            gameUIManager_.audioManager_.audio.Play();  /* 사운드On */
            gameUIManager_.audioManager_.audio.mute = false;
        }
    }

    public void SoundOffButton(GameObject button)
    {
        // Only acts when sound is on (0); it stores 1, dims the on image, then stops and mutes the
        // audio source.
        if (PlayerPrefs.GetInt("PlaySound") == 0)   /* 사운드ON 상태일경우 */
        {
            PlayerPrefs.SetInt("PlaySound", 1);

            SetAlphaGray(soundOptionOnImage_, soundOptionOffImage_);

            gameUIManager_.audioManager_.audio.Stop();  /* 사운드OFF */
            gameUIManager_.audioManager_.audio.mute = true;
        }
    }

    public void AutoBattleOnButton(GameObject button)
    {
        // Guarded by the stored value, so the preference and sprites change only on a real state
        // change; no other auto-battle handling happens in this class.
        if (PlayerPrefs.GetInt("AutoBattle") == 1)  /* 자동전투 OFF 상태일경우 */
        {
            PlayerPrefs.SetInt("AutoBattle", 0);

            SetAlphaGray(autoOptionOffImage_, autoOptionOnImage_);
        }
    }

    public void AutoBattleOffButton(GameObject button)
    {
        if (PlayerPrefs.GetInt("AutoBattle") == 0)  /* 자동전투 ON 상태일경우 */
        {
            PlayerPrefs.SetInt("AutoBattle", 1);

            SetAlphaGray(autoOptionOnImage_, autoOptionOffImage_);
        }
    }

    // 옵션 도움말 리스트 보여짐
    public void ShowOptionHelpList()
    {
        // Plays the list and scrollbar tweens in, then rebuilds the items 0.1 seconds later
        // through WaitOptionHelpList.
        optionHelpListTween_.Play(true);
        scrollBarTween_.Play(true);
        Invoke("WaitOptionHelpList", 0.1f);
    }
    private void WaitOptionHelpList()
    {
        // Old items are removed before the step 31 items are added, so switching between help
        // lists does not mix entries; ResetUI follows another 0.1 seconds later.
        optionHelpScrollListManager_.RemoveItem();
        optionHelpScrollListManager_.AddOptionHelpItem1();
        Invoke("ResetOptionHelpScrollUI", 0.1f);
    }

    public void ShowOptionHelpList2()
    {
        // Same sequence as ShowOptionHelpList, but it fills the step 32 items.
        optionHelpListTween_.Play(true);
        scrollBarTween_.Play(true);
        Invoke("WaitOptionHelpList2", 0.1f);
    }

    private void WaitOptionHelpList2()
    {
        optionHelpScrollListManager_.RemoveItem();
        optionHelpScrollListManager_.AddOptionHelpItem2();
        Invoke("ResetOptionHelpScrollUI", 0.1f);
    }

    public void ShowOptionHelpList3()
    {
        // Same sequence again, filling the step 33 items.
        optionHelpListTween_.Play(true);
        scrollBarTween_.Play(true);
        Invoke("WaitOptionHelpList3", 0.1f);
    }

    private void WaitOptionHelpList3()
    {
        optionHelpScrollListManager_.RemoveItem();
        optionHelpScrollListManager_.AddOptionHelpItem3();
        Invoke("ResetOptionHelpScrollUI", 0.1f);
    }

    private void ResetOptionHelpScrollUI()
    {
        // Last stage of each help-list sequence, about 0.2 seconds after the Show call.
        optionHelpScrollListManager_.ResetUI();
    }

    /// <summary>
    /// Chooses the text table by the current help step and offsets its first name and text ids by
    /// slotIndex_, so each table's entries must be consecutive. At steps other than 31 to 33
    /// nothing is shown.
    /// </summary>
    public void OptionHelpSelectId(int slotIndex_)
    {
        Debug.Log("옵션 도움말 선택 : " + slotIndex_);

        if (currentSelectedStep_ == 31)
        {
            // Example: at step 31 with slotIndex_ 1, the popup uses TEXT_OPTION_HELP_NAME_1 + 1 as
            // title and TEXT_OPTION_HELP_TEXT_1 + 1 as body.
            popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText((int)(GlobalScript.TEXT_OPTION_HELP_NAME_1 + slotIndex_)),
                GlobalManager.Instance.GetLocalText((int)(GlobalScript.TEXT_OPTION_HELP_TEXT_1 + slotIndex_)),
                gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),  //체크
                "OnConfirmButton", "OnCancelButton");
        }
        else if (currentSelectedStep_ == 32)
        {
            popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText((int)(GlobalScript.TEXT_OPTION_GAME_RULE_NAME_1 + slotIndex_)),
                GlobalManager.Instance.GetLocalText((int)(GlobalScript.TEXT_OPTION_GAME_RULE_TEXT_1 + slotIndex_)),
                gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),  //체크
                "OnConfirmButton", "OnCancelButton");
        }
        else if (currentSelectedStep_ == 33)
        {
            popuControl_.SetShowPopup(GlobalManager.Instance.GetLocalText((int)(GlobalScript.TEXT_OPTION_INFO_NAME_1 + slotIndex_)),
                GlobalManager.Instance.GetLocalText((int)(GlobalScript.TEXT_OPTION_INFO_TEXT_1 + slotIndex_)),
                gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),  //체크
                "OnConfirmButton", "OnCancelButton");
        }
    }

    public void IDChangeButton(GameObject button)
    {
        // Opening the ID change popup is handed entirely to idChangePopupControl_.
        idChangePopupControl_.SetUIEnable();
    }

    /// <summary>
    /// Reverses the tweens of the step that currentSelectedStep_ names and clears bEnabledUI_.
    /// Callers change the step only after calling this, then rely on EnableSlot to show the next
    /// step.
    /// </summary>
    public void DismissUI()
    {
        bEnabledUI_ = false;

        if (currentSelectedStep_ == 0)
        {
            sideOptionBar_.Play(false);
            // optionText_ is reset to the etc text while hidden; EnableSlot sets it again for
            // steps 0 and 1.
            optionText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC);// 기타
            sideBarType2_.Play(false);

            for (int a = 0; a < 3; a++)
            {
                slotBar_[a].Play(false);
            }
        }
        else if (currentSelectedStep_ == 1)
        {
            sideBarType2_.Play(false);
            sideOptionBar_.Play(false);
            optionText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC);// 기타

            for (int b = 0; b < 4; b++)
            {
                slotOptionBar_[b].Play(false);
            }
        }
        else if (currentSelectedStep_ == 2)
        {
            sideBarType2_.Play(false);
            codeInputOption_.Play(false);

        }
        else if (currentSelectedStep_ == 3)
        {
            sideBarType2_.Play(false);
            for (int a = 0; a < 3; a++)
            {
                slotBar_[a].Play(false);
            }
        }
        else if (currentSelectedStep_ == 31)
        {
            // All three help-list steps reverse the same list and scrollbar tweens, since one list
            // object serves them all.
            sideBarType2_.Play(false);
            optionHelpListTween_.Play(false);
            scrollBarTween_.Play(false);
        }
        else if (currentSelectedStep_ == 32)
        {
            sideBarType2_.Play(false);
            optionHelpListTween_.Play(false);
            scrollBarTween_.Play(false);
        }
        else if (currentSelectedStep_ == 33)
        {
            sideBarType2_.Play(false);
            optionHelpListTween_.Play(false);
            scrollBarTween_.Play(false);
        }
    }

    /// <summary>
    /// Dims sprite1 to half grey and restores sprite2 to white, keeping full alpha on both; Vector4
    /// converts implicitly to Color.
    /// </summary>
    public void SetAlphaGray(UISprite sprite1, UISprite sprite2)
    {
        sprite1.color = new Vector4(0.5f, 0.5f, 0.5f, 1F);
        sprite2.color = new Vector4(1F, 1.0F, 1.0F, 1F);
    }

    public void PeopleConfirmButtonObj(GameObject button)
    {
        // Reverses the people panel opened from SideOptionButtonObj.
        peoplePanelTween_.Play(false);
    }

    /// <summary>
    /// Named as the confirm callback in the SetShowPopup calls; the string must match this method's
    /// name.
    /// </summary>
    public void OnConfirmButton()
    {
    }

    public void ChangeButtonObj(GameObject UIButton)
    {
        // Plays the password panel tween forward; this class never plays it in reverse.
        changePasswordTween_.Play(true);  // 패스워드변경할패널을 띄운다.
    }

    /// <summary>
    /// Named as the cancel callback in the same popup calls, matched by its name string.
    /// </summary>
    public void OnCancelButton()
    {
    }





}
