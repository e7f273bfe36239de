/*
 * Lets the player spend a general's level-up points across five stats and keeps each change in
 * step with the server. ShowAbilityAddUI copies the unit's per-stat points and unspent count into
 * local pending fields. The plus and add-all buttons edit those fields and send the whole
 * allocation at once. A zero result in RecvAbilitySettingSuccess copies the pending values onto
 * the unit and redraws the labels. The confirm button requests a reset, and
 * RecvAbilityResetSuccess then zeroes the pending points and sends a fresh allocation, while a
 * shared lock flag cleared by a delayed EnableButton throttles the buttons and the Escape key.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class GeneralStatAddControl : MonoBehaviour {

	public GeneralAbilityAddControl abilityAddControl_;

	public MenuCorpsUIManager corpUIManager_;
	public GameObject pReceiver_;

	public CardDeckControl generalCardDeck_;

	public UILabel resetButton_;

	public UILabel hpPoint;
	public UILabel atkPoint;
	public UILabel meleeDefPoint;
	public UILabel longDefPoint;
	public UILabel skillDefPoint;
	/// <summary>
	/// Unit being edited, set by ShowAbilityAddUI; its point fields change here only when the
	/// server reports a zero result.
	/// </summary>
	private UnitInfo selectedUnitInfo_;
	/// <summary>
	/// Pending count of unspent points; between sending a request and receiving its result it can
	/// differ from the unit's levelRemainPoint_.
	/// </summary>
	private int remainPoint_;

	/// <summary>
	/// These four arrays are indexed by stat 0 to 4, and Start and the label loops read exactly
	/// five entries from each, so each needs at least five elements.
	/// </summary>
	public UILabel[] statPoint;
	public GameObject[] minusPointButton;
	public GameObject[] plusPointButton;
	public GameObject[] allPointButton;
	public UILabel  remainPoint;

	public GameObject confirmButton;
	public GameObject closeButton_;

	public UIPlayTween abilityAddUITween_;
	public UIPlayTween backBlockFullTween_;
	
	/// <summary>
	/// Set by each button path and by the Escape key, then cleared by the delayed EnableButton
	/// call, so clicks inside that window are dropped.
	/// </summary>
	public bool bDisableButton_;
	public bool isShow_;

	public UILabel generalNameText_;
	
	
	/// <summary>
	/// Reused for every label; each use first clears it with Remove(0, Length), otherwise the new
	/// text would be appended after the previous label's text.
	/// </summary>
	public StringBuilder stringBuilder_ = new StringBuilder();

	void Awake()
	{
		isShow_ = false;

	}

	/// <summary>
	/// Pending points per stat, copied from the unit when the panel opens and sent as a whole with
	/// each setting request.
	/// </summary>
	int[] levelPoint_ = new int[5];

	// Use this for initialization
	void Start () 
	{
		bDisableButton_ = false;

		// Each listener is set to null before the handler is added, so the button ends up with
		// only this handler instead of stacking it onto an earlier delegate.
		UIEventListener.Get(minusPointButton[0]).onClick = null;
		UIEventListener.Get(minusPointButton[0]).onClick += MinusOneButton1;
		
		UIEventListener.Get(minusPointButton[1]).onClick = null;
		UIEventListener.Get(minusPointButton[1]).onClick += MinusOneButton2;
		
		UIEventListener.Get(minusPointButton[2]).onClick = null;
		UIEventListener.Get(minusPointButton[2]).onClick += MinusOneButton3;
		
		UIEventListener.Get(minusPointButton[3]).onClick = null;
		UIEventListener.Get(minusPointButton[3]).onClick += MinusOneButton4;
		
		UIEventListener.Get(minusPointButton[4]).onClick = null;
		UIEventListener.Get(minusPointButton[4]).onClick += MinusOneButton5;
		
		UIEventListener.Get(plusPointButton[0]).onClick = null;
		UIEventListener.Get(plusPointButton[0]).onClick += AddButton1;
		
		UIEventListener.Get(plusPointButton[1]).onClick = null;
		UIEventListener.Get(plusPointButton[1]).onClick += AddButton2;
		
		UIEventListener.Get(plusPointButton[2]).onClick = null;
		UIEventListener.Get(plusPointButton[2]).onClick += AddButton3;
		
		UIEventListener.Get(plusPointButton[3]).onClick = null;
		UIEventListener.Get(plusPointButton[3]).onClick += AddButton4;
		
		UIEventListener.Get(plusPointButton[4]).onClick = null;
		UIEventListener.Get(plusPointButton[4]).onClick += AddButton5;

		UIEventListener.Get(allPointButton[0]).onClick = null;
		UIEventListener.Get(allPointButton[0]).onClick += AddAllButton1;
		
		UIEventListener.Get(allPointButton[1]).onClick = null;
		UIEventListener.Get(allPointButton[1]).onClick += AddAllButton2;
		
		UIEventListener.Get(allPointButton[2]).onClick = null;
		UIEventListener.Get(allPointButton[2]).onClick += AddAllButton3;
		
		UIEventListener.Get(allPointButton[3]).onClick = null;
		UIEventListener.Get(allPointButton[3]).onClick += AddAllButton4;
		
		UIEventListener.Get(allPointButton[4]).onClick = null;
		UIEventListener.Get(allPointButton[4]).onClick += AddAllButton5;

		UIEventListener.Get(confirmButton).onClick = null;
		UIEventListener.Get(confirmButton).onClick += ConfirmButton;
		
		UIEventListener.Get(closeButton_).onClick = null;

		UIEventListener.Get(closeButton_).onClick += CloseButton;
		
		resetButton_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ABILITY_RESET_POINT);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Escape acts only while the panel is shown and no lock is active; it takes the lock for
		// 0.3 seconds and then closes the panel.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(isShow_)
			{
				if(bDisableButton_)
					return;
				
				bDisableButton_ = true;
				Invoke("EnableButton", 0.3f);
				Debug.Log("aaa");
				
				CloseButton(null);
				
			}
			
		}
	
	}

	/// <summary>
	/// Must run before any button is used, because the button paths dereference selectedUnitInfo_
	/// and read the pending fields that this method fills.
	/// </summary>
	public void ShowAbilityAddUI(UnitInfo unitInfo, GameObject pReceiver)
	{

		backBlockFullTween_.Play(true);
		abilityAddUITween_.Play(true);
		isShow_ = true;
		pReceiver_ = pReceiver;
	

		selectedUnitInfo_ = unitInfo;




		// Registers this object with the network manager as its handler; each path that sends a
		// request repeats this registration just before sending.
		corpUIManager_.gameUIManager_.networkManager_.SetHandler(gameObject);


		generalCardDeck_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitInfo.id_), unitInfo.unitMaxGrade_);
		generalCardDeck_.SetCardUITextByDefalt(unitInfo);
		
		generalNameText_.text = selectedUnitInfo_.generalName_;

		stringBuilder_.Remove(0, stringBuilder_.Length);
		remainPoint.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_REMAIN_POINT), selectedUnitInfo_.levelRemainPoint_).ToString();
		for(int i=0; i<5; i++)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			// Stat names come from five consecutive text ids starting at TEXT_SORT_TONG; for a
			// total of 50 with 3 level points, the label reads "name : 50(+3)".
			statPoint[i].text = stringBuilder_.AppendFormat("{0} : {1}(+{2})", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TONG + i), selectedUnitInfo_.totalAbility_[i], unitInfo.levelPoint_[i]).ToString();
			levelPoint_[i] = unitInfo.levelPoint_[i];
		}
		// Until this copy runs, the plus buttons have no unspent points to work with.
		remainPoint_ = unitInfo.levelRemainPoint_;

		stringBuilder_.Remove(0, stringBuilder_.Length);
		hpPoint.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TROOPS_POWER), selectedUnitInfo_.maxTroopsPoint_).ToString();

		stringBuilder_.Remove(0, stringBuilder_.Length);
		atkPoint.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_ATTACK_POINT), selectedUnitInfo_.attackPoint_).ToString();

		stringBuilder_.Remove(0, stringBuilder_.Length);
		meleeDefPoint.text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_MELE_DEFENSE_POINT), selectedUnitInfo_.meleDefensePoint_).ToString();

		stringBuilder_.Remove(0, stringBuilder_.Length);
		longDefPoint.text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RANGE_DEFENSE_POINT), selectedUnitInfo_.rangeDefensePoint_).ToString();

		stringBuilder_.Remove(0, stringBuilder_.Length);
		skillDefPoint.text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_SKILL_DEFENSE_POINT), selectedUnitInfo_.skillDefensePoint_).ToString();

	}

	/// <summary>
	/// A result of 0 copies the pending points onto the unit, refreshes its status and rebuilds
	/// every label. Any other result leaves the unit and the labels unchanged, while the pending
	/// fields keep the values already sent.
	/// </summary>
	public void RecvAbilitySettingSuccess(int result)
	{
		if(result == 0)
		{

			for(int i=0; i<5; i++)
			{
				selectedUnitInfo_.levelPoint_[i] = levelPoint_[i];
			}
			selectedUnitInfo_.levelRemainPoint_ = remainPoint_;

			Debug.Log("RecvAbilitySettingSuccess");
			
			// Runs before the labels are rebuilt, so the labels show whatever the unit holds after
			// this refresh.
			corpUIManager_.gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus(selectedUnitInfo_.dbId_, true, true);


			stringBuilder_.Remove(0, stringBuilder_.Length);
			remainPoint.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_REMAIN_POINT), selectedUnitInfo_.levelRemainPoint_).ToString();
			Debug.Log("levelRemainPoint_ : " + selectedUnitInfo_.levelRemainPoint_);
			for(int i=0; i<5; i++)
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				statPoint[i].text = stringBuilder_.AppendFormat("{0} : {1}(+{2})", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TONG + i), selectedUnitInfo_.totalAbility_[i], selectedUnitInfo_.levelPoint_[i]).ToString();
			}

			stringBuilder_.Remove(0, stringBuilder_.Length);
			hpPoint.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TROOPS_POWER), selectedUnitInfo_.maxTroopsPoint_).ToString();

			stringBuilder_.Remove(0, stringBuilder_.Length);
			atkPoint.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_ATTACK_POINT), selectedUnitInfo_.attackPoint_).ToString();

			stringBuilder_.Remove(0, stringBuilder_.Length);
			meleeDefPoint.text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_MELE_DEFENSE_POINT), selectedUnitInfo_.meleDefensePoint_).ToString();

			stringBuilder_.Remove(0, stringBuilder_.Length);
			longDefPoint.text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RANGE_DEFENSE_POINT), selectedUnitInfo_.rangeDefensePoint_).ToString();

			stringBuilder_.Remove(0, stringBuilder_.Length);
			skillDefPoint.text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_SKILL_DEFENSE_POINT), selectedUnitInfo_.skillDefensePoint_).ToString();

	
		}

	}

	/// <summary>
	/// On a result of 0, clears every pending stat point, refills the unspent pool from the unit's
	/// grade, and then sends that allocation as an ordinary setting request.
	/// </summary>
	public void RecvAbilityResetSuccess(int result)
	{
		if(result == 0)
		{
			for(int i=0; i<5; i++)
			{
				levelPoint_[i] = 0;
			}
			// Grade 1 gives 0 points and each grade above it adds 10; for grade 4 the pool is
			// (4-1)*10 = 30.
			remainPoint_ = (selectedUnitInfo_.unitGrade_-1)*10;
			
			Debug.Log("RecvAbilitySettingSuccess");
			
			corpUIManager_.gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus(selectedUnitInfo_.dbId_, true, true);
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			// These labels read the unit, not the pending fields, so they keep showing the unit's
			// current points until a setting result of 0 copies the zeroed values over.
			remainPoint.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_REMAIN_POINT), selectedUnitInfo_.levelRemainPoint_).ToString();

			Debug.Log("levelRemainPoint_ : " + selectedUnitInfo_.levelRemainPoint_);
			

			for(int i=0; i<5; i++)
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				statPoint[i].text = stringBuilder_.AppendFormat("{0} : {1}(+{2})", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TONG + i), selectedUnitInfo_.totalAbility_[i], selectedUnitInfo_.levelPoint_[i]).ToString();
			}
			
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			atkPoint.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_ATTACK_POINT), selectedUnitInfo_.attackPoint_).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			meleeDefPoint.text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_MELE_DEFENSE_POINT), selectedUnitInfo_.meleDefensePoint_).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			longDefPoint.text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RANGE_DEFENSE_POINT), selectedUnitInfo_.rangeDefensePoint_).ToString();
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			skillDefPoint.text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_SKILL_DEFENSE_POINT), selectedUnitInfo_.skillDefensePoint_).ToString();

			// The zeroed points reach the unit only once this follow-up setting request gets a
			// zero result in RecvAbilitySettingSuccess.
			corpUIManager_.gameUIManager_.networkManager_.SendAbilitySetting(selectedUnitInfo_.dbId_, (ushort)levelPoint_[0], (ushort)levelPoint_[1], (ushort)levelPoint_[2], (ushort)levelPoint_[3], (ushort)levelPoint_[4], (ushort)remainPoint_);
		}

	}

	/// <summary>
	/// Adds one point to stat index 0 to 4 and sends the full allocation. The lock is taken before
	/// the remaining-points check, so a click with nothing to spend still blocks the buttons for
	/// 0.5 seconds.
	/// </summary>
	void SetAddOne(int index)
	{
		if (bDisableButton_)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		Debug.Log("selectedUnitInfo_.levelRemainPoint_ : " + selectedUnitInfo_.levelRemainPoint_);
		// This check reads the pending remainPoint_, not the last server-confirmed count.
		if(remainPoint_ <= 0)
			return;

		
		// Example: with points {2,0,1,0,0} and 3 remaining, index 1 gives {2,1,1,0,0} with 2
		// remaining.
		levelPoint_[index]++;
		remainPoint_--;
		
		corpUIManager_.gameUIManager_.networkManager_.SetHandler(gameObject);
		// All five stats and the remaining count are sent as ushort; the guard above keeps
		// remainPoint_ from going below zero here.
		corpUIManager_.gameUIManager_.networkManager_.SendAbilitySetting(selectedUnitInfo_.dbId_, (ushort)levelPoint_[0], (ushort)levelPoint_[1], (ushort)levelPoint_[2], (ushort)levelPoint_[3], (ushort)levelPoint_[4], (ushort)remainPoint_);

	}

	/// <summary>
	/// Moves the whole pending pool into one stat. The early return tests the unit's confirmed
	/// remaining count, not the pending one.
	/// </summary>
	void SetAddAll(int index)
	{
		if (bDisableButton_)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		if(selectedUnitInfo_.levelRemainPoint_ == 0)
			return;
		
		// Example: 7 pending points added to a stat holding 4 gives 11 and leaves 0 to spend.
		levelPoint_[index] += remainPoint_;
		remainPoint_ = 0;
		
		corpUIManager_.gameUIManager_.networkManager_.SetHandler(gameObject);
		corpUIManager_.gameUIManager_.networkManager_.SendAbilitySetting(selectedUnitInfo_.dbId_, (ushort)levelPoint_[0], (ushort)levelPoint_[1], (ushort)levelPoint_[2], (ushort)levelPoint_[3], (ushort)levelPoint_[4], (ushort)remainPoint_);
		
	}





	public void MinusOneButton1(GameObject Button)
	{

	}
	public void MinusOneButton2(GameObject Button)
	{

		
	}
	public void MinusOneButton3(GameObject Button)
	{

		
	}
	public void MinusOneButton4(GameObject Button)
	{

		
	}
	public void MinusOneButton5(GameObject Button)
	{

		
	}

	public void AddButton1(GameObject Button)
	{
		SetAddOne(0);
	}
	public void AddButton2(GameObject Button)
	{
		SetAddOne(1);
		
	}
	public void AddButton3(GameObject Button)
	{
		SetAddOne(2);
		
	}
	public void AddButton4(GameObject Button)
	{
		SetAddOne(3);
		
	}
	public void AddButton5(GameObject Button)
	{
		SetAddOne(4);
		
	}

	public void AddAllButton1(GameObject Button)
	{
		SetAddAll(0);
		
	}
	public void AddAllButton2(GameObject Button)
	{
		SetAddAll(1);
		
	}
	public void AddAllButton3(GameObject Button)
	{
		SetAddAll(2);
		
	}
	public void AddAllButton4(GameObject Button)
	{
		SetAddAll(3);
		
	}
	public void AddAllButton5(GameObject Button)
	{
		SetAddAll(4);
		
	}
	/// <summary>
	/// Sends a reset request for the unit instead of a setting request; RecvAbilityResetSuccess
	/// handles the outcome.
	/// </summary>
	public void ConfirmButton(GameObject Button)
	{
		if (bDisableButton_)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);


		corpUIManager_.gameUIManager_.networkManager_.SetHandler(gameObject);
		corpUIManager_.gameUIManager_.networkManager_.SendAbilityReset(selectedUnitInfo_.dbId_);

	}

	/// <summary>
	/// Clears isShow_ at once so Escape stops acting, plays both tweens in reverse, and notifies
	/// the receiver 0.3 seconds later.
	/// </summary>
	public void CloseButton(GameObject button)
	{
		isShow_ = false;
		abilityAddUITween_.Play(false);
		backBlockFullTween_.Play(false);
		Invoke("OnCloseAbilityAddUI", 0.3f);

	}

	/// <summary>
	/// Sends OnCloseAbilityAddUI to the GameObject passed to ShowAbilityAddUI, and is skipped when
	/// none was given.
	/// </summary>
	void OnCloseAbilityAddUI()
	{
		if(pReceiver_ != null)
			pReceiver_.SendMessage("OnCloseAbilityAddUI");
	}


	/// <summary>
	/// Target of every delayed Invoke, which finds it by name; renaming it would stop the lock from
	/// ever clearing.
	/// </summary>
	void EnableButton()
	{
		bDisableButton_ = false;
	
	}

}
