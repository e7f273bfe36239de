/*
 * Shows and hides the draw menu: SetUIEnable marks it shown, rebinds the side back button, sets
 * the side bar title and opens DrawUIControl, while DismissUI reverses the tween and closes the
 * draw UI. The back button clears the flag, re-enables GameUIManager's buttons and returns to the
 * main menu.
 */
using UnityEngine;

public class MenuDrawUIManager : MonoBehaviour {
	public GameUIManager			gameUIManager_;					
	public GeneralFullInfoControl	generalFullInfoControl_;
	public DrawUIControl			drawUIControl_;
	
	public GameObject               sideBackButtonObj_;
	public UIPlayTween              sideBarType2_; 
	public UILabel                  sideBarNameType2_;
	
	bool							bDisableButton_;
	public bool						bShow_;

	void Awake () {
		bDisableButton_ = false;
	}	

	void EnableButton () {
		bDisableButton_ = true;
	}

	public void SetUIEnable (bool bEnable) {
		bShow_ = true;
		
		// Clearing first keeps a single BackDrawButton handler.
		UIEventListener.Get( sideBackButtonObj_ ).onClick = null;                           
		UIEventListener.Get( sideBackButtonObj_ ).onClick += BackDrawButton;
		
		sideBarNameType2_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_DRAW_GENERAL);                     
        sideBarType2_.Play(true);
		
		drawUIControl_.ShowDrawUI();
	}

	public void DismissUI () {
		bShow_ = false;
		drawUIControl_.DismissUI();
		sideBarType2_.Play(false);
	}

	public void BackDrawButton (GameObject button) {
		bShow_ = false;
		gameUIManager_.bDisableButton_ = false;
		gameUIManager_.MenuButtonMain( null );
	}
}
