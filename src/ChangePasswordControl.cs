/*
 * Handles a password-change panel. Start binds the close and confirm buttons. Close reverses the
 * panel tween. Confirm shows an error popup if the new password is shorter than four characters;
 * otherwise it sends the old and new label text to the network manager.
 */
using UnityEngine;

public class ChangePasswordControl : MonoBehaviour {

    public GameUIManager gameUIManager_ = null;

    public PopupControl popupControl_ = null;

    public UILabel oldPasswordText_ = null;

    public UILabel newPasswordText_ = null;

    public UILabel passwordTitleText_ = null;

    public UIPlayTween changerPasswordTween_ = null;

    public GameObject closeButtonObj_ = null;

    public GameObject confirmButtonObj_ = null;
    void Start()
    {
        // Setting onClick to null before += leaves exactly one handler on each button.
        UIEventListener.Get(closeButtonObj_).onClick = null;
        UIEventListener.Get(closeButtonObj_).onClick += CloseButtonObj;

        UIEventListener.Get(confirmButtonObj_).onClick = null;
        UIEventListener.Get(confirmButtonObj_).onClick += ConfirmButtonObj;
    }

    void Update()
    {

    }

    public void ConfirmButtonObj(GameObject button)
    {
        // Length counts UTF-16 characters of the label text as it stands. For example, "abc" (3)
        // shows the popup and "abcd" is sent.
        if (newPasswordText_.text.Length < 4)
        {
            // The popup's confirm callback, OnConfirmButton, does nothing, so the panel stays open
            // for another attempt.
            popupControl_.SetShowPopup(
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_SYSTEM_ERROR),
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_CHANGEPASSWORD),
                gameObject,
                true,
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
                GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
                "OnConfirmButton",
                "OnCancelButton"
            );
        }
        else
        {
            gameUIManager_.networkManager_.SendChangePassword(oldPasswordText_.text, newPasswordText_.text);
        }
    }

    public void CloseButtonObj(GameObject button)
    {
        // Playing the panel tween in reverse closes it.
        changerPasswordTween_.Play(false);
    }

    public void OnConfirmButton()
    {
    }
}
