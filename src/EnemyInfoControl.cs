/*
 * Fills the enemy info popup from a UnitInfo and slides it in. The popup shows the card image and
 * card texts, name with level, attack and three defence values, up to three equipped item names,
 * and grade stars. isShow_ records whether SetUnitInfo last opened the popup or DismissUI last
 * closed it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyInfoControl : MonoBehaviour {

	public GameFieldUIManager fieldUIManager_;
	
	public UIPlayTween enemyInfoBox_;
	public CardDeckControl cardDeckControl_;
	public UILabel[] enemyInfoTexts_;
	public UISprite[] starImages_;

	public bool isShow_;

	// Use this for initialization
	void Awake ()
	{
		isShow_ = false;
	}

	/// <summary>
	/// A null unitInfo leaves the popup and isShow_ unchanged.
	/// </summary>
	public void SetUnitInfo(UnitInfo unitInfo)
	{
		if( unitInfo != null )
		{
			cardDeckControl_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitInfo.id_),
			                              (int)unitInfo.unitMaxGrade_);
			cardDeckControl_.SetCardUITextByEnemyInfo(unitInfo);

			// The string builder belongs to fieldUIManager_ and is shared, so it is cleared before
			// each label is built.
			fieldUIManager_.stringBuilder_.Remove(0, fieldUIManager_.stringBuilder_.Length);
			enemyInfoTexts_[0].text = fieldUIManager_.stringBuilder_.AppendFormat("{0}[Lv.{1}]", unitInfo.generalName_, unitInfo.level_).ToString();

			fieldUIManager_.stringBuilder_.Remove(0, fieldUIManager_.stringBuilder_.Length);
			enemyInfoTexts_[1].text = fieldUIManager_.stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_ATTACK_POINT), unitInfo.attackPoint_).ToString();
			
			fieldUIManager_.stringBuilder_.Remove(0, fieldUIManager_.stringBuilder_.Length);
			enemyInfoTexts_[2].text = fieldUIManager_.stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_SKILL_DEFENSE), unitInfo.skillDefensePoint_).ToString();
			
			fieldUIManager_.stringBuilder_.Remove(0, fieldUIManager_.stringBuilder_.Length);
			enemyInfoTexts_[3].text = fieldUIManager_.stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RANGE_DEFENSE), unitInfo.rangeDefensePoint_).ToString();
			
			fieldUIManager_.stringBuilder_.Remove(0, fieldUIManager_.stringBuilder_.Length);
			enemyInfoTexts_[4].text = fieldUIManager_.stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_MELEE_DEFENSE), unitInfo.meleDefensePoint_).ToString();

			// Equipment slot itemCount feeds label 5+itemCount, so labels 5 to 7 must exist. An id
			// of 0 or less clears the label, so no earlier unit's item is left showing.
			for( int itemCount = 0 ; itemCount < 3 ; itemCount++ )
			{
				if( unitInfo.equipItemIds_[itemCount] > 0 )
				{
					ItemInfo itemInfo = GlobalManager.Instance.GetItemInfo((int)unitInfo.equipItemIds_[itemCount]);
					fieldUIManager_.stringBuilder_.Remove(0, fieldUIManager_.stringBuilder_.Length);
					enemyInfoTexts_[5+itemCount].text = fieldUIManager_.stringBuilder_.AppendFormat("{0}{1}"
					                                                                                , GlobalScript.GetGradeColorStr(itemInfo.grade_)
					                                                                                , GlobalManager.Instance.GetItemName(unitInfo.equipItemIds_[itemCount])).ToString();
				}
				else
				{
					enemyInfoTexts_[5+itemCount].text = string.Empty;
				}
			}

			// All seven stars are hidden first, so a lower grade shown after a higher one leaves
			// no extra stars. unitGrade_ must not exceed the length of starImages_. Every shown
			// star uses the sprite name for the whole unit grade; for example, grade 3 shows stars
			// 0 to 2 with one shared sprite.
			for( int starCount = 0 ; starCount < 7 ; starCount++ )
			{
				starImages_[starCount].gameObject.SetActive(false);
			}
			
			for( int starCount = 0 ; starCount < unitInfo.unitGrade_ ; starCount++ )
			{
				starImages_[starCount].gameObject.SetActive(true);
				starImages_[starCount].spriteName = GlobalScript.GetGradeStarString((int)unitInfo.unitGrade_);
			}
			
			isShow_ = true;
			enemyInfoBox_.Play(true);
		}
	}
	
	public void DismissUI()
	{
		isShow_ = false;
		enemyInfoBox_.Play(false);
	}
}
