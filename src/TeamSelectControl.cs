/*
 * Shows five team slots and reports the one picked to whichever object opened the panel.
 * SetTeamSelectUI stores that receiver, labels each slot by the first general of the matching
 * world or normal formation (chosen by gameUIManager_.bWorldBattleState_) and plays the tweens
 * forward. A slot click sends OnTeamSelect with the slot index to the receiver and plays the
 * tweens backward.
 */
using UnityEngine;

public class TeamSelectControl : MonoBehaviour 
{
	public GameUIManager gameUIManager_;
	/// <summary>
	/// Set by SetTeamSelectUI; if it is null, a click still hides the panel but reports no slot.
	/// </summary>
	public GameObject pReceiver_;

	public GameObject[] teamSlotButton_;
	public UILabel[] teamSlotButtonText_;
	public UILabel titleText_;
	public UILabel noticeText_;

	public UIPlayTween teamSelectTween_;
	public UIPlayTween backTween_;

	// Use this for initialization
	void Start () 
	{
		titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_SELECT_CHANGE_DESC);
		noticeText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_SELECT_CHANGE_NOTICE);

		for (int i = 0; i < 5; ++i)
		{
			UIEventListener.Get(teamSlotButton_[i]).onClick = null;
		}

		UIEventListener.Get(teamSlotButton_[0]).onClick += TeamSelect1Button;
		UIEventListener.Get(teamSlotButton_[1]).onClick += TeamSelect2Button;
		UIEventListener.Get(teamSlotButton_[2]).onClick += TeamSelect3Button;
		UIEventListener.Get(teamSlotButton_[3]).onClick += TeamSelect4Button;
		UIEventListener.Get(teamSlotButton_[4]).onClick += TeamSelect5Button;
	}

	public void SetTeamSelectUI(GameObject pReceiver)
	{
		pReceiver_ = pReceiver;

		for (int i = 0; i < 5; ++i)
		{
			// The first general id of a formation stands for the whole team; when no unit info is
			// found for it, the slot is labelled as a new corps.
			long generalDbId = 0;

			if (gameUIManager_.bWorldBattleState_ == true)
			{
				generalDbId = GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[i].generalDbIds_[0];
			}
			else
			{
				generalDbId = GlobalManager.Instance.myAvatarInfo_g.teamFormations_[i].generalDbIds_[0];
			}

			UnitInfo unitInfo = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);

			if (unitInfo != null)
			{	
				// Slots are shown one-based: i = 0 prints 1 followed by the count text.
				int index = i + 1;
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);

				// [-] closes an NGUI colour tag, so the grade colour ends after the general name.
				teamSlotButtonText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("{0}{1} {2}{3}[-] {4} {5}", 
					index, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NUMBER_CNT), 
					GlobalScript.GetGradeColorStr(unitInfo.unitMaxGrade_), unitInfo.generalName_, 
					GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_SELECT_CORPS), 
					GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_START)).ToString();
			}
			else
			{
				int index = i + 1;
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);

				teamSlotButtonText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("{0}{1} {2} {3} {4}", 
					index, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NUMBER_CNT), 
					GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_SELECT_NEW_CORPS), 
					GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_SELECT_CORPS), 
					GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SUPPORT_FRIEND_START)).ToString();
			}
		}

		teamSelectTween_.Play(true);
		backTween_.Play(true);
	}

	public void TeamSelect1Button(GameObject button)
	{
		SetTeamSelect(0);
	}

	public void TeamSelect2Button(GameObject button)
	{
		SetTeamSelect(1);
	}

	public void TeamSelect3Button(GameObject button)
	{
		SetTeamSelect(2);
	}

	public void TeamSelect4Button(GameObject button)
	{
		SetTeamSelect(3);
	}

	public void TeamSelect5Button(GameObject button)
	{
		SetTeamSelect(4);
	}

	/// <summary>
	/// slotIndex is zero-based, 0 to 4, and reaches the receiver's OnTeamSelect through
	/// SendMessage.
	/// </summary>
	private void SetTeamSelect(int slotIndex)
	{
		if (pReceiver_ != null)
		{
			pReceiver_.SendMessage("OnTeamSelect", slotIndex);
		}

		teamSelectTween_.Play(false);
		backTween_.Play(false);
	}
}
