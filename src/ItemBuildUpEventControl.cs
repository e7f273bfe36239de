/*
 * Plays the result animation for an item build-up attempt and holds the back button until it
 * finishes. SetEventInfo fills the panel, starts its tween, spawns a success or failure effect,
 * and schedules the spend slot tween and the result text. After the result text appears, back is
 * unlocked and the build-up UI is told the event ended; pressing back then destroys the effect and
 * reverses the panel tween.
 */
using UnityEngine;

public class ItemBuildUpEventControl : MonoBehaviour
{
	public GameUIManager gameUIManager_;
	public ItemBuildUpUIControl buildUpUIControl_;

	public UISprite selectedItemIcon_;
	public UISprite selectedItemSlot_;
	public UISprite selectedItemLayOut_;

	public GameObject backButton_;


	public GameObject[] getCardEffect_;
	public GameObject getCardEffectObj_;

	public UILabel successText_;
	public UILabel itemNameText_;
	public UILabel buildUpText_;
	public UILabel[] spendItemNameText_;
	public UISprite[] spendItemIconImage_;
	public UISprite[] spendItemSlotImage_;

	public UIPlayTween itemBuildUpEventTween_;
	public UIPlayTween successTextTween_;
	public UIPlayTween[] itemSpendTween_;

	/// <summary>
	/// Gates BackButton: it is false until PlaySuccessText runs and is cleared on the first
	/// accepted press, so extra clicks do nothing.
	/// </summary>
	bool						bBackButton_;
	/// <summary>
	/// Index into itemSpendTween_ of the next slot to animate; it is reset for each event and
	/// advanced once per PlayGeneralSpendSlot call.
	/// </summary>
	int							currentPlaySpendSlotIndex_;
	bool						bSuccess_;

	Vector3						originPosition_ = new Vector3( 0.0f, 10.0f, 0.0f );

	// Use this for initialization
	void Start() 
	{
		bBackButton_ = false;
		currentPlaySpendSlotIndex_ = 0;

		UIEventListener.Get( backButton_ ).onClick = null;
		UIEventListener.Get( backButton_ ).onClick += new UIEventListener.VoidDelegate( BackButton );	
	}

	public void SetEventInfo( ItemInfo itemInfo, bool bSuccess )
	{
		bSuccess_ = bSuccess;
		currentPlaySpendSlotIndex_ = 0;
		selectedItemIcon_.spriteName = itemInfo.iconFileName_;
		selectedItemSlot_.spriteName = GlobalScript.GetItemGradeSlotLayoutString( itemInfo.grade_ );

		itemNameText_.text = itemInfo.name_;
		successText_.text = string.Empty;

		spendItemIconImage_[0].gameObject.SetActive( false );
		spendItemSlotImage_[0].gameObject.SetActive( false );
		spendItemNameText_[0].gameObject.SetActive( false );

		gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
		// Shows the current and next level; for example, buildUp_ 3 gives "+3 ▶ +4".
		buildUpText_.text = gameUIManager_.stringBuilder_.AppendFormat( "+{0} ▶ +{1}", itemInfo.buildUp_, itemInfo.buildUp_ + 1 ).ToString();

		spendItemIconImage_[0].gameObject.SetActive( true );
		spendItemSlotImage_[0].gameObject.SetActive( true );
		spendItemNameText_[0].gameObject.SetActive( true );
		ItemInfo spendItemInfo = GlobalManager.Instance.GetItemInfo( 20022 );
		spendItemNameText_[0].text = spendItemInfo.name_;

		currentPlaySpendSlotIndex_ = 0;
		// Both are name-based Invokes timed after the panel tween starts: the spend slot at 1.0 s
		// and the result text 0.2 s later.
		Invoke( "PlayGeneralSpendSlot", 1.0f );

		Invoke( "PlaySuccessText", 1.2f );

		itemBuildUpEventTween_.Play( true );

		if( bSuccess )
		{
			// Index 0 is the success effect and 1 the failure effect; the instance is kept so
			// BackButton can destroy it.
			getCardEffectObj_ = Instantiate( getCardEffect_[0], new Vector3( 0.0f, 0.25f, 0.0f ), Quaternion.identity ) as GameObject;
		}
		else
		{
			getCardEffectObj_ = Instantiate( getCardEffect_[1], new Vector3( 0.0f, 0.25f, 0.0f ), Quaternion.identity ) as GameObject;
		}
	}

	void PlayGeneralSpendSlot()
	{
		itemSpendTween_[currentPlaySpendSlotIndex_].Play( true );
		currentPlaySpendSlotIndex_++;
	}

	void PlaySuccessText()
	{
		if( bSuccess_ )
		{
			successText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_BUILD_UP_SUCCESS );
		}
		else
		{
			successText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_BUILD_UP_FAIL );
		}

		successTextTween_.Play( true );

		EnableBackButton();
	}

	void EnableBackButton()
	{
		bBackButton_ = true;
		buildUpUIControl_.EndBuildUpEvent();
	}

	public void BackButton( GameObject button )
	{
		if( bBackButton_ == true )
		{
			bBackButton_ = false;

			if( getCardEffectObj_ )
			{
				Destroy( getCardEffectObj_ );
				getCardEffectObj_ = null;
			}

			itemBuildUpEventTween_.Play( false );
		}
	}
}
