/*
 * Plays the result sequence for a general build-up. SetEventInfo fills the card, the name and the
 * build-up labels, shows the spent item, spawns a success or failure effect and opens the panel.
 * Timed Invokes run the item tween at 1 s and the result text at 1.2 s, and the result text also
 * enables the back button. BackButton destroys the effect, closes the panel and calls
 * EndBuildUpEvent.
 */
using UnityEngine;

public class GeneralBuildUpEventControl : MonoBehaviour {

	public GameUIManager gameUIManager_;
	public GeneralBuildUpUIControl buildUpUIControl_;
	
	public CardDeckControl generalCardDeck_;
	public GameObject backButton_;
	public GameObject[] getCardEffect_;
	public GameObject getCardEffectObj_;

	public UILabel successText_;
	public UILabel generalNameText_;
	public UILabel buildUpText_;
	public UILabel spendItemNameText_;

	public UISprite spendItemImage_;
	public UISprite spendItemEdgeImage_;
	
	public UIPlayTween generalBuildUpEventTween_;
	public UIPlayTween successTextTween_;
	public UIPlayTween itemSpendTween_;

	private UnitInfo currentUnitInfo_;
	/// <summary>
	/// Stays false until the result text appears, so the back button does nothing during the
	/// sequence.
	/// </summary>
	private bool bBackButton_;
	private Vector3 originPosition_ = new Vector3 (0f, 10f, 0f);

	private bool bSuccess_;

	// Use this for initialization
	void Start () {
		bBackButton_ = false;
		UIEventListener.Get(backButton_).onClick = null;
		UIEventListener.Get(backButton_).onClick += BackButton;
	}

	public void SetEventInfo(UnitInfo unitInfo, bool bSuccess) {
		bSuccess_ = bSuccess;
		generalCardDeck_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitInfo.id_), unitInfo.unitMaxGrade_);
		generalNameText_.text = unitInfo.generalName_;
		successText_.text = string.Empty;
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// A build-up count of 3 reads "+3 ▶ +4".
		buildUpText_.text = gameUIManager_.stringBuilder_.AppendFormat("+{0} ▶ +{1}", unitInfo.generalUpCnt_, unitInfo.generalUpCnt_+1).ToString();

		spendItemImage_.gameObject.SetActive(true);
		spendItemEdgeImage_.gameObject.SetActive(true);
		spendItemNameText_.gameObject.SetActive(true);
		ItemInfo itemInfo = GlobalManager.Instance.GetItemInfo(20022);
		spendItemNameText_.text = itemInfo.name_;

		// The result text starts 0.2 s after the item tween.
		float duration = 1f;
		Invoke ("PlayGeneralSpendSlot", duration);
		duration += 0.2f;
		Invoke ("PlaySuccessText", duration);

		generalBuildUpEventTween_.Play(true);
		if (bSuccess) {
			// Effect 0 is for success and effect 1 for failure; the instance is kept so BackButton
			// can destroy it.
			getCardEffectObj_ = Instantiate (getCardEffect_[0], new Vector3 (0f, 0.25f, 0f), Quaternion.identity) as GameObject;
		}
		else {
			getCardEffectObj_ = Instantiate (getCardEffect_[1], new Vector3 (0f, 0.25f, 0f), Quaternion.identity) as GameObject;
		}
	}

	void PlayGeneralSpendSlot() {
		itemSpendTween_.Play (true);
	}

	void PlaySuccessText() {
		if (bSuccess_)
			successText_.text = GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_BUILD_UP_SUCCESS);
		else
			successText_.text = GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_BUILD_UP_FAIL);
		successTextTween_.Play (true);
		EnableBackButton ();
	}

	private void EnableBackButton(){
		bBackButton_ = true;
	}
		
	public void BackButton(GameObject button) {
		if (bBackButton_) {
			// Cleared first so a second click during the closing tween does nothing.
			bBackButton_ = false;
			if (getCardEffectObj_) {
				Destroy(getCardEffectObj_);
				getCardEffectObj_ = null;
			}
			generalBuildUpEventTween_.Play(false);
			buildUpUIControl_.EndBuildUpEvent();
		}
	}
}
