/*
 * Drives the result screen shown after a general grows up. SetEventInfo fills in the card, name,
 * level and experience gauge, and shows up to five consumed generals. It splits the gained
 * experience into per-level chunks in gainExpList_, then schedules a timed sequence with Invoke:
 * the consumed-general slots play one after another, then the success text, then StartGainExp
 * takes the first chunk. FixedUpdate animates the gauge toward each chunk and invokes StartGainExp
 * again when it finishes, so the chain runs until the list is empty. currentUnitInfo_ is the
 * UnitInfo passed in, and its totalExp_ and level_ are advanced as chunks play.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralGrowUpEventControl : MonoBehaviour
{
    public GameUIManager gameUIManager_;
    public GeneralGrowUpUIControl growUpUIControl_;
    private UnitInfo currentUnitInfo_;
    public CardDeckControl generalCardDeck_;
	
    public GameObject getCardEffect_;
    public GameObject getCardEffectObj_;
    
    public GameObject backButton_;
    public UISlider expGage_;
    public UILabel successText_;
    public UILabel levelUpText_;
    public UILabel generalNameText_;
    public UILabel levelText_;
    public UILabel expText_;
    public UILabel gainExpText_;
    public UILabel gainExpHeadText_;

    public List<int> gainExpList_ = new List<int>();

    public UILabel[] spendGeneralText_;
    public UISprite[] spendGeneralImage_;
    public UISprite[] spendGeneralEdgeImage_;
    public UISprite[] spendGeneralOutEdgeImage_;

    public UIPlayTween generalGrowUpEventTween_;
    public UIPlayTween successTextTween_;
    public UIPlayTween levelUpTween_;
    public UIPlayTween[] generalSpendTween_;

    private int currentPlaySpendSlotIndex_;
    private int successlevel_;
    private bool bBackButton_;

    private float fGainExpTime_;
    private bool bGainExpEffect_;
    private int startExp_;
    private int endExp_;
    private int needExp_;

    private bool bDisableButton_;

    /// <summary>
    /// Position the consumed-general sprites are put back to on each SetEventInfo, along with full
    /// alpha, so every showing starts from the same layout.
    /// </summary>
    private Vector3 originPosition_ = new Vector3(0, 10, 0);
    private void Awake()
    {
        currentPlaySpendSlotIndex_ = 0;
        bBackButton_ = false;
        bGainExpEffect_ = false;

        // Clearing onClick first means BackButton ends up as the only handler, even if the
        // listener already held delegates.
        UIEventListener.Get(backButton_).onClick = null;
        UIEventListener.Get(backButton_).onClick += BackButton;
    }

    void Start()
    {
        bDisableButton_ = false;
        gainExpHeadText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RESULT_GET_EXP);
    }

    void FixedUpdate()
    {
        if (bGainExpEffect_)
        {
            // Inside FixedUpdate Time.deltaTime gives the fixed step. Since Mathf.Lerp clamps t to
            // 0..1, each chunk takes about one second to fill.
            fGainExpTime_ += Time.deltaTime;
            float exp = (float)Mathf.Lerp(startExp_, endExp_, fGainExpTime_);
            // Gauge fraction against the current level's requirement, e.g. 85 of 100 gives 0.85.
            float result = (exp / (float)needExp_);
            expGage_.value = result;
            int currentExp = (int)exp;

            gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
            expText_.text = (gameUIManager_.stringBuilder_.AppendFormat("{0}/{1}", currentExp, needExp_).ToString());

            // Lerp returns exactly endExp_ once t reaches 1, so this check ends the chunk.
            if (currentExp == endExp_)
            {
                bGainExpEffect_ = false;

                gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
                // StartGainExp has already raised level_ for a chunk that completes a level, so
                // the label shows the new level here.
                levelText_.text = (gameUIManager_.stringBuilder_.AppendFormat("Lv.{0}", currentUnitInfo_.level_).ToString());                
                
                if (currentExp >= needExp_)
                {
                    levelUpTween_.Play(true);
                }

                // Chains to the next chunk after half a second; StartGainExp stops the effect when
                // no chunks remain.
                Invoke("StartGainExp", 0.5f);
            }
        }
    }

    public void SetEventInfo(UnitInfo unitInfo, List<long> generalDbIdList, int gainExp, int successLevel)
    {
        generalGrowUpEventTween_.Play(true);
        // Drops steps still pending from an earlier showing before new ones are scheduled.
        CancelInvoke();
        EnableButton();
        bGainExpEffect_ = false;
        levelUpText_.gameObject.SetActive(false);

        currentUnitInfo_ = unitInfo;
        successlevel_ = successLevel;
        generalCardDeck_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitInfo.id_), unitInfo.unitMaxGrade_);
        generalNameText_.text = unitInfo.generalName_;

        gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
        gainExpText_.text = (gameUIManager_.stringBuilder_.AppendFormat("{0}", gainExp.ToString("N0")).ToString());
        gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
        levelText_.text = (gameUIManager_.stringBuilder_.AppendFormat("Lv.{0}", unitInfo.level_).ToString());

        // The level cap is ten levels per grade; at the cap there is no next level, so the current
        // level's requirement is shown instead.
        int maxLevel = unitInfo.unitGrade_ * 10;
        int needExp;
        if (unitInfo.level_ == maxLevel)
        {
            needExp = GlobalManager.Instance.GetGeneralNeedExp(unitInfo.level_, unitInfo.unitGrade_);
        }
        else
        {            
            needExp = GlobalManager.Instance.GetGeneralNeedExp(unitInfo.level_ + 1, unitInfo.unitGrade_);            
        }

        gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
        // Progress within the level is totalExp_ minus the total needed to reach the current
        // level, e.g. 530 total minus 500 gives 30.
        expText_.text = (gameUIManager_.stringBuilder_.AppendFormat("{0}/{1}", unitInfo.totalExp_ - GlobalManager.Instance.GetGeneralNeedTotalExp(unitInfo.level_, unitInfo.unitGrade_), needExp).ToString());
        float result = (float)(unitInfo.totalExp_ - GlobalManager.Instance.GetGeneralNeedTotalExp(unitInfo.level_, unitInfo.unitGrade_)) / (float)needExp;
        expGage_.value = result;

        //success text
        successText_.text = string.Empty;

        // All five slots are hidden first, and each list entry then re-enables one slot, so
        // generalDbIdList must hold no more entries than the slot arrays.
        for (int i = 0; i < 5; ++i)
        {
            spendGeneralImage_[i].gameObject.SetActive(false);
            spendGeneralEdgeImage_[i].gameObject.SetActive(false);
            spendGeneralOutEdgeImage_[i].gameObject.SetActive(false);
            spendGeneralText_[i].gameObject.SetActive(false);
        }

        UnitInfo targetUnitInfo = null;
        int generalCount = generalDbIdList.Count;
        for (int i = 0; i < generalCount; ++i)
        {
            targetUnitInfo = GlobalManager.Instance.GetGeneralUnitInfo(generalDbIdList[i]);
            spendGeneralImage_[i].gameObject.SetActive(true);
            spendGeneralImage_[i].alpha = 1f;
            spendGeneralImage_[i].transform.localPosition = originPosition_;
            spendGeneralEdgeImage_[i].gameObject.SetActive(true);
            spendGeneralEdgeImage_[i].alpha = 1f;
            spendGeneralEdgeImage_[i].transform.localPosition = originPosition_;
            spendGeneralOutEdgeImage_[i].gameObject.SetActive(true);
            spendGeneralOutEdgeImage_[i].alpha = 1f;
            spendGeneralOutEdgeImage_[i].transform.localPosition = originPosition_;
            spendGeneralText_[i].gameObject.SetActive(true);
            spendGeneralText_[i].alpha = 1f;

            spendGeneralImage_[i].spriteName = GlobalManager.Instance.GetGeneralIconResourceName(targetUnitInfo.id_);
            spendGeneralEdgeImage_[i].spriteName = GlobalScript.GetGradeSlotLayoutString(targetUnitInfo.unitGrade_);
            spendGeneralOutEdgeImage_[i].spriteName = GlobalScript.GetUnitFaceSlotOutEdgeString(targetUnitInfo.unitMaxGrade_);
            spendGeneralText_[i].text = targetUnitInfo.generalName_;
        }

        //gain exp list
        gainExpList_.Clear();

        // Worked example: progress 30 of 100 and a gain of 150 give a chunk of 70 that fills the
        // level, leaving 80. If the next level needs 120, then 80 < 120, so a chunk of 80 is added
        // and the loop ends, giving [70, 80]. Reaching maxLevel ends the loop and any leftover
        // gain gets no chunk; a unit already at the cap gets an empty list.
        int tempGainExp = gainExp;
        int tempLevel_ = unitInfo.level_;
        int tempTotalExp = unitInfo.totalExp_;

        if (tempLevel_ < maxLevel)
        {
            while (true)
            {
                int currentExpPercent = (tempTotalExp - GlobalManager.Instance.GetGeneralNeedTotalExp(tempLevel_, unitInfo.unitGrade_));
                needExp = GlobalManager.Instance.GetGeneralNeedExp(tempLevel_ + 1, unitInfo.unitGrade_);

                if ((currentExpPercent + tempGainExp) >= needExp)
                {
                    // If the gain exactly finishes a level below the cap, the next pass sees 0
                    // progress and 0 gain and adds a chunk of 0.
                    gainExpList_.Add(needExp - currentExpPercent);
                    tempGainExp -= (needExp - currentExpPercent);
                    tempTotalExp += (needExp - currentExpPercent);
                    tempLevel_++;

                    if (tempLevel_ == maxLevel)
                    {
                        break;
                    }
                }
                else
                {
                    gainExpList_.Add(tempGainExp);
                    break;
                }
            }
        }

        for (int i = 0; i < gainExpList_.Count; i++)
        {
            Debug.Log("gainExpList_ : " + gainExpList_[i]);
        }

        currentPlaySpendSlotIndex_ = 0;
        float delayTime = 1.0f;
        // With three generals, the slots play at 1.0, 1.2 and 1.4 s, the success text at 1.6 s,
        // and the experience animation starts at 2.1 s.
        for (int i = 0; i < generalCount; ++i)
        {
            Invoke("PlayGeneralSpendSlot", delayTime);
            delayTime += 0.2f;
        }

        Invoke("PlaySuccessText", delayTime);
        delayTime += 0.5f;

        Invoke("StartGainExp", delayTime);

        // The reference is kept so BackButton can destroy the effect.
        getCardEffectObj_ = Instantiate(getCardEffect_, new Vector3(0, 0.25f, 0), Quaternion.identity) as GameObject;
    }

    private void PlayGeneralSpendSlot()
    {
        // The index is reset to 0 in SetEventInfo before scheduling, and each Invoke advances it,
        // so generalSpendTween_ needs one entry per consumed general.
        generalSpendTween_[currentPlaySpendSlotIndex_].Play(true);
        currentPlaySpendSlotIndex_++;
    }

    private void PlaySuccessText()
    {
        // The localized key is offset by the success level, so each level picks its own text.
        successText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GROW_UP_SUCCESS + successlevel_);
        successTextTween_.Play(true);
    }

    private void EnableBackButton()
    {
    }

    public void BackButton(GameObject button)
    {
        // Repeated clicks while closing run the close only once; SetEventInfo clears the flag
        // again through EnableButton.
        if (bDisableButton_)
        {
            return;
        }

        bDisableButton_ = true;

        // Stops any pending slot, success text or experience step.
        CancelInvoke();

        if (getCardEffectObj_)
        {
            Destroy(getCardEffectObj_);
            getCardEffectObj_ = null;
        }

        // The parent control is told the event has ended before the screen's tween plays in
        // reverse.
        growUpUIControl_.EndGrowUpEvent();
        generalGrowUpEventTween_.Play(false);
    }

    private void EnableButton()
    {
        bDisableButton_ = false;
    }

    public void OnEndLevelUpEffect()
    {
        // Hides the level-up label; SetEventInfo also hides it at the start of each showing.
        levelUpText_.gameObject.SetActive(false);
    }

    private void StartGainExp()
    {
        if (gainExpList_.Count > 0)
        {
            bGainExpEffect_ = true;
            fGainExpTime_ = 0;
            // Start is the progress within the current level, read before totalExp_ grows by the
            // chunk.
            startExp_ = currentUnitInfo_.totalExp_ - GlobalManager.Instance.GetGeneralNeedTotalExp(currentUnitInfo_.level_, currentUnitInfo_.unitGrade_);
            currentUnitInfo_.totalExp_ += gainExpList_[0];
            endExp_ = startExp_ + gainExpList_[0];

            int maxLevel = currentUnitInfo_.level_ * 10;
            int nextNeedExp = GlobalManager.Instance.GetGeneralNeedExp(currentUnitInfo_.level_ + 1, currentUnitInfo_.unitGrade_);
            needExp_ = nextNeedExp;
            
            if (currentUnitInfo_.level_ < maxLevel)
            {
                // A chunk that reaches the next level's requirement advances level_ now, so the
                // following chunk's start is measured from the new level and begins at 0.
                if ((startExp_ + gainExpList_[0]) >= nextNeedExp)
                {
                    currentUnitInfo_.level_++;
                }
            }

            // Removing the played chunk; once the list is empty, the next call ends the chain.
            gainExpList_.RemoveAt(0);
        }
        else
        {
            bGainExpEffect_ = false;
            EnableBackButton();
        }        
    }
}
