/*
 * Runs the tutorial prompts. ShowStartUI asks whether to start: Yes hides the prompt and opens
 * step 0 after 0.3 seconds, and No ends the tutorial through the field manager. ShowTutorial shows
 * steps 0 to 3 titled "n/4"; any other step closes the panel and switches the AI to offense.
 * ShowRewardUI opens the reward panel, whose confirm ends the tutorial and stores IsTutorialReward
 * = 1 in PlayerPrefs. All three buttons share one click lock.
 */
using UnityEngine;

public class TutorialUIControl : MonoBehaviour {
	
	public GameFieldUIManager fieldUIManager_;
	public UIPlayTween backTween_;
	public UIPlayTween startTween_;
	public UIPlayTween tutorialTween_;
	public UIPlayTween rewardTween_;
	public UIPlayTween[] stepUITween_;
	
	public GameObject yesButton_;
	public GameObject noButton_;
	public GameObject confirmButton_;
	
	public UILabel yesButtonText_;
	public UILabel noButtonText_;
	public UILabel confirmButtonText_;
	public UILabel startDescText_;
	public UILabel startNoticeText_;
	
	public UILabel tutorialTitleText_;
	public UILabel tutorialDescText_;
	
	public UILabel rewardTitleText_;
	public UILabel rewardDescText_;
	public UILabel rewardNoticeText_;
	public UILabel[] rewardNameTexts_;
	
	public UILabel goTitleDescText_;
	
	/// <summary>
	/// Set when any button is handled and cleared by EnableButton 0.5 seconds later through Invoke,
	/// so taps during the hide tweens are ignored.
	/// </summary>
	private bool bDisableButton_;
	
	private void Awake() {
		bDisableButton_ = false;
	}
	
	private void Start() {
		
		UIEventListener.Get(yesButton_).onClick = null;
		UIEventListener.Get(yesButton_).onClick += OnStartYesButton;
		
		UIEventListener.Get(noButton_).onClick = null;
		UIEventListener.Get(noButton_).onClick += OnStartNoButton;
		
		UIEventListener.Get(confirmButton_).onClick = null;
		UIEventListener.Get(confirmButton_).onClick += OnConfirmButton;
		
		yesButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_START_YES_BUTTON);
		noButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_START_NO_BUTTON);
		confirmButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM);
		startDescText_.textEx = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_START_DESC);
		startNoticeText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_START_NOTICE);
		rewardTitleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_REWARD_TITLE);
		rewardDescText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_REWARD_LIST);
		rewardNoticeText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_REWARD_NOTICE);
		goTitleDescText_.textEx = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_GO_TITLE_DESC);
		
		// rewardNameTexts_ needs at least four labels. Their text ids are consecutive from
		// TEXT_TUTORIAL_REWARD_NAME_1.
		for(int i=0; i<4; ++i) {
			rewardNameTexts_[i].text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_REWARD_NAME_1 + i);
		}
	}
	
	public void ShowStartUI() {
		backTween_.Play(true);
		startTween_.Play(true);
	}
	
	public void OnStartYesButton(GameObject button) {
		if(bDisableButton_) {
			return;
		}
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		backTween_.Play(false);
		startTween_.Play(false);
		// Step 0 opens 0.3 seconds after the start panel starts hiding, called by name through
		// Invoke on scaled time.
		Invoke("FirstStep", 0.3f);
	}
	
	private void FirstStep() {
		ShowTutorial(0);	
	}
	
	public void OnStartNoButton(GameObject button) {
		if(bDisableButton_) {
			return;
		}
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		backTween_.Play(false);
		startTween_.Play(false);
		
		fieldUIManager_.fieldManager_.EndTutorial();	
	}
	
	public void OnConfirmButton(GameObject button) {
		if(bDisableButton_) {
			return;
		}
		bDisableButton_ = true;
		Invoke("EnableButton", 0.5f);
		
		rewardTween_.Play(false);
		fieldUIManager_.fieldManager_.EndTutorial();
		PlayerPrefs.SetInt("IsTutorialReward", 1);
	}
	
	/// <summary>
	/// Steps must be shown in order, since step n hides the object of stepUITween_[n-1]. Step 1
	/// also fills all twelve MP gauges. stepUITween_ needs four entries. Any step outside 0 to 3
	/// hides the panel and the last step's object instead of showing one.
	/// </summary>
	public void ShowTutorial(int step) {
		if(step==0) {
			tutorialTitleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL) + " 1/4";
			tutorialDescText_.textEx = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_STEP_1);	
		} else if(step==1) {
			tutorialTitleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL) + " 2/4";
			tutorialDescText_.textEx = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_STEP_2);	
			fieldUIManager_.totalMpControl_.FillMpGage(12);
			stepUITween_[0].gameObject.SetActive(false);
		} else if(step==2) {
			tutorialTitleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL) + " 3/4";
			tutorialDescText_.textEx = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_STEP_3);	
			stepUITween_[1].gameObject.SetActive(false);
		} else if(step==3) {
			tutorialTitleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL) + " 4/4";
			tutorialDescText_.textEx = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TUTORIAL_STEP_4);	
			stepUITween_[2].gameObject.SetActive(false);
		} else {
			tutorialTween_.Play(false);
			stepUITween_[3].gameObject.SetActive(false);
			
			fieldUIManager_.fieldManager_.unitAIManager_.SetAIOffenseType();
			
			return;
		}
		
		// Reached only for steps 0 to 3; the closing branch returns before this.
		stepUITween_[step].Play(true);
		tutorialTween_.Play(true);
	}
	
	public void ShowRewardUI() {
		backTween_.Play(true);
		rewardTween_.Play(true);
	}
	
	/// <summary>
	/// Hides only the step panel; the step objects and the background tween are left as they are.
	/// </summary>
	public void DismissUI() {
		tutorialTween_.Play(false);
	}
	
	private void EnableButton() {
		bDisableButton_ = false;	
	}
}
