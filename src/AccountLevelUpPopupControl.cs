/*
 * Shows the account level-up popup after a quest result. Start wires the close button and fills
 * the fixed localized labels. SetLevelUpInfo plays the popup in and writes the before and after
 * cost and stamina lines. It then commits the new level and stamina to the shared avatar info.
 * CloseButton notifies the result manager and plays both tweens back out. The "before" values come
 * from myAvatarInfo_g.level_, so SetLevelUpInfo must read them before it overwrites that level
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;


public class AccountLevelUpPopupControl : MonoBehaviour
{
	public GameUIManager gameUIManager_;
	public ResultUIManager resultUIManager_;
	public GameObject closeButton_;
	public UIPlayTween backTween_;
	public UIPlayTween popupTween_;
	
	public UILabel titleText_;
	public UILabel levelDescText_;
	public UILabel costText_;
	public UILabel staminaText_;
	public UILabel restoreText_;
	public UILabel closeButtonText_;
	
	void Start()
	{
		// Assigning null first drops any handler already on the listener, so CloseButton is the
		// only click handler.
		UIEventListener.Get(closeButton_).onClick = null;
		UIEventListener.Get(closeButton_).onClick += CloseButton;
		
		closeButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM);
		titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACCOUNT_UP_POPUP_TITLE);
		restoreText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACCOUNT_UP_RESTORE_STAMINA);
	}
	
	public void SetLevelUpInfo()
	{
		popupTween_.Play(true);
		
		// The string builder belongs to GameUIManager and is shared, so it is emptied before each
		// format to keep earlier text out.
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		levelDescText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.networkQuestResultInfo_g.level_ , GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACCOUNT_UP_LEVEL)).ToString();
		
		// The old row has to be fetched here, before the level assignment below replaces
		// myAvatarInfo_g.level_ with the new one.
		AccountInfo myAccountInfo = GlobalManager.Instance.accountTable_g[GlobalManager.Instance.myAvatarInfo_g.level_];
		AccountInfo accountInfo = GlobalManager.Instance.accountTable_g[GlobalManager.Instance.networkQuestResultInfo_g.level_];
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// For example, an old cost of 10 and a new cost of 12 give "10 <cost> <arrow> 12 <cost>";
		// the stamina line below uses the same pattern.
		costText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1} {2} {3} {4}", myAccountInfo.cost_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACCOUNT_UP_COST), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW), accountInfo.cost_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACCOUNT_UP_COST)).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		staminaText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1} {2} {3} {4}", myAccountInfo.stamina_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_STAMINA), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW), accountInfo.stamina_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_STAMINA)).ToString();
		
		// Stamina is set to the new level's table value rather than added to the current amount.
		GlobalManager.Instance.myAvatarInfo_g.stamina_ = accountInfo.stamina_;
		GlobalManager.Instance.myAvatarInfo_g.level_ = GlobalManager.Instance.networkQuestResultInfo_g.level_;
		gameUIManager_.myInfoManager_.UpdateMyStamina(0, GlobalManager.Instance.myAvatarInfo_g.stamina_);
		
		backTween_.Play(true);
	}
	
	public void CloseButton(GameObject button)
	{
		// The result manager is notified before the tweens reverse.
		resultUIManager_.OnCloseLevelUpPopup();
		backTween_.Play(false);
		popupTween_.Play(false);
	}
}
