/*
 * Plays the class change result scene for one unit. SetEventInfo fills in the card, the name and
 * the old ▶ new class text, shows the spent class icon, and spawns a success or failure effect
 * object. It also schedules two steps with Invoke: the spend slot tween at 1.0 s and the result
 * text at 1.2 s. The back button is ignored until the result text appears. After that it destroys
 * the effect, closes the scene and hands control back through
 * classChangeUIControl_.EndBuildUpEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClassChangeEventControl : MonoBehaviour {
	public GameUIManager	gameUIManager_;

	public ClassChangeUIControl classChangeUIControl_;
	public CardDeckControl	generalCardDeck_;	

	public GameObject		backButton_;

	public GameObject[]		getCardEffect_;
	public GameObject		getCardEffectObj_;

	public UILabel			successText_;
	public UILabel			generalNameText_;
	public UILabel			classText_;
	public UILabel			spendClassNameText_;

	public UISprite			spendClassImage_;

	public UIPlayTween		classChangeEventTween_;
	public UIPlayTween		successTextTween_;

	public UIPlayTween		itemSpendTween_;

	private UnitInfo		currentUnitInfo_;

	private bool			bBackButton_;
	private bool			bSuccess_;

	private Vector3			originPosition_ = new Vector3((float)0.0, (float)10.0, (float)0.0);

	void Start()
	{
		// Back clicks do nothing until PlaySuccessText sets this flag.
		bBackButton_		= false;
		UIEventListener.Get(backButton_).onClick			= null;
		UIEventListener.Get(backButton_).onClick			+= BackButton;
	}

	public void SetEventInfo(UnitInfo unitInfo, bool bSuccess, int targetClass)
	{
		bSuccess_ = bSuccess;

		generalCardDeck_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitInfo.id_), unitInfo.unitMaxGrade_);
		generalNameText_.text		= unitInfo.generalName_;

		successText_.text				= string.Empty;

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);

		// When both max grade and grade are at least 6, the target class text is read 5 ids
		// further along, so targetClass 2 reads TEXT_CLASS_SOLDIER + 7 instead of + 2. The current
		// class reads unitClass_ - 1, which offsets unitClass_ by one compared with targetClass.
		if(unitInfo.unitMaxGrade_ >= 6 && unitInfo.unitGrade_ >= 6)
		{
			classText_.text		= gameUIManager_.stringBuilder_.AppendFormat("{0} ▶ {1}",
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + unitInfo.unitClass_ - 1),
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + targetClass + 5)).ToString();
		}
		else
		{
			classText_.text		= gameUIManager_.stringBuilder_.AppendFormat("{0} ▶ {1}",
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + unitInfo.unitClass_ - 1),
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + targetClass)).ToString();
		}

		// 비용 시작
		spendClassImage_.gameObject.SetActive(true);
		spendClassNameText_.gameObject.SetActive(true);

		// The icon takes targetClass + 1, while the name text uses targetClass directly.
		spendClassImage_.spriteName	= GlobalScript.GetClassIconString(targetClass + 1);
		spendClassNameText_.text	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + targetClass);

		float originTime		= 1.0f;

		// Delays count from this call: the spend slot plays at 1.0 s and the result text 0.2 s
		// later, at 1.2 s.
		Invoke("PlayGeneralSpendSlot", originTime);
		originTime				= originTime + 0.2f;

		Invoke("PlaySuccessText", originTime);

		classChangeEventTween_.Play(true);

		// The effect is placed in world space, using index 0 for success and 1 for failure. It is
		// kept so BackButton can destroy it.
		if(bSuccess == true)
			getCardEffectObj_ = Instantiate(getCardEffect_[0], new Vector3((float)0.0, (float)0.25, (float)0.0), Quaternion.identity) as GameObject;
		else
			getCardEffectObj_ = Instantiate(getCardEffect_[1], new Vector3((float)0.0, (float)0.25, (float)0.0), Quaternion.identity) as GameObject;
	}

	void PlayGeneralSpendSlot()
	{
		itemSpendTween_.Play(true);
	}

	void PlaySuccessText()
	{
		if(bSuccess_ == true)
			successText_.text	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_CHANGE_SUCCESS);
		else
			successText_.text	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_CHANGE_FAIL);
		
		successTextTween_.Play(true);

		EnableBackButton();
	}

	void EnableBackButton()
	{
		bBackButton_		= true;
	}

	public void BackButton(GameObject button)
	{
		if(bBackButton_ == false)
			return;
		
		// Clearing the flag at once makes a second click during closing do nothing.
		bBackButton_		= false;

		if(getCardEffectObj_)
		{
			Destroy(getCardEffectObj_);
			getCardEffectObj_ = null;
		}

		classChangeEventTween_.Play(false);

		classChangeUIControl_.EndBuildUpEvent();
	}
}
