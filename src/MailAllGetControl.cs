/*
 * Shows the summary popup after all mail is collected at once. Awake sets the fixed texts and
 * binds the confirm button; ShowAllGetUI fills eight reward lines from the gain totals in
 * GlobalManager and plays the popup and full-screen blocker tweens. Confirm drops this object's
 * network handler role, requests fresh world info and closes the popup 0.2 s later.
 */
using UnityEngine;

public class MailAllGetControl : MonoBehaviour {
	public GameUIManager	gameUIManager_;

	public MailUIControl 	mailUIControl_;

	public UIPlayTween		popupTween_;
	public UIPlayTween		backBlockFullTween_;
	public UILabel			titleText_;
	public UILabel			descText_;
	/// <summary>
	/// Needs at least eight labels, because ShowAllGetUI writes indexes 0 through 7.
	/// </summary>
	public UILabel[]		rewardText_;
	public UILabel			confirmButtonText_;

	public GameObject		confirmButton_;

	void Awake () {
		confirmButtonText_.text		= GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_CONFIRM);

		// Setting onClick to null before adding leaves a single ConfirmButton handler on the
		// button.
		UIEventListener.Get( confirmButton_ ).onClick = null;                           
		UIEventListener.Get( confirmButton_ ).onClick += ConfirmButton;


		titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_ALL_GET);
		descText_.text	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_ALL_GET_DESC_EX);
	}

	public void ShowAllGetUI () {
		// The shared builder is emptied before each line, since AppendFormat would otherwise add
		// onto the previous line's text.
		gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
		// Each line reads as label, colon, value; for example, a label L and a total of 300 give
		// "L : 300".
		rewardText_[0].text = gameUIManager_.stringBuilder_.AppendFormat ("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_ALL_GET_REWARD_1), GlobalManager.Instance.networkGainCash_g).ToString ();

		gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
		rewardText_[1].text = gameUIManager_.stringBuilder_.AppendFormat ("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_ALL_GET_REWARD_2), GlobalManager.Instance.networkGainMoney_g).ToString ();

		gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
		rewardText_[2].text = gameUIManager_.stringBuilder_.AppendFormat ("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_ALL_GET_REWARD_3), GlobalManager.Instance.networkGainFriendPoint_g).ToString ();

		gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
		rewardText_[3].text = gameUIManager_.stringBuilder_.AppendFormat ("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_ALL_GET_REWARD_4), GlobalManager.Instance.networkGainDraw_g).ToString ();

		gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
		rewardText_[4].text = gameUIManager_.stringBuilder_.AppendFormat ("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_ALL_GET_REWARD_5), GlobalManager.Instance.networkGainItemCnt_g).ToString ();

		gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
		rewardText_[5].text = gameUIManager_.stringBuilder_.AppendFormat ("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_ALL_GET_REWARD_6), GlobalManager.Instance.networkGainGeneralCnt_g).ToString ();

		gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
		rewardText_[6].text = gameUIManager_.stringBuilder_.AppendFormat ("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_ALL_GET_REWARD_7), GlobalManager.Instance.networkGainFreeStaminaCnt_g).ToString ();

		gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
		rewardText_[7].text = gameUIManager_.stringBuilder_.AppendFormat ("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_ALL_GET_REWARD_8), GlobalManager.Instance.networkGainHighDrawCnt_g).ToString ();

		// The blocker tween plays together with the popup and is reversed with it in ClosePopup.
		popupTween_.Play (true);
		backBlockFullTween_.Play(true);
	}

	public void ConfirmButton (GameObject button) {
		// No network handler is registered when the world info request is sent.
		gameUIManager_.networkManager_.SetHandler (null);
		gameUIManager_.networkManager_.SendWorldMyInfo ();

		// The popup closes 0.2 s after the request is sent.
		Invoke ("ClosePopup", 0.2f);
	}

	void ClosePopup () {
		popupTween_.Play(false);
		backBlockFullTween_.Play(false);
	}
}
