/*
 * Runs the mission-selection menu, a column of slot bars that moves from a category step (0) to an
 * episode or mission list (1) and then to a stage list (2). Picking a stage hands control to the
 * support-friend panel. Clicks arrive through UIEventListener at ProcessButtonSlot,
 * BackMissionButton and SideButton. These update currentStep_ and the selectCategoryStep fields,
 * play the old bars out and, through Invoke after 0.6 s, call SlotBarEnable, which reads
 * GlobalManager data and refills the labels, clear and lock icons and bLockSlots_. FixedUpdate
 * counts down the shared secret-mission timers once per second. Invoke looks methods up by their
 * string names, so renaming any of them breaks the delayed steps silently.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MenuMissionUIManager : MonoBehaviour
{
    /// <summary>
    /// Owner of the shared menu state. Through it this class sets menuState_, bWorldBattleState_
    /// and bDisableButton_, and reaches networkManager_, stringBuilder_, menuMainUIManager_ and
    /// supportFriendUIManager_.
    /// </summary>
    public GameUIManager gameUIManager_;

    /// <summary>
    /// SideButton opens this in the nation category: the rank view at step 1 and the reward view at
    /// any other step.
    /// </summary>
    public NationRankUIControl nationRankUIControl_;

    /// <summary>
    /// Indices 0-4 are wired to MissionButtonSlot1-5 by every enable method, so the array needs at
    /// least five entries.
    /// </summary>
    public GameObject[] slotButtons_;

    /// <summary>
    /// Wired to BackMissionButton, the same handler that Escape reaches through Update.
    /// </summary>
    public GameObject sideBackButtonObj_;

    // 미션 옵션 변경
    public GameObject sideButtonObj_;

    /// <summary>
    /// Only ShowSideBarType1 plays this tween; nothing in this class calls ShowSideBarType1.
    /// </summary>
    public UIPlayTween sideBarType1_;

    /// <summary>
    /// Header bar whose caption is sideBarNameType2_. Methods play it out before the list changes
    /// and play it back in once the new list is filled.
    /// </summary>
    public UIPlayTween sideBarType2_;

    /// <summary>
    /// Tween of the side button. ShowSideButton plays it in only for the normal and nation
    /// categories.
    /// </summary>
    public UIPlayTween sideButton_;

    /// <summary>
    /// One tween per slot. Index i belongs to the same row as slotBarName_[i] and the other
    /// per-slot arrays below.
    /// </summary>
    public UIPlayTween[] slotBar_;

    /// <summary>
    /// Played in by SideButton when the year or difficulty popup opens.
    /// </summary>
    public UIPlayTween popupList_;

    /// <summary>
    /// The per-slot arrays from here down are parallel to slotBar_. The reset loops index them up
    /// to 5 and SlotBarEnable up to GameInfo.MAX_SLOT_MENU, so each array must be at least that
    /// long.
    /// </summary>
    public UILabel[] slotBarName_;

    /// <summary>
    /// Shown on an episode or stage that counts as cleared.
    /// </summary>
    public UISprite[] slotBarClearIcon_;

    /// <summary>
    /// Shown on locked slots. Each write here is paired with the same value in bLockSlots_, which
    /// is what actually blocks clicks.
    /// </summary>
    public UISprite[] slotBarLockIcon_;

    public UILabel[] slotBarStaminaText_;

    public UILabel[] slotBarLevelCntText_;

    public UILabel[] slotBarSkilledText_;

    /// <summary>
    /// Caption set by OnSelectSlot when a year is picked from the popup.
    /// </summary>
    public UILabel sideBarNameType1_;

    /// <summary>
    /// Caption of the sideBarType2_ header. SlotBarEnable rewrites it for every category and step
    /// it fills.
    /// </summary>
    public UILabel sideBarNameType2_;

    /// <summary>
    /// Caption of the side button: year change, current difficulty, nation rank or rank reward,
    /// chosen by ShowSideButton and OnSelectSlot.
    /// </summary>
    public UILabel sideButtonName_;

    // 스크롤 리스트 팝업
    public ScrollPopupControl scrollPopupControl_;

    /// <summary>
    /// Update ignores Escape while this popup's bShow_ is true. ShowLastUIEnable uses the popup for
    /// the clear-reward message.
    /// </summary>
    public PopupControl popupControl_;

    // 비밀 임무 대기시간 감소용 타이머.
    public SimpleTimer missionTimeTimer_;

    /// <summary>
    /// Shared by FixedUpdate and SlotBarEnable to build secret-mission countdown labels. Each user
    /// empties it before appending, so text never carries over between slots.
    /// </summary>
    public StringBuilder stringBuilder_ = new StringBuilder();

    /// <summary>
    /// The four category values equal the slot index picked at step 0, because ProcessButtonSlot
    /// stores buttonIndex straight into selectCategoryStep1_.
    /// </summary>
    public const int MISSION_NORMAL = 0;

    public const int MISSION_SPECIAL = 1;

    public const int MISSION_SECRET = 2;

    public const int MISSION_NATION = 3;

    /// <summary>
    /// Menu depth. 0 is the category list, 1 the episode or mission list, 2 the stage list. It
    /// starts at 0, and SetUIEnable sets it to 1.
    /// </summary>
    private int currentStep_;

    /// <summary>
    /// Chosen category, one of the MISSION_ constants. SetUIEnable can set it directly, which skips
    /// step 0.
    /// </summary>
    public int selectCategoryStep1_ = 0;

    /// <summary>
    /// True for slots the player may not open. ProcessButtonSlot returns at once for such a slot.
    /// SlotBarEnable rebuilds the flags, and the enable methods clear them.
    /// </summary>
    private bool[] bLockSlots_ = new bool[5];

    /// <summary>
    /// Slot picked at step 1. For normal, special and nation missions the episode id is this plus
    /// 1. For secret missions it indexes secretMissionIds_g.
    /// </summary>
    public int selectCategoryStep2_ = 0;

    /// <summary>
    /// Stage slot picked at step 2. ShowLastUIEnable checks whether this plus 1 equals 5, meaning
    /// the fifth stage was just played.
    /// </summary>
    public int selectCategoryStep3_ = 0;

    /// <summary>
    /// Holds a GlobalScript YEAR_ constant, not a list index. GetIndexFromYear and GetYearFromIndex
    /// convert between the two forms for the text ids and the popup.
    /// </summary>
    public int selectedNormalMissionYear_ = 0;

    /// <summary>
    /// Difficulty index, 0-2 from the popup. It is added to TEXT_DIFFICULTY_1 for the label and
    /// passed to the stamina lookup.
    /// </summary>
    public int selectedDifficulty_ = 0;

    /// <summary>
    /// Number of leading bars that the final loop of SlotBarEnable plays in. At step 1
    /// SlotBarEnable recounts it itself. At step 2 the value set by ProcessButtonSlot or
    /// ShowPrevMissionUI is used, except for secret missions.
    /// </summary>
    private int slotEnableCnt_;

    /// <summary>
    /// True while the menu takes input. Update needs it to handle Escape, and FixedUpdate needs it
    /// to rewrite countdown labels.
    /// </summary>
    private bool bEnabledUI_;

    /// <summary>
    /// Blocks a second Escape for 0.3 s after the first, until EnableButton clears it.
    /// </summary>
    private bool bDisableButton_;

    /// <summary>
    /// clearNormalQuestId_ as it was when a normal stage was launched. ShowLastUIEnable shows the
    /// reward popup only if the id has grown since then.
    /// </summary>
    private int prevQuestId_;

    /// <summary>
    /// Only ever set to false, in Start and EscapeButton.
    /// </summary>
    private bool quitPopupReady_;

    /// <summary>
    /// Episode names cached by SlotBarEnable per secret slot, so FixedUpdate can rebuild the
    /// countdown label. FixedUpdate indexes it up to GameInfo.MAX_SECRET_MISSION_COUNT, which must
    /// not exceed the length.
    /// </summary>
    private string[] secretMissionEpNames_ = new string[4];

    // Use this for initialization
    private void Awake()
    {
        // Input stays closed until SetUIEnable(true) or one of the Show methods opens it.
        bEnabledUI_ = false;
        bDisableButton_ = false;

        // The timer is created and started here, so FixedUpdate can measure its first full second
        // as soon as the object runs.
        missionTimeTimer_ = gameObject.AddComponent<SimpleTimer>();
        missionTimeTimer_.Start();
    }

    // Use this for initialization
    private void Start()
    {
        quitPopupReady_ = false;
    }

    // Update is called once per frame
    private void Update()
    {
        // Escape behaves like the back button, but only while the menu is enabled and neither the
        // message popup nor the scroll popup is showing.
        if (Input.GetKeyDown(KeyCode.Escape) && bEnabledUI_ == true
            && popupControl_.bShow_ == false
            && scrollPopupControl_.isShow_ == false)
        {
            // Debounce: presses within 0.3 s of the last handled one are dropped. EnableButton is
            // called by name, so it must keep that name.
            if (bDisableButton_ == true)
                return;

            bDisableButton_ = true;
            Invoke("EnableButton", 0.3f);

            // Passing null is the same as tapping the back button. The handler ignores its
            // argument.
            BackMissionButton(null);
        }
    }

    /// <summary>
    /// Invoked by name from Update to end the Escape debounce.
    /// </summary>
    private void EnableButton()
    {
        bDisableButton_ = false;
    }

    private void FixedUpdate()
    {
        // ※ 타이머 카운팅을 너무 자주 실행시키면 안되는데 그 이유를 모르겠음.
        if (missionTimeTimer_.GetCurrentTime() >= 1.0f)
        {
            // Restarting the timer makes each pass through this block one tick of one second.
            missionTimeTimer_.Start();

            // The countdown runs for every secret slot whether or not the menu is open, so the
            // remaining times stay current.
            for (int i = 0; i < GameInfo.MAX_SECRET_MISSION_COUNT; i++)
            {
                GlobalManager.Instance.secretMissionRemainTimes_g[i]--;

                // At expiry the time is clamped to 0 and the id cleared. An id of 0 then fails the
                // > 0 checks below and in the secret slot counts of BackMissionButton and
                // EscapeButton.
                if (GlobalManager.Instance.secretMissionRemainTimes_g[i] < 0)
                {
                    GlobalManager.Instance.secretMissionRemainTimes_g[i] = 0;
                    GlobalManager.Instance.secretMissionIds_g[i] = 0;
                }

                // Labels are rewritten only while the secret list is on screen: menu enabled,
                // secret category, step 1, and the slot still holds a mission.
                if (bEnabledUI_ == true && selectCategoryStep1_ == MISSION_SECRET
                    && currentStep_ == 1 && GlobalManager.Instance.secretMissionIds_g[i] > 0)
                {
                    // Example: 3725 s gives totalHour 1.03, so hour 1. 3725 % 3600 = 125, so min 2
                    // and sec 5, and the label reads "name (01:02:05 remaining)".
                    float totalHour = GlobalManager.Instance.secretMissionRemainTimes_g[i] / 3600.0f;
                    float totalMin = (GlobalManager.Instance.secretMissionRemainTimes_g[i] % 3600.0f) / 60.0f;
                    float totalSec = (GlobalManager.Instance.secretMissionRemainTimes_g[i] % 3600.0f) % 60.0f;
                    int hour = (int)totalHour;
                    int min = (int)totalMin;
                    int sec = (int)totalSec;

                    // Empties the shared builder before this slot's text.
                    stringBuilder_.Remove(0, stringBuilder_.Length); // 초기화.
                    stringBuilder_.AppendFormat("{0} (", secretMissionEpNames_[i]);
                    // At 24 hours or more only whole days are shown. For example, 90000 s is hour
                    // 25, day 1, so the label reads "name (1 day remaining)".
                    if (hour >= 24)
                    {
                        int day = hour / 24;
                        stringBuilder_.AppendFormat("{0} {1} {2})", day, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DAY), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TIME_REMAIN));
                    }
                    else if (hour >= 1)
                    {
                        // Two-digit fields are padded by hand, so 5 becomes "05" and 12 stays
                        // "12".
                        if (hour > 9)
                            stringBuilder_.AppendFormat("{0}:", hour);
                        else
                            stringBuilder_.AppendFormat("0{0}:", hour);

                        if (min > 9)
                            stringBuilder_.AppendFormat("{0}:", min);
                        else
                            stringBuilder_.AppendFormat("0{0}:", min);

                        if (sec > 9)
                            stringBuilder_.AppendFormat("{0} {1})", sec, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TIME_REMAIN));
                        else
                            stringBuilder_.AppendFormat("0{0} {1})", sec, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TIME_REMAIN));
                    }
                    else
                    {
                        // Under one hour the hour field is dropped and the label reads MM:SS.
                        if (min > 9)
                            stringBuilder_.AppendFormat("{0}:", min);
                        else
                            stringBuilder_.AppendFormat("0{0}:", min);

                        if (sec > 9)
                            stringBuilder_.AppendFormat("{0} {1})", sec, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TIME_REMAIN));
                        else
                            stringBuilder_.AppendFormat("0{0} {1})", sec, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TIME_REMAIN));
                    }

                    // The slot index equals the secret-mission index, because SlotBarEnable fills
                    // the secret list with the same i.
                    slotBarName_[i].text = stringBuilder_.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Entry point from the main menu. false only records the state and returns, leaving every
    /// other field as it is. true rewires the buttons, clears the slots, goes straight to step 1 of
    /// categoryStep1 and asks the server for secret-mission times. It does not play the bars in;
    /// UpdateSecretMission does that.
    /// </summary>
    public void SetUIEnable(bool bEnable, int categoryStep1)
    {
        bEnabledUI_ = bEnable;
        // Cleared on both enable and disable, before the early return.
        gameUIManager_.bWorldBattleState_ = false;

        if (bEnable == false)
        {
            Debug.Log("Mission SetUIEnable false");
            return;
        }

        selectCategoryStep1_ = categoryStep1;

        gameUIManager_.menuState_ = GameUIManager.MenuState.QuestUI;

        // Each onClick is nulled before += so that repeated enable calls do not stack handlers and
        // fire a slot twice.
        for (int i = 0; i < 5; i++)
        {
            UIEventListener.Get(slotButtons_[i]).onClick = null;
        }

        UIEventListener.Get(slotButtons_[0]).onClick += MissionButtonSlot1;
        UIEventListener.Get(slotButtons_[1]).onClick += MissionButtonSlot2;
        UIEventListener.Get(slotButtons_[2]).onClick += MissionButtonSlot3;
        UIEventListener.Get(slotButtons_[3]).onClick += MissionButtonSlot4;
        UIEventListener.Get(slotButtons_[4]).onClick += MissionButtonSlot5;

        UIEventListener.Get(sideBackButtonObj_).onClick = null;
        UIEventListener.Get(sideBackButtonObj_).onClick += BackMissionButton;

        UIEventListener.Get(sideButtonObj_).onClick = null;
        UIEventListener.Get(sideButtonObj_).onClick += SideButton;

        // Leaves no clear icon, lock icon, lock flag or stat text from a previous visit.
        for (int i = 0; i < 5; i++)
        {
            slotBarClearIcon_[i].gameObject.SetActive(false);
            slotBarLockIcon_[i].gameObject.SetActive(false);
            bLockSlots_[i] = false;
            slotBarStaminaText_[i].text = string.Empty;
            slotBarLevelCntText_[i].text = string.Empty;
            slotBarSkilledText_[i].text = string.Empty;
        }

        // Opens at the list step with the first episode or secret slot selected.
        currentStep_ = 1;
        selectCategoryStep2_ = 0;

        // 에피 기본값을 최신 에피로 한다.
        MissionInfo missionInfo = GlobalManager.Instance.GetQuestInfo(GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_ + 1);
        // The default year comes from the next quest after the last one cleared. For example, a
        // clear id of 42 looks up quest 43 and takes its year. Years past YEAR_223 are held at
        // YEAR_223. With no quest info, YEAR_184 is used.
        if (missionInfo != null)
        {
            if (missionInfo.year_ > GlobalScript.YEAR_223)
            {
                // 223 보다 큰 연도는 223으로 설정한다. (223이상 data.csv 없음)
                selectedNormalMissionYear_ = GlobalScript.YEAR_223;
            }
            else
            {
                selectedNormalMissionYear_ = missionInfo.year_;
            }
        }
        else
        {
            selectedNormalMissionYear_ = GlobalScript.YEAR_184;
        }

        // Difficulty returns to the first level on every entry.
        selectedDifficulty_ = GlobalScript.Difficulty_1;

        // This object is registered as the handler before the request goes out, so the secret-time
        // reply can reach it.
        gameUIManager_.networkManager_.SetHandler(gameObject);
        gameUIManager_.networkManager_.SendSecretMissionTime();
    }

    /// <summary>
    /// Shows the header and fills and plays the bars for the current step with no delay, then shows
    /// the side button for the categories that have one.
    /// </summary>
    public void UpdateSecretMission()
    {
        ShowSideBarType2();
        SlotBarEnable();

        if (selectCategoryStep1_ == MISSION_NORMAL
            || selectCategoryStep1_ == MISSION_NATION)
        {
            ShowSideButton();
        }
    }

    /// <summary>
    /// Reopens the menu after a mission. It rewires and clears the slots like SetUIEnable but keeps
    /// the year, category and episode. If the fifth stage of the current episode was just cleared,
    /// it moves the selection on to the next episode.
    /// </summary>
    public void ShowLastUIEnable()
    {
        bEnabledUI_ = true;
        gameUIManager_.menuState_ = GameUIManager.MenuState.QuestUI;

        for (int i = 0; i < 5; i++)
        {
            UIEventListener.Get(slotButtons_[i]).onClick = null;
        }

        UIEventListener.Get(slotButtons_[0]).onClick += MissionButtonSlot1;
        UIEventListener.Get(slotButtons_[1]).onClick += MissionButtonSlot2;
        UIEventListener.Get(slotButtons_[2]).onClick += MissionButtonSlot3;
        UIEventListener.Get(slotButtons_[3]).onClick += MissionButtonSlot4;
        UIEventListener.Get(slotButtons_[4]).onClick += MissionButtonSlot5;

        UIEventListener.Get(sideBackButtonObj_).onClick = null;
        UIEventListener.Get(sideBackButtonObj_).onClick += BackMissionButton;

        UIEventListener.Get(sideButtonObj_).onClick = null;
        UIEventListener.Get(sideButtonObj_).onClick += SideButton;

        for (int i = 0; i < 5; i++)
        {
            slotBarClearIcon_[i].gameObject.SetActive(false);
            slotBarLockIcon_[i].gameObject.SetActive(false);
            bLockSlots_[i] = false;
            slotBarStaminaText_[i].text = string.Empty;
            slotBarLevelCntText_[i].text = string.Empty;
            slotBarSkilledText_[i].text = string.Empty;
        }

        // The header plays in at once. The side button follows through a zero-delay Invoke, which
        // runs on a later frame rather than inside this call.
        sideBarType2_.Play(true);
        if (selectCategoryStep1_ == MISSION_NORMAL
            || selectCategoryStep1_ == MISSION_NATION)
        {
            Invoke("ShowSideButton", 0.0f);
        }

        // 일반 미션 클리어 후 다음 에피가 있다면 바로 표시해준다.
        if (selectCategoryStep1_ == MISSION_NORMAL)
        {
            // Info for the latest cleared normal quest. Each episode branch below compares its
            // episode and stage against the stage just played.
            MissionInfo clearMissionInfo = GlobalManager.Instance.GetQuestInfo(GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_);
            if (clearMissionInfo != null)
            {
                // YEAR_184 has four episodes (indices 0-3); every other year has five (0-4), so
                // the last-episode case differs.
                if (selectedNormalMissionYear_ == GlobalScript.YEAR_184)
                {
                    if (selectCategoryStep2_ == 0)
                    {
                        // Advance only if the fifth stage was played and the latest clear is
                        // exactly that episode and stage. For example, playing EP1 stage 5 and
                        // clearing it moves the selection to episode index 1, and the code below
                        // then lists its stages.
                        if (selectCategoryStep3_ + 1 == 5
                            && clearMissionInfo.epNumbers_ == selectCategoryStep2_ + 1
                            && clearMissionInfo.stageNumber_ == selectCategoryStep3_ + 1)
                        {
                            selectCategoryStep2_ = 1;
                        }
                    }
                    else if (selectCategoryStep2_ == 1)
                    {
                        if (selectCategoryStep3_ + 1 == 5
                            && clearMissionInfo.epNumbers_ == selectCategoryStep2_ + 1
                            && clearMissionInfo.stageNumber_ == selectCategoryStep3_ + 1)
                        {
                            selectCategoryStep2_ = 2;
                        }
                    }
                    else if (selectCategoryStep2_ == 2)
                    {
                        if (selectCategoryStep3_ + 1 == 5
                            && clearMissionInfo.epNumbers_ == selectCategoryStep2_ + 1
                            && clearMissionInfo.stageNumber_ == selectCategoryStep3_ + 1)
                        {
                            selectCategoryStep2_ = 3;
                        }
                    }
                    else if (selectCategoryStep2_ == 3)
                    {
                        // Clearing the last stage of YEAR_184 EP4 opens YEAR_190 at episode 0.
                        if (selectCategoryStep3_ + 1 == 5
                            && (clearMissionInfo.epNumbers_ == selectCategoryStep2_ + 1)
                            && clearMissionInfo.stageNumber_ == selectCategoryStep3_ + 1)
                        {
                            // 다음 에피소드가 해금되었습니다.
                            selectedNormalMissionYear_ = GlobalScript.YEAR_190;
                            selectCategoryStep2_ = 0;
                            // Returns to the episode list of the new year and skips the reward
                            // popup and the stage-list code below.
                            currentStep_ = 1;
                            SlotBarEnable();
                            return;
                        }
                    }
                }
                else
                {
                    if (selectCategoryStep2_ == 0)
                    {
                        if (selectCategoryStep3_ + 1 == 5
                            && clearMissionInfo.epNumbers_ == selectCategoryStep2_ + 1
                            && clearMissionInfo.stageNumber_ == selectCategoryStep3_ + 1)
                        {
                            selectCategoryStep2_ = 1;
                        }
                    }
                    else if (selectCategoryStep2_ == 1)
                    {
                        if (selectCategoryStep3_ + 1 == 5
                            && clearMissionInfo.epNumbers_ == selectCategoryStep2_ + 1
                            && clearMissionInfo.stageNumber_ == selectCategoryStep3_ + 1)
                        {
                            selectCategoryStep2_ = 2;
                        }
                    }
                    else if (selectCategoryStep2_ == 2)
                    {
                        if (selectCategoryStep3_ + 1 == 5
                            && clearMissionInfo.epNumbers_ == selectCategoryStep2_ + 1
                            && clearMissionInfo.stageNumber_ == selectCategoryStep3_ + 1)
                        {
                            selectCategoryStep2_ = 3;
                        }
                    }
                    else if (selectCategoryStep2_ == 3)
                    {
                        if (selectCategoryStep3_ + 1 == 5
                            && clearMissionInfo.epNumbers_ == selectCategoryStep2_ + 1
                            && clearMissionInfo.stageNumber_ == selectCategoryStep3_ + 1)
                        {
                            selectCategoryStep2_ = 4;
                        }
                    }
                    else if (selectCategoryStep2_ == 4)
                    {
                        // Clearing the fifth stage of EP5 moves to the next year in the chain and
                        // resets the episode to 0.
                        if (selectCategoryStep3_ + 1 == 5
                            && clearMissionInfo.epNumbers_ == selectCategoryStep2_ + 1
                            && clearMissionInfo.stageNumber_ == selectCategoryStep3_ + 1)
                        {
                            // 다음 에피소드가 해금되었습니다.
                            // 현재 진행한 에피별로 연도를 맞춰준다.
                            selectCategoryStep2_ = 0;

                            // A year not listed in this chain, YEAR_223 included, keeps its value,
                            // so only the episode index resets.
                            if (selectedNormalMissionYear_ == GlobalScript.YEAR_190)
                            {
                                selectedNormalMissionYear_ = GlobalScript.YEAR_194;
                            }
                            else if (selectedNormalMissionYear_ == GlobalScript.YEAR_194)
                            {
                                selectedNormalMissionYear_ = GlobalScript.YEAR_200;
                            }
                            else if (selectedNormalMissionYear_ == GlobalScript.YEAR_200)
                            {
                                selectedNormalMissionYear_ = GlobalScript.YEAR_205;
                            }
                            else if (selectedNormalMissionYear_ == GlobalScript.YEAR_205)
                            {
                                selectedNormalMissionYear_ = GlobalScript.YEAR_207;
                            }
                            else if (selectedNormalMissionYear_ == GlobalScript.YEAR_207)
                            {
                                selectedNormalMissionYear_ = GlobalScript.YEAR_208;
                            }
                            else if (selectedNormalMissionYear_ == GlobalScript.YEAR_208)
                            {
                                selectedNormalMissionYear_ = GlobalScript.YEAR_211;
                            }
                            else if (selectedNormalMissionYear_ == GlobalScript.YEAR_211)
                            {
                                selectedNormalMissionYear_ = GlobalScript.YEAR_218;
                            }
                            else if (selectedNormalMissionYear_ == GlobalScript.YEAR_218)
                            {
                                selectedNormalMissionYear_ = GlobalScript.YEAR_223;
                            }

                            // Like the YEAR_184 case, this shows the new year's episode list and
                            // skips the reward popup.
                            currentStep_ = 1;
                            SlotBarEnable();
                            return;
                        }
                    }
                }
            }

            // The popup appears only if the clear id grew since ProcessButtonSlot saved
            // prevQuestId_, so replaying an already cleared stage shows nothing. The two callback
            // names refer to the methods below.
            if (GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_ > prevQuestId_)
            {
                popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RESULT_REWARD_CLEAR_TITLE),
                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RESULT_REWARD_CLEAR_DESC),
                    gameObject,
                    true,
                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
                    "OnConfirmButton",
                    "OnCancelButton");
            }
        }

        // Otherwise the stage list of the (possibly advanced) episode is reopened.
        currentStep_ = 2;

        // 비밀 임무는 1 step 간다.
        if (selectCategoryStep1_ == MISSION_SECRET)
        {
            // A secret slot whose mission info is not found falls back to the mission list, since
            // its stage list cannot be built.
            MissionInfo missionInfo = GlobalManager.Instance.GetQuestInfo(GlobalManager.Instance.secretMissionIds_g[selectCategoryStep2_]);
            if (missionInfo == null)
            {
                currentStep_ = 1;
            }
        }

        // Refreshes the main menu's new-message indicator on return.
        gameUIManager_.menuMainUIManager_.ShowNewMsgInfo();
        SlotBarEnable();
    }

    /// <summary>
    /// Named in the reward popup call in ShowLastUIEnable.
    /// </summary>
    public void OnConfirmButton()
    {
    }

    public void OnCancelButton()
    {
    }

    /// <summary>
    /// The five slot handlers ignore the clicked object and pass their fixed index on.
    /// </summary>
    public void MissionButtonSlot1(GameObject button)
    {
        ProcessButtonSlot(0);
    }

    public void MissionButtonSlot2(GameObject button)
    {
        ProcessButtonSlot(1);
    }

    public void MissionButtonSlot3(GameObject button)
    {
        ProcessButtonSlot(2);
    }

    public void MissionButtonSlot4(GameObject button)
    {
        ProcessButtonSlot(3);
    }

    public void MissionButtonSlot5(GameObject button)
    {
        ProcessButtonSlot(4);
    }

    /// <summary>
    /// At step 1 this leaves the menu and returns to the main screen. At step 2 it returns to the
    /// list of step 1, playing everything out and refilling after 0.6 s. At step 0 nothing happens.
    /// </summary>
    public void BackMissionButton(GameObject button)
    {
        if (currentStep_ == 1)
        {
            sideBarType2_.Play(false);
            bEnabledUI_ = false;
            // Releases the main menu's button lock before switching back to it.
            gameUIManager_.bDisableButton_ = false;
            gameUIManager_.MenuButtonMain(null);
        }
        else if (currentStep_ > 1)
        {
            currentStep_ = 1;
            sideButton_.Play(false);
            sideBarType2_.Play(false);
            // Plays out all bars, including any left over from a longer list.
            SlotBarDisable(GameInfo.MAX_SLOT_MENU);

            // At step 1 SlotBarEnable resets and recounts slotEnableCnt_ for every category. The
            // number of bars that appear therefore comes from there, not from the values set here.
            if (selectCategoryStep1_ == MISSION_NORMAL)
            {
                // 일반 임무는 에피 선택 시 슬롯 숫자가 다르다.
                if (selectedNormalMissionYear_ == GlobalScript.YEAR_184)
                {
                    slotEnableCnt_ = 4;
                }
                else
                {
                    slotEnableCnt_ = 5;
                }
            }
            else if (selectCategoryStep1_ == MISSION_SPECIAL)
            {
                slotEnableCnt_ = 2;
            }
            else if (selectCategoryStep1_ == MISSION_SECRET)
            {
                slotEnableCnt_ = 0;

                // Counts the secret slots that still hold a mission id.
                for (int i = 0; i < GameInfo.MAX_SECRET_MISSION_COUNT; i++)
                {
                    if (GlobalManager.Instance.secretMissionIds_g[i] > 0)
                    {
                        slotEnableCnt_++;
                    }
                }
            }
            else if (selectCategoryStep1_ == MISSION_NATION)
            {
                slotEnableCnt_ = 5;
            }

            // The 0.6 s delay separates the play-out above from the refill and play-in, and the
            // string names must match the method names.
            Invoke("SlotBarEnable", 0.6f);
            Invoke("ShowSideBarType2", 0.6f);

            if (selectCategoryStep1_ == MISSION_NORMAL
                || selectCategoryStep1_ == MISSION_NATION)
            {
                Invoke("ShowSideButton", 0.6f);
            }
        }
    }

    /// <summary>
    /// Same flow as BackMissionButton, except that it resets quitPopupReady_ and does not clear
    /// bEnabledUI_ when leaving from step 1.
    /// </summary>
    public void EscapeButton()
    {
        quitPopupReady_ = false;

        if (currentStep_ == 1)
        {
            sideBarType2_.Play(false);
            gameUIManager_.bDisableButton_ = false;
            gameUIManager_.MenuButtonMain(null);
        }
        else if (currentStep_ > 1)
        {
            currentStep_ = 1;
            sideButton_.Play(false);
            sideBarType2_.Play(false);
            SlotBarDisable(GameInfo.MAX_SLOT_MENU);

            if (selectCategoryStep1_ == MISSION_NORMAL)
            {
                // 일반 임무는 에피 선택 시 슬롯 숫자가 다르다.
                if (selectedNormalMissionYear_ == GlobalScript.YEAR_184)
                {
                    slotEnableCnt_ = 4;
                }
                else
                {
                    slotEnableCnt_ = 5;
                }
            }
            else if (selectCategoryStep1_ == MISSION_SPECIAL)
            {
                slotEnableCnt_ = 2;
            }
            else if (selectCategoryStep1_ == MISSION_SECRET)
            {
                slotEnableCnt_ = 0;

                for (int i = 0; i < GameInfo.MAX_SECRET_MISSION_COUNT; i++)
                {
                    if (GlobalManager.Instance.secretMissionIds_g[i] > 0)
                    {
                        slotEnableCnt_++;
                    }
                }
            }
            else if (selectCategoryStep1_ == MISSION_NATION)
            {
                slotEnableCnt_ = 5;
            }

            Invoke("SlotBarEnable", 0.6f);
            Invoke("ShowSideBarType2", 0.6f);

            if (selectCategoryStep1_ == MISSION_NORMAL
                || selectCategoryStep1_ == MISSION_NATION)
            {
                Invoke("ShowSideButton", 0.6f);
            }
        }
    }

    /// <summary>
    /// For normal missions it opens the scroll popup with 10 years at step 1 or 3 difficulties at
    /// step 2. The chosen index comes back through OnSelectSlot by name. For nation missions it
    /// opens the rank or reward view. Other categories do nothing.
    /// </summary>
    public void SideButton(GameObject button)
    {
        if (selectCategoryStep1_ == MISSION_NORMAL)
        {
            // 스토리, 난이도 변경
            popupList_.Play(true);
            // The popup reports the selection to this object, which is why OnSelectSlot must stay
            // public and keep its name.
            scrollPopupControl_.SetMessageReceiver(gameObject);

            if (currentStep_ == 1)
            {
                scrollPopupControl_.SetPopupTitle(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MISSION_YEAR_SELECT));

                List<string> nameList = new List<string>();
                // Relies on the ten year text ids being consecutive from TEXT_MISSION_YEAR_184.
                // Row i maps back to a year through GetYearFromIndex(i) in OnSelectSlot.
                for (int i = 0; i < 10; i++)
                {
                    nameList.Add(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MISSION_YEAR_184 + i));
                }

                scrollPopupControl_.AddPopupListItem(nameList, "OnSelectSlot");
            }
            else if (currentStep_ == 2)
            {
                scrollPopupControl_.SetPopupTitle(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MISSION_DIFFICULTY_SELECT));

                List<string> nameList = new List<string>();
                // Relies on consecutive difficulty text ids. Row i becomes selectedDifficulty_
                // directly.
                for (int i = 0; i < 3; i++)
                {
                    nameList.Add(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DIFFICULTY_1 + i));
                }

                scrollPopupControl_.AddPopupListItem(nameList, "OnSelectSlot");
            }

            // The scroll position is reset 0.1 s later, after the list items have been added.
            Invoke("ResetPopupScrollPosition", 0.1f);
        }
        else if (selectCategoryStep1_ == MISSION_NATION)
        {
            if (currentStep_ == 1)
            {
                nationRankUIControl_.SetShowRankUI();
            }
            else
            {
                nationRankUIControl_.SetShowRewardUI();
            }
        }
    }

    /// <summary>
    /// Reopens the menu at the step and category it was left on. Unlike the other enable methods it
    /// does not clear icons, stat texts or lock flags, then shows the header and bars at once.
    /// </summary>
    public void ShowPrevMissionUI()
    {
        bEnabledUI_ = true;
        gameUIManager_.menuState_ = GameUIManager.MenuState.QuestUI;

        for (int i = 0; i < 5; i++)
        {
            UIEventListener.Get(slotButtons_[i]).onClick = null;
        }

        UIEventListener.Get(slotButtons_[0]).onClick += MissionButtonSlot1;
        UIEventListener.Get(slotButtons_[1]).onClick += MissionButtonSlot2;
        UIEventListener.Get(slotButtons_[2]).onClick += MissionButtonSlot3;
        UIEventListener.Get(slotButtons_[3]).onClick += MissionButtonSlot4;
        UIEventListener.Get(slotButtons_[4]).onClick += MissionButtonSlot5;

        UIEventListener.Get(sideBackButtonObj_).onClick = null;
        UIEventListener.Get(sideBackButtonObj_).onClick += BackMissionButton;

        UIEventListener.Get(sideButtonObj_).onClick = null;
        UIEventListener.Get(sideButtonObj_).onClick += SideButton;


        // For normal missions every episode index 0-4 uses all MAX_SLOT_MENU stage slots. This
        // count is used as-is at step 2, because SlotBarEnable does not recount it there.
        if (selectCategoryStep1_ == MISSION_NORMAL)
        {
            if (selectCategoryStep2_ == 0)
            {
                slotEnableCnt_ = GameInfo.MAX_SLOT_MENU;
            }
            else if (selectCategoryStep2_ == 1)
            {
                slotEnableCnt_ = GameInfo.MAX_SLOT_MENU;
            }
            else if (selectCategoryStep2_ == 2)
            {
                slotEnableCnt_ = GameInfo.MAX_SLOT_MENU;
            }
            else if (selectCategoryStep2_ == 3)
            {
                slotEnableCnt_ = GameInfo.MAX_SLOT_MENU;
            }
            else if (selectCategoryStep2_ == 4)
            {
                slotEnableCnt_ = GameInfo.MAX_SLOT_MENU;
            }

            ShowSideButton();
        }
        else if (selectCategoryStep1_ == MISSION_SPECIAL)
        {
            if (selectCategoryStep2_ == 0 && selectCategoryStep2_ == 3)
            {
                slotEnableCnt_ = GameInfo.MAX_SLOT_MENU;
            }
            else if (selectCategoryStep2_ == 1)
            {
                // The second special episode lists three stages.
                slotEnableCnt_ = 3;
            }
        }

        ShowSideBarType2();
        SlotBarEnable();
    }

    /// <summary>
    /// Invoked by name from SideButton.
    /// </summary>
    private void ResetPopupScrollPosition()
    {
        scrollPopupControl_.ResetPosition();
    }

    /// <summary>
    /// Receives the popup row index. At step 1 it is a year row: the old list plays out, the year
    /// changes and the new list plays in after 0.6 s. At step 2 it is a difficulty row: the stage
    /// texts are rebuilt at once without animation. SideButton opens this popup only for normal
    /// missions.
    /// </summary>
    public void OnSelectSlot(int slotIndex)
    {
        // The bar count is taken before the year changes, so the play-out covers the old list: 4
        // for YEAR_184, 5 otherwise.
        if (currentStep_ == 1)
        {
            // 일반 임무는 에피 선택 시 슬롯 숫자가 다르다.
            if (selectedNormalMissionYear_ == GlobalScript.YEAR_184)
            {
                slotEnableCnt_ = 4;
            }
            else
            {
                slotEnableCnt_ = 5;
            }
            SlotBarDisable(slotEnableCnt_);

            // The index is stored as a year value so that the data lookups and the year chain in
            // ShowLastUIEnable can compare against YEAR_ constants.
            selectedNormalMissionYear_ = GlobalScript.GetYearFromIndex(slotIndex);
            sideBarNameType1_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MISSION_YEAR_184 + slotIndex);

            // Recounted for the new year. SlotBarEnable recounts it again at step 1.
            if (selectedNormalMissionYear_ == GlobalScript.YEAR_184)
            {
                slotEnableCnt_ = 4;
            }
            else
            {
                slotEnableCnt_ = 5;
            }

            Invoke("SlotBarEnable", 0.6f);
        }
        else if (currentStep_ == 2)
        {
            selectedDifficulty_ = slotIndex;
            sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DIFFICULTY_1 + selectedDifficulty_);

            // Episode ids are one-based while slot indices are zero-based.
            int epId = selectCategoryStep2_ + 1;
            for (int i = 0; i < GameInfo.MAX_SLOT_MENU; i++)
            {
                int stageId = i + 1;

                slotBarName_[i].text = "Stage." + stageId + " " + GlobalManager.Instance.GetMissionStageName(GlobalScript.MENU_MISSION_TYPE_NORMAL, selectedNormalMissionYear_, epId, stageId);
                // Stamina depends on difficulty, so it is the only column here whose value changes
                // with the new choice.
                int needStamina = GlobalManager.Instance.GetMissionNeedStamina(GlobalScript.MENU_MISSION_TYPE_NORMAL, selectedNormalMissionYear_, epId, stageId, selectedDifficulty_);

                DayOfWeek todayWeek = DateTime.Today.DayOfWeek;
                // On Saturday and Sunday of the device's local date the cost is halved and rounded
                // half up. For example, 15 gives 7.5 + 0.5 = 8, and 10 gives 5.
                if (todayWeek == DayOfWeek.Saturday || todayWeek == DayOfWeek.Sunday)
                {
                    needStamina = (int)(needStamina / 2.0f + 0.5f);
                }

                slotBarStaminaText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_STAMINA) + ":" + needStamina;
                slotBarLevelCntText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE) + ":" + GlobalManager.Instance.GetMissionLevelCnt(GlobalScript.MENU_MISSION_TYPE_NORMAL, selectedNormalMissionYear_, epId, stageId);

                // 숙련도 퍼센테이지는 해당 미션 난이도1의 숙련도를 표시한다.
                int realQuestId = GlobalManager.Instance.GetQuestId(GlobalScript.MENU_MISSION_TYPE_NORMAL, selectedNormalMissionYear_, epId, stageId);
                // The mastery label is overwritten only when clear info exists for the quest.
                // Otherwise the slot keeps its previous text.
                QuestInfo questInfo = GlobalManager.Instance.GetNetworkNormalQuestClearInfo(realQuestId);
                if (questInfo != null)
                {
                    // Uses the owner's shared builder, emptied first, rather than this class's
                    // own.
                    gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
                    slotBarSkilledText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SKILLED), questInfo.currentMastery_).ToString();
                }
            }
        }

        // Closes the popup after either kind of selection.
        scrollPopupControl_.OnClosePopup(null);
    }

    /// <summary>
    /// Moves the menu one step deeper, or launches the stage at step 2. Clicks on slots marked in
    /// bLockSlots_ are ignored.
    /// </summary>
    private void ProcessButtonSlot(int buttonIndex)
    {
        if (bLockSlots_[buttonIndex] == true)
            return;

        if (currentStep_ == 0)
        {
            currentStep_++;
            // The slot index becomes the category, so slot order must match the MISSION_
            // constants.
            selectCategoryStep1_ = buttonIndex;

            sideBarType2_.Play(false);
            // The category list uses one bar fewer than MAX_SLOT_MENU.
            SlotBarDisable(GameInfo.MAX_SLOT_MENU - 1);
            Invoke("ShowSideBarType2", 0.6f);

            if (selectCategoryStep1_ == MISSION_NORMAL
                || selectCategoryStep1_ == MISSION_NATION)
            {
                Invoke("ShowSideButton", 0.6f);
            }

            // This count is replaced when SlotBarEnable recounts at step 1, 0.6 s later.
            if (selectCategoryStep1_ == MISSION_NORMAL)
            {
                // 일반 임무는 에피 선택 시 슬롯 숫자가 다르다.
                if (selectedNormalMissionYear_ == GlobalScript.YEAR_184)
                {
                    slotEnableCnt_ = 4;
                }
                else
                {
                    slotEnableCnt_ = 5;
                }
            }
            else if (selectCategoryStep1_ == MISSION_SPECIAL
                || selectCategoryStep1_ == MISSION_NATION)
            {
                slotEnableCnt_ = 5;
            }
            else
            {
                slotEnableCnt_ = 3;
            }

            Invoke("SlotBarEnable", 0.6f);
        }
        else if (currentStep_ == 1)
        {
            currentStep_++;
            // Remembers the chosen episode or secret slot. The counts set below are the ones
            // SlotBarEnable uses at step 2, except for secret missions.
            selectCategoryStep2_ = buttonIndex;

            sideBarType2_.Play(false);
            sideButton_.Play(false);
            SlotBarDisable(GameInfo.MAX_SLOT_MENU);

            if (selectCategoryStep1_ == MISSION_NORMAL)
            {
                if (selectCategoryStep2_ == 0)
                {
                    slotEnableCnt_ = GameInfo.MAX_SLOT_MENU;
                }
                else if (selectCategoryStep2_ == 1)
                {
                    slotEnableCnt_ = GameInfo.MAX_SLOT_MENU;
                }
                else if (selectCategoryStep2_ == 2)
                {
                    slotEnableCnt_ = GameInfo.MAX_SLOT_MENU;
                }
                else if (selectCategoryStep2_ == 3)
                {
                    slotEnableCnt_ = GameInfo.MAX_SLOT_MENU;
                }
                else if (selectCategoryStep2_ == 4)
                {
                    slotEnableCnt_ = GameInfo.MAX_SLOT_MENU;
                }

                Invoke("ShowSideButton", 0.6f);
            }
            else if (selectCategoryStep1_ == MISSION_SPECIAL)
            {
                // The first special episode uses all slots and the second three. Any other index
                // keeps the previous count.
                if (selectCategoryStep2_ == 0)
                {
                    slotEnableCnt_ = GameInfo.MAX_SLOT_MENU;
                }
                else if (selectCategoryStep2_ == 1)
                {
                    slotEnableCnt_ = 3;
                }
            }
            else if (selectCategoryStep1_ == MISSION_SECRET)
            {
                // A secret mission whose epNumbers_ is above 5 lists three stages, otherwise one.
                // SlotBarEnable's step-2 secret branch applies the same rule.
                MissionInfo missionInfo = GlobalManager.Instance.GetQuestInfo(GlobalManager.Instance.secretMissionIds_g[selectCategoryStep2_]);

                if (missionInfo != null)
                {
                    int questCnt = missionInfo.epNumbers_;

                    if (questCnt > 5)
                    {
                        slotEnableCnt_ = 3;
                    }
                    else
                    {
                        slotEnableCnt_ = 1;
                    }
                }
                else
                {
                    // No mission info means no stage bars are played in.
                    slotEnableCnt_ = 0;
                }
            }
            else if (selectCategoryStep1_ == MISSION_NATION)
            {
                // Nation episodes always list three stages and keep the side button for the rank
                // reward view.
                slotEnableCnt_ = 3;
                Invoke("ShowSideButton", 0.6f);
            }

            // The header and the new bars appear together, 0.6 s after the play-out above.
            Invoke("ShowSideBarType2", 0.6f);
            Invoke("SlotBarEnable", 0.6f);
        }
        else if (currentStep_ == 2)
        {
            // Step 2 launches the stage. currentStep_ stays at 2, so ShowLastUIEnable and
            // ShowPrevMissionUI later reopen at the stage list.
            selectCategoryStep3_ = buttonIndex;

            if (selectCategoryStep1_ == MISSION_NORMAL)
            {
                // Saves the normal clear id before the mission runs, for the comparison in
                // ShowLastUIEnable.
                prevQuestId_ = GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_;
            }

            // UI 사라지기 시작하고
            DismissUI();
            // 친구와 플레이와 시간차를 줘서 실행 한다.
            // (UI가 홈으로 들어간 것보다 친구 패널이 먼저 보이길 원해서 그런 듯)
            Invoke("ShowSupportFriendUI", 0.6f);
        }
    }

    /// <summary>
    /// UI 멤버를 이용하여 UI 사라지기.
    /// </summary>
    public void DismissUI()
    {
        // Clearing this stops Escape handling and countdown label updates until an enable method
        // runs again.
        bEnabledUI_ = false;

        // Plays out as many bars as the current step and category have on screen.
        if (currentStep_ == 0)
        {
            sideBarType2_.Play(false);
            sideButton_.Play(false);
            SlotBarDisable(GameInfo.MAX_SLOT_MENU);
        }
        else if (currentStep_ == 1)
        {
            sideBarType2_.Play(false);

            // The normal list at step 1 has one bar fewer for YEAR_184, because that year has four
            // episodes.
            if (selectCategoryStep1_ == MISSION_NORMAL)
            {
                sideButton_.Play(false);

                // 일반 임무는 에피 선택 시 슬롯 숫자가 다르다.
                if (selectedNormalMissionYear_ == GlobalScript.YEAR_184)
                {
                    SlotBarDisable(GameInfo.MAX_SLOT_MENU - 1);
                }
                else
                {
                    SlotBarDisable(GameInfo.MAX_SLOT_MENU);
                }
            }
            else if (selectCategoryStep1_ == MISSION_SPECIAL)
            {
                SlotBarDisable(GameInfo.MAX_SLOT_MENU);
            }
            else if (selectCategoryStep1_ == MISSION_SECRET)
            {
                // The secret list plays out MAX_SLOT_MENU - 1 bars.
                SlotBarDisable(GameInfo.MAX_SLOT_MENU - 1);
            }
            else if (selectCategoryStep1_ == MISSION_NATION)
            {
                sideButton_.Play(false);
                SlotBarDisable(GameInfo.MAX_SLOT_MENU);
            }
        }
        else if (currentStep_ == 2)
        {
            // At step 2 all stage bars are played out for episode indices 0-4. For any other index
            // only the header and side button are.
            sideBarType2_.Play(false);
            sideButton_.Play(false);

            if (selectCategoryStep2_ == 0)
            {
                SlotBarDisable(GameInfo.MAX_SLOT_MENU);
            }
            else if (selectCategoryStep2_ == 1)
            {
                SlotBarDisable(GameInfo.MAX_SLOT_MENU);
            }
            else if (selectCategoryStep2_ == 2)
            {
                SlotBarDisable(GameInfo.MAX_SLOT_MENU);
            }
            else if (selectCategoryStep2_ == 3)
            {
                SlotBarDisable(GameInfo.MAX_SLOT_MENU);
            }
            else if (selectCategoryStep2_ == 4)
            {
                SlotBarDisable(GameInfo.MAX_SLOT_MENU);
            }
        }
    }

    /// <summary>
    /// Invoked by name 0.6 s after DismissUI, so the menu starts leaving before the friend panel
    /// appears.
    /// </summary>
    private void ShowSupportFriendUI()
    {
        gameUIManager_.supportFriendUIManager_.ShowSupportFriendUI();
    }

    /// <summary>
    /// Sets the side button caption for the category and step and plays it in. For special and
    /// secret missions it does nothing.
    /// </summary>
    private void ShowSideButton()
    {
        if (selectCategoryStep1_ == MISSION_NORMAL)
        {
            if (currentStep_ == 1)
            {
                sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_YEAR_CHANGE);
            }
            else
            {
                // At step 2 the normal side button shows the current difficulty, which opens the
                // difficulty popup in SideButton.
                sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DIFFICULTY_1 + selectedDifficulty_);
            }

            sideButton_.Play(true);
        }
        else if (selectCategoryStep1_ == MISSION_NATION)
        {
            // A nation step other than 1 or 2 leaves the caption unchanged but still plays the
            // button in.
            if (currentStep_ == 1)
            {
                sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NATION_RANK);
            }
            else if (currentStep_ == 2)
            {
                sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NATION_RANK_REWARD);
            }

            sideButton_.Play(true);
        }
    }

    private void ShowSideBarType1()
    {
        sideBarType1_.Play(true);
    }

    private void ShowSideBarType2()
    {
        sideBarType2_.Play(true);
    }

    /// <summary>
    /// Plays out the first slotDisableCnt bars. The count must not exceed slotBar_.Length.
    /// </summary>
    private void SlotBarDisable(int slotDisableCnt)
    {
        for (int i = 0; i < slotDisableCnt; i++)
        {
            slotBar_[i].Play(false);
        }
    }

    /// <summary>
    /// Fills every visible slot for the current step and category from GlobalManager data: names,
    /// stamina, battle count, mastery, clear icon and lock. It then plays in the first
    /// slotEnableCnt_ bars. Each call rewrites the lock flags that ProcessButtonSlot checks.
    /// </summary>
    private void SlotBarEnable()
    {
        if (currentStep_ == 1)
        {
            if (selectCategoryStep1_ == MISSION_NORMAL)
            {
                // The normal episode list recounts its bars from zero, so counts set by callers
                // are ignored at this step.
                slotEnableCnt_ = 0;

                int epCnt;

                // 일반 임무는 에피 선택 시 슬롯 숫자가 다르다.
                if (selectedNormalMissionYear_ == GlobalScript.YEAR_184)
                {
                    epCnt = 4;
                }
                else
                {
                    epCnt = 5;
                }

                for (int i = 0; i < epCnt; i++)
                {
                    int epId = i + 1;

                    slotBarName_[i].text = "EP." + epId + " " + GlobalManager.Instance.GetMissionEpisodeName(GlobalScript.MENU_MISSION_TYPE_NORMAL, selectedNormalMissionYear_, epId);

                    // 클리어 된 에피 표시
                    if (IsClearNormalEpisode(GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_, selectedNormalMissionYear_, epId) == true)
                    {
                        slotBarClearIcon_[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        slotBarClearIcon_[i].gameObject.SetActive(false);
                    }
                    // 에피 해금 체크
                    if (IsLockNormalEpisode(GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_, selectedNormalMissionYear_, epId) == true)
                    {
                        slotBarLockIcon_[i].gameObject.SetActive(true);
                        bLockSlots_[i] = true;
                    }
                    else
                    {
                        slotBarLockIcon_[i].gameObject.SetActive(false);
                        bLockSlots_[i] = false;
                    }

                    // Episode rows carry no stamina, battle or mastery text.
                    slotBarStaminaText_[i].text = string.Empty;
                    slotBarLevelCntText_[i].text = string.Empty;
                    slotBarSkilledText_[i].text = string.Empty;

                    slotEnableCnt_++;
                }

                // Converts the year value back to its popup row so that the matching year name is
                // shown.
                int yearIndex = GlobalScript.GetIndexFromYear(selectedNormalMissionYear_);

                sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MISSION_YEAR_184 + yearIndex);
            }
            else if (selectCategoryStep1_ == MISSION_SPECIAL)
            {
                // Two fixed rows: slot 0 is the weekday list and slot 1 the weekend list.
                slotEnableCnt_ = 0;

                slotBarName_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MISSION_NORMAL_WEEK);
                slotBarName_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MISSION_END_WEEK);
                sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_QUEST_2);

                for (int i = 0; i < 2; i++)
                {
                    slotBarStaminaText_[i].text = string.Empty;
                    slotBarLevelCntText_[i].text = string.Empty;
                    slotBarSkilledText_[i].text = string.Empty;
                    slotBarClearIcon_[i].gameObject.SetActive(false);
                    slotEnableCnt_++;
                }

                // Reads the device's local date. Monday to Friday unlocks only slot 0, and
                // Saturday and Sunday unlock only slot 1.
                DayOfWeek today = DateTime.Today.DayOfWeek;
                Debug.Log("today : " + today);

                // 오늘 요일에 따라 출현할 특수 임무의 위치가 달라지기 때문에 특수 임무 슬롯 안열리는 것을 따로 판정 함.
                if (today == DayOfWeek.Monday
                    || today == DayOfWeek.Tuesday
                    || today == DayOfWeek.Wednesday
                    || today == DayOfWeek.Thursday
                    || today == DayOfWeek.Friday)
                {
                    slotBarLockIcon_[0].gameObject.SetActive(false);
                    bLockSlots_[0] = false;

                    slotBarLockIcon_[1].gameObject.SetActive(true);
                    bLockSlots_[1] = true;
                }
                else
                {
                    slotBarLockIcon_[0].gameObject.SetActive(true);
                    bLockSlots_[0] = true;

                    slotBarLockIcon_[1].gameObject.SetActive(false);
                    bLockSlots_[1] = false;
                }
            }
            else if (selectCategoryStep1_ == MISSION_SECRET)
            {
                // Remaining times are split with integer arithmetic here, while FixedUpdate uses
                // floats, and the label format is the same. For example, 86400 s is 24 hours and
                // shows as 1 day.
                int remainHour = 0;
                int remainMin = 0;
                int remainSec = 0;

                slotEnableCnt_ = 0;

                // Slot i shows secret mission i, and FixedUpdate writes its countdown into
                // slotBarName_[i] by the same index. Each live mission's bar is played in here by
                // that same index, so the count stays 0 and the final loop plays none.
                for (int i = 0; i < GameInfo.MAX_SECRET_MISSION_COUNT; i++)
                {
                    MissionInfo missionInfo = GlobalManager.Instance.GetQuestInfo(GlobalManager.Instance.secretMissionIds_g[i]);

                    if (missionInfo != null)
                    {
                        slotBar_[i].Play(true);

                        // 대기 시간 표시
                        Debug.Log("missionInfo.epNames_ : " + missionInfo.epNames_);
                        // Cached so FixedUpdate can rebuild this slot's label each second without
                        // looking the mission up again.
                        secretMissionEpNames_[i] = missionInfo.epNames_;
                        remainHour = GlobalManager.Instance.secretMissionRemainTimes_g[i] / 3600;
                        remainMin = (GlobalManager.Instance.secretMissionRemainTimes_g[i] % 3600) / 60;
                        remainSec = (GlobalManager.Instance.secretMissionRemainTimes_g[i] % 3600) % 60;
                        stringBuilder_.Remove(0, stringBuilder_.Length);
                        stringBuilder_.AppendFormat("{0} (", missionInfo.epNames_);
                        if (remainHour >= 24)
                        {
                            int remainDay = remainHour / 24;
                            stringBuilder_.AppendFormat("{0} {1} {2})", remainDay, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DAY), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TIME_REMAIN));
                        }
                        else if (remainHour >= 1)
                        {
                            //"HH:MM:SS 남음"
                            if (remainHour > 9)
                                stringBuilder_.AppendFormat("{0}:", remainHour);
                            else
                                stringBuilder_.AppendFormat("0{0}:", remainHour);

                            if (remainMin > 9)
                                stringBuilder_.AppendFormat("{0}:", remainMin);
                            else
                                stringBuilder_.AppendFormat("0{0}:", remainMin);

                            if (remainSec > 9)
                                stringBuilder_.AppendFormat("{0} {1})", remainSec, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TIME_REMAIN));
                            else
                                stringBuilder_.AppendFormat("0{0} {1})", remainSec, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TIME_REMAIN));
                        }
                        else
                        {
                            //"MM:SS 남음"
                            if (remainMin > 9)
                                stringBuilder_.AppendFormat("{0}:", remainMin);
                            else
                                stringBuilder_.AppendFormat("0{0}:", remainMin);

                            if (remainSec > 9)
                                stringBuilder_.AppendFormat("{0} {1})", remainSec, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TIME_REMAIN));
                            else
                                stringBuilder_.AppendFormat("0{0} {1})", remainSec, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TIME_REMAIN));
                        }
                        slotBarName_[i].text = stringBuilder_.ToString();

                        slotBarClearIcon_[i].gameObject.SetActive(false);
                        slotBarStaminaText_[i].text = string.Empty;
                        slotBarLevelCntText_[i].text = string.Empty;
                        slotBarSkilledText_[i].text = string.Empty;
                    }
                }

                // The secret list's header always shows the generic secret title, whatever the
                // slots hold.
                sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_QUEST_3);
            }
            else if (selectCategoryStep1_ == MISSION_NATION)
            {
                // Five nation rows with fixed names. All MAX_SLOT_MENU bars are counted in, so the
                // arrays must have that many entries.
                slotEnableCnt_ = 0;

                slotBarName_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_NAME_1);
                slotBarName_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_NAME_2);
                slotBarName_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_NAME_3);
                slotBarName_[3].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_NAME_4);
                slotBarName_[4].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_NAME_5);

                for (int i = 0; i < GameInfo.MAX_SLOT_MENU; i++)
                {
                    slotBarClearIcon_[i].gameObject.SetActive(false);
                    slotBarStaminaText_[i].text = string.Empty;
                    slotBarLevelCntText_[i].text = string.Empty;
                    slotBarSkilledText_[i].text = string.Empty;
                    slotEnableCnt_++;
                }

                sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_QUEST_4);
            }
        }
        else if (currentStep_ == 2)
        {
            // Stage list of the chosen normal episode: one row per slot, with stamina for the
            // chosen difficulty and clear and lock state from clearNormalQuestId_. The bar count
            // comes from slotEnableCnt_ as set by the caller.
            if (selectCategoryStep1_ == MISSION_NORMAL)
            {
                int epId = selectCategoryStep2_ + 1;

                for (int i = 0; i < GameInfo.MAX_SLOT_MENU; i++)
                {
                    int stageId = i + 1;

                    slotBarName_[i].text = "Stage." + stageId + " " + GlobalManager.Instance.GetMissionStageName(GlobalScript.MENU_MISSION_TYPE_NORMAL,
                        selectedNormalMissionYear_, epId, stageId);
                    int needStamina = GlobalManager.Instance.GetMissionNeedStamina(GlobalScript.MENU_MISSION_TYPE_NORMAL,
                        selectedNormalMissionYear_, epId, stageId, selectedDifficulty_);

                    DayOfWeek todayWeek = DateTime.Today.DayOfWeek;
                    if (todayWeek == DayOfWeek.Saturday || todayWeek == DayOfWeek.Sunday)
                    {
                        // Same weekend halving as OnSelectSlot, rounded half up. For example, 9
                        // becomes 5.
                        needStamina = (int)(needStamina / 2.0f + 0.5f);
                    }
                    slotBarStaminaText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_STAMINA) + ":" + needStamina;
                    slotBarLevelCntText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE) + ":" + GlobalManager.Instance.GetMissionLevelCnt(GlobalScript.MENU_MISSION_TYPE_NORMAL, selectedNormalMissionYear_, epId, stageId);

                    // Shows 0% by default. Clear info further down replaces it when it exists.
                    slotBarSkilledText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SKILLED) + " 0%";
                    int realQuestId = GlobalManager.Instance.GetQuestId(GlobalScript.MENU_MISSION_TYPE_NORMAL, selectedNormalMissionYear_, epId, stageId);
                    // A stage counts as cleared when the latest clear id has reached its quest id.
                    if (GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_ < realQuestId)
                    {
                        slotBarClearIcon_[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        slotBarClearIcon_[i].gameObject.SetActive(true);
                    }

                    // Only the stage right after the latest clear is open. For example, with clear
                    // id 12, quest 12 shows cleared, 13 is open and 14 and later are locked.
                    if (GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_ < realQuestId)
                    {
                        // 클리어 이전의 가장 최신 에피만 풀어준다 .
                        if (GlobalManager.Instance.myAvatarInfo_g.clearNormalQuestId_ == realQuestId - 1)
                        {
                            slotBarLockIcon_[i].gameObject.SetActive(false);
                            bLockSlots_[i] = false;
                        }
                        else
                        {
                            slotBarLockIcon_[i].gameObject.SetActive(true);
                            bLockSlots_[i] = true;
                        }
                    }
                    else
                    {
                        slotBarLockIcon_[i].gameObject.SetActive(false);
                        bLockSlots_[i] = false;
                    }

                    // 숙련도 퍼센테이지는 해당 미션 난이도1의 숙련도를 표시한다.
                    QuestInfo questInfo = GlobalManager.Instance.GetNetworkNormalQuestClearInfo(realQuestId);
                    if (questInfo != null)
                    {
                        gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
                        slotBarSkilledText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SKILLED), questInfo.currentMastery_).ToString();
                    }
                }

                // The header shows the episode number and name, with a space after "EP" unlike the
                // "EP." used in the episode list.
                sideBarNameType2_.text = "EP "+epId+" "+GlobalManager.Instance.GetMissionEpisodeName(
                    GlobalScript.MENU_MISSION_TYPE_NORMAL, selectedNormalMissionYear_, epId);
            }
            else if (selectCategoryStep1_ == MISSION_SPECIAL)
            {
                // Special stages are always looked up under YEAR_184 and difficulty 0. Special
                // stamina is not halved at weekends.
                int epId = selectCategoryStep2_ + 1;
                if (selectCategoryStep2_ == 0)
                {
                    for (int i = 0; i < GameInfo.MAX_SLOT_MENU; i++)
                    {
                        int stageId = i + 1;

                        slotBarName_[i].text = GlobalManager.Instance.GetMissionStageName(GlobalScript.MENU_MISSION_TYPE_SPECIAL, GlobalScript.YEAR_184, epId, stageId);
                        slotBarStaminaText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_STAMINA) + ":" + GlobalManager.Instance.GetMissionNeedStamina(GlobalScript.MENU_MISSION_TYPE_SPECIAL, GlobalScript.YEAR_184, epId, stageId, 0);
                        slotBarLevelCntText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE) + ":" + GlobalManager.Instance.GetMissionLevelCnt(GlobalScript.MENU_MISSION_TYPE_SPECIAL, GlobalScript.YEAR_184, epId, stageId);
                        slotBarSkilledText_[i].text = string.Empty;
                        int realQuestId = GlobalManager.Instance.GetQuestId(GlobalScript.MENU_MISSION_TYPE_SPECIAL, GlobalScript.YEAR_184, epId, stageId);

                        if (GlobalManager.Instance.IsClearSpecialQuest(realQuestId))
                        {
                            slotBarClearIcon_[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            slotBarClearIcon_[i].gameObject.SetActive(false);
                        }
                    }

                    // Exactly one of the five stages opens on each weekday, from slot 0 on Monday
                    // to slot 4 on Friday. The block assigns nothing on Saturday or Sunday. Slot 0
                    // of the step-1 special list is open only Monday to Friday.
                    DayOfWeek today = DateTime.Today.DayOfWeek;
                    Debug.Log("today : " + today);

                    if (today == DayOfWeek.Monday)
                    {
                        // 퀘스트1
                        slotBarLockIcon_[0].gameObject.SetActive(false);
                        bLockSlots_[0] = false;

                        // 퀘스트2
                        slotBarLockIcon_[1].gameObject.SetActive(true);
                        bLockSlots_[1] = true;

                        // 퀘스트3
                        slotBarLockIcon_[2].gameObject.SetActive(true);
                        bLockSlots_[2] = true;

                        // 퀘스트4
                        slotBarLockIcon_[3].gameObject.SetActive(true);
                        bLockSlots_[3] = true;

                        // 퀘스트5
                        slotBarLockIcon_[4].gameObject.SetActive(true);
                        bLockSlots_[4] = true;
                    }
                    else if (today == DayOfWeek.Tuesday)
                    {
                        Debug.Log("111111111 : " + today);
                        // 퀘스트1
                        slotBarLockIcon_[0].gameObject.SetActive(true);
                        bLockSlots_[0] = true;

                        // 퀘스트2
                        slotBarLockIcon_[1].gameObject.SetActive(false);
                        bLockSlots_[1] = false;

                        // 퀘스트3
                        slotBarLockIcon_[2].gameObject.SetActive(true);
                        bLockSlots_[2] = true;

                        // 퀘스트4
                        slotBarLockIcon_[3].gameObject.SetActive(true);
                        bLockSlots_[3] = true;

                        // 퀘스트5
                        slotBarLockIcon_[4].gameObject.SetActive(true);
                        bLockSlots_[4] = true;
                    }
                    else if (today == DayOfWeek.Wednesday)
                    {
                        // 퀘스트1
                        slotBarLockIcon_[0].gameObject.SetActive(true);
                        bLockSlots_[0] = true;

                        // 퀘스트2
                        slotBarLockIcon_[1].gameObject.SetActive(true);
                        bLockSlots_[1] = true;

                        // 퀘스트3
                        slotBarLockIcon_[2].gameObject.SetActive(false);
                        bLockSlots_[2] = false;

                        // 퀘스트4
                        slotBarLockIcon_[3].gameObject.SetActive(true);
                        bLockSlots_[3] = true;

                        // 퀘스트5
                        slotBarLockIcon_[4].gameObject.SetActive(true);
                        bLockSlots_[4] = true;
                    }
                    else if (today == DayOfWeek.Thursday)
                    {
                        // 퀘스트1
                        slotBarLockIcon_[0].gameObject.SetActive(true);
                        bLockSlots_[0] = true;

                        // 퀘스트2
                        slotBarLockIcon_[1].gameObject.SetActive(true);
                        bLockSlots_[1] = true;

                        // 퀘스트3
                        slotBarLockIcon_[2].gameObject.SetActive(true);
                        bLockSlots_[2] = true;

                        // 퀘스트4
                        slotBarLockIcon_[3].gameObject.SetActive(false);
                        bLockSlots_[3] = false;

                        // 퀘스트5
                        slotBarLockIcon_[4].gameObject.SetActive(true);
                        bLockSlots_[4] = true;
                    }
                    else if (today == DayOfWeek.Friday)
                    {
                        // 퀘스트1
                        slotBarLockIcon_[0].gameObject.SetActive(true);
                        bLockSlots_[0] = true;

                        // 퀘스트2
                        slotBarLockIcon_[1].gameObject.SetActive(true);
                        bLockSlots_[1] = true;

                        // 퀘스트3
                        slotBarLockIcon_[2].gameObject.SetActive(true);
                        bLockSlots_[2] = true;

                        // 퀘스트4
                        slotBarLockIcon_[3].gameObject.SetActive(true);
                        bLockSlots_[3] = true;

                        // 퀘스트5
                        slotBarLockIcon_[4].gameObject.SetActive(false);
                        bLockSlots_[4] = false;
                    }

                    sideBarNameType2_.text = GlobalManager.Instance.GetMissionEpisodeName(GlobalScript.MENU_MISSION_TYPE_SPECIAL, GlobalScript.YEAR_184, epId);
                }
                else if (selectCategoryStep2_ == 1)
                {
                    // The second special episode lists three stages, all open on any day. The
                    // three-bar count comes from ProcessButtonSlot or ShowPrevMissionUI.
                    for (int i = 0; i < 3; i++)
                    {
                        int stageId = i + 1;

                        slotBarName_[i].text = GlobalManager.Instance.GetMissionStageName(GlobalScript.MENU_MISSION_TYPE_SPECIAL, GlobalScript.YEAR_184, epId, stageId);
                        slotBarStaminaText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_STAMINA) + ":" + GlobalManager.Instance.GetMissionNeedStamina(GlobalScript.MENU_MISSION_TYPE_SPECIAL, GlobalScript.YEAR_184, epId, stageId, 0);
                        slotBarLevelCntText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE) + ":" + GlobalManager.Instance.GetMissionLevelCnt(GlobalScript.MENU_MISSION_TYPE_SPECIAL, GlobalScript.YEAR_184, epId, stageId);
                        slotBarSkilledText_[i].text = string.Empty;
                        int realQuestId = GlobalManager.Instance.GetQuestId(GlobalScript.MENU_MISSION_TYPE_SPECIAL, GlobalScript.YEAR_184, epId, stageId);
                        if (GlobalManager.Instance.IsClearSpecialQuest(realQuestId))
                        {
                            slotBarClearIcon_[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            slotBarClearIcon_[i].gameObject.SetActive(false);
                        }

                        // 3개만 등장하도록
                        slotBarLockIcon_[i].gameObject.SetActive(false);
                        bLockSlots_[i] = false;
                    }

                    sideBarNameType2_.text = GlobalManager.Instance.GetMissionEpisodeName(GlobalScript.MENU_MISSION_TYPE_SPECIAL, GlobalScript.YEAR_184, epId);
                }
            }
            else if (selectCategoryStep1_ == MISSION_SECRET)
            {
                // The secret stage list is built from the mission stored at the chosen slot. It
                // sets its own bar count: 3, 1 or 0.
                MissionInfo missionInfo = GlobalManager.Instance.GetQuestInfo(GlobalManager.Instance.secretMissionIds_g[selectCategoryStep2_]);

                if (missionInfo != null)
                {
                    int epId = missionInfo.epNumbers_;

                    // epNumbers_ chooses between a three-stage and a single-stage layout,
                    // following the same rule as ProcessButtonSlot.
                    if (epId > 5)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            int stageId = i + 1;

                            slotBarName_[i].text = GlobalManager.Instance.GetMissionStageName(GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, epId, stageId);
                            slotBarStaminaText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_STAMINA) + ":" + GlobalManager.Instance.GetMissionNeedStamina(GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, epId, stageId, 0);
                            slotBarLevelCntText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE) + ":" + GlobalManager.Instance.GetMissionLevelCnt(GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, epId, stageId);
                            slotBarSkilledText_[i].text = string.Empty;
                            int realQuestId = GlobalManager.Instance.GetQuestId(GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, epId, stageId);
                            if (GlobalManager.Instance.IsClearSecretQuest(realQuestId))
                            {
                                slotBarClearIcon_[i].gameObject.SetActive(true);
                            }
                            else
                            {
                                slotBarClearIcon_[i].gameObject.SetActive(false);
                            }
                        }
                        slotEnableCnt_ = 3;
                    }
                    else
                    {
                        slotBarName_[0].text = GlobalManager.Instance.GetMissionStageName(GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, epId, 1);
                        slotBarStaminaText_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_STAMINA) + ":" + GlobalManager.Instance.GetMissionNeedStamina(GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, epId, 1, 0);
                        slotBarLevelCntText_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE) + ":" + GlobalManager.Instance.GetMissionLevelCnt(GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, epId, 1);
                        slotBarSkilledText_[0].text = string.Empty;
                        int realQuestId = GlobalManager.Instance.GetQuestId(GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, epId, 1);
                        if (GlobalManager.Instance.IsClearSecretQuest(realQuestId))
                        {
                            slotBarClearIcon_[0].gameObject.SetActive(true);
                        }
                        else
                        {
                            slotBarClearIcon_[0].gameObject.SetActive(false);
                        }

                        slotEnableCnt_ = 1;
                    }

                    sideBarNameType2_.text = GlobalManager.Instance.GetMissionEpisodeName(GlobalScript.MENU_MISSION_TYPE_SECRET, GlobalScript.YEAR_184, epId);
                }
                else
                {
                    // No mission info at this slot: no bars, and the generic secret title in the
                    // header.
                    slotEnableCnt_ = 0;
                    sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_QUEST_3);
                }
            }
            else if (selectCategoryStep1_ == MISSION_NATION)
            {
                // Nation stage lists always have three stages under YEAR_184. The three-bar count
                // is set by ProcessButtonSlot.
                int epId = selectCategoryStep2_ + 1;
                for (int i = 0; i < 3; i++)
                {
                    int stageId = i + 1;

                    slotBarName_[i].text = GlobalManager.Instance.GetMissionStageName(GlobalScript.MENU_MISSION_TYPE_NATION, GlobalScript.YEAR_184, epId, stageId);
                    slotBarStaminaText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_STAMINA) + ":" + GlobalManager.Instance.GetMissionNeedStamina(GlobalScript.MENU_MISSION_TYPE_NATION, GlobalScript.YEAR_184, epId, stageId, 0);
                    slotBarLevelCntText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE) + ":" + GlobalManager.Instance.GetMissionLevelCnt(GlobalScript.MENU_MISSION_TYPE_NATION, GlobalScript.YEAR_184, epId, stageId);
                    slotBarSkilledText_[i].text = string.Empty;
                    int realQuestId = GlobalManager.Instance.GetQuestId(GlobalScript.MENU_MISSION_TYPE_NATION, GlobalScript.YEAR_184, epId, stageId);
                    if (GlobalManager.Instance.IsClearNationQuest(realQuestId))
                    {
                        slotBarClearIcon_[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        slotBarClearIcon_[i].gameObject.SetActive(false);
                    }
                }

                sideBarNameType2_.text = GlobalManager.Instance.GetMissionEpisodeName(GlobalScript.MENU_MISSION_TYPE_NATION, GlobalScript.YEAR_184, epId);
            }
        }

        // Only the first slotEnableCnt_ bars are played in. Each branch above must leave the count
        // equal to the number of slots it filled, except the secret list, which plays its own bars.
        for (int i = 0; i < slotEnableCnt_; i++)
        {
            // The bars play in from index 0 upward, so a count of 3 shows slots 0-2.
            slotBar_[i].Play(true);
        }
    }

    /// <summary>
    /// True when lastClearQuestId has reached the final quest of the given episode. Each episode
    /// spans five consecutive quest ids. YEAR_184 holds ids 1-20 across four episodes, and each
    /// later year continues with 25 ids. A clear id of 0 is never cleared.
    /// </summary>
    private bool IsClearNormalEpisode(int lastClearQuestId, int year, int epId)
    {
        if (lastClearQuestId == 0)
        {
            return false;
        }

        // A year and episode pair matched by no branch keeps 0 as the target, so any nonzero clear
        // id counts as cleared.
        int requestClearQuestId = 0;

        if (year == GlobalScript.YEAR_184)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                // Example: YEAR_184 EP1 ends at quest 5, so a clear id of 4 returns false and 5
                // returns true.
                requestClearQuestId = 5;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 10;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 15;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 20;
            }
        }
        else if (year == GlobalScript.YEAR_190)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 25;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 30;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 35;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 40;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 45;
            }
        }
        else if (year == GlobalScript.YEAR_194)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 50;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 55;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 60;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 65;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 70;
            }
        }
        else if (year == GlobalScript.YEAR_200)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 75;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 80;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 85;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 90;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 95;
            }
        }
        else if (year == GlobalScript.YEAR_205)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 100;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 105;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 110;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 115;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 120;
            }
        }
        else if (year == GlobalScript.YEAR_207)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 125;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 130;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 135;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 140;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 145;
            }
        }
        else if (year == GlobalScript.YEAR_208)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 150;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 155;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 160;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 165;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 170;
            }
        }
        else if (year == GlobalScript.YEAR_211)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 175;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 180;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 185;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 190;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 195;
            }
        }
        else if (year == GlobalScript.YEAR_218)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 200;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 205;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 210;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 215;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 220;
            }
        }
        else if (year == GlobalScript.YEAR_223)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 225;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 230;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 235;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 240;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 245;
            }
        }
        else if (year == GlobalScript.YEAR_227)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 250;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 255;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 260;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 265;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 270;
            }
        }
        else if (year == GlobalScript.YEAR_229)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 275;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 280;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 285;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 290;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 295;
            }
        }
        else if (year == GlobalScript.YEAR_231)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 300;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 305;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 310;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 315;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 320;
            }
        }
        else if (year == GlobalScript.YEAR_249)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 325;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 330;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 335;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 340;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 345;
            }
        }
        else if (year == GlobalScript.YEAR_258)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 350;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 355;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 360;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 365;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 370;
            }
        }

        // Reaching the target or going past it both count as cleared.
        if (lastClearQuestId < requestClearQuestId)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// True when the episode is still locked. The target is the episode's first quest id, and the
    /// episode opens once the quest just before it is cleared. For example, YEAR_194 EP1 starts at
    /// 46, so it opens at a clear id of 45, the end of YEAR_190 EP5.
    /// </summary>
    private bool IsLockNormalEpisode(int lastClearQuestId, int year, int epId)
    {
        // No progress is treated as clear id 1. YEAR_184 EP1 still opens because its requirement
        // is 1 - 1 = 0, while EP2 needs 5 and stays locked.
        if (lastClearQuestId == 0)
        {
            lastClearQuestId = 1;
        }

        // A year and episode pair matched by no branch keeps 1, whose requirement of 0 leaves the
        // episode open.
        int requestClearQuestId = 1;

        if (year == GlobalScript.YEAR_184)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 1;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 6;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 11;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 16;
            }
        }
        else if (year == GlobalScript.YEAR_190)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 21;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 26;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 31;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 36;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 41;
            }
        }
        else if (year == GlobalScript.YEAR_194)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 46;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 51;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 56;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 61;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 66;
            }
        }
        else if (year == GlobalScript.YEAR_200)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 71;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 76;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 81;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 86;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 91;
            }
        }
        else if (year == GlobalScript.YEAR_205)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 96;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 101;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 106;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 111;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 116;
            }
        }
        else if (year == GlobalScript.YEAR_207)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 121;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 126;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 131;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 136;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 141;
            }
        }
        else if (year == GlobalScript.YEAR_208)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 146;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 151;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 156;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 161;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 166;
            }
        }
        else if (year == GlobalScript.YEAR_211)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 171;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 176;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 181;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 186;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 191;
            }
        }
        else if (year == GlobalScript.YEAR_218)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 196;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 201;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 206;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 211;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 216;
            }
        }
        else if (year == GlobalScript.YEAR_223)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 221;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 226;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 231;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 236;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 241;
            }
        }
        else if (year == GlobalScript.YEAR_227)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 246;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 251;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 256;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 261;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 266;
            }
        }
        else if (year == GlobalScript.YEAR_229)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 271;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 276;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 281;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 286;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 291;
            }
        }
        else if (year == GlobalScript.YEAR_231)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 296;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 301;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 306;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 311;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 316;
            }
        }
        else if (year == GlobalScript.YEAR_249)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 321;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 326;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 331;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 336;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 341;
            }
        }
        else if (year == GlobalScript.YEAR_258)
        {
            if (epId == GlobalScript.EPISODE_1)
            {
                requestClearQuestId = 346;
            }
            else if (epId == GlobalScript.EPISODE_2)
            {
                requestClearQuestId = 351;
            }
            else if (epId == GlobalScript.EPISODE_3)
            {
                requestClearQuestId = 356;
            }
            else if (epId == GlobalScript.EPISODE_4)
            {
                requestClearQuestId = 361;
            }
            else if (epId == GlobalScript.EPISODE_5)
            {
                requestClearQuestId = 366;
            }
        }

        // Open when the clear id is at least one less than the episode's first quest. For example,
        // YEAR_184 EP3 needs a clear id of 10 or more.
        if (lastClearQuestId >= (requestClearQuestId - 1))
        {
            return false;
        }

        return true;
    }
}
