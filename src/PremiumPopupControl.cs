/*
 * Drives the premium purchase popup. Start wires the three buy buttons and the close button and
 * fills every label with localized text, and ShowPremiumUI plays the show tweens. A buy click
 * opens a confirm popup, which is given this component's method names as strings. A confirm sets
 * this object as the network handler and sends the purchase index. RecvPremiumBuySuccess refreshes
 * the player's cash, premium time and cost, then hides the popup. All four button handlers share
 * one flag that ignores clicks for half a second after any of them fires.
 */
using UnityEngine;

public class PremiumPopupControl : MonoBehaviour {
	public GameUIManager gameUIManager_ = null;
	public PopupControl popupControl_ = null;

	public GameObject[] buyButtons_;
	public GameObject closeButton_;

	public UIPlayTween premiumUITween_;
	public UIPlayTween backTween_;

	public UILabel titleText_;
	public UILabel noticeText_;
	public UILabel closeButtonText_;
	public UILabel[] buyButtonText1_;
	public UILabel[] buyButtonText2_;
	public UILabel[] buyButtonText3_;
	public UILabel[] infoTexts_;
	
	/// <summary>
	/// Shared by the buy and close handlers; while it is true every click is ignored, and
	/// EnableButton clears it 0.5 seconds after it is set.
	/// </summary>
	private bool bDisableButton_ = false;
	
	void Start () {
		bDisableButton_ = false;

		// 프리미엄 버튼들. 하루, 일주일, 한달.
		UIEventListener.Get(buyButtons_[0]).onClick = null;
        // Assigning null first drops any delegate already on the listener, so the button ends up
        // with only this handler; indexes 0, 1 and 2 are the one-day, seven-day and thirty-day
        // buttons.
        UIEventListener.Get(buyButtons_[0]).onClick += this.Buy1DayButton;
		UIEventListener.Get(buyButtons_[1]).onClick = null;
        UIEventListener.Get(buyButtons_[1]).onClick += this.Buy7DayButton;
		UIEventListener.Get(buyButtons_[2]).onClick = null;
        UIEventListener.Get(buyButtons_[2]).onClick += this.Buy30DayButton;

		// 닫기 버튼.
		UIEventListener.Get(closeButton_).onClick = null;
        UIEventListener.Get(closeButton_).onClick += this.CloseButton;

		// 제목과 공지사항.
		titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM);
		noticeText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_NOTICE);

		// 혜택 정보 텍스트.
		for (int i = 0; i < 4; ++i) {
			// Text ids are consecutive from TEXT_SHOP_PREMIUM_INFO_TEXT_1, so infoTexts_ needs at
			// least four labels and the fourth reads the id three past the first.
			infoTexts_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_INFO_TEXT_1 + i);
		}

		// 구입 텍스트.
		for (int i = 0; i < 3; ++i) {
			buyButtonText3_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_BUY);
		}

		// 버튼에 표시될 일수와 가격.
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		buyButtonText1_[0].text = gameUIManager_.stringBuilder_.AppendFormat("1{0} 5{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DAY_COUNT), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD)).ToString();		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		buyButtonText1_[1].text = gameUIManager_.stringBuilder_.AppendFormat("7{0} 30{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DAY_COUNT), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD)).ToString();
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		buyButtonText1_[2].text = gameUIManager_.stringBuilder_.AppendFormat("30{0} 100{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DAY_COUNT), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD)).ToString();
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// Second line of each button: the localized item text followed by the days added, +1, +7
		// or +30, matching the first line's day count.
		buyButtonText2_[0].text = gameUIManager_.stringBuilder_.AppendFormat("{0} +1", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_ITEM)).ToString();
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		buyButtonText2_[1].text = gameUIManager_.stringBuilder_.AppendFormat("{0} +7", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_ITEM)).ToString();
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		buyButtonText2_[2].text = gameUIManager_.stringBuilder_.AppendFormat("{0} +30", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_ITEM)).ToString();
	}
	
	// 프리미엄 UI 화면 보여주기.
	public void ShowPremiumUI() {
		premiumUITween_.Play(true);
		backTween_.Play(true);
	}
		
	public void Buy1DayButton(GameObject button) {
        if (bDisableButton_)
            return;

        bDisableButton_ = true;
        // Invoke finds EnableButton by name, so renaming that method leaves the flag set for good;
        // the popup below receives this object and "OnBuy1Confirm" and "OnBuyCancel" as strings,
        // which must stay in step with those method names.
        Invoke("EnableButton", 0.5f);

		// 구입 확인 팝업.
		popupControl_.SetShowPopup(
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM),
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_BUY_CONFIRM_1),
			this.gameObject, false,
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
			"OnBuy1Confirm", "OnBuyCancel");		
	}

	public void Buy7DayButton(GameObject button) {
        if (bDisableButton_)
            return;

        bDisableButton_ = true;
        // Same debounce and popup as the one-day button, with the second confirm text and
        // OnBuy7Confirm.
        Invoke("EnableButton", 0.5f);

		// 구입 확인 팝업.
		popupControl_.SetShowPopup(
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM),
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_BUY_CONFIRM_2),
			this.gameObject, false,
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
			"OnBuy7Confirm", "OnBuyCancel");		
	}	

	public void Buy30DayButton(GameObject button) {
        if (bDisableButton_)
            return;

        bDisableButton_ = true;
        // Same debounce and popup again, with the third confirm text and OnBuy30Confirm.
        Invoke("EnableButton", 0.5f);

		// 구입 확인 팝업.
		popupControl_.SetShowPopup(
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM),
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_BUY_CONFIRM_3),
			this.gameObject, false,
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL),
			"OnBuy30Confirm", "OnBuyCancel");		
	}		
	
	/// <summary>
	/// The handler is set before the request is sent; 0 selects the one-day option, while 1 and 2
	/// below select the seven- and thirty-day ones.
	/// </summary>
	public void OnBuy1Confirm() {
		// 구입 요청.
		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		gameUIManager_.networkManager_.SendPremiumBuy(0);
	}

	public void OnBuy7Confirm() {
		// 구입 요청.
		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		gameUIManager_.networkManager_.SendPremiumBuy(1);
	}

	public void OnBuy30Confirm() {
		// 구입 요청.
		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		gameUIManager_.networkManager_.SendPremiumBuy(2);
	}
	
	public void OnBuyCancel() {
	}
	
	// 구입 성공.
	public void RecvPremiumBuySuccess() {
		gameUIManager_.myInfoManager_.UpdateCash();
		gameUIManager_.myInfoManager_.SetPremiumTime();
		// Sets the avatar's cost to the maximum for its current level, then plays both tweens in
		// reverse to close the popup.
		GlobalManager.Instance.myAvatarInfo_g.cost_ = GlobalManager.Instance.GetAccountMaxCost(GlobalManager.Instance.myAvatarInfo_g.level_);
		premiumUITween_.Play(false);
		backTween_.Play(false);
	}
	
	// 구입 실패.
	public void RecvPremiumBuyFail() {
	}
	
	// 닫기 버튼.	
	public void CloseButton(GameObject button) {
        // Uses the same flag as the buy buttons, so a close within half a second of a buy click is
        // ignored, and the other way round.
        if (bDisableButton_)
            return;

        bDisableButton_ = true;
        Invoke("EnableButton", 0.5f);

		premiumUITween_.Play(false);
		backTween_.Play(false);
	}

    void EnableButton()
    {
        bDisableButton_ = false;
    }	
}
