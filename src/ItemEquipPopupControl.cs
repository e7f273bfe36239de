/*
 * Shows a confirmation popup that compares a unit's stats before and after an item is equipped.
 * SetUnitInfo fills the card, the title and the stat rows, then plays both tweens forward to show
 * the popup. The confirm handler hides the popup and calls back into pReceiver_ to carry out the
 * equip, while the close handler only hides it. Every label is built in the StringBuilder owned by
 * gameUIManager_, which is emptied before each use so that no earlier text carries over.
 */
using UnityEngine;

public class ItemEquipPopupControl : MonoBehaviour
{
	public GameUIManager	gameUIManager_ = null;
	/// <summary>
	/// ConfirmButton calls OnEquipItem on this receiver, so it must be assigned before the confirm
	/// button can be clicked.
	/// </summary>
	public ItemFormationUIManager    pReceiver_ = null;

	public CardDeckControl		cardDeckControl_		= null;

	public GameObject			confirmButton_			= null;
	public GameObject			closeButton_			= null;

	public UIPlayTween			backTween_				= null;
	public UIPlayTween			popupTween_				= null;

	public UILabel				titleText_				= null;
	public UILabel				confirmButtonText_		= null;
	public UILabel				closeButtonText_		= null;
	/// <summary>
	/// SetUnitInfo writes entries 0 to 4 of abilityText_ and entries 0 to 3 of infoText_, so the
	/// arrays must be at least that long.
	/// </summary>
	public UILabel[]			abilityText_			= null;
	public UILabel[]			infoText_				= null;
	public UILabel				noticeText_				= null;


	void Start()
	{
		// Setting onClick to null first removes any delegate already attached, so the += that
		// follows leaves ConfirmButton as the only handler even if Start runs on a listener that
		// was wired before.
		UIEventListener.Get(confirmButton_).onClick = null;
		UIEventListener.Get(confirmButton_).onClick += ConfirmButton;

		UIEventListener.Get(closeButton_).onClick = null;
		UIEventListener.Get(closeButton_).onClick += CloseButton;

		// These three labels are set once here and do not change afterwards.
		confirmButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_WEAR);
		closeButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL);
		noticeText_.textEx = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_WEAR_CONFIRM);
	}

	/// <summary>
	/// Each stat row shows the oldUnitInfo value, then the localized arrow text, then the
	/// newUnitInfo value, so callers pass the stats before equipping first and the stats after
	/// equipping second.
	/// </summary>
	public void SetUnitInfo(UnitInfo newUnitInfo, UnitInfo oldUnitInfo, ItemInfo equipItemInfo)
	{
		cardDeckControl_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(newUnitInfo.id_), newUnitInfo.unitMaxGrade_);
		cardDeckControl_.SetCardUITextByDefalt(newUnitInfo);

		// Remove empties the shared builder; without it AppendFormat would add this label's text
		// to the end of the previous label's text.
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// The item type label is looked up at TEXT_ITEM_WEAPON plus itemType_, so the type text
		// ids must follow each other in itemType_ order. For example, name "Sword" with buildUp_ 3
		// gives "<type> Sword+3 <wear text>".
		titleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}+{2} {3}", 
		                                                              GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_WEAPON + equipItemInfo.itemType_),
		                                                              equipItemInfo.name_, 
		                                                              equipItemInfo.buildUp_, 
		                                                              GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_WEAR)
		                                                              ).ToString();

		// The five ability labels use text ids TEXT_SORT_TONG plus 0 to 4, and both totalAbility_
		// arrays must hold at least five values. For example, i = 2 with an old value of 40 and a
		// new value of 45 gives "<label> : 40 <arrow> 45".
		for(int i=0; i<5; i++)
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			abilityText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1} {2} {3}",
			                                                                  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TONG + i),
			                                                                  oldUnitInfo.totalAbility_[i],
			                                                                  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW),
			                                                                  newUnitInfo.totalAbility_[i]
			                                                                  ).ToString();
		}

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		infoText_[0].text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1} {2} {3}",
		                                                               GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_ATTACK_POINT),
		                                                               oldUnitInfo.attackPoint_,
		                                                               GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW),
		                                                               newUnitInfo.attackPoint_
		                                                               ).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// The three defense rows put a percent sign after both numbers, which the attack row does
		// not do.
		infoText_[1].text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}% {2} {3}%",
		                                                               GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_MELEE_DEFENSE),
		                                                               oldUnitInfo.meleDefensePoint_,
		                                                               GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW),
		                                                               newUnitInfo.meleDefensePoint_
		                                                               ).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		infoText_[2].text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}% {2} {3}%",
		                                                               GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RANGE_DEFENSE),
		                                                               oldUnitInfo.rangeDefensePoint_,
		                                                               GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW),
		                                                               newUnitInfo.rangeDefensePoint_
		                                                               ).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		infoText_[3].text = gameUIManager_.stringBuilder_.AppendFormat("{0} : {1}% {2} {3}%",
		                                                               GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_SKILL_DEFENSE),
		                                                               oldUnitInfo.skillDefensePoint_,
		                                                               GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RIGHT_ARROW),
		                                                               newUnitInfo.skillDefensePoint_
		                                                               ).ToString();




		// Playing forward shows the backdrop and the popup only after all the text has been filled
		// in.
		backTween_.Play(true);
		popupTween_.Play(true);
	}

	public void ConfirmButton(GameObject button)
	{
		// Play(false) runs the tweens in reverse to hide the popup. OnEquipItem is called right
		// after the hide starts and does not wait for the tween to finish.
		backTween_.Play(false);
		popupTween_.Play(false);

		pReceiver_.OnEquipItem();
	}

	public void CloseButton(GameObject button)
	{
		// Closing hides the popup without calling the receiver, so nothing is equipped.
		backTween_.Play(false);
		popupTween_.Play(false);
	}
}
