/*
 * Item slot button that forwards each click to pReceiver_ by SendMessage, first with itemInfo_ and
 * then with slotIndex_, which SetSlotInfo fills in.
 */
using UnityEngine;

public class DailyItemControl : MonoBehaviour 
{
	public GameObject pReceiver_;

	public UISprite itemIconImage_;
	public UILabel usedText_;
	
	private bool bButtonEnable_;
	public int slotIndex_;
	public ItemInfo itemInfo_ = null;
	public int dbId_ = 0;

	// Use this for initialization
	void Start () 
	{
		bButtonEnable_ = true;
	}
	
	void OnClick () 
	{
		if( !bButtonEnable_ )
			return;
		
		bButtonEnable_ = false;
		// Clicks are ignored for one second. EnableButton is found by its string name, so renaming
		// it stops the re-enable.
		Invoke( "EnableButton", 1.0f );
		
		if( pReceiver_ != null ) {
			pReceiver_.SendMessage( "OnItemClickItemId", itemInfo_ );
            pReceiver_.SendMessage("OnItemClickIndex", slotIndex_);

        }
       
    }
	
	public void SetSlotInfo( string itemIconName, int slotIndex, ItemInfo itemInfo )
	{
        itemIconImage_.spriteName = itemIconName;
        slotIndex_ = slotIndex;
		itemInfo_ = itemInfo;
	}
	
	void EnableButton()
	{
		bButtonEnable_ = true;
	}
}
