/*
 * Handles clicks on a scroll item. After each accepted click, further clicks are ignored for half
 * a second, and the receiver gets the general's DB id and then the slot index, but only when that
 * id is positive.
 */
using UnityEngine;

public class ScrollItemEventHandler : MonoBehaviour {
	
	bool bButtonEnable = false;
	
	public GameObject pReciver_;
	
	public long generalDbId_;
	public int slotIndex_;
	// Use this for initialization
	void Start () {
		bButtonEnable = true;
	}
	
	void OnClick() {
		if( !bButtonEnable ) {
			return;
		}
		bButtonEnable = false;
		base.Invoke("EnableButton", 0.5f );
		
		if( pReciver_ && generalDbId_ > 0 ) {
			pReciver_.SendMessage( "OnGeneralClickGeneralDbId", generalDbId_ );
			pReciver_.SendMessage( "OnGeneralClickIndex", slotIndex_ );
		}
	}

	void EnableButton() {
		bButtonEnable = true;
	}
}
