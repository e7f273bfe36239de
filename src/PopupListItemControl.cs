/*
 * Each accepted click blocks further clicks for one second, then sends strOnFunction_ with
 * slotIndex_ to pReceiver_ through SendMessage, and skips the send when no receiver is set.
 */
using UnityEngine;

public class PopupListItemControl : MonoBehaviour {
	
	bool bButtonEnable = false;
	
	public UILabel slotText_;
	
	public int slotIndex_;
	
	public GameObject pReceiver_;
	public string strOnFunction_;
	
	void Start() {
		bButtonEnable = true;
	}
	
	void OnClick() {
		if( !bButtonEnable ) {
			return;
		}
		bButtonEnable = false;
        Invoke("EnableButton", 1.0f );
		
		if( pReceiver_ != null ) {
			pReceiver_.SendMessage( strOnFunction_, slotIndex_ ); 
		}
	}
    		
	void EnableButton() {
		bButtonEnable = true;
	}
}
