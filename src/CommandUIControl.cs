/*
 * Toggles battle auto-play from one button by writing isAutoPlay_ on the unit manager reached
 * through fieldUIManager_. While auto-play is on, an indicator sprite spins around the button.
 * Clicks are ignored before the battle starts, allowed only at tutorial step 3 during the
 * tutorial, and debounced for 1.5 s. DisableAutoPlay and EnableAutoPlay set the flag and the
 * indicator without a message or a command stop.
 */
using UnityEngine;

public class CommandUIControl : MonoBehaviour {

    public GameFieldUIManager fieldUIManager_ = null;

    public GameObject[] commandButton_ = null;

    public UILabel[] commandButtonText_ = null;

    public UISprite autoEnabledImage_ = null;

    private Vector3 autoEffectPosition_;

    private bool bDisableButton_ = false;

    void Awake()
    {
        bDisableButton_ = false;
    }

    void Start()
    {
        commandButtonText_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_COMMAND_AUTO);

        UIEventListener.Get(commandButton_[0]).onClick = null;
        UIEventListener.Get(commandButton_[0]).onClick += CommandAutoButton;
        // The pivot is captured once at Start; if the button moves later, the indicator still
        // circles the old point.
        autoEffectPosition_ = commandButton_[0].transform.position;
        autoEnabledImage_.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (fieldUIManager_.fieldManager_.unitManager_.isAutoPlay_)
        {
            // Turns -120 degrees per second about the z axis, one full turn every 3 s. Inside
            // FixedUpdate, Time.deltaTime is the fixed step.
            autoEnabledImage_.gameObject.transform.RotateAround(autoEffectPosition_, Vector3.forward, -120f * Time.deltaTime);
        }
    }

    public void DisableAutoPlay()
    {
        autoEnabledImage_.gameObject.SetActive(false);
        fieldUIManager_.fieldManager_.unitManager_.isAutoPlay_ = false;
    }

    public void EnableAutoPlay()
    {
        autoEnabledImage_.gameObject.SetActive(true);
        fieldUIManager_.fieldManager_.unitManager_.isAutoPlay_ = true;
    }

    public void CommandAutoButton(GameObject button)
    {
        if (false == fieldUIManager_.fieldManager_.bStart_)
        {
            return;
        }

        // Only step 3 passes during the tutorial. The step advances before the debounce check, so
        // a click during the 1.5 s lockout still moves the tutorial on without toggling.
        if (fieldUIManager_.bTurorial_)
        {
            if (fieldUIManager_.tutorialManager_.currentStep_ != 3)
            {
                return;
            }
        }


        if (fieldUIManager_.bTurorial_)
        {
            fieldUIManager_.tutorialManager_.NextStep();
        }

        if (bDisableButton_)
        {
            return;
        }

        // The lock is set before toggling, so repeated taps inside 1.5 s are dropped.
        bDisableButton_ = true;
        Invoke("EnableButton", 1.5f);

        if (fieldUIManager_.fieldManager_.bStart_)
        {
            if (fieldUIManager_.fieldManager_.unitManager_.isAutoPlay_)
            {
                autoEnabledImage_.gameObject.SetActive(false);
                fieldUIManager_.fieldManager_.unitManager_.isAutoPlay_ = false;
                // Turning auto-play off also stops the current unit commands and announces manual
                // mode in the center message queue.
                fieldUIManager_.fieldManager_.unitManager_.SetCommandStop();
                fieldUIManager_.battleMessageControl_.AddCenterBattleMessage(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_TOTAL_MANUEL));
            }
            else
            {
                autoEnabledImage_.gameObject.SetActive(true);
                fieldUIManager_.fieldManager_.unitManager_.isAutoPlay_ = true;
                // Turning auto-play on only sets the flag and shows the indicator, with no command
                // stop.
                fieldUIManager_.battleMessageControl_.AddCenterBattleMessage(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_TOTAL_AUTO));
            }
        }
    }

    private void EnableButton()
    {
        bDisableButton_ = false;
    }
}
