/*
 * Drives a panel offering to continue a battle. ShowContinueUI opens it. Confirm retries through
 * SendQuestRetry when cash_ is above zero. Otherwise it shows a popup whose confirm opens a charge
 * panel, and CompleteCashCharge then performs the same retry. Cancel sends an end request with
 * argument 0, chosen by battle type, and GiveUpGame closes the panel and moves to the matching
 * screen. Both buttons share one 1 s debounce flag.
 */
using UnityEngine;

public class ContinueUIControl : MonoBehaviour {

    public GameFieldUIManager fieldUIManager_ = null;

    public PopupControl popupControl_ = null;

    public GameObject confirmButton_ = null;

    public GameObject cancelButton_ = null;

    public UIPlayTween continueControl_ = null;

    public UIPlayTween chargeControl_ = null;

    public UILabel titleText_ = null;

    public UILabel descText_ = null;

    public UILabel confirmButtonText_ = null;

    public UILabel cancelButtonText_ = null;

    /// <summary>
    /// True only between ShowContinueUI and the retry or give-up paths that close the panel.
    /// </summary>
    public bool isShowContinue_ = false;

    /// <summary>
    /// Shared by both buttons, so a confirm click also blocks cancel for one second.
    /// </summary>
    private bool bDisableButton_ = false;

    void Start()
    {
        bDisableButton_ = false;
        isShowContinue_ = false;
        titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_CONTINUE_TITLE);
        descText_.textEx = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_CONTINUE_DESC);
        confirmButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_CONTINUE_RETRY_BUTTON);
        cancelButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL);

        UIEventListener.Get(confirmButton_).onClick = null;
        UIEventListener.Get(confirmButton_).onClick += ConfirmButton;

        UIEventListener.Get(cancelButton_).onClick = null;
        UIEventListener.Get(cancelButton_).onClick += CancelButton;
    }

    public void ConfirmButton(GameObject button)
    {
        if (bDisableButton_)
        {
            return;
        }

        bDisableButton_ = true;
        Invoke("EnableButton", 1f);

        // A cash_ of 0 or below routes to the charge popup; for example, a cash_ of 1 retries
        // directly. No cash is deducted in this class.
        if (GlobalManager.Instance.myAvatarInfo_g.cash_ <= 0)
        {
            // The popup's cancel callback, OnCancelButton, is empty, so the continue panel is left
            // as it was.
            popupControl_.SetShowPopup(
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_CONTINUE_TITLE),
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_CONTINUE_DESC_CHARGE_CASH),
                gameObject,
                false,
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CASH_CHARGE),
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
                "OnPopupCashCharge",
                "OnCancelButton"
            );
        }
        else
        {
            isShowContinue_ = false;
            // The panel is closed and the flag cleared before the retry request is sent.
            continueControl_.Play(false);
            fieldUIManager_.fieldManager_.gameUIManager_.networkManager_.SendQuestRetry();
        }
    }

    public void OnPopupCashCharge()
    {
        chargeControl_.Play(true);
    }

    public void CompleteCashCharge()
    {
        // Same steps as the retry branch of ConfirmButton, but without the cash check or the
        // debounce.
        isShowContinue_ = false;
        continueControl_.Play(false);
        fieldUIManager_.fieldManager_.gameUIManager_.networkManager_.SendQuestRetry();
    }

    public void OnCancelButton()
    {
    }

    public void CancelButton(GameObject button)
    {
        if (bDisableButton_)
        {
            return;
        }

        bDisableButton_ = true;
        Invoke("EnableButton", 1f);

        // Friendly world battles send SendFriendlyMatchEnd, other world battles send
        // SendCastleAttackEnd, and quests send SendQuestEnd. The panel is not closed here;
        // GiveUpGame does that.
        if (fieldUIManager_.fieldManager_.gameUIManager_.bWorldBattleState_)
        {
            if (fieldUIManager_.fieldManager_.gameUIManager_.bFriendlyMacth_)
            {
                fieldUIManager_.fieldManager_.gameUIManager_.networkManager_.SendFriendlyMatchEnd(0);
            }
            else
            {
                fieldUIManager_.fieldManager_.gameUIManager_.networkManager_.SendCastleAttackEnd(0);
            }
        }
        else
        {
            fieldUIManager_.fieldManager_.gameUIManager_.networkManager_.SendQuestEnd(0);
        }
    }

    public void GiveUpGame()
    {
        isShowContinue_ = false;
        continueControl_.Play(false);

        // Uses the same branching as CancelButton to pick the screen: friendly matches go to the
        // world UI, castle attacks to the world map, and quests to the mission UI.
        if (fieldUIManager_.fieldManager_.gameUIManager_.bWorldBattleState_)
        {
               if (fieldUIManager_.fieldManager_.gameUIManager_.bFriendlyMacth_)
               {
                   fieldUIManager_.fieldManager_.GoWorldUI();
               }
               else
               {
                   fieldUIManager_.fieldManager_.GoWorldMapUI();
               }
        }
        else
        {
            fieldUIManager_.fieldManager_.GoMissionUI();
        }
    }

    public void ShowContinueUI()
    {
        // Marks the panel open before playing its open tween.
        isShowContinue_ = true;
        continueControl_.Play(true);
    }

    private void EnableButton()
    {
        bDisableButton_ = false;
    }
}
