/*
 * Drives the build-up panel for one equipment item. SetEnableUI fills the panel from an ItemInfo:
 * the current and next level, the stones and money the next step needs, and a success rate looked
 * up by grade and level. Confirm sends a build-up request with flag 0. When owned stones fall
 * short, the buy-all path asks through a popup and OnYesAllBuyButton sends flag 1. The result
 * comes back in two calls in a fixed order: RecvItemBuildUpSuccessData stores the outcome in
 * bSuccess_, then RecvItemBuildUpSuccess passes that outcome to buildUpEventControl_.
 * EndBuildUpEvent raises the local level on success and redraws the labels.
 */
using UnityEngine;
using System.Text;

public class ItemBuildUpUIControl : MonoBehaviour
{
	public ItemBuildUpEventControl buildUpEventControl_;
	public MenuCorpsUIManager corpUIManager_;
	public PopupControl popupControl_;
	public UIPlayTween itemBuildUpTween_;
	public UIPlayTween leftSideTween_;

	public GameObject allBuyButtonObj_;
	public GameObject backButtonObj_;
	
	public GameObject buildUpConfirmButtonObj_;
	
	public UILabel selectedItemNameText_;
	public UILabel currentBuildUpText_;
	public UILabel nextBuildUpText_;
	public UILabel buildUpSpendMoneyText_;
	public UILabel allBuyButtonText_;
	public UILabel confirmButtonText_;
	public UILabel spendItemNameText_;
	public UILabel leftSideText_;
	public UILabel buildUpInfoText1_;
	public UILabel buildUpInfoText2_;
	
	public UISprite selectedItemIcon_;
	public UISprite selectedItemSlot_;
	public UISprite spendItemIcon_;
	public UISprite spendItemSlot_;
	
	/// <summary>
	/// Set for a short time after any button press, so a second tap is ignored until a delayed
	/// EnableButton clears it.
	/// </summary>
	bool bDisableButton_;
	
	/// <summary>
	/// Set once a build-up request goes out, and cleared only by RecvItemBuildUpSuccess. While it
	/// is set, BuildUpConfirmButton returns at once, so only one confirm request is pending at a
	/// time.
	/// </summary>
	bool bNetworkWait_;
	
	/// <summary>
	/// Read by ItemBuildUpUIManager to decide where list selections and the side back button lead.
	/// It is true from SetEnableUI until BackButton or DismissUI.
	/// </summary>
	public bool isShow_;
	
	/// <summary>
	/// Shared by every label in the panel; AppendFormat appends, so each use starts with Remove(0,
	/// Length) or the text of the previous label would be prefixed.
	/// </summary>
	public StringBuilder stringBuilder_ = new StringBuilder();
	
	ItemInfo selectedItemInfo_;

	/// <summary>
	/// Reset to 0 both when the panel opens and after each build-up event.
	/// </summary>
	public long spendItemDbId_;
	/// <summary>
	/// Outcome of the last request, written by RecvItemBuildUpSuccessData and read later by
	/// RecvItemBuildUpSuccess and EndBuildUpEvent; those calls rely on this order.
	/// </summary>
	bool bSuccess_;
	/// <summary>
	/// True only between OnYesAllBuyButton sending the cash request and EndBuildUpEvent clearing
	/// it.
	/// </summary>
	bool bCashBuildUp_;

	public UILabel spendItemInfoTitle_;
	public UILabel[] spendItemInfoTexts_;

	void Awake()
	{
		// Set in Awake rather than Start so the manager reads false even before this object's
		// Start has run.
		isShow_ = false;
	}

	void Start()
	{
		bSuccess_ = false;
		bCashBuildUp_ = false;
		bDisableButton_ = false;
		bNetworkWait_ = false;
		// Assigning null before += drops any earlier handler, so the button never ends up calling
		// BuildUpConfirmButton twice per click.
		UIEventListener.Get(buildUpConfirmButtonObj_).onClick = null;
		UIEventListener.Get(buildUpConfirmButtonObj_).onClick += BuildUpConfirmButton;
		
		UIEventListener.Get(allBuyButtonObj_).onClick = null;
		UIEventListener.Get(allBuyButtonObj_).onClick += AllBuyButton;
		
		allBuyButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUY_ALL);
		confirmButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_CONFIRM);
		spendItemInfoTitle_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_BUILD_UP_NEED_ITEM_CNT_TITLE );
		
		// spendItemInfoTexts_ must hold at least 9 labels. Their text ids are taken as consecutive
		// values starting at TEXT_BUILD_UP_NEED_ITEM_CNT_1.
		for( int i = 0; i < 9; ++i )
		{
			spendItemInfoTexts_[ i ].text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_BUILD_UP_NEED_ITEM_CNT_1 + i ); 
		} // end for;		 
	} // end Start();

	/// <summary>
	/// Opens the panel for one item and fills every label from its grade_ and buildUp_. For
	/// example, a grade 3 item at +4 shows "+ 4" and "+ 5", needs 30 stones, shows
	/// BUILD_UP_COST_TO_5 as its cost, and shows a 60% rate.
	/// </summary>
	public void SetEnableUI(ItemInfo itemInfo)
	{
		itemBuildUpTween_.Play(true);
		// Registers this GameObject with the network manager before any request can be sent from
		// the panel.
		corpUIManager_.gameUIManager_.networkManager_.SetHandler(this.gameObject);
		spendItemDbId_ = 0;
		isShow_ = true;
		bDisableButton_ = false;
		bNetworkWait_ = false;
		selectedItemInfo_ = itemInfo;
		leftSideText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_EQUIP_BUILD_UP);
		
		// The back handler is rebound on every open; clearing it first keeps repeated opens from
		// stacking BackButton calls.
		UIEventListener.Get(backButtonObj_).onClick = null;
		UIEventListener.Get(backButtonObj_).onClick += BackButton;
		
		selectedItemNameText_.text = itemInfo.name_;
		selectedItemIcon_.spriteName = itemInfo.iconFileName_;
		selectedItemSlot_.spriteName = GlobalScript.GetItemGradeSlotLayoutString(itemInfo.grade_);
		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		currentBuildUpText_.text = stringBuilder_.AppendFormat ("+ {0}", itemInfo.buildUp_).ToString();
		
		// Level 9 is the top level; BuildUpConfirmButton and AllBuyButton refuse at 9 or above. So
		// instead of "+ 10", the next-level label shows the TEXT_NOTHING text.
		if (itemInfo.buildUp_ == 9) 
		{
			stringBuilder_.Remove (0, stringBuilder_.Length);
			nextBuildUpText_.text = stringBuilder_.AppendFormat ("{0}", GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_NOTHING)).ToString(); 
		}
		else
		{
			stringBuilder_.Remove (0, stringBuilder_.Length);
			nextBuildUpText_.text = stringBuilder_.AppendFormat ("+ {0}", itemInfo.buildUp_ + 1 ).ToString(); 
		}

		// The stone line uses item 20022's name, the count GetNeedItemCnt gives for the current
		// level, and the owned count from itemCintamaniCnt_.
		ItemInfo item = GlobalManager.Instance.GetItemInfo( 20022 );
		
		stringBuilder_.Remove(0, stringBuilder_.Length);

		// 강화 제련석 수
		spendItemNameText_.text = stringBuilder_.AppendFormat("{0} {1}{2} ({3}{4})", 
															  item.name_,
															  GetNeedItemCnt(itemInfo.buildUp_),
															  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_NEED_CNT),
															  GlobalManager.Instance.myAvatarInfo_g.itemCintamaniCnt_,
															  GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_HAVE_CNT)).ToString();
		
		// Picks the money cost of going from level n to n+1. At level 9 or above no branch
		// matches, so the label keeps the text it showed before.
		if (itemInfo.buildUp_ == 0)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			// "N0" formats the cost with group separators and no decimals, following the current
			// culture; for example, 15000 becomes "15,000".
			buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.BUILD_UP_COST_TO_1.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		}
		else if (itemInfo.buildUp_ == 1)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.BUILD_UP_COST_TO_2.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		}
		else if (itemInfo.buildUp_ == 2)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.BUILD_UP_COST_TO_3.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		}
		else if (itemInfo.buildUp_ == 3)
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.BUILD_UP_COST_TO_4.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
		}
		else if (itemInfo.buildUp_ > 3 )
		{
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string formattedString;
			if (itemInfo.buildUp_ == 4)
			{
				formattedString = GlobalScript.BUILD_UP_COST_TO_5.ToString("N0");
				buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", formattedString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			}
			else if (itemInfo.buildUp_ == 5)
			{
				formattedString = GlobalScript.BUILD_UP_COST_TO_6.ToString("N0");
				buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", formattedString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			}
			else if (itemInfo.buildUp_ == 6)
			{
				formattedString = GlobalScript.BUILD_UP_COST_TO_7.ToString("N0");
				buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", formattedString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			}
			else if (itemInfo.buildUp_ == 7)
			{
				formattedString = GlobalScript.BUILD_UP_COST_TO_8.ToString("N0");
				buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", formattedString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			}
			else if (itemInfo.buildUp_ == 8)
			{
				formattedString = GlobalScript.BUILD_UP_COST_TO_9.ToString("N0");
				buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", formattedString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			}	
			
			ItemInfo spendItemInfo = GlobalManager.Instance.GetItemInfo( 20022 );
		} // end else if;
										
		// Rate is looked up from grade and current level. For example, grade 4 at +0 gives 50,
		// shown as "… 50%"; a grade outside 1 to 5 or a level of 9 or above gives 0.
		float rate = GetSuccessRate(itemInfo.grade_, itemInfo.buildUp_);
		
		stringBuilder_.Remove(0, stringBuilder_.Length);
		buildUpInfoText1_.text = stringBuilder_.AppendFormat("{0} {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_SUCCESS_RATE), rate).ToString();
		buildUpInfoText2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_SPEND_INFO);
		
		leftSideTween_.Play(true);
	}

	//itemmanageuimanager의 onSelectListItemSlotDbId
	public void OnSelectListItemSlotDbId(long itemDbId)
	{
	}

	public void SpendItemChangeButton(GameObject button)
	{
	}
	
	/// <summary>
	/// Handles the normal build-up. It runs only when no request is pending and the debounce flag
	/// is clear, and it sends flag 0 through SendItemBuildUp.
	/// </summary>
	public void BuildUpConfirmButton(GameObject button)
	{
		if (bNetworkWait_)
		{
			return;
		} // end if;

		if (bDisableButton_)
		{
			return;
		}

		bDisableButton_ = true;

		// Invoke finds EnableButton by name, so renaming that method would leave the button
		// disabled for good without any error.
		Invoke ("EnableButton", 1.0f);
		
		// An item already at the top level gets an information popup instead of a request; the
		// named popup callbacks are empty.
		if (selectedItemInfo_.buildUp_ >= 9)
		{
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_TITLE), 
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_NO_MORE), 
				this.gameObject, 
				true, 
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), 
				"OnConfirmButton", 
				"OnCancelButton");
			return;
		}

		bCashBuildUp_ = false;
		corpUIManager_.gameUIManager_.networkManager_.SendItemBuildUp(selectedItemInfo_.dbId_, 0);
		// Blocks further confirms until RecvItemBuildUpSuccess arrives.
		bNetworkWait_ = true;
	}

	/// <summary>
	/// Offers to cover a stone shortfall. It works only when owned stones are fewer than
	/// GetNeedItemCnt gives for the current level; with enough stones it returns without doing
	/// anything.
	/// </summary>
	public void AllBuyButton(GameObject button)
	{
		if (bDisableButton_)
		{
			return;
		}

		bDisableButton_ = true;
		Invoke ("EnableButton", 1.0f);

		if (selectedItemInfo_.buildUp_ >= 9 )
		{
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_TITLE), 
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_NO_MORE), 
				this.gameObject, 
				true, 
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), 
				"OnConfirmButton", 
				"OnCancelButton");
		}
		else
		{
			int spendCintamaniCnt = GetNeedItemCnt(selectedItemInfo_.buildUp_);
			
			if (GlobalManager.Instance.myAvatarInfo_g.itemCintamaniCnt_ >= spendCintamaniCnt)
			{
				return;
			}

			// Shortfall shown in the popup. For example, at +4 the step needs 30 stones; with 12
			// owned, the popup text starts with 18.
			int spendSeheQuantity = spendCintamaniCnt - GlobalManager.Instance.myAvatarInfo_g.itemCintamaniCnt_;
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			string buySpendString = stringBuilder_.AppendFormat("{0}{1}", spendSeheQuantity, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_BUILD_UP_USE_CASH)).ToString();
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_TITLE), 
									   buySpendString, 
									   this.gameObject, 
									   false, 
									   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), 
									   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), 
									   "OnYesAllBuyButton", 
									   "OnNoAllBuyButton");
		} // end if else;
	} // end AllBuyButton();

	/// <summary>
	/// Target named in AllBuyButton's popup as the yes handler. It marks the pending request as the
	/// cash one and sends flag 1.
	/// </summary>
	public void OnYesAllBuyButton()
	{
		bCashBuildUp_ = true;
		corpUIManager_.gameUIManager_.networkManager_.SendItemBuildUp(selectedItemInfo_.dbId_, 1);
	} // end OnYesAllBuyButton();

	public void OnNoAllBuyButton()
	{
	} // end OnNoAllBuyButton();
	
	public void OnConfirmButton()
	{
	}

	public void OnCancelButton()
	{
	}

	/// <summary>
	/// Only a value of exactly 1 counts as success; anything else is stored as failure. This has to
	/// arrive before RecvItemBuildUpSuccess, which reads the stored flag.
	/// </summary>
	public void RecvItemBuildUpSuccessData(int success)
	{
		if (success == 1)
		{
			bSuccess_ = true;
		}
		else
		{
			bSuccess_ = false;
		}
	}

	
	public void RecvItemBuildUpSuccess(int result)
	{
		// Only results 0 and 1 refresh money and cash and start the build-up event. Other results
		// skip all of that but still clear the wait flag, so confirm works again.
		if (result == 0 || result == 1)
		{
			corpUIManager_.gameUIManager_.myInfoManager_.UpdateMoney();
			corpUIManager_.gameUIManager_.myInfoManager_.UpdateCash();
			buildUpEventControl_.SetEventInfo(selectedItemInfo_, bSuccess_);
		}
		bNetworkWait_ = false;
	} // end RecvItemBuildUpSuccess();

	/// <summary>
	/// Redraws the panel after a build-up event. On success it raises the local copy's level by one
	/// and recomputes every label for the new level. On failure it refreshes only the stone line,
	/// since the level and cost do not change.
	/// </summary>
	public void EndBuildUpEvent()
	{
		if (bSuccess_)
		{
			// The increment changes the shared ItemInfo object, so anything holding the same
			// reference sees the new level too.
			selectedItemInfo_.buildUp_++;
			stringBuilder_.Remove(0, stringBuilder_.Length);
			currentBuildUpText_.text = stringBuilder_.AppendFormat ("+ {0}", selectedItemInfo_.buildUp_).ToString();
			
			if (selectedItemInfo_.buildUp_ == 9)
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				nextBuildUpText_.text = stringBuilder_.AppendFormat ("{0}", GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_NOTHING)).ToString();
			}
			else
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				nextBuildUpText_.text = stringBuilder_.AppendFormat ("+ {0}", selectedItemInfo_.buildUp_ + 1).ToString();
			}
			
			// 20022: item cintamani
			ItemInfo item = GlobalManager.Instance.GetItemInfo( 20022 );

			stringBuilder_.Remove( 0, stringBuilder_.Length );
			
			spendItemNameText_.text = stringBuilder_.AppendFormat( "{0} {1}{2} ({3}{4})", 
				item.name_,
				GetNeedItemCnt(selectedItemInfo_.buildUp_),
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_NEED_CNT),
				GlobalManager.Instance.myAvatarInfo_g.itemCintamaniCnt_,
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_HAVE_CNT)).ToString();
			
			if (selectedItemInfo_.buildUp_== 0)
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.BUILD_UP_COST_TO_1.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			}
			else if (selectedItemInfo_.buildUp_ == 1)
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.BUILD_UP_COST_TO_2.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			}
			else if (selectedItemInfo_.buildUp_ == 2)
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.BUILD_UP_COST_TO_3.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			}
			else if (selectedItemInfo_.buildUp_ == 3)
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", GlobalScript.BUILD_UP_COST_TO_4.ToString("N0"), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
			}
			else if (selectedItemInfo_.buildUp_ > 3 )
			{
				stringBuilder_.Remove(0, stringBuilder_.Length);
				
				string formattedString;
				if (selectedItemInfo_.buildUp_ == 4)
				{
					formattedString = GlobalScript.BUILD_UP_COST_TO_5.ToString("N0");
					buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", formattedString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
				}
				else if (selectedItemInfo_.buildUp_ == 5)
				{
					formattedString = GlobalScript.BUILD_UP_COST_TO_6.ToString("N0");
					buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", formattedString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
				}
				else if (selectedItemInfo_.buildUp_ == 6)
				{
					formattedString = GlobalScript.BUILD_UP_COST_TO_7.ToString("N0");
					buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", formattedString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
				}
				else if (selectedItemInfo_.buildUp_ == 7)
				{
					formattedString = GlobalScript.BUILD_UP_COST_TO_8.ToString("N0");
					buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", formattedString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
				}
				else if (selectedItemInfo_.buildUp_ == 8)
				{
					formattedString = GlobalScript.BUILD_UP_COST_TO_9.ToString("N0");
					buildUpSpendMoneyText_.text = stringBuilder_.AppendFormat("{0} {1}", formattedString, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEED_MONEY)).ToString();
				}	
				
				ItemInfo spendItemInfo = GlobalManager.Instance.GetItemInfo(20022);

				// For levels 4 and up this overwrites the stone line written above. It shows
				// GetNeedItemCnt's count needed, and
				// owned stones come from GetMyItemCntById instead of itemCintamaniCnt_.
				stringBuilder_.Remove(0, stringBuilder_.Length);
				spendItemNameText_.text = stringBuilder_.AppendFormat("{0} {1}{2} ({3}{4})", 
					spendItemInfo.name_, 
					GetNeedItemCnt(selectedItemInfo_.buildUp_),
					GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_NEED_CNT),
					GlobalManager.Instance.GetMyItemCntById(20022),
					GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_HAVE_CNT)).ToString();
			} // end else if;
			
			// Recomputed for the new level; for example, grade 2 going from +2 to +3 changes the
			// shown rate from 90% to 80%.
			float rate = GetSuccessRate(selectedItemInfo_.grade_, selectedItemInfo_.buildUp_);
			
			stringBuilder_.Remove(0, stringBuilder_.Length);
			buildUpInfoText1_.text = stringBuilder_.AppendFormat("{0} {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_SUCCESS_RATE), rate).ToString();
		}
		else
		{
			// 20022: item cintamani
			ItemInfo item = GlobalManager.Instance.GetItemInfo(20022);

			stringBuilder_.Remove(0, stringBuilder_.Length);
			
			spendItemNameText_.text = stringBuilder_.AppendFormat("{0} {1}{2} ({3}{4})", 
				item.name_,
				GetNeedItemCnt(selectedItemInfo_.buildUp_),
				GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BUILD_UP_NEED_CNT),
				GlobalManager.Instance.myAvatarInfo_g.itemCintamaniCnt_,
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_BUILD_UP_HAVE_CNT )).ToString();
		}

		if(bCashBuildUp_ == true)
		{
			bCashBuildUp_ = false;
		} // end if;
	
		spendItemDbId_ = 0;
	}

	/// <summary>
	/// Closes the panel and its side tween; after 0.3 s, ShowItemListUI reopens the item list
	/// through the manager. The delay lets the closing tweens start before the list comes back.
	/// </summary>
	public void BackButton(GameObject button)
	{
		if (bDisableButton_)
		{
			return;
		}
		bDisableButton_ = true;
		Invoke ("EnableButton", 0.5f);

		// Cleared right away, so any list selection made during the delay goes down the manager's
		// open-panel path rather than the already-open one.
		isShow_ = false;
		leftSideTween_.Play(false);
		itemBuildUpTween_.Play(false);
		Invoke("ShowItemListUI", 0.3f);
	}

	void ShowItemListUI()
	{
		corpUIManager_.itemBuildUpUIManager_.SetUIEnable(true);
	}
	
	/// <summary>
	/// Hides the panel without reopening the list, unlike BackButton.
	/// </summary>
	public void DismissUI()
	{
		isShow_ = false;
		itemBuildUpTween_.Play(false);
	}
	
	void EnableButton()
	{
		bDisableButton_ = false;
	}
	
	/// <summary>
	/// Stones needed to go from a level to the next: 0→1, 1→3, 2→5, 3→10, 4→30, 5→60, 6→70, 7→80,
	/// 8→90. Any other value, including 9, falls through to 10.
	/// </summary>
	int GetNeedItemCnt(int buildUp)
	{
		if (buildUp == 0)
		{
			return 1;
		}
		else if (buildUp == 1)
		{
			return 3;
		}
		else if (buildUp == 2)
		{
			return 5;
		}
		else if (buildUp == 3)
		{
			return 10;
		}
		else if (buildUp == 4)
		{
			return 30;
		}
		else if (buildUp == 5)
		{
			return 60;
		}
		else if (buildUp == 6)
		{
			return 70;
		}
		else if (buildUp == 7)
		{
			return 80;
		}
		else if (buildUp == 8)
		{
			return 90;
		}
		
		return 10;
	}
	
	/// <summary>
	/// Success percent by grade 1 to 5 and current level 0 to 8. The rate falls as either grade or
	/// level rises, from 100 down to 1 at grade 5, +8. Any other grade, and any level from 9 up,
	/// returns 0.
	/// </summary>
	float GetSuccessRate(int grade, int currentBuildup)
	{
		if (grade == 1)
		{
			if (currentBuildup == 0)
			{
				return 100;
			}
			else if (currentBuildup == 1)
			{
				return 100;
			}
			else if (currentBuildup == 2)
			{
				return 100;
			}
			else if (currentBuildup == 3)
			{
				return 90;
			}
			else if (currentBuildup == 4)
			{
				return 80;
			}
			else if (currentBuildup == 5)
			{
				return 70;
			}
			else if (currentBuildup == 6)
			{
				return 60;
			}
			else if (currentBuildup == 7)
			{
				return 50;
			}
			else if (currentBuildup == 8)
			{
				return 40;
			}
		}
		else if (grade == 2)
		{
			if (currentBuildup == 0)
			{
				return 100;
			}
			else if (currentBuildup == 1)
			{
				return 100;
			}
			else if (currentBuildup == 2)
			{
				return 90;
			}
			else if (currentBuildup == 3)
			{
				return 80;
			}
			else if (currentBuildup == 4)
			{
				return 70;
			}
			else if (currentBuildup == 5)
			{
				return 60;
			}
			else if (currentBuildup == 6)
			{
				return 50;
			}
			else if (currentBuildup == 7)
			{
				return 40;
			}
			else if (currentBuildup == 8)
			{
				return 30;
			}
		}
		else if (grade == 3)
		{
			if (currentBuildup == 0)
			{
				return 100;
			}
			else if (currentBuildup == 1)
			{
				return 90;
			}
			else if (currentBuildup == 2)
			{
				return 80;
			}
			else if (currentBuildup == 3)
			{
				return 70;
			}
			else if (currentBuildup == 4)
			{
				return 60;
			}
			else if (currentBuildup == 5)
			{
				return 50;
			}
			else if (currentBuildup == 6)
			{
				return 40;
			}
			else if (currentBuildup == 7)
			{
				return 30;
			}
			else if (currentBuildup == 8)
			{
				return 20;
			}
		}
		else if (grade == 4)
		{
			if (currentBuildup == 0)
			{
				return 50;
			}
			else if (currentBuildup == 1)
			{
				return 40;
			}
			else if (currentBuildup == 2)
			{
				return 30;
			}
			else if (currentBuildup == 3)
			{
				return 20;
			}
			else if (currentBuildup == 4)
			{
				return 10;
			}
			else if (currentBuildup == 5)
			{
				return 5;
			}
			else if (currentBuildup == 6)
			{
				return 4;
			}
			else if (currentBuildup == 7)
			{
				return 3;
			}
			else if (currentBuildup == 8)
			{
				return 2;
			}
		}
		else if (grade == 5)
		{
			if (currentBuildup == 0)
			{
				return 40;
			}
			else if (currentBuildup == 1)
			{
				return 30;
			}
			else if (currentBuildup == 2)
			{
				return 20;
			}
			else if (currentBuildup == 3)
			{
				return 10;
			}
			else if (currentBuildup == 4)
			{
				return 5;
			}
			else if (currentBuildup == 5)
			{
				return 4;
			}
			else if (currentBuildup == 6)
			{
				return 3;
			}
			else if (currentBuildup == 7)
			{
				return 2;
			}
			else if (currentBuildup == 8)
			{
				return 1;
			}
		}
		return 0;
	}
}
