/*
 * Keeps the player's header panel in step with the shared avatar record in GlobalManager.Instance:
 * nickname, level, experience, cash, money, stamina and premium time. Start fills the panel only
 * once the tutorial flag is stored, registers itself as the network manager's info handler, and
 * requests fresh stamina and premium data. FixedUpdate runs two one-second countdowns, stamina
 * regeneration and remaining premium time, writing the decremented values back into the global
 * record and relabelling the UI. All text is built in the StringBuilder owned by gameUIManager_,
 * which every method clears before use so no earlier text is left in front.
 */
using UnityEngine;

public class MyInfoManager : MonoBehaviour
{
	public GameUIManager gameUIManager_ = null;

	public GameObject premiumIcon_ = null;

	public GameObject cashButton_ = null;
	public GameObject cafeButton_ = null;

	public UISlider expGage_ = null;
	public UISlider staminaGage_ = null;

	public UILabel myIdText_ = null;
	public UILabel myLevelText_ = null;
	public UILabel myExpText_ = null;
	public UILabel myExpPerText_ = null;
	public UILabel myCashText_ = null;
	public UILabel myMoneyText_ = null;
	public UILabel myStaminaText_ = null;
	public UILabel myStaminaTimeText_ = null;
	public UILabel cafeText_ = null;

	public SimpleTimer premiumTimeTimer_ = null;

	/// <summary>
	/// Seconds needed to regain one stamina point: the countdown in FixedUpdate loses one per
	/// second and is reset to this value each time a point is added, so 300 means one point every
	/// five minutes.
	/// </summary>
	public const int MAX_STAMINA_TIME = 300;
	/// <summary>
	/// Set by UpdateMyStamina and consumed once by FixedUpdate to call StartMainUI, so the main UI
	/// starts only after UpdateMyStamina has run and the game UI manager's own flag is also set.
	/// </summary>
	bool bStartReady_ = false;

	/// <summary>
	/// Set by SetMyInfo and UpdateMyStamina when stamina is not at the level's maximum; enables the
	/// stamina countdown in FixedUpdate.
	/// </summary>
	bool bStaminaStart_ = false;
	public SimpleTimer staminaTimer_ = null;

	void Awake()
	{
		bStartReady_ = false;
		bStaminaStart_ = false;

		// Both timers are added at runtime, replacing any references assigned in the Inspector.
		// Only the premium timer starts here; the stamina timer starts when stamina values are
		// applied.
		staminaTimer_ = gameObject.AddComponent<SimpleTimer>();
		premiumTimeTimer_ = gameObject.AddComponent<SimpleTimer>();

		premiumTimeTimer_.Start();
	}

	void Start()
	{
		bDisableButton_ = false;

		// Clearing the delegate first leaves CafeButton as the only click handler.
		UIEventListener.Get (cafeButton_).onClick = null;
		UIEventListener.Get (cafeButton_).onClick += CafeButton;

		cafeText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_MAIN_CAFE);
		
		// PlayerPrefs returns 0 for a missing key, so the panel fill and refresh requests are
		// skipped until the flag has been stored as 1.
		int nIsPlayedTutorial = PlayerPrefs.GetInt("IsPlayedTutorial");

		if (nIsPlayedTutorial == 1) 
		{
			gameUIManager_.networkManager_.SetMyInfoHandler(this);
			SetMyInfo ();
			
			gameUIManager_.networkManager_.SendStaminaRefresh(GlobalManager.Instance.myAvatarInfo_g.uid_);
			gameUIManager_.networkManager_.SendPremiumRefresh();
		}

		// The premium icon is shown only while the remaining premium seconds are above zero.
		if(GlobalManager.Instance.premiumRemainTimes_g <= 0)
			gameUIManager_.myInfoManager_.premiumIcon_.SetActive(false);
		else
			gameUIManager_.myInfoManager_.premiumIcon_.SetActive(true);
	}

	void FixedUpdate()
	{
		// Fires StartMainUI once: the local flag is cleared straight away, so it runs again only
		// after another UpdateMyStamina call.
		if(bStartReady_ == true && gameUIManager_.bStartReady_ == true)
		{
			bStartReady_ = false;
			
			gameUIManager_.StartMainUI();
		}

		if(bStaminaStart_ == true)
		{
			// Each time at least one second has elapsed, the timer is restarted for the next
			// interval and one second comes off the countdown.
			if(staminaTimer_.GetCurrentTime() >= 1.0f)
			{
				staminaTimer_.Start ();

				GlobalManager.Instance.myAvatarInfo_g.staminaTime_--;

				// When the countdown runs out it restarts at MAX_STAMINA_TIME and one point is
				// added, clamped to GetAccountMaxStamina for the current level; the stamina label
				// and gauge are redrawn only on that tick.
				if(GlobalManager.Instance.myAvatarInfo_g.staminaTime_ <= 0)
				{
					GlobalManager.Instance.myAvatarInfo_g.staminaTime_ = MAX_STAMINA_TIME;

					GlobalManager.Instance.myAvatarInfo_g.stamina_++;

					if(GlobalManager.Instance.GetAccountMaxStamina(GlobalManager.Instance.myAvatarInfo_g.level_) < GlobalManager.Instance.myAvatarInfo_g.stamina_)
						GlobalManager.Instance.myAvatarInfo_g.stamina_ = GlobalManager.Instance.GetAccountMaxStamina(GlobalManager.Instance.myAvatarInfo_g.level_);

					gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
					myStaminaText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}/{1}", 
					                                                                 GlobalManager.Instance.myAvatarInfo_g.stamina_,
					                                                                 GlobalManager.Instance.GetAccountMaxStamina(GlobalManager.Instance.myAvatarInfo_g.level_)).ToString();

					float fStamina = (float)GlobalManager.Instance.myAvatarInfo_g.stamina_ / (float)GlobalManager.Instance.GetAccountMaxStamina(GlobalManager.Instance.myAvatarInfo_g.level_);

					staminaGage_.value = fStamina;
				}

				// Only minutes and seconds are shown, with minutes taken from the remainder after
				// whole hours. Example: 125 seconds gives minute 2 and second 5, shown as "02:05".
				int nStaminaHour = (int)((float)GlobalManager.Instance.myAvatarInfo_g.staminaTime_ / 3600.0f);
				int nStaminaMinute = (int)((float)GlobalManager.Instance.myAvatarInfo_g.staminaTime_ % 3600.0f / 60.0f);
				int nStaminaSecond = (int)((float)GlobalManager.Instance.myAvatarInfo_g.staminaTime_ % 3600.0f % 60.0f);

				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);

				if(nStaminaMinute > 9)
					gameUIManager_.stringBuilder_.AppendFormat("{0}:", nStaminaMinute);
				else
					gameUIManager_.stringBuilder_.AppendFormat("0{0}:", nStaminaMinute);

				if(nStaminaSecond > 9)
					gameUIManager_.stringBuilder_.AppendFormat("{0}", nStaminaSecond);
				else
					gameUIManager_.stringBuilder_.AppendFormat("0{0}", nStaminaSecond);

				myStaminaTimeText_.text = gameUIManager_.stringBuilder_.ToString();
			}
		}

		// Premium countdown: one second per tick, then the shop label is rebuilt as shop text, an
		// opening bracket, the premium text and the remaining time.
		if(GlobalManager.Instance.premiumRemainTimes_g > 0)
		{
			if(premiumTimeTimer_.GetCurrentTime() >= 1.0f)
			{
				premiumTimeTimer_.Start ();
				
				GlobalManager.Instance.premiumRemainTimes_g--;
				
				int nPremiumHour = (int)((float)GlobalManager.Instance.premiumRemainTimes_g / 3600.0f);
				int nPremiumMinute = (int)((float)GlobalManager.Instance.premiumRemainTimes_g % 3600.0f / 60.0f);
				int nPremiumSecond = (int)((float)GlobalManager.Instance.premiumRemainTimes_g % 3600.0f % 60.0f);
				
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);

				gameUIManager_.stringBuilder_.AppendFormat("{0} ({1} ", 
					GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_SHOP),
					GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_SHOP_PREMIUM_1));

				// Format depends on hours left. 90000 seconds is 25 hours, shown as 1 plus the day
				// text; 7200 seconds (2 hours) shows hours and minutes, "02:00)"; 1500 seconds (0
				// hours) shows minutes and seconds, "25:00)". Days are truncated, so 47 hours
				// still shows 1.
				if(nPremiumHour >= 24)
				{
					int day = nPremiumHour / 24;
					gameUIManager_.stringBuilder_.AppendFormat("{0} {1})", day, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DAY));
				}
				else
				{
					if(nPremiumHour > 1)
					{
						if(nPremiumHour > 9)
							gameUIManager_.stringBuilder_.AppendFormat("{0}:", nPremiumHour);
						else
							gameUIManager_.stringBuilder_.AppendFormat("0{0}:", nPremiumHour);

						if(nPremiumMinute > 9)
							gameUIManager_.stringBuilder_.AppendFormat("{0})", nPremiumMinute);
						else
							gameUIManager_.stringBuilder_.AppendFormat("0{0})", nPremiumMinute);
					}
					else
					{
						if(nPremiumMinute > 9)
							gameUIManager_.stringBuilder_.AppendFormat("{0}:", nPremiumMinute);
						else
							gameUIManager_.stringBuilder_.AppendFormat("0{0}:", nPremiumMinute);
						
						if(nPremiumSecond > 9)
							gameUIManager_.stringBuilder_.AppendFormat("{0})", nPremiumSecond);
						else
							gameUIManager_.stringBuilder_.AppendFormat("0{0})", nPremiumSecond);
					}
				}

				gameUIManager_.shopUIManager_.SetPremiumTime(gameUIManager_.stringBuilder_.ToString());

				// On expiry the counter is pinned to zero, the shop label falls back to plain shop
				// text, the icon is hidden and cost_ is reset to GetAccountMaxCost for the level;
				// the outer positive check keeps this from repeating on later frames.
				if(GlobalManager.Instance.premiumRemainTimes_g <= 0)
				{
					GlobalManager.Instance.premiumRemainTimes_g = 0;

					gameUIManager_.shopUIManager_.SetPremiumTime(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP));

					premiumIcon_.SetActive(false);

					GlobalManager.Instance.myAvatarInfo_g.cost_ = GlobalManager.Instance.GetAccountMaxCost(GlobalManager.Instance.myAvatarInfo_g.level_);
				}
			}
		}
	}

	/// <summary>
	/// Refresh requests are sent only when the app pauses; resuming sends nothing from here.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(pause == true)
		{
			gameUIManager_.networkManager_.SendPremiumRefresh();
			
			gameUIManager_.networkManager_.SendStaminaRefresh(GlobalManager.Instance.myAvatarInfo_g.uid_);
		}
	}

	/// <summary>
	/// Applies the current premium count to the icon; with none left it does the same label, icon
	/// and cost_ reset as the expiry branch in FixedUpdate.
	/// </summary>
	public void SetPremiumTime()
	{
		if(GlobalManager.Instance.premiumRemainTimes_g > 0)
		{
			premiumIcon_.SetActive(true);
		}
		else
		{
			premiumIcon_.SetActive(false);
			
			gameUIManager_.shopUIManager_.SetPremiumTime(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP));
			
			GlobalManager.Instance.myAvatarInfo_g.cost_ = GlobalManager.Instance.GetAccountMaxCost(GlobalManager.Instance.myAvatarInfo_g.level_);
		}
	}

	/// <summary>
	/// Fills the whole panel from myAvatarInfo_g and decides whether the stamina countdown should
	/// run; stamina exactly equal to the level's maximum leaves it stopped.
	/// </summary>
	public void SetMyInfo()
	{
		if(GlobalManager.Instance.myAvatarInfo_g.stamina_ == GlobalManager.Instance.GetAccountMaxStamina(GlobalManager.Instance.myAvatarInfo_g.level_))
		{
			bStaminaStart_ = false;
			Debug.Log ("stamina full");
		}
		else
		{
			staminaTimer_.Start ();
			bStaminaStart_ = true;
		}

		myIdText_.text = GlobalManager.Instance.myAvatarInfo_g.nickName_;

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		myLevelText_.text = gameUIManager_.stringBuilder_.AppendFormat("Lv.{0}", 
		                                                                 GlobalManager.Instance.myAvatarInfo_g.level_).ToString();

		// The experience bar shows progress within the current level. Below level 999 the target
		// is GetAccountNeedExp for the next level, at 999 the current level's value is used; level
		// 1 uses totalExp_ directly, higher levels subtract GetAccountTotalExp for the current
		// level.
		int maxLevel = 999;
		int expTotal;
		if(GlobalManager.Instance.myAvatarInfo_g.level_ == maxLevel)
			expTotal = GlobalManager.Instance.GetAccountNeedExp(GlobalManager.Instance.myAvatarInfo_g.level_);
		else
			expTotal = GlobalManager.Instance.GetAccountNeedExp(GlobalManager.Instance.myAvatarInfo_g.level_ + 1);
		
		int expNow;
		if(GlobalManager.Instance.myAvatarInfo_g.level_ == 1)
			expNow = GlobalManager.Instance.myAvatarInfo_g.totalExp_;
		else
			expNow = GlobalManager.Instance.myAvatarInfo_g.totalExp_ - GlobalManager.Instance.GetAccountTotalExp(GlobalManager.Instance.myAvatarInfo_g.level_);

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		myExpText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}/{1}", 
		                                                               expNow, 
		                                                               expTotal).ToString();

		// The percent label is truncated, not rounded: 30 of 120 gives 0.25 and "25%", and 0.259
		// also gives "25%".
		float expPer = (float)expNow / (float)expTotal;
		expGage_.value = expPer;

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		myExpPerText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}%", 
		                                                                  (int)(expPer*100.0f)).ToString();


		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// "N0" adds group separators and no decimals for the current culture, e.g. 12345 as
		// "12,345".
		myCashText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.myAvatarInfo_g.cash_.ToString("N0")).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		myMoneyText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.myAvatarInfo_g.money_.ToString("N0")).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		myStaminaText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}/{1}", 
		                                                                 GlobalManager.Instance.myAvatarInfo_g.stamina_,
		                                                                 GlobalManager.Instance.GetAccountMaxStamina(GlobalManager.Instance.myAvatarInfo_g.level_)).ToString();

		float fStamina = (float)GlobalManager.Instance.myAvatarInfo_g.stamina_ / (float)GlobalManager.Instance.GetAccountMaxStamina(GlobalManager.Instance.myAvatarInfo_g.level_);
		
		staminaGage_.value = fStamina;

		int nStaminaHour = (int)((float)GlobalManager.Instance.myAvatarInfo_g.staminaTime_ / 3600.0f);
		int nStaminaMinute = (int)((float)GlobalManager.Instance.myAvatarInfo_g.staminaTime_ % 3600.0f / 60.0f);
		int nStaminaSecond = (int)((float)GlobalManager.Instance.myAvatarInfo_g.staminaTime_ % 3600.0f % 60.0f);
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);

		if(nStaminaMinute > 9)
			gameUIManager_.stringBuilder_.AppendFormat("{0}:", nStaminaMinute);
		else
			gameUIManager_.stringBuilder_.AppendFormat("0{0}:", nStaminaMinute);
		
		if(nStaminaSecond > 9)
			gameUIManager_.stringBuilder_.AppendFormat("{0}", nStaminaSecond);
		else
			gameUIManager_.stringBuilder_.AppendFormat("0{0}", nStaminaSecond);
		
		myStaminaTimeText_.text = gameUIManager_.stringBuilder_.ToString();

		// The stamina timer is restarted at the end, so the first countdown tick comes one second
		// after the panel is filled.
		staminaTimer_.Start ();
	}

	/// <summary>
	/// Overwrites the global stamina count and countdown with the given values, arms bStartReady_
	/// for the one-time StartMainUI call in FixedUpdate, and redraws the stamina label, gauge and
	/// countdown text the same way SetMyInfo does.
	/// </summary>
	public void UpdateMyStamina(int staminaTime, int stamina)
	{
		bStartReady_ = true;

		GlobalManager.Instance.myAvatarInfo_g.staminaTime_ = staminaTime;
		GlobalManager.Instance.myAvatarInfo_g.stamina_ = stamina;

		if(GlobalManager.Instance.myAvatarInfo_g.stamina_ == GlobalManager.Instance.GetAccountMaxStamina(GlobalManager.Instance.myAvatarInfo_g.level_))
		{
			bStaminaStart_ = false;
			Debug.Log ("stamina full");
		}
		else
		{
			staminaTimer_.Start ();
			bStaminaStart_ = true;
		}

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		myStaminaText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}/{1}", 
		                                                                 GlobalManager.Instance.myAvatarInfo_g.stamina_,
		                                                                 GlobalManager.Instance.GetAccountMaxStamina(GlobalManager.Instance.myAvatarInfo_g.level_)).ToString();
		
		float fStamina = (float)GlobalManager.Instance.myAvatarInfo_g.stamina_ / (float)GlobalManager.Instance.GetAccountMaxStamina(GlobalManager.Instance.myAvatarInfo_g.level_);
		
		staminaGage_.value = fStamina;


		int nStaminaHour = (int)((float)GlobalManager.Instance.myAvatarInfo_g.staminaTime_ / 3600.0f);
		int nStaminaMinute = (int)((float)GlobalManager.Instance.myAvatarInfo_g.staminaTime_ % 3600.0f / 60.0f);
		int nStaminaSecond = (int)((float)GlobalManager.Instance.myAvatarInfo_g.staminaTime_ % 3600.0f % 60.0f);
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		
		if(nStaminaMinute > 9)
			gameUIManager_.stringBuilder_.AppendFormat("{0}:", nStaminaMinute);
		else
			gameUIManager_.stringBuilder_.AppendFormat("0{0}:", nStaminaMinute);
		
		if(nStaminaSecond > 9)
			gameUIManager_.stringBuilder_.AppendFormat("{0}", nStaminaSecond);
		else
			gameUIManager_.stringBuilder_.AppendFormat("0{0}", nStaminaSecond);
		
		myStaminaTimeText_.text = gameUIManager_.stringBuilder_.ToString();
	}

	/// <summary>
	/// Refreshes only level, experience and money, then resets cost_ to GetAccountMaxCost for the
	/// current level; cash and stamina labels are left as they were.
	/// </summary>
	public void UpdateResultInfo()
	{
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		myLevelText_.text = gameUIManager_.stringBuilder_.AppendFormat("Lv.{0}", 
		                                                               GlobalManager.Instance.myAvatarInfo_g.level_).ToString();
		
		int maxLevel = 999;
		int expTotal;
		if(GlobalManager.Instance.myAvatarInfo_g.level_ == maxLevel)
			expTotal = GlobalManager.Instance.GetAccountNeedExp(GlobalManager.Instance.myAvatarInfo_g.level_);
		else
			expTotal = GlobalManager.Instance.GetAccountNeedExp(GlobalManager.Instance.myAvatarInfo_g.level_ + 1);
		
		int expNow;
		if(GlobalManager.Instance.myAvatarInfo_g.level_ == 1)
			expNow = GlobalManager.Instance.myAvatarInfo_g.totalExp_;
		else
			expNow = GlobalManager.Instance.myAvatarInfo_g.totalExp_ - GlobalManager.Instance.GetAccountTotalExp(GlobalManager.Instance.myAvatarInfo_g.level_);
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		myExpText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}/{1}", 
		                                                             expNow, 
		                                                             expTotal).ToString();
		
		float expPer = (float)expNow / (float)expTotal;
		expGage_.value = expPer;
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		myExpPerText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}%", 
		                                                                (int)(expPer*100.0f)).ToString();


		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		myMoneyText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.myAvatarInfo_g.money_.ToString("N0")).ToString();
		
		GlobalManager.Instance.myAvatarInfo_g.cost_ = GlobalManager.Instance.GetAccountMaxCost(GlobalManager.Instance.myAvatarInfo_g.level_);
	}

	public void UpdateCash()
	{
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		myCashText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.myAvatarInfo_g.cash_.ToString("N0")).ToString();
	}


	public void UpdateMoney()
	{
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		myMoneyText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.myAvatarInfo_g.money_.ToString("N0")).ToString();
	}
	
	/// <summary>
	/// Debounce flag for CafeButton; cleared by EnableButton half a second after a click.
	/// </summary>
	bool bDisableButton_ = false;
	public void CafeButton(GameObject button)
	{
		if(bDisableButton_ == true)
			return;
		
		bDisableButton_ = true;
		
		// Invoke finds the method by name, so renaming EnableButton would leave the button
		// disabled without any compile error.
		Invoke("EnableButton", 0.5f);
		
		// Opens an external web page through the platform's default handler.
		Application.OpenURL("https://www.facebook.com/pages/example-cafe/0000000000000000");
	}
	
	public void RecvRankAppointSuccess()
	{
		
	}

	void EnableButton()
	{
		bDisableButton_ = false;
	}
}
