/*
 * Drives the world team formation screen: it shows the avatar's current world team on five card
 * slots, lets the player switch teams, fill a slot from a sortable general list, or empty a slot,
 * and tracks the team's summed cost against a level-based cap. Slot buttons store the chosen team
 * and position in fields, then send placement or removal to the server. The result is applied only
 * when RecvWorldCorpsDepolySuccess reports 0. Tweens swap between the formation panel and the
 * list, chained by timed Invoke calls that name methods by string. A shared click lock blocks
 * input briefly after each press.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldTeamFormationUIControl : MonoBehaviour
{
	/// <summary>
	/// Each SORT_ value is also the index of its entry in the sort popup built in SideButton, and
	/// TEXT_NEW_SORT_1 plus the value is the label shown on the side button. The list is first
	/// sorted by name, so SORT_NAME needs no second sort.
	/// </summary>
	public const int	SORT_GRADE				= 0;
	public const int	SORT_MAX_GRADE			= 1;
	public const int	SORT_LAST				= 2;
	public const int	SORT_NATION				= 3;
	public const int	SORT_CLASS				= 4;
	public const int	SORT_LEVEL				= 5;
	public const int	SORT_TONG				= 6;
	public const int	SORT_MU					= 7;
	public const int	SORT_JI					= 8;
	public const int	SORT_EXP				= 9;
	public const int	SORT_NAME				= 10;
	
	public GameUIManager							gameUIManager_			= null;
	public WorldMainUIManager						worldMainUIManager_		= null;
	public GeneralScrollListManager					generalListManager_		= null;
	public ScrollPopupControl						scrollPopupControl_		= null;
	public GeneralSimpleInfoConfirmControl			generalSimpleInfoControl_	= null;
	public TeamSelectControl						teamSelectControl_		= null;
	public PopupControl								popupControl_			= null;
	public UILabel[]								teamFormationScrollIndex_	= null;
	public UISprite									currentSelectedImage_	= null;
	public UIPlayTween								teamFormaionUITween_	= null;
	public UIPlayTween								popupList_				= null;
	public UIPlayTween								leftSideTween_			= null;
	public UIPlayTween								sideButtonTween_		= null;
	public UIPlayTween								generalListTween_		= null;
	public UIPlayTween								scrollBarTween_			= null;
	public GameObject								leftSideButton_			= null;
	public GameObject								sideButtonObj_			= null;
	public CardDeckControl[]						cardDeck_				= null;
	public GameObject[]								generalChangeButton_	= null;	
	public GameObject[]								disableGeneralButton_	= null;		
	public GameObject[]								generalInfoButton_		= null;		
	public GameObject[]								aiSettingButton_		= null;			
	public UILabel[]								generalChangeButtonText_= null;
	public UILabel[]								aiSettingButtonText_	= null;
	public UILabel									leftSideText_			= null;
	public UILabel									sideButtonName_			= null;
	
	public UILabel									topTeamLeaderSkillNameText_	= null;
	public UILabel									topTeamLeaderSkillDescText_	= null;
	public UILabel									bottomTeamLeaderSkillNameText_	= null;
	public UILabel									bottomTeamLeaderSkillDescText_	= null;
	
	/// <summary>
	/// Zero-based world team slot being shown. The server and UnitInfo.worldTeamIndex_ use this
	/// value plus one.
	/// </summary>
	public int										currentSelectWorldTeamIndex_	= 0;
	/// <summary>
	/// Zero-based slot within the team, 0 to 4. Slot 0 holds the leader, and slot 4 has a second
	/// leader-skill display.
	/// </summary>
	public int										currentSelectWorldTeamPositionIndex_	= 0;
	/// <summary>
	/// General being placed or removed by the pending server request; RecvWorldCorpsDepolySuccess
	/// reads it to update the slot.
	/// </summary>
	public long										currentSelectedGeneralDbId_	= 0;
	/// <summary>
	/// General that occupied the slot before a placement request, so its team marks can be cleared
	/// once the server confirms.
	/// </summary>
	public long										oldSelectedGeneralDbId_	= 0;
	public long										currentSelectedTeamIndexGeneralDbId_	= 0;
	
	public int										currentSort_			= 0;
	/// <summary>
	/// Sum of teamCost_ as of the last refresh. It is passed to the general info popup and shown
	/// when returning from the list.
	/// </summary>
	public int										currentCost_			= 0;
	
	/// <summary>
	/// Cost cap for the account's level, read again on each ShowTeamFormationUI.
	/// </summary>
	private int										worldCost_				= 0;
	private bool									bEnabledUI_				= false;
	/// <summary>
	/// True only while the general list is fully shown. WaitShowGeneralList sets it, and
	/// BackButton, SideButton and DismissUI branch on it.
	/// </summary>
	private bool									bShowGeneralList_			= false;
	
	/// <summary>
	/// Marks the pending server request as a removal rather than a placement. It also makes
	/// SetFormationGeneral skip its checks.
	/// </summary>
	private bool									bDisableGeneral_			= false;
	/// <summary>
	/// Click lock shared by every button. Each handler returns early while it is set, and
	/// EnableButton clears it after a delay.
	/// </summary>
	private bool									bDisableButton_			= false;
	
	/// <summary>
	/// Per-slot cost cache mirroring the formation. It is summed for the cost text and copied in
	/// SetFormationGeneral to test a change before committing it.
	/// </summary>
	private int[]									teamCost_				= new int[5];

	// Use this for initialization
	void Start () 
	{
		// Picks up the avatar's saved team slot. ShowTeamFormationUI reads it again each time the
		// screen opens.
		currentSelectWorldTeamIndex_ = GlobalManager.Instance.myAvatarInfo_g.currentWorldTeamSlot_;
		currentSelectWorldTeamPositionIndex_ = 0;
		currentSelectedGeneralDbId_ = 0;
		oldSelectedGeneralDbId_ = 0;
		currentSelectedTeamIndexGeneralDbId_ = 0;
		bDisableButton_ = false;
		bEnabledUI_ = false;
	}
	
	/// <summary>
	/// Opens the screen. It resets selection state, rewires every button, fills the five cards from
	/// the current team and shows the total cost against the cap. For example, a team costing 5, 3,
	/// 4, 0 and 2 shows a total of 14 against worldCost_.
	/// </summary>
	public void ShowTeamFormationUI()
	{	
		bEnabledUI_ = true;
		worldCost_ = GlobalManager.Instance.GetAccountWorldMaxCost(GlobalManager.Instance.myAvatarInfo_g.level_);
		generalListManager_.SetReceiver(this.gameObject);
		
		currentSelectWorldTeamIndex_ = GlobalManager.Instance.myAvatarInfo_g.currentWorldTeamSlot_;
		currentSelectWorldTeamPositionIndex_ = 0;
		currentSelectedGeneralDbId_ = 0;
		oldSelectedGeneralDbId_ = 0;
		currentSelectedTeamIndexGeneralDbId_ = 0;
		bDisableGeneral_ = false;
		
		// Each listener is set to null before += so that repeated opens do not stack duplicate
		// handlers on one button.
		UIEventListener.Get(leftSideButton_).onClick = null;
		UIEventListener.Get(leftSideButton_).onClick += BackButton;
		UIEventListener.Get(sideButtonObj_).onClick = null;
		UIEventListener.Get(sideButtonObj_).onClick += SideButton;
		
		// The first pass blanks every card to the back image and zeroes teamCost_, so slots with
		// no general stay empty after the second pass.
		for(int i=0; i<GlobalScript.MAX_TEAM_COUNT; ++i)
		{
			cardDeck_[i].SetCardImage("CardBackImage", 0);
			cardDeck_[i].SetCardUITextByNameAndLevelBuildup(null, true, GlobalManager.Instance.myAvatarInfo_g.nation_, i);
			disableGeneralButton_[i].SetActive(false);
			teamCost_[i] = 0;
			
			UIEventListener.Get(generalChangeButton_[i]).onClick = null;
			UIEventListener.Get(disableGeneralButton_[i]).onClick = null;
			UIEventListener.Get(generalInfoButton_[i]).onClick = null;
			UIEventListener.Get(aiSettingButton_[i]).onClick = null;
			
			// gameUIManager_.stringBuilder_ is shared, so it is cleared before every use or
			// earlier text would be prepended.
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			generalChangeButtonText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}"
				, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_1 + i)
				, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_CHANGE)).ToString();
				
			aiSettingButtonText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AI_SET_1);
		}
		
		// Exactly five slots are wired here, one fixed-index handler per button kind. The cards
		// and arrays above must therefore hold at least five entries.
		UIEventListener.Get(generalChangeButton_[0]).onClick += ChangeGeneral1Button;
		UIEventListener.Get(generalChangeButton_[1]).onClick += ChangeGeneral2Button;
		UIEventListener.Get(generalChangeButton_[2]).onClick += ChangeGeneral3Button;
		UIEventListener.Get(generalChangeButton_[3]).onClick += ChangeGeneral4Button;
		UIEventListener.Get(generalChangeButton_[4]).onClick += ChangeGeneral5Button;
		
		UIEventListener.Get(disableGeneralButton_[0]).onClick += DisableGeneral1Button;
		UIEventListener.Get(disableGeneralButton_[1]).onClick += DisableGeneral2Button;
		UIEventListener.Get(disableGeneralButton_[2]).onClick += DisableGeneral3Button;
		UIEventListener.Get(disableGeneralButton_[3]).onClick += DisableGeneral4Button;
		UIEventListener.Get(disableGeneralButton_[4]).onClick += DisableGeneral5Button;

		UIEventListener.Get(generalInfoButton_[0]).onClick += GeneralInfo1Button;
		UIEventListener.Get(generalInfoButton_[1]).onClick += GeneralInfo2Button;
		UIEventListener.Get(generalInfoButton_[2]).onClick += GeneralInfo3Button;
		UIEventListener.Get(generalInfoButton_[3]).onClick += GeneralInfo4Button;
		UIEventListener.Get(generalInfoButton_[4]).onClick += GeneralInfo5Button;
		
		UIEventListener.Get(aiSettingButton_[0]).onClick += AiSetting1Button;
		UIEventListener.Get(aiSettingButton_[1]).onClick += AiSetting2Button;
		UIEventListener.Get(aiSettingButton_[2]).onClick += AiSetting3Button;
		UIEventListener.Get(aiSettingButton_[3]).onClick += AiSetting4Button;
		UIEventListener.Get(aiSettingButton_[4]).onClick += AiSetting5Button;
				
		currentSort_ = 0;
		sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_SELECT_CHANGE);
	
		topTeamLeaderSkillNameText_.text = string.Empty;
		topTeamLeaderSkillDescText_.text = string.Empty;
		bottomTeamLeaderSkillNameText_.text = string.Empty;
		bottomTeamLeaderSkillDescText_.text = string.Empty;
		
		// The second pass fills slots that hold a general. A zero id is passed to
		// GetGeneralUnitInfo, and the slot is skipped when that returns null.
		for(int i=0; i<GlobalScript.MAX_TEAM_COUNT; ++i)
		{
			long generalDbId = GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[currentSelectWorldTeamIndex_].generalDbIds_[i];
			
			if(generalDbId > 0)
			{
				gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus(generalDbId, true, true);
			}
			
			UnitInfo ui = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);
 			
			if(ui != null)
			{
				cardDeck_[i].SetCardImage(GlobalManager.Instance.GetGeneralResourceName(ui.id_), ui.unitMaxGrade_);
				cardDeck_[i].SetCardUITextByNameAndLevelBuildup(ui, true, GlobalManager.Instance.myAvatarInfo_g.nation_, i);

				// The remove button appears only for slots 1 to 4, so the leader in slot 0 can be
				// replaced but not removed from this screen.
				if(i > 0)
				{
					disableGeneralButton_[i].SetActive(true);
				}
				
				// Leader-skill text comes from slot 0 for the top display and slot 4 for the
				// bottom one. The level is looked up by the general's db id.
				if(i == 0)
				{
					if(ui != null)
					{
						int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(ui.id_);
						LeaderSkillInfo lsi = GlobalManager.Instance.GetLeaderSkillInfo(leaderSkillId);
						if(lsi != null)
						{
							gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
							topTeamLeaderSkillNameText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} Lv.{1}", lsi.name_, GlobalManager.Instance.GetGeneralUnitLeaderSkillLevel(generalDbId)).ToString();
							topTeamLeaderSkillDescText_.text = lsi.desc_;
						}
						

					}
				}
				else if(i == 4 && ui != null)
				{
					int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(ui.id_);
					LeaderSkillInfo lsi = GlobalManager.Instance.GetLeaderSkillInfo(leaderSkillId);
					if(lsi != null)
					{
						gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
						bottomTeamLeaderSkillNameText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} Lv.{1}", lsi.name_, GlobalManager.Instance.GetGeneralUnitLeaderSkillLevel(generalDbId)).ToString();
						bottomTeamLeaderSkillDescText_.text = lsi.desc_;
					}
				}
				
				// Only reached when ui is non-null, so the else branch never runs here. A position
				// with no general was already set to 0 in the first loop. OnTeamSelect
				// assigns the cost outside the null check instead.
				if(ui != null)
				{
					teamCost_[i] = ui.cost_;
				}
				else
				{
					teamCost_[i] = 0;
				}
			}
		}
		
		
		int totalCost = 0;
		for(int i=0; i<GlobalScript.MAX_TEAM_COUNT; ++i)
		{
			totalCost += teamCost_[i];
		}
		
		currentCost_ = totalCost;
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// Builds text such as "label(cost:14/30)": screen title, cost word, team total, then the
		// level cap.
		leftSideText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}({1}:{2}/{3})"
			, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_TEAM_FORMATION)
			, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_COST)
			, totalCost
			, worldCost_).ToString();
		
		// Moves the highlight sprite onto the scroll label of the selected team.
		currentSelectedImage_.gameObject.transform.position = teamFormationScrollIndex_[currentSelectWorldTeamIndex_].gameObject.transform.position;
		
		teamFormaionUITween_.Play(true);
		leftSideTween_.Play(true);
		sideButtonTween_.Play(true);
	}
	
	/// <summary>
	/// Hides the screen without a callback. It closes the list tweens when the list is open,
	/// otherwise the formation panel. The click lock is left as it is.
	/// </summary>
	public void DismissUI()
	{
		bEnabledUI_ = false;
		leftSideTween_.Play(false);
		sideButtonTween_.Play(false);
		if(bShowGeneralList_)
		{
			bShowGeneralList_ = false;
			generalListTween_.Play(false);
			scrollBarTween_.Play(false);
		}
		else
		{
			teamFormaionUITween_.Play(false);
		}
	
	}
	
	public void ChangeGeneral1Button(GameObject button)
	{
		SetChangeGeneralPosition(0);
	}
	
	public void ChangeGeneral2Button(GameObject button)
	{
		SetChangeGeneralPosition(1);
	}
	
	public void ChangeGeneral3Button(GameObject button)
	{
		SetChangeGeneralPosition(2);
	}
	
	public void ChangeGeneral4Button(GameObject button)
	{
		SetChangeGeneralPosition(3);
	}
	
	public void ChangeGeneral5Button(GameObject button)
	{
		SetChangeGeneralPosition(4);
	}
	
	
	public void AiSetting1Button(GameObject button)
	{
		SetAiSetttingGeneralPosition(0);
	}
	
	public void AiSetting2Button(GameObject button)
	{
		SetAiSetttingGeneralPosition(1);
	}
	
	public void AiSetting3Button(GameObject button)
	{
		SetAiSetttingGeneralPosition(2);
	}
	
	public void AiSetting4Button(GameObject button)
	{
		SetAiSetttingGeneralPosition(3);
	}
	
	public void AiSetting5Button(GameObject button)
	{
		SetAiSetttingGeneralPosition(4);
	}
	
	
	public void DisableGeneral1Button(GameObject button)
	{
		DisableGeneral(0);
	}
	
	public void DisableGeneral2Button(GameObject button)
	{
		DisableGeneral(1);
	}
	
	public void DisableGeneral3Button(GameObject button)
	{
		DisableGeneral(2);
	}
	
	public void DisableGeneral4Button(GameObject button)
	{
		DisableGeneral(3);
	}
	
	public void DisableGeneral5Button(GameObject button)
	{
		DisableGeneral(4);
	}
	

	public void GeneralInfo1Button(GameObject button)
	{
		SetGeneralInfo(0);
	}
	
	public void GeneralInfo2Button(GameObject button)
	{
		SetGeneralInfo(1);
	}
	

	public void GeneralInfo3Button(GameObject button)
	{
		SetGeneralInfo(2);
	}

	public void GeneralInfo4Button(GameObject button)
	{
		SetGeneralInfo(3);
	}

	public void GeneralInfo5Button(GameObject button)
	{
		SetGeneralInfo(4);
	}
	
	
	/// <summary>
	/// Starts filling a slot: it stores the position, hides the formation panels, and after 0.3
	/// seconds ShowGeneralList opens the list. The 0.5-second lock outlasts the 0.3 plus 0.2 second
	/// chain that ends when bShowGeneralList_ becomes true.
	/// </summary>
	void SetChangeGeneralPosition(int positionIndex)
	{
		if(bDisableButton_ == true)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		currentSelectWorldTeamPositionIndex_ = positionIndex;
		leftSideTween_.Play(false);
		sideButtonTween_.Play(false);
		teamFormaionUITween_.Play(false);
		Invoke("ShowGeneralList", 0.3f);
	}
	
	
	/// <summary>
	/// Engages the shared half-second click lock only, so a tap here also blocks the other buttons
	/// for that time.
	/// </summary>
	void SetAiSetttingGeneralPosition(int positionIndex)
	{
		if(bDisableButton_ == true)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
	}
	
	
	/// <summary>
	/// Asks the server to empty a slot. It sends the occupying general's id with 0 as the new
	/// general, and team and position are sent one-based. The slot stays as it is until
	/// RecvWorldCorpsDepolySuccess sees result 0.
	/// </summary>
	void DisableGeneral(int positionIndex)
	{
		if(bDisableButton_ == true)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		currentSelectWorldTeamPositionIndex_ = positionIndex;
		bDisableGeneral_ = true;
		long generalDbId = GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[currentSelectWorldTeamIndex_].generalDbIds_[currentSelectWorldTeamPositionIndex_];
		// The byte casts add one to the zero-based indexes, so team 2 and position 3 go out as 3
		// and 4.
		byte worldTeamIndex = (byte)(currentSelectWorldTeamIndex_+1);
		byte worldTeamPositionIndex = (byte)(currentSelectWorldTeamPositionIndex_+1);
		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		gameUIManager_.networkManager_.SendWorldCorpsDepoly(generalDbId, worldTeamIndex, worldTeamPositionIndex, 0, 1);
		currentSelectedGeneralDbId_ = generalDbId;
	}

	/// <summary>
	/// Engages the shared half-second click lock only, like the AI setting buttons.
	/// </summary>
	void SetGeneralInfo(int positionIndex)
	{
		if(bDisableButton_ == true)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
	}
	
	/// <summary>
	/// Backs out one level. From the list it returns to the formation panel after 0.5 seconds, and
	/// from the formation panel it hands over to the world main UI after 0.5 seconds, letting the
	/// hide tweens run first.
	/// </summary>
	public void BackButton(GameObject button)
	{
		if(bDisableButton_ == true)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		leftSideTween_.Play(false);
		sideButtonTween_.Play(false);
		
		if(bShowGeneralList_)
		{
			bShowGeneralList_ = false;
			generalListTween_.Play(false);
			scrollBarTween_.Play(false);
			// Invoke calls methods by name string, so renaming ReturnTeamFormationUI or
			// ShowWorldMainUI would silently stop these delayed calls.
			Invoke("ReturnTeamFormationUI", 0.5f);
			
		}
		else
		{
			teamFormaionUITween_.Play(false);
			Invoke("ShowWorldMainUI", 0.5f);
		}
	}
	
	void ShowWorldMainUI()
	{
		worldMainUIManager_.SetFirstUI();
	}
	
	/// <summary>
	/// The side button has two roles. In list mode it opens the sort popup, and otherwise it opens
	/// team selection with this object as the receiver.
	/// </summary>
	public void SideButton(GameObject button)
	{
		if(bDisableButton_ == true)
			return;
		
		bDisableButton_ = true;
		Invoke("EnableButton", 0.3f);
		
		if(bShowGeneralList_)
		{
			popupList_.Play(true);
			scrollPopupControl_.SetMessageReceiver(gameObject);
			scrollPopupControl_.SetPopupTitle(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TITLE));
			
			List<string> itemList = new List<string>();
			
			// The 11 entries line up with SORT_GRADE through SORT_NAME. The popup reports the
			// picked index to OnSelectSlot by method name.
			for(int i=0; i<11; ++i)
			{
				string item = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1+i);
				itemList.Add(item);				
			}
			
			scrollPopupControl_.AddPopupListItem(itemList, "OnSelectSlot");
			// The popup scroll reset waits 0.1 seconds so it runs after the new items are added.
			Invoke("ResetPopupScrollPosition", 0.1f);	
		}
		else
		{
			teamSelectControl_.SetTeamSelectUI(this.gameObject);
		}
		
	}

	/// <summary>
	/// Switches to another world team. It saves the slot to the avatar and to PlayerPrefs under
	/// "WorldTeamSlot", then redraws all five cards, leader skills and cost. Unlike
	/// ShowTeamFormationUI, it leaves tweens and button handlers alone.
	/// </summary>
	public void OnTeamSelect(int teamSlot)
	{
		GlobalManager.Instance.myAvatarInfo_g.currentWorldTeamSlot_ = teamSlot;
		currentSelectWorldTeamIndex_ = teamSlot;
		currentSelectWorldTeamPositionIndex_ = 0;
		PlayerPrefs.SetInt("WorldTeamSlot", teamSlot);
		currentSelectedGeneralDbId_ = 0;
		oldSelectedGeneralDbId_ = 0;
		currentSelectedTeamIndexGeneralDbId_ = 0;
		bDisableGeneral_ = false;
	
		for(int i=0; i<GlobalScript.MAX_TEAM_COUNT; ++i)
		{
			cardDeck_[i].SetCardImage("CardBackImage", 0);
			cardDeck_[i].SetCardUITextByNameAndLevelBuildup(null, true, GlobalManager.Instance.myAvatarInfo_g.nation_, i);
			disableGeneralButton_[i].SetActive(false);
			
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			generalChangeButtonText_[i].text = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}"
				, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_1 + i)
				, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_CHANGE)).ToString();
				
			aiSettingButtonText_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AI_SET_1);
		}
		
		topTeamLeaderSkillNameText_.text = string.Empty;
		topTeamLeaderSkillDescText_.text = string.Empty;
		bottomTeamLeaderSkillNameText_.text = string.Empty;
		bottomTeamLeaderSkillDescText_.text = string.Empty;
			
		for(int i=0; i<GlobalScript.MAX_TEAM_COUNT; ++i)
		{
			long generalDbId = GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[currentSelectWorldTeamIndex_].generalDbIds_[i];
			
  			if(generalDbId > 0)
			{
				gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus(generalDbId, true, true);
			}
			
			UnitInfo ui = GlobalManager.Instance.GetGeneralUnitInfo(generalDbId);
  			if(ui != null)
			{
				cardDeck_[i].SetCardImage(GlobalManager.Instance.GetGeneralResourceName(ui.id_), ui.unitMaxGrade_);
				cardDeck_[i].SetCardUITextByNameAndLevelBuildup(ui, true, GlobalManager.Instance.myAvatarInfo_g.nation_, i);
				
				if(i > 0)
				{
					disableGeneralButton_[i].SetActive(true);
				}
				
				if(i == 0)
				{
					if(ui != null)
					{
						int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(ui.id_);
						LeaderSkillInfo lsi = GlobalManager.Instance.GetLeaderSkillInfo(leaderSkillId);
						if(lsi != null)
						{
							gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
							topTeamLeaderSkillNameText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} Lv.{1}", lsi.name_, GlobalManager.Instance.GetGeneralUnitLeaderSkillLevel(generalDbId)).ToString();
							topTeamLeaderSkillDescText_.text = lsi.desc_;
						}
						

					}
				}
				else if(i == 4 && ui != null)
				{
					int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(ui.id_);
					LeaderSkillInfo lsi = GlobalManager.Instance.GetLeaderSkillInfo(leaderSkillId);
					if(lsi != null)
					{
						gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
						bottomTeamLeaderSkillNameText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} Lv.{1}", lsi.name_, GlobalManager.Instance.GetGeneralUnitLeaderSkillLevel(generalDbId)).ToString();
						bottomTeamLeaderSkillDescText_.text = lsi.desc_;
					}
				}
				
			}
			
			// Here the cost is set for every slot, so an empty slot resets to 0 even without the
			// first-pass clear.
			if(ui != null)
			{
				teamCost_[i] = ui.cost_;
			}
			else
			{
				teamCost_[i] = 0;
			}
			
		}
		
		
		int totalCost = 0;
		for(int i=0; i<GlobalScript.MAX_TEAM_COUNT; ++i)
		{
			totalCost += teamCost_[i];
		}
		
		currentCost_ = totalCost;
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		leftSideText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}({1}:{2}/{3})"
			, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_TEAM_FORMATION)
			, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_COST)
			, totalCost
			, worldCost_).ToString();
		
		currentSelectedImage_.gameObject.transform.position = teamFormationScrollIndex_[currentSelectWorldTeamIndex_].gameObject.transform.position;
	}

	/// <summary>
	/// Applies a sort picked in the popup. It closes the popup, then rebuilds the list. Picking the
	/// sort that is already active returns right after closing, so the list is not rebuilt.
	/// </summary>
	public void OnSelectSlot(int slotIndex)
	{
		scrollPopupControl_.OnClosePopup(null);
		
		if(currentSort_ == slotIndex)
			return;
		
		generalListManager_.SetReceiver(this.gameObject);
		// Uses the same list settings as ShowGeneralList before the list is emptied and refilled.
		generalListManager_.SetUseState(4, 0, 1, true);
		generalListManager_.RemoveItem();
	
		currentSort_ = slotIndex;
		// Name order is applied first, so every other key re-sorts on top of it. SORT_NAME adds no
		// second sort and keeps this order.
		GlobalManager.Instance.SortGeneralListByName(true);
		
		if(currentSort_ == SORT_GRADE)
		{
			GlobalManager.Instance.SortGeneralListByGrade(true);
		}
		else if(currentSort_ == SORT_MAX_GRADE)
		{
			GlobalManager.Instance.SortGeneralListByMaxGrade(true);
		}
		else if(currentSort_ == SORT_NATION)
		{
			GlobalManager.Instance.SortGeneralListByNation(true);
		}
		else if(currentSort_ == SORT_CLASS)
		{
			GlobalManager.Instance.SortGeneralListByClass(true);
		}
		else if(currentSort_ == SORT_LEVEL)
		{
			GlobalManager.Instance.SortGeneralListByLevel(true);
		}
		else if(currentSort_ == SORT_TONG)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Leadership, true);
		}
		else if(currentSort_ == SORT_MU)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Force, true);
		}
		else if(currentSort_ == SORT_JI)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Intellect, true);
		}
		else if(currentSort_ == SORT_LAST)
		{
			GlobalManager.Instance.SortGeneralListByLast(true);
		}
		else if(currentSort_ == SORT_EXP)
		{
			GlobalManager.Instance.SortGeneralListByGainExp(true);
		}
		else if(currentSort_ == SORT_NAME)
		{
		}
		
		generalListManager_.FirstAddGeneralItem(currentSort_);
		sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + currentSort_);
		Invoke("ResetGeneralScrollUI", 0.1f);
	}

	void ResetPopupScrollPosition()
	{
		scrollPopupControl_.ResetPosition();
	}
	
	void ResetGeneralScrollUI()
	{
		generalListManager_.ResetGeneralScrollUI();
	}
	
	/// <summary>
	/// Opens the general list for the stored position. The left text switches to the short
	/// "unit-cost total/cap" form, the list is rebuilt with the current sort, and the flag and side
	/// tweens follow 0.2 seconds later.
	/// </summary>
	void ShowGeneralList()
	{
		generalListTween_.Play(true);
		generalListManager_.SetReceiver(this.gameObject);
	
		generalListManager_.SetUseState(4, 0, 1, true);
		
		int totalCost = 0;
		for(int i=0; i<GlobalScript.MAX_TEAM_COUNT; ++i)
		{
			totalCost += teamCost_[i];
		}
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		leftSideText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}/{2}"
			, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_UNIT_COST)
			, totalCost
			, worldCost_).ToString();
		
		generalListManager_.RemoveItem();
		GlobalManager.Instance.SortGeneralListByName(true);
		
		// Same mapping as OnSelectSlot, written with the raw SORT_ numbers. Here nation, class and
		// level sorts are each preceded by a level sort.
		if(currentSort_ == 0)
		{
			GlobalManager.Instance.SortGeneralListByGrade(true);
		}
		else if(currentSort_ == 1)
		{
			GlobalManager.Instance.SortGeneralListByMaxGrade(true);
		}
		else if(currentSort_ == 3)
		{
			GlobalManager.Instance.SortGeneralListByLevel(true);
			GlobalManager.Instance.SortGeneralListByNation(true);
		}
		else if(currentSort_ == 4)
		{
			GlobalManager.Instance.SortGeneralListByLevel(true);
			GlobalManager.Instance.SortGeneralListByClass(true);
		}
		else if(currentSort_ == 5)
		{
			GlobalManager.Instance.SortGeneralListByLevel(true);
		}
		else if(currentSort_ == 6)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Leadership, true);
		}
		else if(currentSort_ == 7)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Force, true);
		}
		else if(currentSort_ == 8)
		{
			GlobalManager.Instance.SortGeneralListByAbility(GlobalScript.Ability_Intellect, true);
		}
		else if(currentSort_ == 2)
		{
			GlobalManager.Instance.SortGeneralListByLast(true);
		}
		else if(currentSort_ == 9)
		{
			GlobalManager.Instance.SortGeneralListByGainExp(true);
		}
		else if(currentSort_ == 10)
		{
		}
		
		generalListManager_.FirstAddGeneralItem(currentSort_);
		sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NEW_SORT_1 + currentSort_);
		Invoke("ResetGeneralScrollUI", 0.1f);
		Invoke("WaitShowGeneralList", 0.2f);
	}
	/// <summary>
	/// Finishes opening the list. bShowGeneralList_ only turns true here, so Back and Side buttons
	/// act in formation mode until this runs.
	/// </summary>
	void WaitShowGeneralList()
	{
		bShowGeneralList_ = true;
		leftSideTween_.Play(true);
		sideButtonTween_.Play(true);
		scrollBarTween_.Play(true);
	}
	
	/// <summary>
	/// Opens the general detail popup for a tapped list entry. It passes the team's current cost
	/// and the cost of the general now in the slot, so the popup can compare. An old general from
	/// another nation in slot 4 counts double, so cost 4 is passed as 8.
	/// </summary>
	public void OnGeneralClickGeneralDbId(long generalDbId)
	{
		int previousCost = 0;
		UnitInfo oldUi = GlobalManager.Instance.GetGeneralUnitInfo(GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[currentSelectWorldTeamIndex_].generalDbIds_[currentSelectWorldTeamPositionIndex_]);
		if(oldUi != null)
		{
			previousCost = oldUi.cost_;
			
			if(oldUi.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_ && currentSelectWorldTeamPositionIndex_ == 4)
				previousCost *= 2;
		}
		generalSimpleInfoControl_.SetGeneralSimpleInfo(generalDbId, currentCost_, previousCost, gameObject, currentSelectWorldTeamPositionIndex_);
	}
	
	/// <summary>
	/// Requests a placement of the chosen general in the stored slot. It first rejects, with a
	/// popup, a general already in any world team, a team cost over the cap, or a leader from
	/// another nation than the avatar's. A zero id only clears the selection.
	/// </summary>
	public void SetFormationGeneral(long generalDbId)
	{
		currentSelectedGeneralDbId_ = generalDbId;
		
		if(currentSelectedGeneralDbId_ == 0)
			return;
		
		UnitInfo ui = GlobalManager.Instance.GetGeneralUnitInfo(currentSelectedGeneralDbId_);
		// worldTeamIndex_ is one-based, so any value above 0 means the general already sits in
		// some world team.
		if(ui != null && ui.worldTeamIndex_ > 0)
		{
			currentSelectedGeneralDbId_ = 0;
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_FORMATION)
				, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_USED_GENERAL_DESC)
				, gameObject
				, true
				, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM)
				, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL)
				, "OnConfirmButton"
				, "OnCancelButton");
			return;
		}
			
		if(bDisableGeneral_ == false)
		{
			int totalCost = 0;
			// The check runs on a copy, so teamCost_ is unchanged if the choice is rejected. For
			// example, costs {5,3,4,0,2} with slot 3 set to 6 give 20, which is rejected against a
			// cap of 18.
			int[] teamCost = new int[GlobalScript.MAX_TEAM_COUNT];
			
			for(int i=0; i<GlobalScript.MAX_TEAM_COUNT; ++i)
			{
				teamCost[i] = teamCost_[i];
			}
				
			if(ui != null)
			{
				teamCost[currentSelectWorldTeamPositionIndex_] = ui.cost_;
			}
			
			for(int i=0; i<GlobalScript.MAX_TEAM_COUNT; ++i)
			{
				totalCost += teamCost[i];
			}
			
			if(totalCost > worldCost_)
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_FORMATION)
					, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_COST_OVER_DESC)
					, gameObject
					, true
					, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM)
					, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL)
					, "OnConfirmButton"
					, "OnCancelButton");
				return;
			}
			
			if(currentSelectWorldTeamPositionIndex_ == 0 && ui.unitNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_)
			{
				popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_TEAM_FORMATION_ERROR)
					, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_TEAM_FORMATION_ERROR_DESC)
					, gameObject
					, true
					, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM)
					, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL)
					, "OnConfirmButton"
					, "OnCancelButton");
				return;
			}
		}
		
		bDisableGeneral_ = false;
		// The general currently in the slot, possibly 0, is sent as the one being replaced and is
		// remembered so its team marks can be cleared on success.
		long teamGeneralDbId = GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[currentSelectWorldTeamIndex_].generalDbIds_[currentSelectWorldTeamPositionIndex_];
		byte worldTeamIndex = (byte)(currentSelectWorldTeamIndex_+1);
		byte worldTeamPositionIndex = (byte)(currentSelectWorldTeamPositionIndex_+1);
		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		gameUIManager_.networkManager_.SendWorldCorpsDepoly(teamGeneralDbId, worldTeamIndex, worldTeamPositionIndex, currentSelectedGeneralDbId_, 1);
		oldSelectedGeneralDbId_ = teamGeneralDbId;
	}
	
	/// <summary>
	/// Handles the server reply to a placement or removal. A placement closes the list at once,
	/// whatever the result. With result 0 the slot, the generals' team marks and the formation
	/// array are updated. The cost update and the return to the formation panel run for any result.
	/// </summary>
	public void RecvWorldCorpsDepolySuccess(int result)
	{
		if(bDisableGeneral_ == false)
		{
			bShowGeneralList_ = false;
			leftSideTween_.Play(false);
			sideButtonTween_.Play(false);
			generalListTween_.Play(false);
			scrollBarTween_.Play(false);
		}

		if(result == 0)
		{
			if(bDisableGeneral_)
			{
				// For a removal, the card is blanked and the removed general's marks are zeroed.
				// For slot 0 or 4, the matching leader-skill text is cleared.
				cardDeck_[currentSelectWorldTeamPositionIndex_].SetCardImage("CardBackImage", 0);
				cardDeck_[currentSelectWorldTeamPositionIndex_].SetCardUITextByNameAndLevelBuildup(null, true, GlobalManager.Instance.myAvatarInfo_g.nation_, currentSelectWorldTeamPositionIndex_);
				disableGeneralButton_[currentSelectWorldTeamPositionIndex_].SetActive(false);
				
				UnitInfo ui = GlobalManager.Instance.GetGeneralUnitInfo(currentSelectedGeneralDbId_);
				if(ui != null)
				{
					ui.worldTeamIndex_ = 0;
					ui.worldTeamPositionIndex_ = 0;
				}
				GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[currentSelectWorldTeamIndex_].generalDbIds_[currentSelectWorldTeamPositionIndex_] = 0;
				
				if(currentSelectWorldTeamPositionIndex_ == 0)
				{
					topTeamLeaderSkillNameText_.text = string.Empty;
					topTeamLeaderSkillDescText_.text = string.Empty;
				}
				
				if(currentSelectWorldTeamPositionIndex_ == 4)
				{
					bottomTeamLeaderSkillNameText_.text = string.Empty;
					bottomTeamLeaderSkillDescText_.text = string.Empty;
				}
			}
			else
			{
				UnitInfo oldUnitInfo = GlobalManager.Instance.GetGeneralUnitInfo(oldSelectedGeneralDbId_);
				if(oldUnitInfo != null)
				{
					oldUnitInfo.worldTeamIndex_ = 0;
					oldUnitInfo.worldTeamPositionIndex_ = 0;
				}
				GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[currentSelectWorldTeamIndex_].generalDbIds_[currentSelectWorldTeamPositionIndex_] = 0;
				
				UnitInfo ui = GlobalManager.Instance.GetGeneralUnitInfo(currentSelectedGeneralDbId_);
				if(ui != null)
				{
					// Stores the team index one-based but the position zero-based, so a general in
					// team 1, slot 2 gets 2 and 2.
					ui.worldTeamIndex_ = currentSelectWorldTeamIndex_+1;
					ui.worldTeamPositionIndex_ = currentSelectWorldTeamPositionIndex_;
				}
				
				cardDeck_[currentSelectWorldTeamPositionIndex_].SetCardImage(GlobalManager.Instance.GetGeneralResourceName(ui.id_), ui.unitMaxGrade_);
				cardDeck_[currentSelectWorldTeamPositionIndex_].SetCardUITextByNameAndLevelBuildup(ui, true, GlobalManager.Instance.myAvatarInfo_g.nation_, currentSelectWorldTeamPositionIndex_);
				
				if(currentSelectWorldTeamPositionIndex_ > 0)
				{
					disableGeneralButton_[currentSelectWorldTeamPositionIndex_].SetActive(true);
				}
				GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[currentSelectWorldTeamIndex_].generalDbIds_[currentSelectWorldTeamPositionIndex_] = currentSelectedGeneralDbId_;
				if(currentSelectWorldTeamPositionIndex_ == 0)
				{
					int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(ui.id_);
					LeaderSkillInfo lsi = GlobalManager.Instance.GetLeaderSkillInfo(leaderSkillId);
					if(lsi != null)
					{
						topTeamLeaderSkillNameText_.text = lsi.name_ + " Lv." + GlobalManager.Instance.GetGeneralUnitLeaderSkillLevel(ui.dbId_);
						topTeamLeaderSkillDescText_.text = lsi.desc_;
					}
				}
				
				// The bottom leader skill counts only for a slot-4 general of the avatar's own
				// nation. Otherwise the bottom text shows the "nothing" label and the same-nation
				// requirement.
				if(currentSelectWorldTeamPositionIndex_ == 4 && ui.unitNation_ == GlobalManager.Instance.myAvatarInfo_g.nation_)
				{
					int leaderSkillId = GlobalManager.Instance.GetGeneralLeaderSkillId(ui.id_);
					LeaderSkillInfo lsi = GlobalManager.Instance.GetLeaderSkillInfo(leaderSkillId);
					if(lsi != null)
					{
						bottomTeamLeaderSkillNameText_.text = lsi.name_ + " Lv." + GlobalManager.Instance.GetGeneralUnitLeaderSkillLevel(ui.dbId_);
						bottomTeamLeaderSkillDescText_.text = lsi.desc_;
					}
				}
				else if(currentSelectWorldTeamPositionIndex_ == 4)
				{
					bottomTeamLeaderSkillNameText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTHING);
					bottomTeamLeaderSkillDescText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_TEAM_FORMATION_NEED_SAME_NATION);
				}
			}
		}
		
		
		// For a removal the slot cost becomes 0. For a placement it takes the new general's cost,
		// and if no info is found the old value stays.
		int totalCost = 0;
		
		if(bDisableGeneral_)
		{
			teamCost_[currentSelectWorldTeamPositionIndex_] = 0;
		}
		else
		{
			UnitInfo ui = GlobalManager.Instance.GetGeneralUnitInfo(currentSelectedGeneralDbId_);
			if(ui != null)
			{
				teamCost_[currentSelectWorldTeamPositionIndex_] = ui.cost_;
			}
		}
		
		for(int i=0; i<GlobalScript.MAX_TEAM_COUNT; ++i)
		{
			totalCost += teamCost_[i];
		}
		
		currentCost_ = totalCost;
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		leftSideText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}({1}:{2}/{3})"
			, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_TEAM_FORMATION)
			, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_COST)
			, totalCost
			, worldCost_).ToString();

		
		// The flag is cleared so the next request is treated as a placement by default.
		bDisableGeneral_ = false;
		Invoke("ReturnTeamFormationUI", 0.5f);
	}

	/// <summary>
	/// Restores the formation panel. It rewrites the full cost text from currentCost_, replacing
	/// the list-mode text, and points the side button back at team selection.
	/// </summary>
	void ReturnTeamFormationUI()
	{
		bEnabledUI_ = true;
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		leftSideText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}({1}:{2}/{3})"
			, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_TEAM_FORMATION)
			, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_COST)
			, currentCost_
			, worldCost_).ToString();
			
		sideButtonName_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TEAM_SELECT_CHANGE);
		UIEventListener.Get(sideButtonObj_).onClick = null;
		UIEventListener.Get(sideButtonObj_).onClick += SideButton;
		
		bShowGeneralList_ = false;
		leftSideTween_.Play(true);
		sideButtonTween_.Play(true);
		teamFormaionUITween_.Play(true);

	}

 
	/// <summary>
	/// Target of the "OnConfirmButton" callback passed to the warning popups; its body is empty, so
	/// confirming changes no state here.
	/// </summary>
	public void OnConfirmButton()
	{
	}
	
	/// <summary>
	/// Called by name through Invoke 0.3 or 0.5 seconds after a press to release the shared click
	/// lock.
	/// </summary>
	void EnableButton()
	{
		bDisableButton_ = false;
	}
}
