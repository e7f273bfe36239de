/*
 * Runs a state map screen, one of 14, each with its castles, out of 49 castles kept in a 1-based
 * table on GlobalManager. SetStateMapUI opens a state: it plays the panel tweens forward, loads
 * that state's map texture, sets the flags of that state's castles, and has SetStateInfo fill the
 * labels. SetStateMove swaps states by reversing the current map tween and reopening after a
 * delay, and DismissUI reverses every tween. Clicking a castle sends a castle-info request through
 * the network manager, and the five slot buttons open castle sub-screens only after
 * RecvCastleInfoSuccess has handled a successful reply. Every click handler shares one lock flag
 * that Invoke clears after 0.5 seconds. All label text is built in gameUIManager_'s shared
 * StringBuilder, which is emptied before each use.
 */
using UnityEngine;

/// <summary>
/// NGUI view component whose buttons are wired in Start; the other screens it opens are set through
/// the public fields.
/// </summary>
public class WorldStateMapUIControl : MonoBehaviour
{
	public GameUIManager				gameUIManager_ = null;
	public WorldMainUIManager			worldMainUIManager_ = null;
	public CastleInfoUIControl			castleInfoUIControl_ = null;
	public CastleAttackUIControl		castleAttackAndDefenseUIControl_ = null;
	public CastleAffairsUIControl		castleAffairsUIControl_ = null;
	public CastleRankUIControl			castleRankUIControl_ = null;
	public CastleHistoryUIControl		castleHistoryUIControl_ = null;

	public UITexture					stateMapImage_ = null;

	
	public UIPlayTween					backTween_ = null;
	public UIPlayTween					topInfoTween_ = null;
	public UIPlayTween					bottomInfoTween_ = null;
	public UIPlayTween					stateMapBgTween_ = null;
	/// <summary>
	/// Indexed by state number minus one, so it needs 14 entries, one map tween per state.
	/// </summary>
	public UIPlayTween [] 				stateMapTweens_ = null;
	

    /// <summary>
    /// Hidden in the Inspector, yet Start reads entries 0 to 48, so all 49 must be assigned before
    /// Start runs.
    /// </summary>
    [HideInInspector] public GameObject [] 	castleButtons_ = null;
	public GameObject [] 					stateSlotButtons_ = null;
	public GameObject 						backButton_ = null;
	public GameObject 						boardButton_ = null;


	/// <summary>
	/// Indexed by castle id minus one, because castle ids run from 1 to 49.
	/// </summary>
	public UISprite [] 						castleImages_ = null;
	/// <summary>
	/// Same castle id minus one indexing as castleImages_; SetCastleFlag shows, hides and re-skins
	/// these.
	/// </summary>
	public UISprite [] 						castleFlagImages_ = null;
	public UISprite [] 						stateSlotButtonImages_ = null;
	

	public UILabel						stateNameText_ = null;
	public UILabel						topInfoText_ = null;
	/// <summary>
	/// Five labels, one per nation value 0 to 4, filled with that nation's castle count in the
	/// current state.
	/// </summary>
	public UILabel [] 					nationInfoTexts_ = null;
	public UILabel 						bottomInfoText1_ = null;
	public UILabel 						bottomInfoText2_ = null;

	/// <summary>
	/// Slot order is castle info, rank, defense record, attack or defense, and affairs;
	/// RecvCastleInfoSuccess rewrites entry 3.
	/// </summary>
	public UILabel 	[]					stateSlotButtonText_ = null;
	public UILabel						boardText_ = null;
	public UILabel						castleHpText_ = null;
	
	/// <summary>
	/// Each stateNMoveTexts_ array receives the names of other states in Start, with 2, 4, 3, 1, 4,
	/// 3, 3, 3, 3, 3, 2, 3, 5 and 5 labels for states 1 to 14.
	/// </summary>
	public UILabel []						state1MoveTexts_ = null;
	public UILabel []						state2MoveTexts_ = null;
	public UILabel []						state3MoveTexts_ = null;
	public UILabel []						state4MoveTexts_ = null;
	public UILabel []						state5MoveTexts_ = null;
	public UILabel []						state6MoveTexts_ = null;
	public UILabel []						state7MoveTexts_ = null;
	public UILabel []						state8MoveTexts_ = null;
	public UILabel []						state9MoveTexts_ = null;
	public UILabel []						state10MoveTexts_ = null;
	public UILabel []						state11MoveTexts_ = null;
	public UILabel []						state12MoveTexts_ = null;
	public UILabel []						state13MoveTexts_ = null;
	public UILabel []						state14MoveTexts_ = null;
	
	/// <summary>
	/// 1-based state number from 1 to 14; subtracting one gives the index into stateMapTweens_.
	/// </summary>
	[HideInInspector] public int				currentStateIndex_ = 0;
	/// <summary>
	/// 0 means no castle is selected; otherwise it is a castle id from 1 to 49 and the key used
	/// with castleTable_g.
	/// </summary>
	[HideInInspector] public int				currentCastleIndex_ = 0;

	/// <summary>
	/// Shared click lock: a handler that finds it set returns at once, and EnableButton clears it
	/// 0.5 seconds after it was set.
	/// </summary>
	private bool 						bDisableButton_ = false;
	/// <summary>
	/// True while a state is open and no castle reply has been accepted; the five slot buttons do
	/// nothing until a successful castle reply sets it false.
	/// </summary>
	private bool 						bStateView_ = false;
	/// <summary>
	/// Set true when a state map opens and false on DismissUI.
	/// </summary>
	[HideInInspector] public bool 				enableUI_ = false;
	
	private Vector3						flagOffset_ = new Vector3(-5.0f, 35.0f, 0.0f);

	
	// Use this for initialization
	void Start () 
	{
		bDisableButton_ = false;
	
		// Each onClick is set to null before adding, so any listener already on these button
		// objects is dropped and each button ends with only this class's handler.
		UIEventListener.Get(backButton_).onClick = null;
		UIEventListener.Get(backButton_).onClick += this.BackButton;
		UIEventListener.Get(boardButton_).onClick = null;
		UIEventListener.Get(boardButton_).onClick += this.BoardButton;

		for(int i=0; i<5; i++) {
			UIEventListener.Get(stateSlotButtons_[i]).onClick = null;
		}
		UIEventListener.Get(stateSlotButtons_[0]).onClick += this.StateSlotButton1;
		UIEventListener.Get(stateSlotButtons_[1]).onClick += this.StateSlotButton2;
		UIEventListener.Get(stateSlotButtons_[2]).onClick += this.StateSlotButton3;
		UIEventListener.Get(stateSlotButtons_[3]).onClick += this.StateSlotButton4;
		UIEventListener.Get(stateSlotButtons_[4]).onClick += this.StateSlotButton5;

		// Castle button i+1 maps to CastleButtoni+1, so the button array order must match castle
		// ids 1 to 49.
		for(int i=0; i<49; i++) {
			UIEventListener.Get(castleButtons_[i]).onClick = null;
		}
		UIEventListener.Get(castleButtons_[0]).onClick += this.CastleButton1;
		UIEventListener.Get(castleButtons_[1]).onClick += this.CastleButton2;
		UIEventListener.Get(castleButtons_[2]).onClick += this.CastleButton3;
		UIEventListener.Get(castleButtons_[3]).onClick += this.CastleButton4;
		UIEventListener.Get(castleButtons_[4]).onClick += this.CastleButton5;
		UIEventListener.Get(castleButtons_[5]).onClick += this.CastleButton6;
		UIEventListener.Get(castleButtons_[6]).onClick += this.CastleButton7;
		UIEventListener.Get(castleButtons_[7]).onClick += this.CastleButton8;
		UIEventListener.Get(castleButtons_[8]).onClick += this.CastleButton9;
		UIEventListener.Get(castleButtons_[9]).onClick += this.CastleButton10;
		UIEventListener.Get(castleButtons_[10]).onClick += this.CastleButton11;
		UIEventListener.Get(castleButtons_[11]).onClick += this.CastleButton12;
		UIEventListener.Get(castleButtons_[12]).onClick += this.CastleButton13;
		UIEventListener.Get(castleButtons_[13]).onClick += this.CastleButton14;
		UIEventListener.Get(castleButtons_[14]).onClick += this.CastleButton15;
		UIEventListener.Get(castleButtons_[15]).onClick += this.CastleButton16;
		UIEventListener.Get(castleButtons_[16]).onClick += this.CastleButton17;
		UIEventListener.Get(castleButtons_[17]).onClick += this.CastleButton18;
		UIEventListener.Get(castleButtons_[18]).onClick += this.CastleButton19;
		UIEventListener.Get(castleButtons_[19]).onClick += this.CastleButton20;
		UIEventListener.Get(castleButtons_[20]).onClick += this.CastleButton21;
		UIEventListener.Get(castleButtons_[21]).onClick += this.CastleButton22;
		UIEventListener.Get(castleButtons_[22]).onClick += this.CastleButton23;
		UIEventListener.Get(castleButtons_[23]).onClick += this.CastleButton24;
		UIEventListener.Get(castleButtons_[24]).onClick += this.CastleButton25;
		UIEventListener.Get(castleButtons_[25]).onClick += this.CastleButton26;
		UIEventListener.Get(castleButtons_[26]).onClick += this.CastleButton27;
		UIEventListener.Get(castleButtons_[27]).onClick += this.CastleButton28;
		UIEventListener.Get(castleButtons_[28]).onClick += this.CastleButton29;
		UIEventListener.Get(castleButtons_[29]).onClick += this.CastleButton30;
		UIEventListener.Get(castleButtons_[30]).onClick += this.CastleButton31;
		UIEventListener.Get(castleButtons_[31]).onClick += this.CastleButton32;
		UIEventListener.Get(castleButtons_[32]).onClick += this.CastleButton33;
		UIEventListener.Get(castleButtons_[33]).onClick += this.CastleButton34;
		UIEventListener.Get(castleButtons_[34]).onClick += this.CastleButton35;
		UIEventListener.Get(castleButtons_[35]).onClick += this.CastleButton36;
		UIEventListener.Get(castleButtons_[36]).onClick += this.CastleButton37;
		UIEventListener.Get(castleButtons_[37]).onClick += this.CastleButton38;
		UIEventListener.Get(castleButtons_[38]).onClick += this.CastleButton39;
		UIEventListener.Get(castleButtons_[39]).onClick += this.CastleButton40;
		UIEventListener.Get(castleButtons_[40]).onClick += this.CastleButton41;
		UIEventListener.Get(castleButtons_[41]).onClick += this.CastleButton42;
		UIEventListener.Get(castleButtons_[42]).onClick += this.CastleButton43;
		UIEventListener.Get(castleButtons_[43]).onClick += this.CastleButton44;
		UIEventListener.Get(castleButtons_[44]).onClick += this.CastleButton45;
		UIEventListener.Get(castleButtons_[45]).onClick += this.CastleButton46;
		UIEventListener.Get(castleButtons_[46]).onClick += this.CastleButton47;
		UIEventListener.Get(castleButtons_[47]).onClick += this.CastleButton48;
		UIEventListener.Get(castleButtons_[48]).onClick += this.CastleButton49;

		// TEXT_WORLD_STATE_n holds state n's name, as SetStateMapUI shows, so state 1's two labels
		// read the names of states 2 and 3.
		state1MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_2);
		state1MoveTexts_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_3);
		
		state2MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_1);
		state2MoveTexts_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_3);
		state2MoveTexts_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_12);
		state2MoveTexts_[3].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_13);
	
		state3MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_1);
		state3MoveTexts_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_2);
		state3MoveTexts_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_6);

		state4MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_5);
		
		state5MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_4);
		state5MoveTexts_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_6);
		state5MoveTexts_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_10);
		state5MoveTexts_[3].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_14);
		
		state6MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_3);
		state6MoveTexts_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_5);
		state6MoveTexts_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_13);
		
		state7MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_8);
		state7MoveTexts_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_12);
		state7MoveTexts_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_13);
		
		state8MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_7);
		state8MoveTexts_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_9);
		state8MoveTexts_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_14);

		state9MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_8);
		state9MoveTexts_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_11);
		state9MoveTexts_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_14);
		
		state10MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_5);
		state10MoveTexts_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_11);
		state10MoveTexts_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_14);

		state11MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_9);
		state11MoveTexts_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_10);
		
		state12MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_2);
		state12MoveTexts_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_7);
		state12MoveTexts_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_13);

		state13MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_2);
		state13MoveTexts_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_6);
		state13MoveTexts_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_7);
		state13MoveTexts_[3].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_12);
		state13MoveTexts_[4].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_14);

		state14MoveTexts_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_5);
		state14MoveTexts_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_8);
		state14MoveTexts_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_9);
		state14MoveTexts_[3].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_10);
		state14MoveTexts_[4].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_13);
		
		// Fixed labels are set once here; slot labels are set again in SetStateInfo each time a
		// state opens.
		boardText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_BOARD_SHORT);
		
		
		// Starts at state 1 so DismissUI and SetStateMove index a valid tween before any state has
		// been opened.
		currentStateIndex_ = 1;

		
	}
	
	/// <summary>
	/// Opens a state numbered 1 to 14 and clears any castle selection; SetStateMove passes false so
	/// the back button tween is not replayed during a swap.
	/// </summary>
	public void SetStateMapUI(int stateIndex, bool bShowBack = true)
	{
		if(bShowBack) {
			backTween_.Play(true);
		}
		topInfoTween_.Play(true);
		bottomInfoTween_.Play(true);
		stateMapBgTween_.Play(true);
		// stateIndex minus one picks the tween, so a value outside 1 to 14 throws here before any
		// state is recorded.
		stateMapTweens_[(stateIndex - 1)].Play(true);

		enableUI_ = true;
		
		// Back in overview mode, the slot buttons stop acting until a new castle reply succeeds.
		bStateView_ = true;
		
		currentStateIndex_ = stateIndex;
		// The selection is dropped without restoring its sprite; SetStateInfo below resets all 49
		// castle sprites to their normal look.
		currentCastleIndex_ = 0;
		// State names sit at consecutive text ids, so state 4 reads TEXT_WORLD_STATE_1 + 3.
		stateNameText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_1 + currentStateIndex_ -1);
		
		castleHpText_.text = string.Empty;
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// For state 7 the path is WorldStateMap/Region7Map, loaded from a Resources folder; a
		// missing asset leaves the texture null.
		string imagePath = gameUIManager_.stringBuilder_.AppendFormat("WorldStateMap/Region{0}Map", stateIndex).ToString();		
		stateMapImage_.mainTexture = Resources.Load(imagePath) as Texture;
		
		// Castle ids form fixed ascending blocks per state: 1-3, 4-6, 7-8, 9-10, 11-13, 14-15,
		// 16-18, 19-23, 24-25, 26-31, 32-33, 34-35, 36-39 and 40-49, totaling 49.
		if(stateIndex == 1) {
			SetCastleFlag(1);
			SetCastleFlag(2);
		 	SetCastleFlag(3);
		}
		else if(stateIndex == 2) {
			SetCastleFlag(4);
			SetCastleFlag(5);
		 	SetCastleFlag(6);
		}
		else if(stateIndex == 3) {
			SetCastleFlag(7);
			SetCastleFlag(8);
		}
		else if(stateIndex == 4) {
			SetCastleFlag(9);
			SetCastleFlag(10);
		}
		else if(stateIndex == 5) {
			SetCastleFlag(11);
			SetCastleFlag(12);
		 	SetCastleFlag(13);		
		}
		else if(stateIndex == 6) {
			SetCastleFlag(14);
			SetCastleFlag(15);
		}
		else if(stateIndex == 7) {
			SetCastleFlag(16);
			SetCastleFlag(17);
		 	SetCastleFlag(18);
		}
		else if(stateIndex == 8) {
			SetCastleFlag(19);
			SetCastleFlag(20);
			SetCastleFlag(21);
			SetCastleFlag(22);
			SetCastleFlag(23);
		}
		else if(stateIndex == 9) {
			SetCastleFlag(24);
			SetCastleFlag(25);
		}
		else if(stateIndex == 10) {
			SetCastleFlag(26);
			SetCastleFlag(27);
			SetCastleFlag(28);
			SetCastleFlag(29);
			SetCastleFlag(30);
			SetCastleFlag(31);
		}
		else if(stateIndex == 11) {
			SetCastleFlag(32);
			SetCastleFlag(33);
		}
		else if(stateIndex == 12) {
			SetCastleFlag(34);
			SetCastleFlag(35);
		}
		else if(stateIndex == 13) {
			SetCastleFlag(36);
			SetCastleFlag(37);
			SetCastleFlag(38);
			SetCastleFlag(39);
		}
		else if(stateIndex == 14) {
			SetCastleFlag(40);
			SetCastleFlag(41);
			SetCastleFlag(42);
			SetCastleFlag(43);
			SetCastleFlag(44);
			SetCastleFlag(45);
			SetCastleFlag(46);
			SetCastleFlag(47);
			SetCastleFlag(48);
			SetCastleFlag(49);
		}
		
		// Runs after currentStateIndex_ is updated, because SetStateInfo reads that field, not the
		// argument.
		SetStateInfo();
	}
	
	/// <summary>
	/// Refreshes flags and labels without tweens or a texture reload; the flags follow the
	/// argument, but SetStateInfo's text follows currentStateIndex_.
	/// </summary>
	public void ResetStateInfo(int stateIndex)
	{
		Debug.Log("stateIndex : " + stateIndex);
		
		if(stateIndex == 1) {
			SetCastleFlag(1);
			SetCastleFlag(2);
		 	SetCastleFlag(3);
		}
		else if(stateIndex == 2) {
			SetCastleFlag(4);
			SetCastleFlag(5);
		 	SetCastleFlag(6);
		}
		else if(stateIndex == 3) {
			SetCastleFlag(7);
			SetCastleFlag(8);
		}
		else if(stateIndex == 4) {
			SetCastleFlag(9);
			SetCastleFlag(10);
		}
		else if(stateIndex == 5) {
			SetCastleFlag(11);
			SetCastleFlag(12);
		 	SetCastleFlag(13);		
		}
		else if(stateIndex == 6) {
			SetCastleFlag(14);
			SetCastleFlag(15);
		}
		else if(stateIndex == 7) {
			SetCastleFlag(16);
			SetCastleFlag(17);
		 	SetCastleFlag(18);
		}
		else if(stateIndex == 8) {
			SetCastleFlag(19);
			SetCastleFlag(20);
			SetCastleFlag(21);
			SetCastleFlag(22);
			SetCastleFlag(23);
		}
		else if(stateIndex == 9) {
			SetCastleFlag(24);
			SetCastleFlag(25);
		}
		else if(stateIndex == 10) {
			SetCastleFlag(26);
			SetCastleFlag(27);
			SetCastleFlag(28);
			SetCastleFlag(29);
			SetCastleFlag(30);
			SetCastleFlag(31);
		}
		else if(stateIndex == 11) {
			SetCastleFlag(32);
			SetCastleFlag(33);
		}
		else if(stateIndex == 12) {
			SetCastleFlag(34);
			SetCastleFlag(35);
		}
		else if(stateIndex == 13) {
			SetCastleFlag(36);
			SetCastleFlag(37);
			SetCastleFlag(38);
			SetCastleFlag(39);
		}
		else if(stateIndex == 14) {
			SetCastleFlag(40);
			SetCastleFlag(41);
			SetCastleFlag(42);
			SetCastleFlag(43);
			SetCastleFlag(44);
			SetCastleFlag(45);
			SetCastleFlag(46);
			SetCastleFlag(47);
			SetCastleFlag(48);
			SetCastleFlag(49);
		}
		
		SetStateInfo();
	}


	/// <summary>
	/// Rebuilds the castle sprites and every label of the open state from castleTable_g,
	/// currentStateIndex_ and the player's avatar data.
	/// </summary>
	private void SetStateInfo()
	{
		// Resets all 49 castles, not just those of this state, to the normal _N sprite; a
		// castleSize_ other than 0, 1 or 2 keeps its current sprite.
		for(int i=0; i<49; i++) {
			CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[i + 1];
			if(castleInfo.castleSize_ == 0) {
				castleImages_[i].spriteName = "castle_S_N";
			}
			else if(castleInfo.castleSize_ == 1) {
				castleImages_[i].spriteName = "castle_M_N";
			}
			else if(castleInfo.castleSize_ == 2) {
				castleImages_[i].spriteName = "castle_L_N";
			}				
		}
		
		string nationName = string.Empty;
		
		// The state's capital decides the nation shown in the top line.
		int capitalCastleIndex = GlobalManager.Instance.GetCapitalIndexInState(currentStateIndex_);
		CastleInfo castleInfoC = GlobalManager.Instance.castleTable_g[capitalCastleIndex];
		// Nation value 5 gets its own text; SetCastleFlag also hides the flag for this value.
		if(castleInfoC.ownNation_ == 5) {
			nationName = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_YELLOW_CAP_ENEMY);
		}
		else {
			// Nation names sit at consecutive ids, so ownNation_ 2 reads TEXT_TITLE_NATION_NAME_1
			// + 2, and nation 0 reads the first name.
			nationName = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_NATION_NAME_1 + castleInfoC.ownNation_);
		}
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		// Eight parts: state name, occupy label, opening mark, capital label, capital name, a
		// dash, nation name, occupying text and closing mark.
		topInfoText_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1} {2}{3}:{4}-{5} {6}{7}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_1 + currentStateIndex_ -1),
																								GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_OCCUPY_INFO),
																								GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_OPEN),
																								GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CAPITAL_CASTLE), 
																								GlobalManager.Instance.GetCapitalNameInState(currentStateIndex_),
																								nationName, 
																								GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_OCCUPYING),
																								GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_CLOSE)).ToString();
		

		// Counts only nations 0 to 4, so castles with nation 5 appear in none of these labels.
		for(int i=0; i<5; i++) {
			int cntNation = GetOccupyCastleCntInState(currentStateIndex_, i);
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			nationInfoTexts_[i].text = gameUIManager_.stringBuilder_.AppendFormat("{0}",cntNation).ToString();
		}

		stateSlotButtonText_[0].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_INFO);
		stateSlotButtonText_[1].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_RANK);
		stateSlotButtonText_[2].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_DEFENSE_RECORD);
		stateSlotButtonText_[3].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_ATTACK);
		stateSlotButtonText_[4].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_AFFAIRS);	
				
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		bottomInfoText1_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}{2}:{3}{4}", 	GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_STATE_1 + currentStateIndex_ -1),
																								GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_OPEN),
																								GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_MY_RANK_POINT_STATE),
																								GlobalManager.Instance.myAvatarInfo_g.worldWeekRankPoint_,
																								GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_CLOSE)).ToString();
				
		string defenseTeam = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTHING);
		// A post index above 0 names the castle holding the player's defense unit; 0 or below
		// shows the nothing text.
		if(GlobalManager.Instance.myAvatarInfo_g.currentPostCastleIndex_ > 0) {	
			defenseTeam = GlobalManager.Instance.castleTable_g[GlobalManager.Instance.myAvatarInfo_g.currentPostCastleIndex_].name_;
		}
		else {
			defenseTeam = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTHING);		
		}
		
		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
		bottomInfoText2_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}:{2}{3}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_OPEN),
																							 GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_MY_DEFENSE_UNIT_POSITION),
																							 defenseTeam,
																							 GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_CLOSE)).ToString();
	}
	
	/// <summary>
	/// Locks clicks for 0.5 seconds and reverses all panel tweens.
	/// </summary>
	public void BackButton(GameObject button)
	{
		if(bDisableButton_ == true) return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		DismissUI();
	}
	
	public void BoardButton(GameObject button)
	{
		if(bDisableButton_ == true) return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		DismissUI();
		// The board screen opens 0.2 seconds after the dismiss tweens start, through the world
		// main manager's first slot handler.
		Invoke("ShowBoardUI", 0.2f);
	}
	
	private void ShowBoardUI()
	{
		worldMainUIManager_.WorldButtonSlot1(null);
	}
	
	/// <summary>
	/// Even when bStateView_ blocks the action, the press still sets the 0.5 second lock.
	/// </summary>
	public void StateSlotButton1(GameObject button)
	{
		if(bDisableButton_ == true) return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		// Acts only after a castle reply has succeeded; the sub-screen reads its castle data
		// itself.
		if(bStateView_ == false) { 
			castleInfoUIControl_.SetEnableUI();
		}
	}
	
	public void StateSlotButton2(GameObject button)
	{
		if(bDisableButton_ == true) return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		if(bStateView_ == false) { 
			castleRankUIControl_.SetEnableUI();
		}
	}
	
	public void StateSlotButton3(GameObject button)
	{
		if(bDisableButton_ == true) return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		if(bStateView_ == false) { 
			castleHistoryUIControl_.SetEnableUI();
		}
	}
	
	/// <summary>
	/// Ownership comes from worldCastleDetailInfo_g, the reply for the selected castle: an owned
	/// castle opens the attack and defense screen, others may start a battle.
	/// </summary>
	public void StateSlotButton4(GameObject button)
	{
		if(bDisableButton_ == true) return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		if(bStateView_ == false) { 
			if(GlobalManager.Instance.myAvatarInfo_g.nation_ == GlobalManager.Instance.worldCastleDetailInfo_g.ownNation_) {
				castleAttackAndDefenseUIControl_.SetEnableUI();
			}
			else {
				// The battle path also checks the cached table entry; if that entry says the
				// player's nation owns the castle, nothing happens.
				CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[currentCastleIndex_];
				if(castleInfo.ownNation_ != GlobalManager.Instance.myAvatarInfo_g.nation_) {
					DismissUI();
					// Closes both this state map and the world map before the battle screen opens.
					worldMainUIManager_.worldMapUIControl_.DismissUI();
					gameUIManager_.bFriendlyMacth_ = false;
					// bFriendlyMacth_ is cleared first so the battle ready screen, opened 0.5
					// seconds later, sees a non-friendly match.
					Invoke("ShowBattleReadyUI", 0.5f);
				}
			}
		}
	}
	
	public void StateSlotButton5(GameObject button)
	{
		if(bDisableButton_ == true) return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		if(bStateView_ == false) { 
			// The affairs screen opens only for a castle of the player's own nation; other castles
			// ignore this button.
			if(GlobalManager.Instance.myAvatarInfo_g.nation_ == GlobalManager.Instance.worldCastleDetailInfo_g.ownNation_) {
				castleAffairsUIControl_.SetEnableUI();
			}
		}
	}
	
	private void ShowBattleReadyUI()
	{
		gameUIManager_.battleReadyUIManager_.ShowBattleReadyUI();
	}

	/// <summary>
	/// Reverses the same tweens SetStateMapUI plays, using currentStateIndex_, which must be
	/// between 1 and 14.
	/// </summary>
	public void DismissUI()
	{
		enableUI_ = false;
		
		backTween_.Play(false);
		topInfoTween_.Play(false);
		bottomInfoTween_.Play(false);
		stateMapBgTween_.Play(false);
		stateMapTweens_[(currentStateIndex_ - 1)].Play(false);
	}
	
	/// <summary>
	/// Shares the click lock, so a second castle click within 0.5 seconds is dropped.
	/// </summary>
	private void SetCastleSelect(int castleIndex)
	{
		if(bDisableButton_ == true) return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		// The old castle goes back to its normal sprite before the request; the new one is
		// highlighted only when a successful reply arrives.
		if(currentCastleIndex_ > 0) {
			SetDeSelectCastleImage(currentCastleIndex_);
		}
		
		// Set before sending, because RecvCastleInfoSuccess reads this field to know which castle
		// the reply belongs to.
		currentCastleIndex_ = castleIndex;
			
		// Registers this object as the network handler before each request; the id is cast to
		// ushort, which holds 1 to 49.
		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		gameUIManager_.networkManager_.SendCastleInfo((ushort)currentCastleIndex_);
	}
	
	/// <summary>
	/// Resends the request for the stored castle to refresh its data; with no castle selected, it
	/// sends 0.
	/// </summary>
	public void ResetCastleInfo()
	{
		gameUIManager_.networkManager_.SetHandler(this.gameObject);
		gameUIManager_.networkManager_.SendCastleInfo((ushort)currentCastleIndex_);
	}
	
	/// <summary>
	/// A result of 0 means success and fills the selection and labels from worldCastleDetailInfo_g;
	/// any other value clears the selection.
	/// </summary>
	public void RecvCastleInfoSuccess(int result)
	{	
		if(result == 0) {
			bStateView_ = false;
			// Copies the fresh truce time into the cached castle table, so later reads of
			// castleTable_g see it.
			GlobalManager.Instance.castleTable_g[currentCastleIndex_].truceTime_ = GlobalManager.Instance.worldCastleDetailInfo_g.truceTime_;
			CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[currentCastleIndex_];
			SetSelectCastleImage(currentCastleIndex_);
			
			if(GlobalManager.Instance.myAvatarInfo_g.nation_ == GlobalManager.Instance.worldCastleDetailInfo_g.ownNation_) {
				// Slot 4 reads defense for a castle of the player's own nation and attack for any
				// other, matching the branches in StateSlotButton4.
				stateSlotButtonText_[3].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_DEFENSE);
			}
			else {
				stateSlotButtonText_[3].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_ATTACK);
			}
			
			string occupyOwner = string.Empty;
			// The player's own post castle is checked first, so it shows the defending text even
			// though it is also one of our castles.
			if(GlobalManager.Instance.myAvatarInfo_g.currentPostCastleIndex_ == currentCastleIndex_) {
				occupyOwner = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_DEFENDING);
			}
			else if(castleInfo.ownNation_ == GlobalManager.Instance.myAvatarInfo_g.nation_) { 	
				occupyOwner = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_OUR_CASTLE);
			}
			else {
				occupyOwner = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_ENEMY_CASTLE);;
			}
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			// The defense corps count is guards plus backup guards, so 3 guards and 2 backups show
			// 5.
			int castleCorpsCount = GlobalManager.Instance.worldCastleDetailInfo_g.guardCnt_ + GlobalManager.Instance.worldCastleDetailInfo_g.guardBackupCnt_;
			bottomInfoText1_.text = gameUIManager_.stringBuilder_.AppendFormat("{0} {1}{2}:{3} - {4}{5}",
				                                                               castleInfo.name_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_OPEN), 
			                                                                   GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_CASTLE_DEFENSE_CORPS), 
			                                                                   castleCorpsCount, occupyOwner, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_CLOSE)).ToString();
			
			string defenseTeam = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTHING);
			if(GlobalManager.Instance.myAvatarInfo_g.currentPostCastleIndex_ > 0) {	
				defenseTeam = GlobalManager.Instance.castleTable_g[GlobalManager.Instance.myAvatarInfo_g.currentPostCastleIndex_].name_;
			}
			else {
				defenseTeam = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTHING);		
			}
			
			gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
			bottomInfoText2_.text = gameUIManager_.stringBuilder_.AppendFormat("{0}{1}:{2}{3}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_OPEN),
																							 GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_WORLD_MY_DEFENSE_UNIT_POSITION),
																							 defenseTeam,
																							 GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ETC_CLOSE)).ToString();
		}
		else {
			// On failure nothing is highlighted, and the previous castle was already reset by
			// SetCastleSelect.
			currentCastleIndex_ = 0;
		}
	}
	
	/// <summary>
	/// Castle ids are 1-based, so castle 12 uses castleImages_[11]; the _N suffix is the normal
	/// sprite for sizes 0, 1 and 2.
	/// </summary>
	private void SetDeSelectCastleImage(int castleIndex)
	{
		CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[castleIndex];
		if(castleInfo.castleSize_ == 0) {
			castleImages_[castleIndex-1].spriteName = "castle_S_N";
		}
		else if(castleInfo.castleSize_ == 1) {
			castleImages_[castleIndex-1].spriteName = "castle_M_N";
		}
		else if(castleInfo.castleSize_ == 2) {
			castleImages_[castleIndex-1].spriteName = "castle_L_N";
		}
		
	}
	
	/// <summary>
	/// Same mapping as SetDeSelectCastleImage, with the _S selected sprites, and it also clears the
	/// HP label.
	/// </summary>
	private void SetSelectCastleImage(int castleIndex)
	{
		CastleInfo castleInfo = GlobalManager.Instance.castleTable_g[castleIndex];
		if(castleInfo.castleSize_ == 0) {
			castleImages_[castleIndex-1].spriteName = "castle_S_S";
		}
		else if(castleInfo.castleSize_ == 1) {
			castleImages_[castleIndex-1].spriteName = "castle_M_S";
		}
		else if(castleInfo.castleSize_ == 2) {
			castleImages_[castleIndex-1].spriteName = "castle_L_S";
		}	
		
		castleHpText_.text = string.Empty;	
	}
	
	/// <summary>
	/// Nation 5 hides the castle's flag; any other value shows it with the sprite of the matching
	/// nation constant.
	/// </summary>
	private void SetCastleFlag(int castleId)
	{
		if(GlobalManager.Instance.castleTable_g[castleId].ownNation_ == 5) {
			castleFlagImages_[castleId-1].gameObject.SetActive(false);
		}
		else {
			castleFlagImages_[castleId-1].gameObject.SetActive(true);
			// A value that matches none of the five nation constants keeps whatever sprite the
			// flag had before.
			if(GlobalManager.Instance.castleTable_g[castleId].ownNation_ == GlobalScript.Nation_W) {
				castleFlagImages_[castleId-1].spriteName = "we_fleg";
			}
			else if(GlobalManager.Instance.castleTable_g[castleId].ownNation_ == GlobalScript.Nation_C) {
				castleFlagImages_[castleId-1].spriteName = "cuk_fleg";
			}
			else if(GlobalManager.Instance.castleTable_g[castleId].ownNation_ == GlobalScript.Nation_O) {
				castleFlagImages_[castleId-1].spriteName = "o_fleg";
			}
			else if(GlobalManager.Instance.castleTable_g[castleId].ownNation_ == GlobalScript.Nation_H) {
				castleFlagImages_[castleId-1].spriteName = "han_fleg";
			}
			else if(GlobalManager.Instance.castleTable_g[castleId].ownNation_ == GlobalScript.Nation_G) {
				castleFlagImages_[castleId-1].spriteName = "gon_Flag";
			}				
		}
	}
	
	/// <summary>
	/// These parameterless handlers are not subscribed in Start; each passes a fixed state number
	/// to SetStateMove.
	/// </summary>
	public void OnStateMove1Button()
	{
		SetStateMove(1);
	}
	
	public void OnStateMove2Button()
	{
		SetStateMove(2);
	}
	
	public void OnStateMove3Button()
	{
		SetStateMove(3);
	}
	
	public void OnStateMove4Button()
	{
		SetStateMove(4);
	}
	
	public void OnStateMove5Button()
	{
		SetStateMove(5);
	}
	
	public void OnStateMove6Button()
	{
		SetStateMove(6);
	}
	
	public void OnStateMove7Button()
	{
		SetStateMove(7);
	}
	
	public void OnStateMove8Button()
	{
		SetStateMove(8);
	}
	
	public void OnStateMove9Button()
	{
		SetStateMove(9);
	}
	
	public void OnStateMove10Button()
	{
		SetStateMove(10);
	}
	
	public void OnStateMove11Button()
	{
		SetStateMove(11);
	}
	
	public void OnStateMove12Button()
	{
		SetStateMove(12);
	}
	
	public void OnStateMove13Button()
	{
		SetStateMove(13);
	}
	
	public void OnStateMove14Button()
	{
		SetStateMove(14);
	}
	
	/// <summary>
	/// Swaps to another state: it hides the current map, then reopens the new one after 0.3
	/// seconds.
	/// </summary>
	private void SetStateMove(int stateIndex)
	{
		// Picking the already open state returns before the lock, so it neither sets the lock nor
		// replays tweens.
		if(currentStateIndex_ == stateIndex) return;
		
		if(bDisableButton_ == true) return;
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);

		// The top, bottom and back panels stay shown; only the background and the old state's map
		// tween are reversed.
		stateMapBgTween_.Play(false);
		stateMapTweens_[(currentStateIndex_ - 1)].Play(false);

		// Updated before the delay, so during the 0.3 seconds DismissUI and other readers already
		// see the new state.
		currentStateIndex_ = stateIndex;	
		
		Invoke("MoveStateMap", 0.3f);
	}
	
	private void MoveStateMap()
	{
		// Passes false because the back button tween is still shown from the first open.
		SetStateMapUI(currentStateIndex_, false);
	}
	
	/// <summary>
	/// Goes by each castle's stateIndex_ field, not the fixed id blocks in SetStateMapUI, so the
	/// two must agree; with castles 7 and 8 both nation 2, state 3 counts 2 for nation 2.
	/// </summary>
	private int GetOccupyCastleCntInState(int stateIndex, int nation)
	{
		int cnt = 0;
		
		CastleInfo castleInfo = null;
		for(int i=0; i<49; i++) {
			castleInfo = GlobalManager.Instance.castleTable_g[i + 1];
			if(castleInfo.stateIndex_ == stateIndex && castleInfo.ownNation_ == nation) {
				cnt++;
			}
		}
		
		return cnt;
	}
	
	/// <summary>
	/// Each of the 49 castle handlers passes its fixed castle id to SetCastleSelect and ignores the
	/// button argument.
	/// </summary>
	public void CastleButton1(GameObject button)
	{
		SetCastleSelect(1);
	}
	
	public void CastleButton2(GameObject button)
	{
		SetCastleSelect(2);
	}
	
	public void CastleButton3(GameObject button)
	{
		SetCastleSelect(3);
	}
	
	public void CastleButton4(GameObject button)
	{
		SetCastleSelect(4);
	}
	
	public void CastleButton5(GameObject button)
	{
		SetCastleSelect(5);
	}
	
	public void CastleButton6(GameObject button)
	{
		SetCastleSelect(6);
	}
	
	public void CastleButton7(GameObject button)
	{
		SetCastleSelect(7);
	}
	
	public void CastleButton8(GameObject button)
	{
		SetCastleSelect(8);
	}
	
	public void CastleButton9(GameObject button)
	{
		SetCastleSelect(9);
	}
	
	public void CastleButton10(GameObject button)
	{
		SetCastleSelect(10);
	}
	
	public void CastleButton11(GameObject button)
	{
		SetCastleSelect(11);
	}
	
	public void CastleButton12(GameObject button)
	{
		SetCastleSelect(12);
	}
	
	public void CastleButton13(GameObject button)
	{
		SetCastleSelect(13);
	}
	
	public void CastleButton14(GameObject button)
	{
		SetCastleSelect(14);
	}
	
	public void CastleButton15(GameObject button)
	{
		SetCastleSelect(15);
	}
	
	public void CastleButton16(GameObject button)
	{
		SetCastleSelect(16);
	}
	
	public void CastleButton17(GameObject button)
	{
		SetCastleSelect(17);
	}
	
	public void CastleButton18(GameObject button)
	{
		SetCastleSelect(18);
	}
	
	public void CastleButton19(GameObject button)
	{
		SetCastleSelect(19);
	}
	
	public void CastleButton20(GameObject button)
	{
		SetCastleSelect(20);
	}
	
	public void CastleButton21(GameObject button)
	{
		SetCastleSelect(21);
	}
	
	public void CastleButton22(GameObject button)
	{
		SetCastleSelect(22);
	}
	
	public void CastleButton23(GameObject button)
	{
		SetCastleSelect(23);
	}
	
	public void CastleButton24(GameObject button)
	{
		SetCastleSelect(24);
	}
	
	public void CastleButton25(GameObject button)
	{
		SetCastleSelect(25);
	}
	
	public void CastleButton26(GameObject button)
	{
		SetCastleSelect(26);
	}
	
	public void CastleButton27(GameObject button)
	{
		SetCastleSelect(27);
	}
	
	public void CastleButton28(GameObject button)
	{
		SetCastleSelect(28);
	}
	
	public void CastleButton29(GameObject button)
	{
		SetCastleSelect(29);
	}
	
	public void CastleButton30(GameObject button)
	{
		SetCastleSelect(30);
	}
	
	public void CastleButton31(GameObject button)
	{
		SetCastleSelect(31);
	}
	
	public void CastleButton32(GameObject button)
	{
		SetCastleSelect(32);
	}
	
	public void CastleButton33(GameObject button)
	{
		SetCastleSelect(33);
	}
	
	public void CastleButton34(GameObject button)
	{
		SetCastleSelect(34);
	}
	
	public void CastleButton35(GameObject button)
	{
		SetCastleSelect(35);
	}
	
	public void CastleButton36(GameObject button)
	{
		SetCastleSelect(36);
	}
	
	public void CastleButton37(GameObject button)
	{
		SetCastleSelect(37);
	}
	
	public void CastleButton38(GameObject button)
	{
		SetCastleSelect(38);
	}
	
	public void CastleButton39(GameObject button)
	{
		SetCastleSelect(39);
	}
	
	public void CastleButton40(GameObject button)
	{
		SetCastleSelect(40);
	}
	
	public void CastleButton41(GameObject button)
	{
		SetCastleSelect(41);
	}
	
	public void CastleButton42(GameObject button)
	{
		SetCastleSelect(42);
	}
	
	public void CastleButton43(GameObject button)
	{
		SetCastleSelect(43);
	}
	
	public void CastleButton44(GameObject button)
	{
		SetCastleSelect(44);
	}
	
	public void CastleButton45(GameObject button)
	{
		SetCastleSelect(45);
	}
	
	public void CastleButton46(GameObject button)
	{
		SetCastleSelect(46);
	}
	
	public void CastleButton47(GameObject button)
	{
		SetCastleSelect(47);
	}
	
	public void CastleButton48(GameObject button)
	{
		SetCastleSelect(48);
	}
	
	public void CastleButton49(GameObject button)
	{
		SetCastleSelect(49);
	}
	

	/// <summary>
	/// Called by name through Invoke, so renaming it would silently stop the lock from ever
	/// clearing.
	/// </summary>
	private void EnableButton()
	{
		bDisableButton_ = false;
	}
}
