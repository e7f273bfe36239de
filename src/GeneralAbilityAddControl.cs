/*
 * Lets the player spread a general's remaining level points over five abilities and shows the
 * resulting stats. ShowAbilityAddUI copies the unit's points into levelPoint_ and remainPoint_ as
 * a working copy. The add-one, add-all and reset buttons change or send that copy through
 * networkManager_, with this object set as handler. RecvAbilitySettingSuccess writes the copy into
 * the unit on result 0 and redraws the labels. Each button press blocks further presses for 0.5 s,
 * and closing notifies pReceiver_ after 0.3 s.
 */
using UnityEngine;
using System.Text;

public class GeneralAbilityAddControl : MonoBehaviour {

	public MenuCorpsUIManager corpUIManager_;
	public PopupControl popupControl_;
	public GameObject[] addOneButton_;
	public GameObject[] addAllButton_;
	public GameObject resetButton_;
	public GameObject closeButton_;
	
	public GameObject pReceiver_;

	public UIPlayTween abilityAddUITween_;
	public UIPlayTween backBlockFullTween_;
	public UILabel[] statusInfoText_;
	public UILabel[] abilityText_;
	public UILabel titleText_;
	public UILabel remainPointText_;

	public UILabel resetButtonText_;
	public UILabel closeButtonText_;
	
	/// <summary>
	/// Shared builder, cleared before each label so text never piles up.
	/// </summary>
	public StringBuilder stringBuilder_ = new StringBuilder();
	
	private UnitInfo selectedUnitInfo_;
	/// <summary>
	/// Working copy of the five allocations; remainPoint_ is its remainder. The unit itself changes
	/// only in RecvAbilitySettingSuccess.
	/// </summary>
	private int[] levelPoint_ = new int[5];
	private int remainPoint_;
	
	/// <summary>
	/// Set by each button press and cleared by EnableButton 0.5 s later.
	/// </summary>
	private bool bDisableButton_;
	
	// Use this for initialization
	void Start () {
		bDisableButton_ = false;
		// Assigning null first leaves each button with only this handler, even if its listener
		// already held others.
		UIEventListener.Get(addOneButton_[0]).onClick = null;
		UIEventListener.Get(addOneButton_[0]).onClick += AddOneButton1;
		UIEventListener.Get(addOneButton_[1]).onClick = null;
		UIEventListener.Get(addOneButton_[1]).onClick += AddOneButton2;
		UIEventListener.Get(addOneButton_[2]).onClick = null;
		UIEventListener.Get(addOneButton_[2]).onClick += AddOneButton3;
		UIEventListener.Get(addOneButton_[3]).onClick = null;
		UIEventListener.Get(addOneButton_[3]).onClick += AddOneButton4;
		UIEventListener.Get(addOneButton_[4]).onClick = null;
		UIEventListener.Get(addOneButton_[4]).onClick += AddOneButton5;
		UIEventListener.Get(addAllButton_[0]).onClick = null;
		UIEventListener.Get(addAllButton_[0]).onClick += AddAllButton1;
		UIEventListener.Get(addAllButton_[1]).onClick = null;
		UIEventListener.Get(addAllButton_[1]).onClick += AddAllButton2;
		UIEventListener.Get(addAllButton_[2]).onClick = null;
		UIEventListener.Get(addAllButton_[2]).onClick += AddAllButton3;
		UIEventListener.Get(addAllButton_[3]).onClick = null;
		UIEventListener.Get(addAllButton_[3]).onClick += AddAllButton4;
		UIEventListener.Get(addAllButton_[4]).onClick = null;
		UIEventListener.Get(addAllButton_[4]).onClick += AddAllButton5;
		UIEventListener.Get(resetButton_).onClick = null;
		UIEventListener.Get(resetButton_).onClick += ResetButton;
		UIEventListener.Get(closeButton_).onClick = null;
		UIEventListener.Get(closeButton_).onClick += CloseButton;
		titleText_.text = GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_ABILITY_ADD_TITLE);
		resetButtonText_.text = GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_ABILITY_RESET_POINT);
		closeButtonText_.text = GlobalManager.Instance.GetLocalText (GlobalScript.TEXT_CLOSE);
	}

	/// <summary>
	/// Must run before any button press so that selectedUnitInfo_ and the working copy are set. The
	/// label for ability i uses text id TEXT_SORT_TONG + i and reads "name total(+points)".
	/// </summary>
	public void ShowAbilityAddUI(UnitInfo unitInfo, GameObject pReceiver) {
		pReceiver_ = pReceiver;
		selectedUnitInfo_ = unitInfo;
		stringBuilder_.Remove(0, stringBuilder_.Length);
		remainPointText_.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_REMAIN_POINT), unitInfo.levelRemainPoint_).ToString();
		for (int i=0; i<5; i++) {
			stringBuilder_.Remove(0, stringBuilder_.Length);
			abilityText_[i].text = stringBuilder_.AppendFormat("{0} {1}(+{2})", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TONG + i), unitInfo.totalAbility_[i], unitInfo.levelPoint_[i]).ToString();
			levelPoint_[i] = unitInfo.levelPoint_[i];
		}
		remainPoint_ = unitInfo.levelRemainPoint_;
		stringBuilder_.Remove(0, stringBuilder_.Length);
		statusInfoText_[0].text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_ATTACK_POINT), unitInfo.attackPoint_).ToString();
		stringBuilder_.Remove(0, stringBuilder_.Length);
		statusInfoText_[1].text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_MELE_DEFENSE_POINT), unitInfo.meleDefensePoint_).ToString();
		stringBuilder_.Remove(0, stringBuilder_.Length);
		statusInfoText_[2].text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RANGE_DEFENSE_POINT), unitInfo.rangeDefensePoint_).ToString();
		stringBuilder_.Remove(0, stringBuilder_.Length);
		statusInfoText_[3].text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_SKILL_DEFENSE_POINT), unitInfo.skillDefensePoint_).ToString();
		backBlockFullTween_.Play (true);
		abilityAddUITween_.Play (true);
	}

	/// <summary>
	/// Result 0 commits the working copy, asks the status manager to recompute the unit's stats,
	/// then redraws every label from the unit. Any other result leaves the unit and the labels
	/// unchanged.
	/// </summary>
	public void RecvAbilitySettingSuccess(int result) {
		if (result == 0) {
			for (int i=0; i<5; i++) {
				selectedUnitInfo_.levelPoint_[i] = levelPoint_[i];
			}
			selectedUnitInfo_.levelRemainPoint_ = remainPoint_;
			corpUIManager_.gameUIManager_.gameFieldManager_.statusManager_.SetMyGeneralUnitStatus(selectedUnitInfo_.dbId_, true, true);
			stringBuilder_.Remove(0, stringBuilder_.Length);
			remainPointText_.text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_REMAIN_POINT), selectedUnitInfo_.levelRemainPoint_).ToString();
			for (int i=0; i<5; i++) {
				stringBuilder_.Remove(0, stringBuilder_.Length);
				abilityText_[i].text = stringBuilder_.AppendFormat("{0} {1}(+{2})", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_SORT_TONG + i), selectedUnitInfo_.totalAbility_[i], selectedUnitInfo_.levelPoint_[i]).ToString();
			}
			stringBuilder_.Remove(0, stringBuilder_.Length);
			statusInfoText_[0].text = stringBuilder_.AppendFormat("{0} : {1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_ATTACK_POINT), selectedUnitInfo_.attackPoint_).ToString();
			stringBuilder_.Remove(0, stringBuilder_.Length);
			statusInfoText_[1].text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_MELE_DEFENSE_POINT), selectedUnitInfo_.meleDefensePoint_).ToString();
			stringBuilder_.Remove(0, stringBuilder_.Length);
			statusInfoText_[2].text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_RANGE_DEFENSE_POINT), selectedUnitInfo_.rangeDefensePoint_).ToString();
			stringBuilder_.Remove(0, stringBuilder_.Length);
			statusInfoText_[3].text = stringBuilder_.AppendFormat("{0} : {1}%", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_UNIT_SKILL_DEFENSE_POINT), selectedUnitInfo_.skillDefensePoint_).ToString();
		}
	}

	public void AddOneButton1(GameObject button) {
		SetAddOne(0);
	}

	public void AddOneButton2(GameObject button) {
		SetAddOne(1);
	}

	public void AddOneButton3(GameObject button) {
		SetAddOne(2);
	}

	public void AddOneButton4(GameObject button) {
		SetAddOne(3);
	}

	public void AddOneButton5(GameObject button) {
		SetAddOne(4);
	}

	public void AddAllButton1(GameObject button) {
		SetAddAll(0);
	}

	public void AddAllButton2(GameObject button) {
		SetAddAll(1);
	}

	public void AddAllButton3(GameObject button) {
		SetAddAll(2);
	}

	public void AddAllButton4(GameObject button) {
		SetAddAll(3);
	}

	public void AddAllButton5(GameObject button) {
		SetAddAll(4);
	}

	/// <summary>
	/// The cooldown starts before the point check, so a press with no points left still blocks
	/// presses for 0.5 s. With remainPoint_ at 3, one press adds 1 to the ability and sends a
	/// remainder of 2.
	/// </summary>
	private void SetAddOne(int index) {
		if (bDisableButton_)
			return;
		bDisableButton_ = true;
		Invoke ("EnableButton", 0.5f);
		Debug.Log ("selectedUnitInfo_.levelRemainPoint_ : " + selectedUnitInfo_.levelRemainPoint_);
		// This checks the working copy of the remaining points.
		if (remainPoint_ <= 0)
			return;
		levelPoint_[index] += 1;
		remainPoint_ -= 1;
		corpUIManager_.gameUIManager_.networkManager_.SetHandler (gameObject);
		// Every value is cast to ushort for the request.
		corpUIManager_.gameUIManager_.networkManager_.SendAbilitySetting (selectedUnitInfo_.dbId_, (ushort)levelPoint_[0], (ushort)levelPoint_[1], (ushort)levelPoint_[2], (ushort)levelPoint_[3], (ushort)levelPoint_[4], (ushort)remainPoint_);
	}

	/// <summary>
	/// Puts every point into one ability. All five are zeroed and the chosen one gets (grade - 1) ×
	/// 10, so grade 4 gives 30, and the remainder is sent as 0. The result does not depend on the
	/// current allocation or on remainPoint_.
	/// </summary>
	private void SetAddAll(int index) {
		if (bDisableButton_)
			return;
		bDisableButton_ = true;
		Invoke ("EnableButton", 0.5f);
		remainPoint_ = 0;
		for (int i=0; i<5; i++) {
			levelPoint_[i] = 0;
		}
		levelPoint_[index] = (selectedUnitInfo_.unitGrade_ - 1) * 10;
		corpUIManager_.gameUIManager_.networkManager_.SetHandler (gameObject);
		corpUIManager_.gameUIManager_.networkManager_.SendAbilitySetting (selectedUnitInfo_.dbId_, (ushort)levelPoint_[0], (ushort)levelPoint_[1], (ushort)levelPoint_[2], (ushort)levelPoint_[3], (ushort)levelPoint_[4], 0);
	}

	/// <summary>
	/// Sends only the reset request; the working copy and the labels are not touched here.
	/// </summary>
	public void ResetButton(GameObject button) {
		if (bDisableButton_)
			return;
		bDisableButton_ = true;
		Invoke ("EnableButton", 0.5f);
		corpUIManager_.gameUIManager_.networkManager_.SetHandler (gameObject);
		corpUIManager_.gameUIManager_.networkManager_.SendAbilityReset (selectedUnitInfo_.dbId_);
	}

	/// <summary>
	/// The 0.3 s delay lets the reverse tweens run before pReceiver_ gets OnCloseAbilityAddUI.
	/// </summary>
	public void CloseButton(GameObject button) {
		abilityAddUITween_.Play (false);
		backBlockFullTween_.Play (false);
		Invoke ("OnCloseAbilityAddUI", 0.3f);
	}
	
	void OnCloseAbilityAddUI() {
		if (pReceiver_ != null) {
			pReceiver_.SendMessage ("OnCloseAbilityAddUI");
		}
	}
	
	/// <summary>
	/// Both popup callbacks replay the tweens forward, bringing this panel back.
	/// </summary>
	public void OnConfirmButton() {
		abilityAddUITween_.Play (true);
		backBlockFullTween_.Play (true);
	}

	public void OnCancelButton() {
		abilityAddUITween_.Play (true);
		backBlockFullTween_.Play (true);
	}

	/// <summary>
	/// Invoked by name from the button handlers, so renaming it would leave the buttons blocked.
	/// </summary>
	private void EnableButton() {
		bDisableButton_ = false;
	}
}
