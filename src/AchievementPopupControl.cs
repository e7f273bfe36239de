/*
 * Toast-style popup that shows either an achievement's name, description and reward (SetPopupInfo)
 * or a world message (SetWorldMsg). Each plays it in and schedules DismissUI to play it out after
 * 3 seconds, unless the confirm button closes it first. CancelInvoke in SetPopupInfo and in the
 * confirm handler stops a pending dismiss, so an earlier timer does not close a newer popup early.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementPopupControl : MonoBehaviour
{
	public GameUIManager gameUIManager_;
	public GameObject confirmButton_;
	public UIPlayTween popupTween_;
	
	public UILabel titleText_;
	public UILabel mailMsgText_;
	public UILabel rewardText_;
	
	void Start()
	{
		UIEventListener.Get(confirmButton_).onClick = null;
		UIEventListener.Get(confirmButton_).onClick += OnConfirmButton;
	}
	
	public void SetPopupInfo(int achievementId)
	{
		// An unknown id returns before anything changes, leaving any current popup and its timer
		// as they are.
		if( GlobalManager.Instance.achievementTable_g.ContainsKey( achievementId ) == false )
			return;
		
		CancelInvoke();
		
		AchievementInfo info = GlobalManager.Instance.achievementTable_g[achievementId];
		
		titleText_.text = info.name_;
		mailMsgText_.text = info.desc_;
		
		// The label index is TEXT_MAIL_REWARD_GOLD offset by rewardType_ - 1, so type 1 uses
		// TEXT_MAIL_REWARD_GOLD itself and type 6 uses the fifth entry after it. Types 6 and 7
		// show the item or general name instead of the raw value.
		if(info.rewardType_ == 6)
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			rewardText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.GetItemName(info.rewardValue_), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_REWARD_GOLD + info.rewardType_ - 1) ).ToString();
		}
		else if(info.rewardType_ == 7)
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			rewardText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.GetGeneralName(info.rewardValue_), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_REWARD_GOLD + info.rewardType_ - 1) ).ToString();
		}
		else
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			rewardText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", info.rewardValue_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_REWARD_GOLD + info.rewardType_ - 1) ).ToString();
		}
		
		popupTween_.Play(true);
		
		Invoke("DismissUI", 3f);
	}
	
	public void SetWorldMsg(string strMsg)
	{
		titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD);
		mailMsgText_.textEx = strMsg;
		
		rewardText_.text = string.Empty;
		
		popupTween_.Play(true);
		
		Invoke("DismissUI", 3f);
	}
	
	public void OnConfirmButton(GameObject button)
	{
		// Stops the scheduled DismissUI so the close tween is not replayed later.
		CancelInvoke();
		popupTween_.Play(false);
	}
	
	private void DismissUI()
	{
		popupTween_.Play(false);
	}
}
