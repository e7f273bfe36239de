/*
 * Shows a one-button network popup. Confirming hides it and sends OnNetworkPopupConfirm to the
 * receiver given to SetShowPopup, so SetShowPopup must run before the button is used.
 */
using UnityEngine;

public class NetworkPopupControl : MonoBehaviour {

	public UIPlayTween popupTween_;
	public GameObject confirmButton_;
	
	public GameObject pReceiver_;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(confirmButton_).onClick = null;
		UIEventListener.Get(confirmButton_).onClick += OnConfirmButton;
	}
	
	public void SetShowPopup(GameObject pReceiver) {
		pReceiver_ = pReceiver;
		popupTween_.Play(true);
	}
	
	public void OnConfirmButton(GameObject button) {
		popupTween_.Play(false);
		pReceiver_.SendMessage("OnNetworkPopupConfirm");
	}
}
