/*
 * Shows one mail in a popup, asks the server to claim it on confirm, and on the reply applies the
 * reward locally, removes the mail and rebuilds the list through MailUIControl. SetMailInfo has to
 * run before ConfirmButton, because it stores the mail id and gain value that the click and the
 * reply handler read. It also registers this GameObject with the network manager's SetHandler
 * before any request is sent.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailReadPopup : MonoBehaviour 
{
	public GameUIManager gameUIManager_;
	public MailUIControl mailUIControl_;
	
	public UIPlayTween popupTween_;	
	public UIPlayTween backBlockFullTween_;	
	
	public UILabel titleText_;	
	public UILabel mailMsgText_;	
	public UILabel rewardText_;		
	public UILabel confirmButtonText_;		
	public GameObject confirmButton_;		
		
	/// <summary>
	/// Set by SetMailInfo; sent by ConfirmButton and removed from the global mail list by
	/// RecvMailGetSuccess.
	/// </summary>
	long selectedMailId_;
	/// <summary>
	/// The mail's gainValue_, later passed as the id to AddGettingGeneral and AddMyItem.
	/// </summary>
	int getGainId_;
	
	/// <summary>
	/// Click lock: set on a confirm click and cleared 0.5 s later by EnableButton.
	/// </summary>
	bool bDisableButton_;
		
    void Awake() 
	{ 
		confirmButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM);
		// Assigning null first drops any handler already on the listener, so ConfirmButton ends up
		// as the only click handler.
		UIEventListener.Get(confirmButton_).onClick = null;
		UIEventListener.Get(confirmButton_).onClick += ConfirmButton;
		bDisableButton_ = false;
	}
	
	public void SetMailInfo(MailInfo mailInfo, int mailType, int gainType, int gainValue, string strMsg)
	{
		selectedMailId_ = mailInfo.mailId_;
		getGainId_ = mailInfo.gainValue_;
		
		gameUIManager_.networkManager_.SetHandler(gameObject);
		
		// The title key is an offset from TEXT_MAIL_TYPE_EVENT_REWARD: mailType 1 uses that key
		// itself, and mailType 3 uses the key two past it.
		titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_TYPE_EVENT_REWARD + mailType - 1);
		
		mailMsgText_.textEx = strMsg;
		
		// Type 2 mail blanks the reward label. For any other type, gain type 0 leaves rewardText_
		// holding whatever it showed before.
		if(mailType != 2)
		{
			if(gainType != 0)
			{
				// Gain types 1 to 4 also replace the title with "amount word". They are neither 6
				// nor 7, so the else branch below writes the same text into rewardText_ as well.
				if(gainType == 1 ||
					gainType == 2 ||
					gainType == 3 ||
					gainType == 4
					)					
				{
					// The StringBuilder belongs to gameUIManager_ and is shared, so it is emptied
					// before every format.
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					titleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", mailInfo.gainValue_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_REWARD_GOLD + gainType - 1)).ToString();
				}
				// The reward word key is TEXT_MAIL_REWARD_GOLD + gainType - 1, so gainType 1 uses
				// that key and 7 uses the key six past it. Type 6 names an item, type 7 names a
				// general, and every other type shows the raw number.
				if(gainType == 6)
				{
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					rewardText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.GetItemName(mailInfo.gainValue_), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_REWARD_GOLD + gainType - 1)).ToString();
				}
				else if(gainType == 7)
				{
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					rewardText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.GetGeneralName(mailInfo.gainValue_), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_REWARD_GOLD + gainType - 1)).ToString();
				}
				else
				{
					gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
					rewardText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", mailInfo.gainValue_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_REWARD_GOLD + gainType - 1)).ToString();
				}
			}
		}
		else
		{
			rewardText_.text = string.Empty;
		}
		
		// For type 3 mail, mailMsg_ holds an achievement id as text, and a non-numeric message
		// throws in Convert.ToInt32. The achievement's name and description replace the title and
		// body, and the reward text is rebuilt, overriding the branch above.
		if(mailType == 3)
		{
			int achievementId = System.Convert.ToInt32(mailInfo.mailMsg_);

			gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
			titleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.achievementTable_g[achievementId].name_).ToString();
			
			gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
			mailMsgText_.textEx = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.achievementTable_g[achievementId].desc_).ToString();

			if(gainType == 6)
			{
				gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
				rewardText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.GetItemName(mailInfo.gainValue_), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_REWARD_GOLD + gainType - 1)).ToString();
			}
			else if(gainType == 7)
			{
				gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
				rewardText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.GetGeneralName(mailInfo.gainValue_), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_REWARD_GOLD + gainType - 1)).ToString();
			}
			else
			{
				gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
				rewardText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", mailInfo.gainValue_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIL_REWARD_GOLD + gainType - 1)).ToString();
			}
		}
		
		// Playing forward shows the popup and the full-screen blocker behind it.
		popupTween_.Play(true);
		backBlockFullTween_.Play(true);	
	}
	
	/// <summary>
	/// A result of 0 means success, and the popup closes whatever the result. A general or item db
	/// id above 0 in networkGetMailInfo_g marks that kind of reward as granted.
	/// </summary>
	public void RecvMailGetSuccess(int result)
	{
		if(result == 0)
		{
			gameUIManager_.myInfoManager_.UpdateCash();
			gameUIManager_.myInfoManager_.UpdateMoney();
			
			if(GlobalManager.Instance.networkGetMailInfo_g.generalDbId_ > 0)
			{
				gameUIManager_.gameFieldManager_.statusManager_.AddGettingGeneral(getGainId_, 
																				  GlobalManager.Instance.networkGetMailInfo_g.generalDbId_, 
																				  GlobalManager.Instance.networkGetMailInfo_g.generalClass_, 1, 0);			
			}
			if(GlobalManager.Instance.networkGetMailInfo_g.itemDbId_ > 0)
			{
				GlobalManager.Instance.AddMyItem(GlobalManager.Instance.networkGetMailInfo_g.itemDbId_, getGainId_);
			}
			
			// The mail is removed before SetMailList, so the rebuilt list no longer contains it.
			GlobalManager.Instance.RemoveMail(selectedMailId_);
			
			mailUIControl_.SetMailList();
		}
		
		popupTween_.Play(false);
		backBlockFullTween_.Play(false);	
	}
	
	/// <summary>
	/// Only sends the claim request. The popup stays open until RecvMailGetSuccess runs.
	/// </summary>
	public void ConfirmButton(GameObject button)
	{
		if(bDisableButton_)
		{
			return;
		}
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		gameUIManager_.networkManager_.SendMailGet(selectedMailId_);
	}
	
	/// <summary>
	/// Called by name through Invoke, so renaming it silently stops the unlock.
	/// </summary>
	private void EnableButton()
	{
		bDisableButton_ = false;
	}
}
