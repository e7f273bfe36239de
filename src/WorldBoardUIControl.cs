/*
 * Drives a paged world message board that shows MAX_SLOT memo rows per page under a tab. Tab 0
 * lists every nation's posts, and tab n+1 lists nation n. SetEnableUI, BackToUI and SetNationTab
 * clear the shared GlobalManager.worldBoardList_g, set firstLoad_, make this object the network
 * handler and request a first batch with a last-id of 0. RecvBoardListSuccess then works out the
 * page count once and draws the current page. Left paging redraws from the cached list; right
 * paging either redraws cached entries or requests the next batch after the last shown board id.
 * Writing goes through a cost popup to WorldBoardWriteUIControl.
 */
using UnityEngine;

public class WorldBoardUIControl : MonoBehaviour 
{
	/// <summary>
	/// Rows per page; memoTitleText_, memoDateText_ and memoMsgText_ need at least this many
	/// entries.
	/// </summary>
	public const int MAX_SLOT = 5;

	public GameUIManager gameUIManager_;
	public WorldMainUIManager worldMainUIManager_;
	
	public PopupControl popupControl_;
	public WorldBoardWriteUIControl boardWriteControl_;
	public UIPlayTween backTween_;
	public UIPlayTween boardTween_;

	public GameObject worldBoardUIControlObj_;
	public GameObject closeButton_;
	public GameObject writeButton_;
	public GameObject leftPageButton_;
	public GameObject rightPageButton_;
	/// <summary>
	/// Index 0 is the all-nations tab and index n+1 is nation n. Start reads entries 0 through
	/// NATION and also wires entries 0 to 5 by hand.
	/// </summary>
	public GameObject[] nationTabButton_;
	public UISprite[] nationTabButtonImage_;
	public UILabel titleText_;
	public UILabel totalTabText_;
	public UILabel closeButtonText_;
	public UILabel writeButtonText_;
	public UILabel pageText_;
	public UILabel[] memoTitleText_;
	public UILabel[] memoDateText_;
	public UILabel[] memoMsgText_;

	/// <summary>
	/// One lock shared by the write, close, page and tab buttons. A press sets it and EnableButton
	/// clears it 0.5 seconds later, so any second press in that window is dropped.
	/// </summary>
	private bool bDisableButton_;
	/// <summary>
	/// Zero for all nations, otherwise nation + 1. WorldBoardWriteUIControl reads this to pick the
	/// target of a new post.
	/// </summary>
	public int currentNationTab_;
	/// <summary>
	/// Zero-based page; the page label shows it plus one.
	/// </summary>
	private int currentPage_;
	private int maxPage_;

	/// <summary>
	/// Set to true after every list reset, so that the next successful response recomputes maxPage_
	/// from totalWorldBoardCnt_g. Responses for later pages keep the old page count.
	/// </summary>
	private bool firstLoad_;

	void Awake()
	{
		currentPage_ = 0;
		firstLoad_ = true;
	}

	void Start () 
	{
		titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_BOARD);
		totalTabText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ITEM_ALL);
		closeButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLOSE);
		writeButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_WRITE);

		//button
		UIEventListener.Get (closeButton_).onClick = null;
		UIEventListener.Get (closeButton_).onClick += CloseButton;

		UIEventListener.Get (writeButton_).onClick = null;
		UIEventListener.Get (writeButton_).onClick += WriteButton;

		UIEventListener.Get (leftPageButton_).onClick = null;
		UIEventListener.Get (leftPageButton_).onClick += LeftPageButton;

		UIEventListener.Get (rightPageButton_).onClick = null;
		UIEventListener.Get (rightPageButton_).onClick += RightPageButton;

		for(int i = 0; i < GlobalScript.NATION+1; i ++)
		{
			UIEventListener.Get (nationTabButton_[i]).onClick = null;
		}
		
		// Buttons 0 to 5 reach SetNationTab(0) to SetNationTab(5) through six fixed handlers.
		UIEventListener.Get (nationTabButton_[0]).onClick += NationTabButton1;
		UIEventListener.Get (nationTabButton_[1]).onClick += NationTabButton2;
		UIEventListener.Get (nationTabButton_[2]).onClick += NationTabButton3;
		UIEventListener.Get (nationTabButton_[3]).onClick += NationTabButton4;
		UIEventListener.Get (nationTabButton_[4]).onClick += NationTabButton5;
		UIEventListener.Get (nationTabButton_[5]).onClick += NationTabButton6;
	}

	/// <summary>
	/// Opens the board on the player's own nation tab: it blanks the rows, highlights tab
	/// nation_+1, resets paging and the cache, and requests that nation's first batch. For example,
	/// nation_ 2 highlights tab 3 and sends byte 2.
	/// </summary>
	public void SetEnableUI()
	{
		backTween_.Play (true);
		boardTween_.Play(true);

		for(int i = 0; i < MAX_SLOT; i ++)
		{
			memoTitleText_[i].text = string.Empty;
			memoDateText_[i].text = string.Empty;
			memoMsgText_[i].text = string.Empty;
		}

		currentNationTab_ = GlobalManager.Instance.myAvatarInfo_g.nation_+1;
		for(int i = 0; i < GlobalScript.NATION+1; i ++)
		{
			nationTabButtonImage_[i].spriteName = "button_empty_n";
		}
		nationTabButtonImage_[currentNationTab_].spriteName = "bt_s_red";

		currentPage_ = 0;
		GlobalManager.Instance.worldBoardList_g.Clear();
		firstLoad_ = true;
		gameUIManager_.networkManager_.SetHandler(gameObject);
		gameUIManager_.networkManager_.SendWorldBoardList((byte)GlobalManager.Instance.myAvatarInfo_g.nation_, 0);
	}

	/// <summary>
	/// Reopens the board after a successful post and keeps the current tab. Unlike SetEnableUI, it
	/// leaves currentNationTab_ and the tab highlight as they are.
	/// </summary>
	public void BackToUI()
	{
		backTween_.Play (true);
		boardTween_.Play(true);

		for(int i = 0; i < MAX_SLOT; i ++)
		{
			memoTitleText_[i].text = string.Empty;
			memoDateText_[i].text = string.Empty;
			memoMsgText_[i].text = string.Empty;
		}

		currentPage_ = 0;
		GlobalManager.Instance.worldBoardList_g.Clear();
		firstLoad_ = true;
		gameUIManager_.networkManager_.SetHandler(gameObject);
		int tabIndex = 0;
		// The all-nations tab is requested as GlobalScript.NATION, and a nation tab as the
		// player's own nation_.
		if(currentNationTab_ == 0)
		{
			tabIndex = GlobalScript.NATION;
		}
		else
		{
			tabIndex = GlobalManager.Instance.myAvatarInfo_g.nation_;
		}
		gameUIManager_.networkManager_.SendWorldBoardList((byte)tabIndex, 0);
	}
	
	/// <summary>
	/// A non-zero result leaves the board as it was.
	/// </summary>
	public void RecvBoardListSuccess(int result)
	{
		if(result == 0)
		{
			if(firstLoad_)
			{
				// Ceiling division: a total of 12 gives 12/5 = 2 with remainder 2, so 3 pages. A
				// total of 0 gives 0, which is raised to 1 so the label reads "1/1".
				maxPage_ = GlobalManager.Instance.totalWorldBoardCnt_g / MAX_SLOT;
				if(GlobalManager.Instance.totalWorldBoardCnt_g%MAX_SLOT != 0)
				{
					maxPage_ ++;
				}

				if(maxPage_ <= 0)
				{
					maxPage_ = 1;
				}
				firstLoad_ = false;
			}
			int currentPage = currentPage_;
			currentPage ++;
			// stringBuilder_ belongs to gameUIManager_ and is reused, so it is emptied before each
			// format.
			gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
			pageText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}/{1}", currentPage, maxPage_).ToString();
			
			for(int i = 0; i < MAX_SLOT; i ++)
			{
				memoTitleText_[i].text = string.Empty;
				memoDateText_[i].text = string.Empty;
				memoMsgText_[i].text = string.Empty;
			}

			// Row i shows list entry currentPage_*MAX_SLOT + i. The loop stops at the end of the
			// list, so a short page leaves its remaining rows blank. For example, currentPage_ 1
			// with 7 cached entries fills rows 0 and 1.
			for(int i = 0; i < MAX_SLOT; i ++)
			{
				int startIndex = currentPage_*MAX_SLOT;
				if((startIndex+i) >= GlobalManager.Instance.worldBoardList_g.Count)
				{
					break;
				}
				string nameStr = string.Empty;
				// When an entry's worldRankId_ has no rank info, the title uses the TEXT_NOTHING
				// text in place of a rank name.
				WorldNationRankInfo worldNationRank = GlobalManager.Instance.GetWorldRankInfo(GlobalManager.Instance.worldBoardList_g[startIndex+i].worldRankId_);
				if(worldNationRank == null)
				{
					nameStr = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTHING);
				}
				else
				{
					nameStr = worldNationRank.name_;
				}

				gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
				// The title is the open text, then the short nation name (TEXT_SHORT_NATION_W
				// offset by the entry's nation_), then the rank name and the user name joined by
				// hyphens, then the close text.
				memoTitleText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}-{2}-{3}{4}",
				                                                                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_OPEN),
				                                                                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_NATION_W+GlobalManager.Instance.worldBoardList_g[startIndex+i].nation_),
				                                                                    nameStr,
				                                                                    GlobalManager.Instance.worldBoardList_g[startIndex+i].userName_,
				                                                                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_CLOSE)).ToString();
				
				memoDateText_[i].text = GlobalManager.Instance.worldBoardList_g[startIndex+i].recordTime_;
				memoMsgText_[i].text = GlobalManager.Instance.worldBoardList_g[startIndex+i].msg_;
			}
		}
	}
	
	public void WriteButton(GameObject button)
	{
		if(bDisableButton_ == true)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		// The write screen opens only once the cost popup below is confirmed.
		if(currentNationTab_ == 0)
		{
			// The all-nations tab shows the gold cost text and a nation tab shows the silver cost
			// text. Both route confirm to OnConfirmWrite and cancel to OnCancelButton.
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_BOARD),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_BOARD_USE_GOLD), gameObject,
			                           false, 
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmWrite", "OnCancelButton");
		}
		else
		{
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_BOARD),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_BOARD_USE_SILVER), gameObject,
			                           false,
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmWrite", "OnCancelButton");
		}
	}
	
	/// <summary>
	/// Tweens the board out; the cached list, page and tab stay as they were.
	/// </summary>
	public void CloseButton(GameObject button)
	{
		if(bDisableButton_ == true)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		backTween_.Play (false);
		boardTween_.Play(false);
	}
	
	public void LeftPageButton(GameObject button)
	{
		// On the first page the press returns before taking the button lock.
		if(currentPage_ <= 0)
		{
			//page더 없음.
			return;
		}

		if(bDisableButton_ == true)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		currentPage_ --;
		int currentPage = currentPage_;
		currentPage ++;
		gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
		pageText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}/{1}", currentPage, maxPage_).ToString();
		// Every page before the current one holds MAX_SLOT cached entries, since RightPageButton
		// only moves past a full page. So each row is overwritten here without clearing first.
		for(int i = 0; i < MAX_SLOT; i ++)
		{
			int startIndex = currentPage_*MAX_SLOT;
			if((startIndex+i) >= GlobalManager.Instance.worldBoardList_g.Count)
			{
				break;
			}
			string nameStr = string.Empty;
			WorldNationRankInfo worldNationRank = GlobalManager.Instance.GetWorldRankInfo(GlobalManager.Instance.worldBoardList_g[startIndex+i].worldRankId_);
			if(worldNationRank == null)
			{
				nameStr = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTHING);
			}
			else
			{
				nameStr = worldNationRank.name_;
			}
			
			gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
			memoTitleText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}-{2}-{3}{4}",
			                                                                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_OPEN),
			                                                                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_NATION_W+GlobalManager.Instance.worldBoardList_g[startIndex+i].nation_),
			                                                                    nameStr,
			                                                                    GlobalManager.Instance.worldBoardList_g[startIndex+i].userName_,
			                                                                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_CLOSE)).ToString();
			memoDateText_[i].text = GlobalManager.Instance.worldBoardList_g[startIndex+i].recordTime_;
			memoMsgText_[i].text = GlobalManager.Instance.worldBoardList_g[startIndex+i].msg_;
		}
	}
	
	public void RightPageButton(GameObject button)
	{
		// Stops at the last page given by maxPage_.
		if(currentPage_ >= (maxPage_-1))
		{
			return;
		}

		// Moves on only if the current page is full in the cache. For example, on page 0, 4
		// entries gives 4 <= 4 and returns, while 5 entries proceeds.
		if(GlobalManager.Instance.worldBoardList_g.Count <= ((currentPage_+1)*MAX_SLOT)-1)
		{
			//집계된 data가 없음
			return;
		}

		if(bDisableButton_ == true)
		{
			return;
		}
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		currentPage_ ++;
		// If the cache already reaches into the new page, it is drawn at once; otherwise the next
		// batch is requested.
		if(GlobalManager.Instance.worldBoardList_g.Count > (currentPage_*MAX_SLOT))
		{
			for(int i = 0; i < MAX_SLOT; i ++)
			{
				memoTitleText_[i].text = string.Empty;
				memoDateText_[i].text = string.Empty;
				memoMsgText_[i].text = string.Empty;
			}

			int currentPage = currentPage_;
			currentPage ++;
			gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
			pageText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}/{1}", currentPage, maxPage_).ToString();
			
			for(int i = 0; i < MAX_SLOT; i ++)
			{
				int startIndex = currentPage_*MAX_SLOT;
				if((startIndex+i) >= GlobalManager.Instance.worldBoardList_g.Count)
				{
					break;
				}
				string nameStr = string.Empty;
				WorldNationRankInfo worldNationRank = GlobalManager.Instance.GetWorldRankInfo(GlobalManager.Instance.worldBoardList_g[startIndex+i].worldRankId_);
				if(worldNationRank == null)
				{
					nameStr = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTHING);
				}
				else
				{
					nameStr = worldNationRank.name_;
				}
				
				gameUIManager_.stringBuilder_.Remove (0, gameUIManager_.stringBuilder_.Length);
				memoTitleText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}-{2}-{3}{4}",
				                                                                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_OPEN),
				                                                                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHORT_NATION_W+GlobalManager.Instance.worldBoardList_g[startIndex+i].nation_),
				                                                                    nameStr,
				                                                                    GlobalManager.Instance.worldBoardList_g[startIndex+i].userName_,
				                                                                    GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_CLOSE)).ToString();
				
				memoDateText_[i].text = GlobalManager.Instance.worldBoardList_g[startIndex+i].recordTime_;
				memoMsgText_[i].text = GlobalManager.Instance.worldBoardList_g[startIndex+i].msg_;
			}
		}
		else
		{
			//2페이지를 처리하였지만 데이터가 아직없다면 데이터를 요청
			int boardTab = 0;
			if(currentNationTab_ == 0)
			{
				boardTab = GlobalScript.NATION;
			}
			else
			{
				// A nation tab requests currentNationTab_-1, which SetNationTab keeps equal to the
				// player's nation.
				boardTab = currentNationTab_-1;
			}

			// The cursor is the boardId_ of the last entry on the previous page, for example index
			// 9 when moving to page 2. The page label and rows change only when
			// RecvBoardListSuccess runs; firstLoad_ stays false, so maxPage_ is not recomputed.
			long lastBoardId = GlobalManager.Instance.worldBoardList_g[currentPage_*MAX_SLOT-1].boardId_;
			Debug.Log("lastBoardId : "+lastBoardId);
			gameUIManager_.networkManager_.SetHandler(gameObject);
			gameUIManager_.networkManager_.SendWorldBoardList((byte)boardTab, lastBoardId);
		}
	}
	
	/// <summary>
	/// Button 1 maps to tab 0 (all nations), and buttons 2 to 6 map to tabs 1 to 5.
	/// </summary>
	public void NationTabButton1 (GameObject button)
	{
		SetNationTab(0);
	}
	
	public void NationTabButton2 (GameObject button)
	{
		SetNationTab(1);
	}
	
	public void NationTabButton3 (GameObject button)
	{
		SetNationTab(2);
	}
	
	public void NationTabButton4 (GameObject button)
	{
		SetNationTab(3);
	}
	
	public void NationTabButton5 (GameObject button)
	{
		SetNationTab(4);
	}
	
	public void NationTabButton6 (GameObject button)
	{
		SetNationTab(5);
	}

	/// <summary>
	/// Reselecting the current tab, or pressing while the lock is held, does nothing.
	/// </summary>
	private void SetNationTab(int index)
	{
		if(currentNationTab_ == index)
		{
			//이미 enable된 tab임.
			return;
		}

		if(bDisableButton_ == true)
		{
			return;
		}

		// Tab index is nation + 1, so index 3 opens only when the player's nation_ is 2. Any other
		// nation tab shows an information popup and leaves the current tab unchanged.
		if((index != 0) && ((index-1) != GlobalManager.Instance.myAvatarInfo_g.nation_))
		{
			//자신의 나라가 아니고 모두글쓰기도 아님. 자신의 나라만 조회할 수 있음을 알려줌.
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_BOARD),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_BOARD_DONT_OTHER_NATION), gameObject,
			                           true, 
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM),
			                           GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");

			return;
		}
		//자신의 국가만 열람이 가능.

		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		// Switching tabs resets to page 0 and empties the cache before requesting the new tab's
		// first batch.
		currentNationTab_ = index;
		for(int i = 0; i < GlobalScript.NATION+1; i ++)
		{
			nationTabButtonImage_[i].spriteName = "button_empty_n";
		}
		nationTabButtonImage_[currentNationTab_].spriteName = "bt_s_red";
		currentPage_ = 0;
		GlobalManager.Instance.worldBoardList_g.Clear();
		firstLoad_ = true;
		gameUIManager_.networkManager_.SetHandler(gameObject);
		int nationTab = 0;
		if(currentNationTab_ == 0)
		{
			nationTab = GlobalScript.NATION;
		}
		else
		{
			nationTab = GlobalManager.Instance.myAvatarInfo_g.nation_;
		}
		gameUIManager_.networkManager_.SendWorldBoardList((byte)nationTab, 0);
	}

	/// <summary>
	/// Hides the board and opens the write panel. WorldBoardWriteUIControl later returns here
	/// through BackToUI or SetEnableUI.
	/// </summary>
	public void OnConfirmWrite()
	{
		backTween_.Play (false);
		boardTween_.Play(false);
		
		boardWriteControl_.SetUIEnable();
	}

	/// <summary>
	/// Popup callbacks named in SetShowPopup. Both are empty, so closing a popup leaves the board
	/// unchanged.
	/// </summary>
	public void OnConfirmButton()
	{
	}
	
	public void OnCancelButton()
	{
	}

	/// <summary>
	/// Runs 0.5 seconds after a press, through Invoke, to release the shared lock.
	/// </summary>
	void EnableButton()
	{
		bDisableButton_ = false;
	}
}
