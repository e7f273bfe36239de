/*
 * Shows and drives the castle affairs panel: five tabs, each showing one affair's current level
 * against a cap set by the castle's size, plus a normal (gold and items) and a cash way to raise
 * that level by one. Awake wires the buttons, SetEnableUI opens the panel on the first tab and
 * fills every label from GlobalManager's castle detail and castle table, and SetAffairs switches
 * tabs. Each confirm button builds a cost text and shows a popup that names OnNormalConfirmButton
 * or OnCashConfirmButton as its confirm callback, and those methods send the request.
 * RecvInternalAffairsSuccess and RecvCastleInfoSuccess then redraw the level labels.
 * currentAffairs_ and currentTargetLevel_ carry the chosen tab and level between these steps, and
 * a half-second click lock guards the buttons.
 */
using UnityEngine;

public class CastleAffairsUIControl : MonoBehaviour 
{	
	public GameUIManager gameUIManager_;
	public WorldStateMapUIControl stateMapUIControl_;
	public PopupControl popupControl_;
	
	public UIPlayTween castleAffairsTween_;
	public UIPlayTween backTween_;
	
	public GameObject closeButton_;
	public GameObject normalConfirmButton_;
	public GameObject cashConfirmButton_;	
	
	/// <summary>
	/// Five entries are expected here and in affairsButtonImage_ and the two label arrays, because
	/// every loop and handler indexes 0 to 4 directly.
	/// </summary>
	public GameObject[] affairsButton_;
	public UISprite[] affairsButtonImage_;
	
	public UISprite titleNationIconImage_;
	public UILabel titleText_;
	public UILabel affairsStateTitleText_;
	public UILabel affairsStateText_;
	public UILabel affairsDescTitleText_;
	public UILabel affairsDescText_;

	public UILabel closeButtonText_;
	public UILabel normalConfirmButtonText_;
	public UILabel cashConfirmButtonText_;

	public UILabel[] affairsNameButtonText_;
	public UILabel[] affairsLevelButtonText_;

	// local
	private bool bDisableButton_;

	/// <summary>
	/// Selected tab, 0 to 4; it indexes affairLevel_, offsets the affair text ids and is sent to
	/// the server as a one-based number.
	/// </summary>
	private int currentAffairs_;
	/// <summary>
	/// Level one above the selected affair's stored level, saved when a confirm popup is built and
	/// sent later by OnNormalConfirmButton or OnCashConfirmButton.
	/// </summary>
	private int currentTargetLevel_;
	
	// Use this for initialization	
	void Awake () 
	{
		bDisableButton_ = false;
		
		// Assigning null before adding leaves each button with exactly one handler even if its
		// listener already held others.
		UIEventListener.Get(closeButton_).onClick = null;
		UIEventListener.Get(closeButton_).onClick += CloseButton;
		
		UIEventListener.Get(normalConfirmButton_).onClick = null;
		UIEventListener.Get(normalConfirmButton_).onClick += NormalConfirmButton;
		
		UIEventListener.Get(cashConfirmButton_).onClick = null;
		UIEventListener.Get(cashConfirmButton_).onClick += CashConfirmButton;
		
		// Each tab handler only passes its fixed index to SetAffairs.
		for (int i = 0; i < 5; ++i)
		{
			UIEventListener.Get(affairsButton_[i]).onClick = null;
		}
		
		UIEventListener.Get(affairsButton_[0]).onClick += Affairs1Button;
		UIEventListener.Get(affairsButton_[1]).onClick += Affairs2Button;
		UIEventListener.Get(affairsButton_[2]).onClick += Affairs3Button;
		UIEventListener.Get(affairsButton_[3]).onClick += Affairs4Button;
		UIEventListener.Get(affairsButton_[4]).onClick += Affairs5Button;	

		closeButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLOSE);
	}

	/// <summary>
	/// Opens the panel and resets it to the first affair whatever tab was selected before; all
	/// labels are rebuilt from worldCastleDetailInfo_g, so its castle id, owner nation and levels
	/// must already be loaded.
	/// </summary>
	public void SetEnableUI()
	{
		castleAffairsTween_.Play(true);
		backTween_.Play(true);

		currentAffairs_ = 0;

		for (int i = 0; i < 5; ++i)
		{
			// All tabs drawn red, then the selected one purple; SetAffairs repeats this for the
			// new tab.
			affairsButtonImage_[i].spriteName = "bt_s_red";
		}

		affairsButtonImage_[0].spriteName = "bt_s_purple";

		// The castle table is indexed by the castle id held in the detail info; the entry supplies
		// the castle name and its size.
		CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[GlobalManager.Instance.worldCastleDetailInfo_g.castleId_];

		titleNationIconImage_.spriteName = GlobalScript.GetUnitNationIcon(GlobalManager.Instance.worldCastleDetailInfo_g.ownNation_);

		// The string builder is shared through gameUIManager_, so it is emptied before every use;
		// skipping a Remove would leave the previous label's text at the front.
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		titleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", castleInfo.name_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_TITLE)).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		affairsStateTitleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_1), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CURRENT_STATE)).ToString();

		// Level cap by castle size: 0 gives 10, 1 gives 20, 2 gives 30, and any other size keeps
		// 10. The same mapping is repeated in each method that needs the cap.
		int maxLevel = 10;

		if (castleInfo.castleSize_ == 0)
		{
			maxLevel = 10;
		}
		else if (castleInfo.castleSize_ == 1)
		{
			maxLevel = 20;
		}
		else if (castleInfo.castleSize_ == 2)
		{
			maxLevel = 30;
		}

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// Example: stored level 4 on a size 1 castle reads "4 Lv / 20 Lv (Max)".
		affairsStateText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} Lv / {1} Lv (Max)", GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_], maxLevel).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		affairsDescTitleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_1)).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		affairsDescText_.textEx = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFARIS_DESC_1)).ToString();
		
		for (int i = 0; i < 5; ++i)
		{
			// Affair names are read as TEXT_WORLD_CASTLE_AFFAIRS_1 + i, so the five name ids must
			// be consecutive.
			affairsNameButtonText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_1 + i);

			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			affairsLevelButtonText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("Lv.{0}", GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[i]).ToString();
		}

		// Cash price is 10 plus the next level, the same figure CashConfirmButton quotes: stored
		// level 4 gives 10 + 4 + 1 = 15. At the cap the button shows 0 instead.
		int cashAmount = 10 + GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_] + 1;

		if (maxLevel == GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_])
		{
			cashAmount = 0;
		}

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		cashConfirmButtonText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} ({1}{2})", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASH_AFFARIS_START), 
			cashAmount, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD)).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		normalConfirmButtonText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", 
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_1), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFARIS_START)).ToString();
	}

	/// <summary>
	/// Callbacks named by the information popups (max level and success); both are empty, so
	/// answering those popups has no further effect here.
	/// </summary>
	public void OnConfirmButton()
	{

	}

	public void OnCancelButton()
	{

	}

	/// <summary>
	/// Hides the panel by playing both tweens backward; the click lock applies here as on every
	/// other button.
	/// </summary>
	public void CloseButton(GameObject button)
	{
		if (bDisableButton_ == true)
		{
			return;
		}

		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		castleAffairsTween_.Play(false);
		backTween_.Play(false);
	}

	/// <summary>
	/// Builds the gold-and-items cost of raising the selected affair by one level and asks for
	/// confirmation; nothing is sent until the popup calls OnNormalConfirmButton. At the cap only
	/// the max-level notice appears and currentTargetLevel_ is left unchanged.
	/// </summary>
	public void NormalConfirmButton(GameObject button)
	{
		if (bDisableButton_ == true)
		{
			return;
		}

		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[GlobalManager.Instance.worldCastleDetailInfo_g.castleId_];

		int maxLevel = 10;

		if (castleInfo.castleSize_ == 0)
		{
			maxLevel = 10;
		}
		else if (castleInfo.castleSize_ == 1)
		{
			maxLevel = 20;
		}
		else if (castleInfo.castleSize_ == 2)
		{
			maxLevel = 30;
		}

		if (GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_] == maxLevel)
		{
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_TITLE), 
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFAIRS_MAX_LEVEL_DESC),
				gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");

			return;
		}

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		string desc;

		int currentLevel = GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_] + 1;
		// Gold cost is 1000 per target level: stored level 4 gives target 5 and 5000 gold. The
		// target level is also printed as the count of required premium items, whose category and
		// nation texts are picked by affair index and by the player's nation.
		int goldAmount = 1000 * currentLevel;

		desc = gameUIManager_.stringBuilder_.AppendFormat("{0} Lv.{1} {2}\n{3} {4} {5}{6}{7}\n{8}{9}",
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_1 + currentAffairs_), currentLevel,
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFAIRS_CONFIRM_DESC_1), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFAIRS_NEED_ITEM_CATEGORY_1 + currentAffairs_),
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFAIRS_NEED_ITEM_NATION_1 + GlobalManager.Instance.myAvatarInfo_g.nation_),
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_PREMIUM_ITEM), currentLevel, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_COUNT),
			goldAmount, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFAIRS_CONFIRM_DESC_2)).ToString();

		// The level is fixed here, while the affair index is read from currentAffairs_ only when
		// the request is sent.
		currentTargetLevel_ = currentLevel;

		popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_TITLE), 
			desc, gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnNormalConfirmButton", "OnCancelButton");
	}

	/// <summary>
	/// Registers this object as the network handler, then sends castle id, target level, one-based
	/// affair number (tab 0 goes out as 1) and 0 for the normal payment; OnCashConfirmButton sends
	/// 1 in that last slot.
	/// </summary>
	public void OnNormalConfirmButton()
	{
		gameUIManager_.networkManager_.SetHandler(gameObject);
		gameUIManager_.networkManager_.SendInternalAffairs((ushort)GlobalManager.Instance.worldCastleDetailInfo_g.castleId_, (byte)currentTargetLevel_, (byte)(currentAffairs_ + 1), 0);
	}

	/// <summary>
	/// Same flow as NormalConfirmButton, but the quoted price is 10 plus the target level: stored
	/// level 4 gives 15, matching the price on the cash button.
	/// </summary>
	public void CashConfirmButton(GameObject button)
	{
		if (bDisableButton_ == true)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);	

		CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[GlobalManager.Instance.worldCastleDetailInfo_g.castleId_];

		int maxLevel = 10;
		
		if (castleInfo.castleSize_ == 0)
		{
			maxLevel = 10;
		}
		else if (castleInfo.castleSize_ == 1)
		{
			maxLevel = 20;
		}
		else if (castleInfo.castleSize_ == 2)
		{
			maxLevel = 30;
		}

		if (GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_] == maxLevel)
		{
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_TITLE), 
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFAIRS_MAX_LEVEL_DESC),
				gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
			
			return;
		}

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		string desc;

		int currentLevel = GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_] + 1;
		int goldAmount = 10 + currentLevel;
		
		desc = gameUIManager_.stringBuilder_.AppendFormat("{0} Lv.{1} {2}\n{3} {4}",
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_1 + currentAffairs_), currentLevel,
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFAIRS_CONFIRM_DESC_1), goldAmount, 
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFAIRS_CONFIRM_DESC_3)).ToString();

		currentTargetLevel_ = currentLevel;

		popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_TITLE), 
			desc, gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnCashConfirmButton", "OnCancelButton");
	}

	public void OnCashConfirmButton()
	{
		gameUIManager_.networkManager_.SetHandler(gameObject);
		gameUIManager_.networkManager_.SendInternalAffairs((ushort)GlobalManager.Instance.worldCastleDetailInfo_g.castleId_, (byte)currentTargetLevel_, (byte)(currentAffairs_ + 1), 1);
	}

	/// <summary>
	/// Handles the upgrade reply. Result 0 copies all five levels from worldInternalAffairsInfo_g
	/// into the castle detail, removes the consumed items, refreshes cash and money, redraws the
	/// level labels for the selected tab and shows a success notice; any other result requests the
	/// castle info again.
	/// </summary>
	public void RecvInternalAffairsSuccess(int result)
	{
		if (result == 0)
		{
			for (int i = 0; i < 5; ++i)
			{
				GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[i] = GlobalManager.Instance.worldInternalAffairsInfo_g.internalAffairs_[i];
			}

			// Every item whose db id matches either deleted id is removed. --i revisits the index
			// after RemoveAt shifts the list down, and continue skips the second comparison
			// because the item at that index has changed or the index is now past the end.
			for (int i = 0; i < GlobalManager.Instance.myItemList_g.Count; ++i)
			{
				if (GlobalManager.Instance.myItemList_g[i].dbId_ == GlobalManager.Instance.worldInternalAffairsInfo_g.delItemDbId1_)
				{
					GlobalManager.Instance.myItemList_g.RemoveAt(i);
					--i;
					continue;
				}

				if (GlobalManager.Instance.myItemList_g[i].dbId_ == GlobalManager.Instance.worldInternalAffairsInfo_g.delItemDbId2_)
				{
					GlobalManager.Instance.myItemList_g.RemoveAt(i);
					--i;
				}
			}

			gameUIManager_.myInfoManager_.UpdateCash();
			gameUIManager_.myInfoManager_.UpdateMoney();

			CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[GlobalManager.Instance.worldCastleDetailInfo_g.castleId_];

			int maxLevel = 10;
			
			if (castleInfo.castleSize_ == 0)
			{
				maxLevel = 10;
			}
			else if (castleInfo.castleSize_ == 1)
			{
				maxLevel = 20;
			}
			else if (castleInfo.castleSize_ == 2)
			{
				maxLevel = 30;
			}

			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			affairsStateText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} Lv / {1} Lv (Max)", GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_], maxLevel).ToString();

			int cashAmount = 10 + GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_] + 1;

			if (maxLevel == GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_])
			{
				cashAmount = 0;
			}
			
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			cashConfirmButtonText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} ({1}{2})", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASH_AFFARIS_START), 
				cashAmount, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD)).ToString();

			for (int i = 0; i < 5; ++i)
			{
				affairsNameButtonText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_1 + i);
				
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				affairsLevelButtonText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("Lv.{0}", GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[i]).ToString();
			}
			
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_TITLE), 
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFAIRS_SUCCESS),
				gameObject, true, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
		}
		else
		{
			// The cached levels stay as they were; fresh castle info is requested with this object
			// as handler.
			gameUIManager_.networkManager_.SetHandler(gameObject);
			gameUIManager_.networkManager_.SendCastleInfo((ushort)GlobalManager.Instance.worldCastleDetailInfo_g.castleId_);
		}
	}

	/// <summary>
	/// Redraws only the level-dependent labels (state text, cash price, tab levels) from
	/// worldCastleDetailInfo_g; titles and descriptions stay as they are, and a nonzero result
	/// changes nothing.
	/// </summary>
	public void RecvCastleInfoSuccess(int result)
	{
		if (result == 0)
		{
			CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[GlobalManager.Instance.worldCastleDetailInfo_g.castleId_];
			
			int maxLevel = 10;
			
			if (castleInfo.castleSize_ == 0)
			{
				maxLevel = 10;
			}
			else if (castleInfo.castleSize_ == 1)
			{
				maxLevel = 20;
			}
			else if (castleInfo.castleSize_ == 2)
			{
				maxLevel = 30;
			}
			
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			affairsStateText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} Lv / {1} Lv (Max)", GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_], maxLevel).ToString();
			
			int cashAmount = 10 + GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_] + 1;
			
			if (maxLevel == GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_])
			{
				cashAmount = 0;
			}
			
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			cashConfirmButtonText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} ({1}{2})", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASH_AFFARIS_START), 
				cashAmount, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD)).ToString();
			
			for (int i = 0; i < 5; ++i)
			{
				affairsNameButtonText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_1 + i);
				
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				affairsLevelButtonText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("Lv.{0}", GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[i]).ToString();
			}
		}
	}

	public void Affairs1Button(GameObject button)
	{
		SetAffairs(0);
	}
	
	public void Affairs2Button(GameObject button)
	{
		SetAffairs(1);
	}
	
	public void Affairs3Button(GameObject button)
	{
		SetAffairs(2);
	}
	
	public void Affairs4Button(GameObject button)
	{
		SetAffairs(3);
	}
	
	public void Affairs5Button(GameObject button)
	{
		SetAffairs(4);
	}

	/// <summary>
	/// Switches the selected tab and rebuilds every label that depends on it. Clicking the tab
	/// already selected returns before the click lock, so it neither redraws nor blocks other
	/// buttons.
	/// </summary>
	private void SetAffairs(int index)
	{
		if (currentAffairs_ == index)
		{
			return;
		}

		if (bDisableButton_ == true)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);	

		currentAffairs_ = index;

		for (int i = 0; i < 5; ++i)
		{
			affairsButtonImage_[i].spriteName = "bt_s_red";
		}
		
		affairsButtonImage_[currentAffairs_].spriteName = "bt_s_purple";

		CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[GlobalManager.Instance.worldCastleDetailInfo_g.castleId_];
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		affairsStateTitleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_1 + currentAffairs_), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CURRENT_STATE)).ToString();
		
		int maxLevel = 10;
		
		if (castleInfo.castleSize_ == 0)
		{
			maxLevel = 10;
		}
		else if (castleInfo.castleSize_ == 1)
		{
			maxLevel = 20;
		}
		else if (castleInfo.castleSize_ == 2)
		{
			maxLevel = 30;
		}
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		affairsStateText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} Lv / {1} Lv (Max)", GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_], maxLevel).ToString();
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		affairsDescTitleText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_1 + currentAffairs_)).ToString();
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// Titles, descriptions and button texts are looked up by offset from the first affair's
		// id, so tab 2 uses TEXT_WORLD_AFFARIS_DESC_1 + 2.
		affairsDescText_.textEx = gameUIManager_.stringBuilder_.AppendFormat("{0}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFARIS_DESC_1 + currentAffairs_)).ToString();

		int cashAmount = 10 + GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_] + 1;
		
		if (maxLevel == GlobalManager.Instance.worldCastleDetailInfo_g.affairLevel_[currentAffairs_])
		{
			cashAmount = 0;
		}

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		cashConfirmButtonText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} ({1}{2})", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASH_AFFARIS_START), 
			cashAmount, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CASH_GOLD)).ToString();

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		normalConfirmButtonText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", 
			GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_AFFAIRS_1 + currentAffairs_), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFARIS_START)).ToString();
	}
	
	/// <summary>
	/// Reached only by name through Invoke, so renaming it breaks those strings and leaves every
	/// button locked after the first click.
	/// </summary>
	private void EnableButton()
	{
		bDisableButton_ = false;
	}
}
