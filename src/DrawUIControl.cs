/*
 * Runs the general-draw screen, from the draw buttons through the server reply to the card reveal.
 * Each single-draw button resets the card view and sets bDrawNetworkWait_. It then makes this
 * object the network handler and sends a boost request with a mode code, so the reply arrives at a
 * Recv method. A successful single draw shakes the card, then WaitShowGeneralBoost flips it,
 * reveals grade stars one by one and finally shows the layout and the buttons. The ten-draw path
 * goes through a confirm popup and then fills ten slots two at a time on a timed schedule. Many
 * steps are started with Invoke by method name, so renaming any ShowStar, ShowGeneralSlot or
 * callback method silently stops it from running.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawUIControl : MonoBehaviour
{
	/// <summary>
	/// Draw mode codes stored in drawState_. The button that sent a request sets the mode, and the
	/// receive callbacks, DrawConfirmButton and ShowCardDeckLayOut read it to decide which counters
	/// to update and which buttons to show. The continue button also records Draw_Cash_State.
	/// </summary>
	public	const	int						Draw_Free_State				= 1;
	public	const	int						Draw_Cash_State				= 2;
	public	const	int						Draw_Friend_State			= 3;
	public	const	int						Draw_10_State				= 4;
	public	const	int						Draw_High_State				= 5;

	public	GameUIManager					gameUIManager_;
	/// <summary>
	/// Effect prefabs indexed by the effect type that WaitShowGeneralBoost derives from maxGrade_
	/// (0, 1 or 2), so at least three entries are needed.
	/// </summary>
	public	GameObject[]					getCardEffect_;
	/// <summary>
	/// The effect instance currently on screen. It is destroyed by the next draw, by DismissUI and
	/// by ShowCardDeckLayOut, and set back to null each time so the truthiness checks skip it.
	/// </summary>
	public	GameObject						getCardEffectObj_;
	public	GameObject						cardRotateObject_;								// CardImage Root Object
	public	CardDeckControl					cardDeckControl_;
	
	/// <summary>
	/// Needs at least seven entries: ShowStar0 to ShowStar6 use indices 0 to 6, and every reset
	/// loop disables exactly seven.
	/// </summary>
	public	StarIntroEffectControl[]		starImages_;

	/// <summary>
	/// Ten slots for the ten-draw result. ShowGeneralSlot0 to ShowGeneralSlot4 fill them in pairs,
	/// and DrawConfirmButton hides all ten.
	/// </summary>
	public	DrawGeneralSlotControl[]		drawGeneralSlotControl_;						// Draw10 General Slot UI
	public	GeneralInfoRemakeControl		generalFullInfoControl_;
	public	PopupControl					popupControl_;
	
	// ButtonObject - Left To Right 
	public	GameObject						cardButton_;									// Card Button
	public	GameObject						drawFriendButton_;								// drawFriend Button
	public	GameObject						drawCashButton_;								// drawCash Button
	public	GameObject						drawFreeButton_;								// drawFree Button
	public	GameObject						draw10Button_;									// draw10 Button
	public	GameObject						highDrawButton_;								// high draw
	public	GameObject						drawConfirmButton_;								// Confirm Button
	public	GameObject						drawContinueButton_;							// Continue Button
	public	GameObject						backgroundImage_;								// BackGroundImage
	public	GameObject						backgroundImage2_;								// BackGroundImage
	
	public	CardDeckLayOutControl			layOutControl_;									// Draw LayOut Control

	public	UISprite						cardFrontImage_;								// CardImage Sprite Object
	public	UISprite						cardBackImage_;									// CardImage Sprite Object
	public	UISprite						cardEdgeImage_;									// CardImage Sprite Object

	public	UILabel							descTopText_;									// Top Desc Text
	public	UILabel							descBottomText_;								// Bottom Desc Text
	public	UILabel							drawFriendButtonText1_;							// drawFriend Button Text 1
	public	UILabel							drawFriendButtonText2_;							// drawFriend Button Text 2
	public	UILabel							drawCashButtonText1_;							// drawCash Button Text 1
	public	UILabel							drawCashButtonText2_;							// drawCash Button Text 2
	public	UILabel							highDrawButtonText1_;							// highDraw Button Text 1
	public	UILabel							highDrawButtonText2_;							// highDraw Button Text 2
	public	UILabel							drawFreeButtonText1_;							// drawFree Button Text 1
	public	UILabel							drawFreeButtonText2_;							// drawFree Button Text 2
	public	UILabel							confirmButtonText_;								// Confirm Button Text
	public	UILabel							continueButtonTex1_;							// Continue Button Text
	public	UILabel							continueButtonTex2_;							// Continue Button Text 2
	public	UILabel							draw10Title_;									// Draw10 Title
	public	UILabel							draw10ButtonText_;								// Draw10 Button Text

	public	UIPlayTween						drawUITween_;

	private	bool							bFrontSide_;									// True-FrontSide False-BackSide
	/// <summary>
	/// True from WaitShowGeneralBoost until EndRotate runs 1.5 seconds later. While true, every
	/// draw button, the continue button and the confirm button ignore clicks, and FixedUpdate keeps
	/// swapping sprite depths.
	/// </summary>
	public	bool							bStartDraw_;									// True-DrawStarted
	/// <summary>
	/// Set only after a single draw has been revealed. CardButton opens the detail view only while
	/// this is true, and every reset clears it.
	/// </summary>
	private	bool							bDetailInfo_;									// True-GeneralInfo Enabled  False-Disabled
	private	int								drawCardRotateIndex_;							// Rotated Card Number

	/// <summary>
	/// Orientation every reset returns the card to, with its back sprite on top.
	/// </summary>
	private	Vector3							zeroRotation_					= new Vector3(0f, 0f, 0f);
	private	Vector3							halfRotation_					= new Vector3(0, 180f, 0);
	private	GeneralInfo						drawGeneralInfo_;								// Draw General
	private	bool							bDisableButton_;								// True - Button Disabled
	
	/// <summary>
	/// Thirteen star slots, 25 units apart on y 209 and centred on starPosition7_ at x 0. A card
	/// with n stars places star k at slot 8 - n + 2k, so the stars sit 50 units apart and the row
	/// stays centred. For example, grade 3 uses slots 5, 7 and 9 (x -50, 0, 50), and grade 7 uses
	/// slots 1 through 13.
	/// </summary>
	private	Vector3							starPosition1_					= new Vector3(-150f, 209f, 0);
	private	Vector3							starPosition2_					= new Vector3(-125f, 209f, 0);
	private	Vector3							starPosition3_					= new Vector3(-100f, 209f, 0);
	private	Vector3							starPosition4_					= new Vector3(-75f, 209f, 0);
	private	Vector3							starPosition5_					= new Vector3(-50f, 209f, 0);
	private	Vector3							starPosition6_					= new Vector3(-25f, 209f, 0);
	private	Vector3							starPosition7_					= new Vector3(0f, 209f, 0);
	private	Vector3							starPosition8_					= new Vector3(25f, 209f, 0);
	private	Vector3							starPosition9_					= new Vector3(50f, 209f, 0);
	private	Vector3							starPosition10_					= new Vector3(75f, 209f, 0);
	private	Vector3							starPosition11_					= new Vector3(100f, 209f, 0);
	private	Vector3							starPosition12_					= new Vector3(125f, 209f, 0);
	private	Vector3							starPosition13_					= new Vector3(150f, 209f, 0);

	/// <summary>
	/// Button layouts. A cash or continue result shows confirm and continue side by side; other
	/// single draws show one centred confirm; the ten-draw result shows confirm lower, below the
	/// slot grid.
	/// </summary>
	private	Vector3							confirmButtonPosition_			= new Vector3(-120f, -245f, 0);
	private	Vector3							continueButtonPosition_			= new Vector3(120, -245f, 0);
	private	Vector3							centerButtonPosition_			= new Vector3(0, -245f, 0);
	private	Vector3							draw10ConfirmPosition_			= new Vector3(	0f, -370f, 0);
	/// <summary>
	/// Rebuilt on every ten-draw success from the server list, and read by index 0 to 9 in the
	/// ShowGeneralSlot methods.
	/// </summary>
	private	List<UnitInfo>					tenGeneralBoostList_			= new List<UnitInfo>();

	public	int								drawState_;
	
	/// <summary>
	/// Seven grade colours. GetGradeColor maps grade g to index g - 1, so the array must stay at
	/// seven entries.
	/// </summary>
	private Color[]            				gradeColor_                		= new Color[7];
	/// <summary>
	/// Set by RecvGeneralBoostFail. SendTenGeneralBoost reads it: when set, it skips that one send
	/// and clears the flag. Draw10Button clears it before showing its popup.
	/// </summary>
	private bool							generalBoostFail;
	/// <summary>
	/// True from the moment a request is sent until any of the four Recv callbacks runs. While
	/// true, every draw button and the continue button return at once.
	/// </summary>
	private	bool							bDrawNetworkWait_;
	
	void Awake()
	{
		// NGUI draws higher depth on top, so with back at 9 the card starts showing its back.
		// FixedUpdate and every reset rewrite these three values.
		cardFrontImage_.depth			=	7;
		cardEdgeImage_.depth			=	8;
		cardBackImage_.depth			=	9;
		bFrontSide_						=	true;
		bStartDraw_						=	false;
		bDetailInfo_					=	false;
		bDrawNetworkWait_				=	false;
		drawCardRotateIndex_			=	0;
		
		// Clears any delegate already on the listener before adding, so each button ends up
		// calling exactly one handler.
		UIEventListener.Get(cardButton_).onClick = null;
		UIEventListener.Get(cardButton_).onClick += CardButton;			
		UIEventListener.Get(drawFriendButton_).onClick = null;
		UIEventListener.Get(drawFriendButton_).onClick += DrawFriendButton;			
		UIEventListener.Get(drawCashButton_).onClick = null;
		UIEventListener.Get(drawCashButton_).onClick += DrawCashButton;			
		UIEventListener.Get(highDrawButton_).onClick = null;
		UIEventListener.Get(highDrawButton_).onClick += HighDrawButton;			
		UIEventListener.Get(drawFreeButton_).onClick = null;
		UIEventListener.Get(drawFreeButton_).onClick += DrawFreeButton;			
		UIEventListener.Get(drawConfirmButton_).onClick = null;
		UIEventListener.Get(drawConfirmButton_).onClick += DrawConfirmButton;			
		UIEventListener.Get(drawContinueButton_).onClick = null;
		UIEventListener.Get(drawContinueButton_).onClick += DrawContinueButton;
		UIEventListener.Get(draw10Button_).onClick = null;
		UIEventListener.Get(draw10Button_).onClick += Draw10Button;
		
		// These Text2 labels are overwritten with live counts in ShowDrawUI and after each
		// success, so the values set here only show until then.
		drawFriendButtonText1_.text			=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FRIEND_BUTTON_2);
		drawFriendButtonText2_.text			=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FRIEND_BUTTON_1);
		
		drawCashButtonText1_.text			=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_CASH_BUTTON_2);
		drawCashButtonText2_.text			=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_CASH_BUTTON_1);
		
		drawFreeButtonText1_.text			=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FREE_BUTTON_2);
		drawFreeButtonText2_.text			=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FREE_BUTTON_1);
		
		highDrawButtonText1_.text			=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HIGH_BUTTON_1);
		highDrawButtonText2_.text			=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HIGH_BUTTON_2);
		
		confirmButtonText_.text				=	GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM);
		continueButtonTex1_.text			=	GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_CONTINUE);
		continueButtonTex2_.text			=	GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_CONTINUE_PRICE);
		
		draw10ButtonText_.text				=	GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_10);
		draw10Title_.text					=	GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_GET_GENERAL_LIST);
		
		bDisableButton_						=	false;
		
		// Colour for grade 1 at index 0, up to grade 7 and above at index 6.
		gradeColor_[0]						=       Color.gray;
		gradeColor_[1]						=       Color.white;
		gradeColor_[2]						=       Color.green;
		gradeColor_[3]						=       Color.blue;
		gradeColor_[4]						=       new Color(178f / 255f, 0f, 1f);
		gradeColor_[5]						=       Color.yellow;
		gradeColor_[6]						=       Color.red;
		
		// Result-only widgets start hidden. The receive and layout code turns them on when a draw
		// finishes.
		backgroundImage_.SetActive(false);
		drawConfirmButton_.SetActive(false);
		drawContinueButton_.SetActive(false);
	}
	
	// Use this for initialization
	void Start()
	{
		generalBoostFail = false;
	}
	
	void FixedUpdate()
	{
		// Unity reports eulerAngles.y in 0 to 360. While the flip runs from 0 to 180, the card is
		// past edge-on once y is between 90 and 270. The front is then raised above the back, so
		// the face turned toward the camera is drawn on top; outside that range the starting order
		// returns.
		if(bStartDraw_ == true)
		{
			if(cardRotateObject_.transform.eulerAngles.y >= 90f && cardRotateObject_.transform.eulerAngles.y <= 270f)
			{
					cardFrontImage_.depth			=	8;
					cardEdgeImage_.depth			=	9;
					cardBackImage_.depth			=	7;
			}
			else
			{
					cardFrontImage_.depth			=	7;
					cardEdgeImage_.depth			=	8;
					cardBackImage_.depth			=	9;
			}
		}
	}
	
	#region Draw
	/// <summary>
	/// Prepares the screen each time it opens. It plays the tween forward, claims network replies
	/// for this object, resets the card to its back, and refreshes the counts shown on the free,
	/// friend and high buttons.
	/// </summary>
	public void ShowDrawUI()
	{
		drawUITween_.Play(true);
		
		gameUIManager_.networkManager_.SetHandler(gameObject);
		
		descTopText_.text					=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HIGH_GRADE_GENERAL);
		// The StringBuilder is shared through gameUIManager_ and AppendFormat appends, so it is
		// emptied before every use here and elsewhere.
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		descBottomText_.text				=	gameUIManager_.stringBuilder_.AppendFormat("{0} {1} {2} ({3} {4})", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_ALL_GET_REWARD_3), 
			GlobalManager.Instance.myAvatarInfo_g.friendPoint_, 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT), 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT_CNT), 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FRIEND_BUTTON_1)).ToString();
		
		layOutControl_.DismissUI();
		
		cardFrontImage_.depth			=	7;
		cardEdgeImage_.depth			=	8;
		cardBackImage_.depth			=	9;
		
		cardRotateObject_.transform.eulerAngles			=	zeroRotation_;
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		drawFreeButtonText2_.text			=	gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", 
			GlobalManager.Instance.myAvatarInfo_g.generalBoost_.ToString(),
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FREE_BUTTON_1)).ToString();
		
		// Number of friend draws the points pay for, using the same 250 per draw that
		// RecvGeneralBoostSuccess deducts. For example, 780 points gives 3.
		int											friendPoint				= GlobalManager.Instance.myAvatarInfo_g.friendPoint_ / 250;
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		drawFriendButtonText2_.text			=	gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", 
			friendPoint.ToString(), 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FREE_BUTTON_1)).ToString();
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		highDrawButtonText2_.text			=	gameUIManager_.stringBuilder_.AppendFormat("{0} {1}",
			GlobalManager.Instance.myAvatarInfo_g.highGeneralBoost_.ToString(),
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HIGH_BUTTON_2)).ToString();
		
		// Clears the references only, so later code finds no effect to destroy and no general to
		// show.
		getCardEffectObj_				=	null;
		drawGeneralInfo_				=	null;
		backgroundImage_.SetActive(false);
		backgroundImage2_.SetActive(false);
		draw10Title_.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Removes the effect and the stars before playing the tween in reverse. Without this they
	/// would stay visible after the screen closes.
	/// </summary>
	public void DismissUI()
	{
		if(getCardEffectObj_)
		{
			Destroy(getCardEffectObj_);
			getCardEffectObj_		=	null;
		}
			
		for(int pos = 0 ; pos < 7 ; pos++)
			starImages_[pos].Disable();		
		
		drawUITween_.Play(false);
	}
	
	void Update ()
	{		
		// Escape acts only while the draw screen is shown and no popup is open. If a result is on
		// screen, the confirm button's visibility routes the key to closing that result; otherwise
		// the key leaves the screen.
		if(Input.GetKeyDown(KeyCode.Escape) == true && gameUIManager_.drawUIManager_.bShow_ == true && popupControl_.bShow_ == false)
		{			
			if(drawConfirmButton_.activeSelf == true)
			{
				Debug.Log("1111");
				DrawConfirmButton( null);
			}
			else
			{
				Debug.Log("2222");
				gameUIManager_.drawUIManager_.BackDrawButton( null);
			}
		}
	}
	
	/// <summary>
	/// Uses the same three guards as the single draws and starts a one-second click lockout that
	/// EnableButton ends. It then asks for confirmation; the popup calls OnConfirmButton or
	/// OnCancelButton on this object by name.
	/// </summary>
	public void Draw10Button(GameObject button)
	{
		if(bDrawNetworkWait_ == true)
			return ;

		if(bDisableButton_ == true)
			return;

		if(bStartDraw_ == true)
			return;
		
		bDisableButton_				=	true;
		
		Invoke("EnableButton", 1f);
		
		if(getCardEffectObj_)
		{
			Destroy(getCardEffectObj_);
			getCardEffectObj_		=	null;
		}
		
		generalBoostFail = false;
		popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_10), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_10_CONFIRM_DESC), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnConfirmButton", "OnCancelButton");
	}
	
	public void OnConfirmButton()
	{
		// Defers the send by 0.1 seconds through Invoke by name.
		Invoke("SendTenGeneralBoost", 0.1f);
	}
	
	/// <summary>
	/// Sends the ten-draw request unless a failed single draw left generalBoostFail set. In that
	/// case this send is skipped and the flag is consumed, so the next confirmation goes through.
	/// </summary>
	void SendTenGeneralBoost()
	{
		if(generalBoostFail ==false)
		{
			for(int pos = 0 ; pos < 7 ; pos++)
				starImages_[pos].Disable();
				
			drawState_					=	Draw_10_State;
			
			bDrawNetworkWait_			=	true;
			gameUIManager_.networkManager_.SetHandler(gameObject);
			gameUIManager_.networkManager_.SendTenGeneralBoost();
		}
		else
		{
			generalBoostFail			=	false;
		}
	}
	
	public void OnCancelButton()
	{
		
	}
	
	/// <summary>
	/// Invoked by the name "ShowGeneralSlot" plus a number from RecvTenGeneralBoostSuccess. Each of
	/// these methods fills one pair of slots only if the list is long enough. For example, with 7
	/// results, Slot0 to Slot2 fill slots 0 to 5, while Slot3 and Slot4 return without filling
	/// anything.
	/// </summary>
	void ShowGeneralSlot0()
	{
		if(tenGeneralBoostList_.Count < 2) 
			return;
			
		drawGeneralSlotControl_[0].SetGeneralInfo(tenGeneralBoostList_[0]);		
		drawGeneralSlotControl_[1].SetGeneralInfo(tenGeneralBoostList_[1]);
	}
	
	void ShowGeneralSlot1()
	{
		if(tenGeneralBoostList_.Count < 4) 
			return;
			
		drawGeneralSlotControl_[2].SetGeneralInfo(tenGeneralBoostList_[2]);		
		drawGeneralSlotControl_[3].SetGeneralInfo(tenGeneralBoostList_[3]);
	}
	
	void ShowGeneralSlot2()
	{
		if(tenGeneralBoostList_.Count < 6) 
			return;
			
		drawGeneralSlotControl_[4].SetGeneralInfo(tenGeneralBoostList_[4]);		
		drawGeneralSlotControl_[5].SetGeneralInfo(tenGeneralBoostList_[5]);
	}
	
	void ShowGeneralSlot3()
	{
		if(tenGeneralBoostList_.Count < 8) 
			return;
		
		drawGeneralSlotControl_[6].SetGeneralInfo(tenGeneralBoostList_[6]);		
		drawGeneralSlotControl_[7].SetGeneralInfo(tenGeneralBoostList_[7]);
	}
	
	void ShowGeneralSlot4()
	{
		if(tenGeneralBoostList_.Count < 10) 
			return;
		
		drawGeneralSlotControl_[8].SetGeneralInfo(tenGeneralBoostList_[8]);		
		drawGeneralSlotControl_[9].SetGeneralInfo(tenGeneralBoostList_[9]);
	}
	
	void ShowConfirmButton()
	{
		// Moves the shared confirm button to the ten-draw position before showing it, since single
		// draws leave it elsewhere.
		drawConfirmButton_.transform.localPosition		=	draw10ConfirmPosition_;
		drawConfirmButton_.SetActive(true);
	}
	
	/// <summary>
	/// Every single-draw button follows the same order: check the three guards, start the lockout,
	/// remove the old effect, reset the card and texts, disable the stars, set the network wait,
	/// then send. The mode codes are 1 free, 2 cash, 3 friend, 4 continue and 5 high.
	/// </summary>
	public void DrawFriendButton(GameObject button)
	{
		if(bDrawNetworkWait_ == true)
			return ;

		if(bDisableButton_ == true)
			return;

		if(bStartDraw_ == true)
			return;
		
		bDisableButton_				=	true;
		
		Invoke("EnableButton", 1f);
		
		if(getCardEffectObj_)
		{
			Destroy(getCardEffectObj_);
			getCardEffectObj_		=	null;
		}
		
		layOutControl_.DismissUI();
		bDetailInfo_							=	false;
		cardFrontImage_.depth					=	7;
		cardEdgeImage_.depth					=	8;
		cardBackImage_.depth					=	9;
		bStartDraw_								=	false;
		cardRotateObject_.transform.eulerAngles	=	zeroRotation_;
		
		descTopText_.text						=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HIGH_GRADE_GENERAL);
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		descBottomText_.text					=	gameUIManager_.stringBuilder_.AppendFormat("{0} {1} {2} ({3} {4})", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_ALL_GET_REWARD_3), 
			GlobalManager.Instance.myAvatarInfo_g.friendPoint_, 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT), 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT_CNT), 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FRIEND_BUTTON_1)).ToString();
		
		for(int pos = 0 ; pos < 7 ; pos++)
			starImages_[pos].Disable();
		
		bDrawNetworkWait_			=	true;
		gameUIManager_.networkManager_.SetHandler(gameObject);
		// Friend-point draw; RecvGeneralBoostSuccess deducts 250 points locally when this mode
		// succeeds.
		gameUIManager_.networkManager_.SendGeneralBoost(3);
		
		drawState_					=	Draw_Friend_State;
	}
	
	public void DrawCashButton(GameObject button)
	{		
		if(bDrawNetworkWait_ == true)
			return ;

		if(bDisableButton_ == true)
			return;

		if(bStartDraw_ == true)
			return;
		
		bDisableButton_				=	true;
		
		Invoke("EnableButton", 1f);
		
		if(getCardEffectObj_)
		{
			Destroy(getCardEffectObj_);
			getCardEffectObj_		=	null;
		}
		
		layOutControl_.DismissUI();
		bDetailInfo_							=	false;
		cardFrontImage_.depth					=	7;
		cardEdgeImage_.depth					=	8;
		cardBackImage_.depth					=	9;
		bStartDraw_								=	false;
		cardRotateObject_.transform.eulerAngles	=	zeroRotation_;
		
		descTopText_.text						=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HIGH_GRADE_GENERAL);
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		descBottomText_.text					=	gameUIManager_.stringBuilder_.AppendFormat("{0} {1} {2} ({3} {4})", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_ALL_GET_REWARD_3), 
			GlobalManager.Instance.myAvatarInfo_g.friendPoint_, 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT), 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT_CNT), 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FRIEND_BUTTON_1)).ToString();
		
		for(int pos = 0 ; pos < 7 ; pos++)
			starImages_[pos].Disable();
		
		bDrawNetworkWait_			=	true;
		gameUIManager_.networkManager_.SetHandler(gameObject);
		// Cash draw. Its result later shows both confirm and continue.
		gameUIManager_.networkManager_.SendGeneralBoost(2);
		
		drawState_					=	Draw_Cash_State;
	}
	
	public void DrawFreeButton(GameObject button)
	{
		if(bDrawNetworkWait_ == true)
			return ;

		if(bDisableButton_ == true)
			return;

		if(bStartDraw_ == true)
			return;
		
		bDisableButton_				=	true;
		
		Invoke("EnableButton", 1f);
		
		if(getCardEffectObj_)
		{
			Destroy(getCardEffectObj_);
			getCardEffectObj_		=	null;
		}
			
		layOutControl_.DismissUI();
		bDetailInfo_							=	false;
		cardFrontImage_.depth					=	7;
		cardEdgeImage_.depth					=	8;
		cardBackImage_.depth					=	9;
		bStartDraw_								=	false;
		cardRotateObject_.transform.eulerAngles	=	zeroRotation_;
		
		descTopText_.text						=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HIGH_GRADE_GENERAL);
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		descBottomText_.text					=	gameUIManager_.stringBuilder_.AppendFormat("{0} {1} {2} ({3} {4})", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_ALL_GET_REWARD_3), 
			GlobalManager.Instance.myAvatarInfo_g.friendPoint_, 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT), 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT_CNT), 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FRIEND_BUTTON_1)).ToString();

		for(int pos = 0 ; pos < 7 ; pos++)
			starImages_[pos].Disable();
		
		bDrawNetworkWait_			=	true;
		gameUIManager_.networkManager_.SetHandler(gameObject);
		// Free draw; the free count is decremented locally on success.
		gameUIManager_.networkManager_.SendGeneralBoost(1);

		drawState_					=	Draw_Free_State;
	}
	
	public void HighDrawButton(GameObject button)
	{		
		if(bDrawNetworkWait_ == true)
			return ;

		if(bDisableButton_ == true)
			return;
		
		if(bStartDraw_ == true)
			return;
		
		bDisableButton_				=	true;
		
		Invoke("EnableButton", 1f);
		
		// Sends a high draw only while the local high-draw count is positive. Otherwise it offers
		// a popup whose confirm calls OnCashChargeOk, and the one-second lockout still applies.
		if(GlobalManager.Instance.myAvatarInfo_g.highGeneralBoost_ > 0)
		{
			if(getCardEffectObj_)
			{
				Destroy(getCardEffectObj_);
				getCardEffectObj_		=	null;
			}
			
			layOutControl_.DismissUI();
			bDetailInfo_							=	false;
			cardFrontImage_.depth					=	7;
			cardEdgeImage_.depth					=	8;
			cardBackImage_.depth					=	9;
			bStartDraw_								=	false;
			cardRotateObject_.transform.eulerAngles	=	zeroRotation_;
			
			descTopText_.text						=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HIGH_GRADE_GENERAL);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			descBottomText_.text					=	gameUIManager_.stringBuilder_.AppendFormat("{0} {1} {2} ({3} {4})", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_ALL_GET_REWARD_3), 
				GlobalManager.Instance.myAvatarInfo_g.friendPoint_, 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT), 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT_CNT), 
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FRIEND_BUTTON_1)).ToString();
			
			for(int pos = 0 ; pos < 7 ; pos++)
				starImages_[pos].Disable();
			
			bDrawNetworkWait_			=	true;
			gameUIManager_.networkManager_.SetHandler(gameObject);
			gameUIManager_.networkManager_.SendGeneralBoost(5);
			
			drawState_					=	Draw_High_State;
		}
		else
		{
			popupControl_.SetShowPopup(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_HIGH_BUTTON_1), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_HIGH_CONFIRM_DESC), gameObject, false, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SHOP_CASH_CHARGE), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CANCEL), "OnCashChargeOk", "OnCashChargeNo");
		}
	}
	
	public void OnCashChargeOk()
	{
		// Switches to the shop screen from the popup callback.
		gameUIManager_.GoShopUI();
	}
	
	public void OnCashChargeNo()
	{
	}
	
	/// <summary>
	/// Closes the result view for the current mode. It does not check the network wait, but it does
	/// wait for the rotation to end, and its lockout is only 0.5 seconds.
	/// </summary>
	public void DrawConfirmButton(GameObject button)
	{
		if(bDisableButton_ == true)
			return;

		if(bStartDraw_ == true)
			return;
		
		bDisableButton_				=	true;
		
		Invoke("EnableButton", 0.5f);
		backgroundImage_.SetActive(false);

		if(drawState_ == Draw_Cash_State)
		{
			drawConfirmButton_.SetActive(false);
			drawContinueButton_.SetActive(false);
		}
		else if(drawState_ == Draw_10_State)
		{
			// The ten-draw view hid the single card. This restores the card and hides the title,
			// background and all ten slots.
			backgroundImage2_.SetActive(false);
			draw10Title_.gameObject.SetActive(false);
			cardRotateObject_.gameObject.SetActive(true);
			for(int pos = 0 ; pos < 10;pos++)
			{
				drawGeneralSlotControl_[pos].gameObject.SetActive(false);
			}
			drawConfirmButton_.SetActive(false);
		}
		else
		{
			drawConfirmButton_.SetActive(false);
		}
	}
	
	/// <summary>
	/// Requests another paid draw from the result screen with mode 4. Recording Draw_Cash_State
	/// makes ShowCardDeckLayOut show confirm and continue again, and makes DrawConfirmButton hide
	/// both.
	/// </summary>
	public void DrawContinueButton(GameObject button)
	{
		if(bDrawNetworkWait_ == true)
			return ;

		if(bDisableButton_ == true)
			return;
		
		if(bStartDraw_ == true)
			return;
		
		bDisableButton_				=	true;
		
		Invoke("EnableButton", 1f);
		
		layOutControl_.DismissUI();
		drawConfirmButton_.SetActive(false);
		drawContinueButton_.SetActive(false);
		
		bDetailInfo_							=	false;
		cardFrontImage_.depth					=	7;
		cardEdgeImage_.depth					=	8;
		cardBackImage_.depth					=	9;
		bStartDraw_								=	false;
		cardRotateObject_.transform.eulerAngles	=	zeroRotation_;
		
		descTopText_.text						=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HIGH_GRADE_GENERAL);
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		descBottomText_.text					=	gameUIManager_.stringBuilder_.AppendFormat("{0} {1} {2} ({3} {4})", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_ALL_GET_REWARD_3), 
			GlobalManager.Instance.myAvatarInfo_g.friendPoint_, 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT), 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT_CNT), 
			GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FRIEND_BUTTON_1)).ToString();
		
		for(int pos = 0 ; pos < 7 ; pos++)
			starImages_[pos].Disable();
		
		bDrawNetworkWait_			=	true;
		gameUIManager_.networkManager_.SetHandler(gameObject);
		gameUIManager_.networkManager_.SendGeneralBoost(4);
		
		drawState_					=	Draw_Cash_State;
	}
	
	/// <summary>
	/// Tapping the card does nothing until a draw has been revealed. It then resets the card and
	/// opens the full info view for the drawn general's database id, with this object set as the
	/// receiver. The reset happens only when that id resolves to a unit.
	/// </summary>
	public void CardButton(GameObject button)
	{
		if(bDetailInfo_ == true)
		{
			UnitInfo unitInfo_			=	GlobalManager.Instance.GetGeneralUnitInfo( GlobalManager.Instance.networkGeneralBoostInfo_g.generalDbId_);
			if(unitInfo_ != null)
			{
				layOutControl_.DismissUI();
				bDetailInfo_							=	false;
				cardFrontImage_.depth					=	7;
				cardEdgeImage_.depth					=	8;
				cardBackImage_.depth					=	9;
				bStartDraw_								=	false;
				cardRotateObject_.transform.eulerAngles	=	zeroRotation_;
				
				descTopText_.text						=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HIGH_GRADE_GENERAL);
				gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
				descBottomText_.text					=	gameUIManager_.stringBuilder_.AppendFormat("{0} {1} {2} ({3} {4})", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_MAIL_ALL_GET_REWARD_3), 
					GlobalManager.Instance.myAvatarInfo_g.friendPoint_, 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT), 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HAVE_POINT_CNT), 
					GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FRIEND_BUTTON_1)).ToString();
				
				for(int pos = 0 ; pos < 7 ; pos++)
					starImages_[pos].Disable();

				generalFullInfoControl_.pReceiver_		=	gameObject;
				generalFullInfoControl_.ShowGeneralFullInfoGuideUI( GlobalManager.Instance.networkGeneralBoostInfo_g.generalDbId_, true, null);
			}
		}
	}
	
	/// <summary>
	/// Handles a single-draw success. It clears the network wait, updates the local counter for the
	/// mode used, shakes the card for one second and reveals the card after the same delay.
	/// </summary>
	public void RecvGeneralBoostSuccess()
	{
		bDrawNetworkWait_			=	false;
		if(drawState_ == Draw_Free_State)
		{
			// The free count drops by one and never goes below 0.
			GlobalManager.Instance.myAvatarInfo_g.generalBoost_--;
			if(GlobalManager.Instance.myAvatarInfo_g.generalBoost_ < 0)
				GlobalManager.Instance.myAvatarInfo_g.generalBoost_	=	0;
				
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			drawFreeButtonText2_.text			=	gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", 
				GlobalManager.Instance.myAvatarInfo_g.generalBoost_.ToString(),
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FREE_BUTTON_1)).ToString();
		}
		else if(drawState_ == Draw_Friend_State)
		{
			// Subtracts one draw's cost and clamps at 0. For example, 600 points becomes 350, and
			// the button then shows 350 / 250 = 1.
			GlobalManager.Instance.myAvatarInfo_g.friendPoint_			-=	250;
			if(GlobalManager.Instance.myAvatarInfo_g.friendPoint_ < 0)
				GlobalManager.Instance.myAvatarInfo_g.friendPoint_		=	0;
			
			int						friendPoint				=	 GlobalManager.Instance.myAvatarInfo_g.friendPoint_ / 250;
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			drawFriendButtonText2_.text							=	gameUIManager_.stringBuilder_.AppendFormat("{0} {1}", 
				friendPoint.ToString(),
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_FREE_BUTTON_1)).ToString();
		}
		else if(drawState_ == Draw_High_State)
		{
			// The high count is not decremented here; the label shows whatever highGeneralBoost_
			// currently holds.
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			highDrawButtonText2_.text			=	gameUIManager_.stringBuilder_.AppendFormat("{0} {1}",
				GlobalManager.Instance.myAvatarInfo_g.highGeneralBoost_.ToString(),
				GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_HIGH_BUTTON_2)).ToString();
		}
		
		
		Invoke("WaitShowGeneralBoost", 1f);

		backgroundImage_.SetActive(true);
		iTween.ShakePosition(cardRotateObject_, iTween.Hash("x",0.015f, "y",0.015f, "z",0f, "time",1f, "easetype",iTween.EaseType.easeInOutCirc));

	}
	
	/// <summary>
	/// Registers every general from the server's ten-draw list and keeps the returned UnitInfo
	/// objects for the slots. It then hides the single card and schedules the slot reveals.
	/// </summary>
	public void RecvTenGeneralBoostSuccess()
	{
		bDrawNetworkWait_			=	false;
		gameUIManager_.myInfoManager_.UpdateCash();
		tenGeneralBoostList_.Clear();
		for(int pos = 0 ; pos < GlobalManager.Instance.networkGeneralTenBoostList_g.Count;pos++)
		{
			UnitInfo				unitInfo	=	gameUIManager_.gameFieldManager_.statusManager_.AddGettingGeneral(GlobalManager.Instance.networkGeneralTenBoostList_g[pos].generalId_,
																															  GlobalManager.Instance.networkGeneralTenBoostList_g[pos].generalDbId_,
																															  GlobalManager.Instance.networkGeneralTenBoostList_g[pos].generalClass_, 1, 0);
			tenGeneralBoostList_.Add(unitInfo);
		}
		backgroundImage2_.SetActive(true);
		draw10Title_.gameObject.SetActive(true);
		cardRotateObject_.gameObject.SetActive(false);
		layOutControl_.DismissUI();
		cardFrontImage_.depth			=	7;
		cardEdgeImage_.depth			=	8;
		cardBackImage_.depth			=	9;
		cardRotateObject_.transform.eulerAngles			=	zeroRotation_;
		getCardEffectObj_				=	null;
		drawGeneralInfo_				=	null;
		
		// Slot pairs appear at 0.5, 0.7, 0.9, 1.1 and 1.3 seconds. After the loop moveTime is 1.5,
		// so the confirm button shows at 2.0 seconds.
		float									moveTime				= 0.5f;
		for(int pos = 0 ; pos < 5 ; pos++)
		{
			string								slotName				=	"ShowGeneralSlot" + pos;
			Invoke(slotName, moveTime);
			moveTime						+=	0.2f;
		}
		moveTime		+=	0.5f;
		Invoke("ShowConfirmButton", moveTime);
	}

	/// <summary>
	/// Clears the wait and hides the backdrop that a success would have shown. The flag it sets
	/// makes the next ten-draw confirmation skip its send.
	/// </summary>
	public void RecvGeneralBoostFail()
	{
		bDrawNetworkWait_			=	false;
		generalBoostFail = true;
		backgroundImage_.SetActive(false);
	}

	/// <summary>
	/// Only ends the wait, which lets the draw buttons respond again.
	/// </summary>
	public void RecvGeneralTenBoostFail()
	{
		bDrawNetworkWait_			=	false;
	}
	
	/// <summary>
	/// Reveal sequence for a single draw. It registers the general, sets up the card art and
	/// effect, schedules the stars, and rotates the card from 0 to 180 degrees over 1.5 seconds.
	/// The click lockout ends here, but bStartDraw_ keeps blocking the buttons until EndRotate.
	/// </summary>
	void WaitShowGeneralBoost()
	{
		bStartDraw_					=	true;
		gameUIManager_.myInfoManager_.UpdateCash();
		gameUIManager_.gameFieldManager_.statusManager_.AddGettingGeneral( GlobalManager.Instance.networkGeneralBoostInfo_g.generalId_, GlobalManager.Instance.networkGeneralBoostInfo_g.generalDbId_, GlobalManager.Instance.networkGeneralBoostInfo_g.generalClass_, 1, 0);
		
		drawGeneralInfo_				=	GlobalManager.Instance.GetGeneralInfo( GlobalManager.Instance.networkGeneralBoostInfo_g.generalId_);
		// Applies the class the server returned before the layout and the card image read this
		// GeneralInfo.
		drawGeneralInfo_.class1_		=	GlobalManager.Instance.networkGeneralBoostInfo_g.generalClass_;

		bDetailInfo_					=	true;
		bFrontSide_						=	true;
		bDisableButton_					=	false;
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		descBottomText_.text			=	GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DRAW_IF_TOUCH_SHOW_DETAIL_INFO);
		descTopText_.text				=	string.Empty;
		
		cardDeckControl_.SetCardImage(drawGeneralInfo_.resourceFileName_, drawGeneralInfo_.maxGrade_);
		
		// Grade 6 or more selects effect 2, grades 4 and 5 select effect 1, and 3 or less selects
		// effect 0. For example, a grade-5 general gets effect 1.
		int effectType					=	0;
		if(drawGeneralInfo_.maxGrade_ >= 6)
		{
			effectType					=	2;
		}
		else if(drawGeneralInfo_.maxGrade_ > 3 && drawGeneralInfo_.maxGrade_ <= 5)
		{
			effectType					=	1;
		}
		else if(drawGeneralInfo_.maxGrade_ <= 3)
		{
			effectType					=	0;
		}
        getCardEffectObj_ = Instantiate(getCardEffect_[effectType], new Vector3(0f, 0.07f, 0f), Quaternion.identity) as GameObject;
		
		string							showString;
		// Schedules ShowStar0 up to ShowStar(maxGrade_ - 1), 0.1 seconds apart. For example, grade
		// 4 shows stars at 0, 0.1, 0.2 and 0.3 seconds.
		for(int pos = 0 ; pos < drawGeneralInfo_.maxGrade_ ;pos++)
		{
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			showString					=	gameUIManager_.stringBuilder_.AppendFormat("ShowStar{0}", pos).ToString();
			Invoke(showString, pos * 0.1f);
		}
		
		// Stops any running tween, including the shake, and snaps back to zero so the flip always
		// starts from the back.
		iTween.Stop(cardRotateObject_);
		cardRotateObject_.transform.eulerAngles			=	zeroRotation_;
		iTween.RotateTo(cardRotateObject_, iTween.Hash("time", 1.5f, "transition", "linear", "y", 180));
		
		// EndRotate fires when the 1.5 second turn should finish. The layout follows one second
		// later.
		Invoke("EndRotate", 1.5f);
		Invoke("ShowCardDeckLayOut", 2.5f);
	}
	
	/// <summary>
	/// Ends the flip and clears bStartDraw_, which stops the depth swapping and unblocks the
	/// buttons.
	/// </summary>
	void EndRotate()
	{
		iTween.Stop(cardRotateObject_);
		bStartDraw_							=	false;
	}
	
	#region General Draw Show Star
	/// <summary>
	/// Final step of a single draw. It removes the effect, shows the general's details, and places
	/// the buttons according to drawState_.
	/// </summary>
	void ShowCardDeckLayOut()
	{
		Destroy(getCardEffectObj_);
		getCardEffectObj_					=	null;
		
		layOutControl_.SetUnitInfo(drawGeneralInfo_);
		
		if(drawState_ == Draw_Cash_State)
		{
			drawConfirmButton_.transform.localPosition		=	confirmButtonPosition_;
			drawContinueButton_.transform.localPosition		=	continueButtonPosition_;
			drawConfirmButton_.SetActive(true);
			drawContinueButton_.SetActive(true);
		}
		else
		{
			drawConfirmButton_.transform.localPosition		=	centerButtonPosition_;
			drawConfirmButton_.SetActive(true);
		}
	}
	
	/// <summary>
	/// Target of every Invoke("EnableButton", ...); ends the click lockout.
	/// </summary>
	void EnableButton()
	{
		bDisableButton_						=	false;	
	}
	
	/// <summary>
	/// The first star is the only filled one, using the sprite for the general's grade n, at slot 8
	/// - n. For example, grade 1 sits alone at the centre slot.
	/// </summary>
	void ShowStar0()
	{
		if(drawGeneralInfo_.maxGrade_ == 1)
		{
			starImages_[0].SetStarImage( "GradeStar1", starPosition7_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 2)
		{
			starImages_[0].SetStarImage( "GradeStar2", starPosition6_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 3)
		{
			starImages_[0].SetStarImage( "GradeStar3", starPosition5_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 4)
		{
			starImages_[0].SetStarImage( "GradeStar4", starPosition4_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 5)
		{
			starImages_[0].SetStarImage( "GradeStar5", starPosition3_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 6)
		{
			starImages_[0].SetStarImage( "GradeStar6", starPosition2_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 7)
		{
			starImages_[0].SetStarImage( "GradeStar7", starPosition1_);
		}
	}
	
	/// <summary>
	/// The second star goes to slot 10 - n; for example, grade 2 puts it at slot 8, beside the
	/// first at slot 6.
	/// </summary>
	void ShowStar1()
	{
		if(drawGeneralInfo_.maxGrade_ == 2)
		{
			starImages_[1].SetStarImage( "GradeStarEmpty", starPosition8_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 3)
		{
			starImages_[1].SetStarImage( "GradeStarEmpty", starPosition7_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 4)
		{
			starImages_[1].SetStarImage( "GradeStarEmpty", starPosition6_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 5)
		{
			starImages_[1].SetStarImage( "GradeStarEmpty", starPosition5_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 6)
		{
			starImages_[1].SetStarImage( "GradeStarEmpty", starPosition4_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 7)
		{
			starImages_[1].SetStarImage( "GradeStarEmpty", starPosition3_);
		}
	}
	
	/// <summary>
	/// The third star goes to slot 12 - n.
	/// </summary>
	void ShowStar2()
	{
		if(drawGeneralInfo_.maxGrade_ == 3)
		{
			starImages_[2].SetStarImage( "GradeStarEmpty", starPosition9_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 4)
		{
			starImages_[2].SetStarImage( "GradeStarEmpty", starPosition8_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 5)
		{
			starImages_[2].SetStarImage( "GradeStarEmpty", starPosition7_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 6)
		{
			starImages_[2].SetStarImage( "GradeStarEmpty", starPosition6_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 7)
		{
			starImages_[2].SetStarImage( "GradeStarEmpty", starPosition5_);
		}
	}
	
	/// <summary>
	/// The fourth star goes to slot 14 - n.
	/// </summary>
	void ShowStar3()
	{
		if(drawGeneralInfo_.maxGrade_ == 4)
		{
			starImages_[3].SetStarImage( "GradeStarEmpty", starPosition10_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 5)
		{
			starImages_[3].SetStarImage( "GradeStarEmpty", starPosition9_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 6)
		{
			starImages_[3].SetStarImage( "GradeStarEmpty", starPosition8_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 7)
		{
			starImages_[3].SetStarImage( "GradeStarEmpty", starPosition7_);
		}
	}
	
	/// <summary>
	/// The fifth star goes to slot 16 - n.
	/// </summary>
	void ShowStar4()
	{
		if(drawGeneralInfo_.maxGrade_ == 5)
		{
			starImages_[4].SetStarImage( "GradeStarEmpty", starPosition11_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 6)
		{
			starImages_[4].SetStarImage( "GradeStarEmpty", starPosition10_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 7)
		{
			starImages_[4].SetStarImage( "GradeStarEmpty", starPosition9_);
		}
	}
	
	/// <summary>
	/// The sixth star goes to slot 18 - n.
	/// </summary>
	void ShowStar5()
	{
		if(drawGeneralInfo_.maxGrade_ == 6)
		{
			starImages_[5].SetStarImage( "GradeStarEmpty", starPosition12_);
		}
		else if(drawGeneralInfo_.maxGrade_ == 7)
		{
			starImages_[5].SetStarImage( "GradeStarEmpty", starPosition11_);
		}
	}
	
	/// <summary>
	/// Only scheduled when maxGrade_ is at least 7, so the seventh star always takes the last slot.
	/// </summary>
	void ShowStar6()
	{
		starImages_[6].SetStarImage( "GradeStarEmpty", starPosition13_);
	}
	#endregion General Draw Show Star
	
	/// <summary>
	/// Maps grades 1 to 6 to colours 0 to 5. Any grade of 7 or more gets colour 6, and 0 or a
	/// negative grade falls through to gray.
	/// </summary>
	Color GetGradeColor(int grade)
	{
		if(grade == 1)
		{
			return gradeColor_[0];
		}
		else if(grade == 2)
		{
			return gradeColor_[1];
		}
		else if(grade == 3)
		{
			return gradeColor_[2];
		}
		else if(grade == 4)
		{
			return gradeColor_[3];
		}
		else if(grade == 5)
		{
			return gradeColor_[4];
		}
		else if(grade == 6)
		{
			return gradeColor_[5];
		}
		else if(grade >= 7)
		{
			return gradeColor_[6];
		}
		return gradeColor_[0];
	}
	#endregion Draw
	/// <summary>
	/// Makes this object the network handler again, as ShowDrawUI and every send do, so later
	/// replies reach the Recv methods here.
	/// </summary>
	public void OnCloseGeneralFullInfoUI()
	{	
		gameUIManager_.networkManager_.SetHandler(gameObject);
	}
}
