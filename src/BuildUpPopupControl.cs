/*
 * Shows the result of a unit upgrade. SetUnitInfo draws the upgraded unit's card and a title with
 * its name and + count. It then writes old and new values for five ability scores, attack and
 * three defense percentages, and plays the backdrop and popup tweens forward. ConfirmButton plays
 * both tweens backwards to hide the popup. Every label is built in the GameUIManager's shared
 * StringBuilder, which is cleared before each use.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildUpPopupControl : MonoBehaviour {
	public GameUIManager	gameUIManager_;

	public CardDeckControl	cardDeckControl_;

	public GameObject		confirmButton_;
	
	public UIPlayTween		backTween_;
	public UIPlayTween		popupTween_;

	public UILabel			titleText_;
	
	public UILabel			confirmButtonText_;

	public UILabel[]		abilityText_;
	public UILabel[]		infoText_;

	void Start()
	{
		// Resetting onClick first leaves ConfirmButton as the only handler.
		UIEventListener.Get(confirmButton_).onClick			= null;
		UIEventListener.Get(confirmButton_).onClick			+= ConfirmButton;

		confirmButtonText_.text	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM);
	}

	/// <summary>
	/// Both infos are read without null checks. Each totalAbility_ array and abilityText_ need at
	/// least five entries, and infoText_ needs four.
	/// </summary>
	public void SetUnitInfo(UnitInfo currentUnitInfo, UnitInfo oldUnitInfo)
	{
		cardDeckControl_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(currentUnitInfo.id_), currentUnitInfo.unitMaxGrade_);
		cardDeckControl_.SetCardUITextByDefalt(	currentUnitInfo);

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		titleText_.text			= gameUIManager_.stringBuilder_.AppendFormat("{0} +{1} {2}",
			currentUnitInfo.generalName_, currentUnitInfo.generalUpCnt_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_SUCCESS)).ToString();

		// Ability i is labeled by local text TEXT_SORT_TONG + i, so i = 3 reads the id three past
		// TEXT_SORT_TONG. The old and new totals sit on either side of the arrow text.
		for(int i=0; i<5; i++)
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			abilityText_[i].text	= gameUIManager_.stringBuilder_.AppendFormat("{0} : {1} {2} {3}",
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TONG + i), oldUnitInfo.totalAbility_[i], GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW), currentUnitInfo.totalAbility_[i]).ToString();
		}

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		infoText_[0].text		= gameUIManager_.stringBuilder_.AppendFormat("{0} : {1} {2} {3}",
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_ATTACK_POINT), oldUnitInfo.attackPoint_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW), currentUnitInfo.attackPoint_).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// Defense values get a literal % after both numbers, while attack is shown as a plain
		// number.
		infoText_[1].text		= gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}% {2} {3}%",
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_MELEE_DEFENSE), oldUnitInfo.meleDefensePoint_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW), currentUnitInfo.meleDefensePoint_).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		infoText_[2].text		= gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}% {2} {3}%",
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RANGE_DEFENSE), oldUnitInfo.rangeDefensePoint_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW), currentUnitInfo.rangeDefensePoint_).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		infoText_[3].text		= gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}% {2} {3}%",
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_SKILL_DEFENSE), oldUnitInfo.skillDefensePoint_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW), currentUnitInfo.skillDefensePoint_).ToString();

		// The backdrop and popup open as a pair, and ConfirmButton closes the same pair.
		backTween_.Play(true);
		popupTween_.Play(true);
	}

	public void ConfirmButton(GameObject button)
	{
		backTween_.Play(false);
		popupTween_.Play(false);
	}
}
