/*
 * Runs the cash purchase popup. Five buttons each start a Google Play in-app purchase for a fixed
 * gold and price pair, and FixedUpdate polls flags on googleIAB_ to carry the flow forward. The
 * gold field links the steps: it records which product is in flight, and every later branch
 * compares against it. After a purchase succeeds, the product is marked pending in PlayerPrefs and
 * consumed. A successful consume clears that mark, sends a cash-charge request with the order id,
 * and reports the payment to Partytrack. RecvCashChargeSuccess completes the charge on the
 * continue control when the result is 0.
 */
using UnityEngine;

public class CashChargePopupControl : MonoBehaviour {

	public GameObject[]				chargeButton_;
	public GameObject				closeButton_;
	public GameUIManager			gameUIManager_;
	public ContinueUIControl		continueControl_;
	public UILabel[]				chargeButtonText_;
	public UIPlayTween				cashChargePopupTween_;
	public UIPlayTween				backTween_;

    public GoogleIABEventListener   googleIAB_;
                                    
    /// <summary>
    /// Gold amounts per product, which also identify the selected product in every comparison, so
    /// they must stay distinct. Their paired prices are 3000, 5000, 10000, 50000 and 99000.
    /// </summary>
    public const int Shop_Gold_1 = 6;
    public const int Shop_Gold_2 = 12;
    public const int Shop_Gold_3 = 30;
    public const int Shop_Gold_4 = 250;
    public const int Shop_Gold_5 = 600;
	
	private string buyMoney; 
	/// <summary>
	/// Payload sent with the purchase, built as gold_price_time_nickname, for example
	/// "6_3000_&lt;now&gt;_&lt;nickname&gt;".
	/// </summary>
	private string certification_;
    /// <summary>
    /// Starts at product 1 and is reset to product 1 when a purchase fails.
    /// </summary>
    private int gold = Shop_Gold_1;
    private int price = 3000;


    /// <summary>
    /// Clears the consume-success flag so a value left set earlier does not trigger a server charge
    /// on the first FixedUpdate.
    /// </summary>
    void Awake () {
        
        googleIAB_.isConsumeSuccess_ = false;
    }

	
	
	// Use this for initialization
	void Start () {
		
		// The five price labels read consecutive text ids starting at TEXT_SHOP_CASH_PRICE_1,
		// which requires those ids to be consecutive.
		for(int slot = 0; slot < 5; slot++) {
			chargeButtonText_[slot].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CASH_PRICE_1+slot);
		}
		
		// Assigning null first drops any handler already on the listener, so each click runs
		// exactly one handler.
		UIEventListener.Get(chargeButton_[0]).onClick = null;
		UIEventListener.Get(chargeButton_[0]).onClick += ChargeButton1;
        UIEventListener.Get(chargeButton_[1]).onClick = null;
		UIEventListener.Get(chargeButton_[1]).onClick += ChargeButton2;
        UIEventListener.Get(chargeButton_[2]).onClick = null;
		UIEventListener.Get(chargeButton_[2]).onClick += ChargeButton3;
        UIEventListener.Get(chargeButton_[3]).onClick = null;
		UIEventListener.Get(chargeButton_[3]).onClick += ChargeButton4;
        UIEventListener.Get(chargeButton_[4]).onClick = null;
        UIEventListener.Get(chargeButton_[4]).onClick += ChargeButton5;

		UIEventListener.Get(closeButton_).onClick = null;
		UIEventListener.Get(closeButton_).onClick += CloseButton;
	}

    /// <summary>
    /// Sets gold and price before consuming, so that when consume success arrives, FixedUpdate
    /// charges the matching product.
    /// </summary>
    public void ConsumeProduct1()
    {
        gold = Shop_Gold_1;
        price = 3000;
        GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_1);
    }

    public void ConsumeProduct2()
    {
        gold = Shop_Gold_2;
        price = 5000;
        GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_2);
    }

    public void ConsumeProduct3()
    {
        gold = Shop_Gold_3;
        price = 10000;
        GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_3);
    }

    public void ConsumeProduct4()
    {
        gold = Shop_Gold_4;
        price = 50000;
        GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_4);
    }

    public void ConsumeProduct5()
    {
        gold = Shop_Gold_5;
        price = 99000;
        GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_5);
    }

    /// <summary>
    /// Each flag is reset as soon as it is seen, so every billing event is handled once, on the
    /// next fixed step.
    /// </summary>
    void FixedUpdate()
    {
        if (true == googleIAB_.isPurchaseSuccess_)
        {
            googleIAB_.isPurchaseSuccess_ = false;

            if (gold == Shop_Gold_1)
            {
                buyMoney = "3,000";
            }
            else if (gold == Shop_Gold_2)
            {
                buyMoney = "5,000";
            }
            else if (gold == Shop_Gold_3)
            {
                buyMoney = "10,000";
            }
            else if (gold == Shop_Gold_4)
            {
                buyMoney = "50,000";
            }
            else if (gold == Shop_Gold_5)
            {
                buyMoney = "99,000";
            }

            // "ConsumeN" = 1 marks a product as bought but not yet consumed; the consume-success
            // branch sets it back to 0.
            if (gold == Shop_Gold_1)
            {
                PlayerPrefs.SetInt("Consume1", 1);
                GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_1);
            }
            else if (gold == Shop_Gold_2)
            {
                PlayerPrefs.SetInt("Consume2", 1);
                GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_2);
            }
            else if (gold == Shop_Gold_3)
            {
                PlayerPrefs.SetInt("Consume3", 1);
                GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_3);
            }
            else if (gold == Shop_Gold_4)
            {
                PlayerPrefs.SetInt("Consume4", 1);
                GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_4);
            }
            else if (gold == Shop_Gold_5)
            {
                PlayerPrefs.SetInt("Consume5", 1);
                GoogleIAB.consumeProduct(GlobalScript.PRODUCT_ID_5);
            }
        }

        if (true == googleIAB_.isPurchaseFail_)
        {
            gold = Shop_Gold_1;
            googleIAB_.isPurchaseFail_ = false;
        }

        // This branch is where the server is charged, using the current gold and price together
        // with the order id from the billing listener.
        if (true == googleIAB_.isConsumeSuccess_)
        {
            googleIAB_.isConsumeSuccess_ = false;

            if (gold == Shop_Gold_1)
            {
                PlayerPrefs.SetInt("Consume1", 0);
                buyMoney = "3,000";
            }
            else if (gold == Shop_Gold_2)
            {
                PlayerPrefs.SetInt("Consume2", 0);
                buyMoney = "5,000";
            }
            else if (gold == Shop_Gold_3)
            {
                PlayerPrefs.SetInt("Consume3", 0);
                buyMoney = "10,000";
            }
            else if (gold == Shop_Gold_4)
            {
                PlayerPrefs.SetInt("Consume4", 0);
                buyMoney = "50,000";
            }
            else if (gold == Shop_Gold_5)
            {
                PlayerPrefs.SetInt("Consume5", 0);
                buyMoney = "99,000";
            }

            gameUIManager_.networkManager_.SetHandler(gameObject);
            gameUIManager_.networkManager_.SendCashCharge((uint)gold, (uint)price, googleIAB_.strOrderId_);

            // 파티트랙 구매 통계
            int testPrice = 0;
            // The product name reported is the gold amount as text. For example, product 3 reports
            // "30" with 10000 KRW.
            if (gold == Shop_Gold_1)
            {
                testPrice = 3000;
            }
            else if (gold == Shop_Gold_2)
            {
                testPrice = 5000;
            }
            else if (gold == Shop_Gold_3)
            {
                testPrice = 10000;
            }
            else if (gold == Shop_Gold_4)
            {
                testPrice = 50000;
            }
            else if (gold == Shop_Gold_5)
            {
                testPrice = 99000;
            }
            Partytrack.sendPayment(gold.ToString(), 1, "KRW", testPrice);
        }

        // On consume failure, all five Consume methods run in order, each requesting a consume.
        // They leave gold and price at product 5's values.
        if (true == googleIAB_.isConsumeFail_)
        {
            ConsumeProduct1();
            ConsumeProduct2();
            ConsumeProduct3();
            ConsumeProduct4();
            ConsumeProduct5();
            googleIAB_.isConsumeFail_ = false;
        }
    }
	
	/// <summary>
	/// Plays both tweens forward to open the popup; CloseButton plays them in reverse.
	/// </summary>
	private void ShowChargePopup()
	{
		cashChargePopupTween_.Play(true);
		backTween_.Play(true);
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	private void ChargeButton1(GameObject button)
	{
        ChargeCash(0);
	}
	
	private void ChargeButton2(GameObject button)
	{
        ChargeCash(1);
	}
	
	private void ChargeButton3(GameObject button)
	{
        ChargeCash(2);
	}

    private void ChargeButton4(GameObject button)
    {
        ChargeCash(3);
    }

    private void ChargeButton5(GameObject button)
    {
        ChargeCash(4);
    }

    /// <summary>
    /// Index 0–4 selects a gold and price pair. Any other index keeps product 1's values, and
    /// SendGooglePurchase then starts no purchase.
    /// </summary>
    private void ChargeCash(int index)
    {
        gold = Shop_Gold_1;
        price = 3000;
        if (index == 0)
        {
            gold = Shop_Gold_1;
            price = 3000;
        }
        else if(index == 1)
        {
            gold = Shop_Gold_2;
            price = 5000;
        }
        else if(index == 2)
        {
            gold = Shop_Gold_3;
            price = 10000;
        }
        else if(index == 3)
        {
            gold = Shop_Gold_4;
            price = 50000;
        }
        else if(index == 4)
        {
            gold = Shop_Gold_5;
            price = 99000;
        }

        gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);

        // DateTime.Now.ToString() uses the current culture's format, so the time part of the
        // payload varies by device locale.
        certification_ = gameUIManager_.stringBuilder_.AppendFormat("{0}_{1}_{2}_{3}",
            gold, price, System.DateTime.Now.ToString(), GlobalManager.Instance.myAvatarInfo_g.nickName_).ToString();
        Debug.Log("test : " + certification_);
        SendGooglePurchase(index);
    }

    private void SendGooglePurchase(int index)
    {
        if (index == 0)
        {
            GoogleIAB.purchaseProduct(GlobalScript.PRODUCT_ID_1, certification_);
            Debug.Log("PRODUCT_ID_1");
        }
        else if (index == 1)
        {
            GoogleIAB.purchaseProduct(GlobalScript.PRODUCT_ID_2, certification_);
            Debug.Log("PRODUCT_ID_2");
        }
        else if (index == 2)
        {
            GoogleIAB.purchaseProduct(GlobalScript.PRODUCT_ID_3, certification_);
            Debug.Log("PRODUCT_ID_3");
        }
        else if (index == 3)
        {
            GoogleIAB.purchaseProduct(GlobalScript.PRODUCT_ID_4, certification_);
            Debug.Log("PRODUCT_ID_4");
        }
        else if (index == 4)
        {
            GoogleIAB.purchaseProduct(GlobalScript.PRODUCT_ID_5, certification_);
            Debug.Log("PRODUCT_ID_5");
        }
    }
	
	private void CloseButton(GameObject button)
	{
		cashChargePopupTween_.Play(false);
		backTween_.Play(false);
	}
	
	/// <summary>
	/// Only result 0 completes the charge; every other result code is ignored here.
	/// </summary>
	public void RecvCashChargeSuccess(int result)
	{
		if(result == 0)
		{
            continueControl_.CompleteCashCharge();
		}
	}
}
