/*
 * Plays the animated result of a unit's grade-up. SetEventInfo fills in the card image, name, star
 * row and up to five spend slots, then schedules timed callbacks with Invoke. Each
 * PlayGeneralSpendSlot callback starts the tween for one slot, using a shared index to know which.
 * PlaySuccessText runs last: it shows the success text, fills one more star and unlocks the back
 * button. BackButton does nothing until that unlock; after it, BackButton destroys the spawned
 * effect and plays the main tween in reverse.
 */
using UnityEngine;

public class GeneralGradeUpEventControl : MonoBehaviour {
	
	public GameUIManager gameUIManager_;
	public GeneralGradeUpUIControl gradeUpUIControl_;
	public CardDeckControl generalCardDeck_;

	/// <summary>
	/// getCardEffect_ is the template passed to Instantiate. getCardEffectObj_ holds the spawned
	/// copy so BackButton can destroy it later.
	/// </summary>
	public GameObject getCardEffect_;
	public GameObject getCardEffectObj_;

	public GameObject backButton_;


	public UILabel successText_;
	public UILabel generalNameText_;
	
	public UILabel[] spendItemNameText_;
	public UISprite[] spendItemImage_;
	public UISprite[] spendItemEdgeImage_;
	public UISprite[] spendItemOutEdgeImage_;
	public UISprite[] gradeStarImage_;
	
	
	public UIPlayTween generalGradeUpEventTween_;
	public UIPlayTween successTextTween_;
	public UIPlayTween[] itemSpendTween_;
	
	UnitInfo currentUnitInfo_;
	/// <summary>
	/// Stays false until PlaySuccessText calls EnableBackButton. BackButton sets it back to false,
	/// so clicks during the animation, or a second click afterwards, are ignored.
	/// </summary>
	bool bBackButton_ = false;
	
	/// <summary>
	/// Shared by the chain of Invoke callbacks, since each callback plays the slot at this index
	/// and then moves it on. It is reset to 0 before the callbacks are scheduled.
	/// </summary>
	int currentPlaySpendSlotIndex_ = 0;
	/// <summary>
	/// Thirteen positions, 25 units apart, from -150 to 150. Each star layout uses every second
	/// one, centred on starPosition7_ at 0. For example, a max grade of 3 uses positions 5, 7 and
	/// 9, which are -50, 0 and 50.
	/// </summary>
	Vector3 starPosition1_ = new Vector3(-150.0f, 0.0f, 0.0f);
	Vector3 starPosition2_ = new Vector3(-125.0f, 0.0f, 0.0f);
	Vector3 starPosition3_ = new Vector3(-100.0f, 0.0f, 0.0f);
	Vector3 starPosition4_ = new Vector3(-75.0f, 0.0f, 0.0f);
	Vector3 starPosition5_ = new Vector3(-50.0f, 0.0f, 0.0f);
	Vector3 starPosition6_ = new Vector3(-25.0f, 0.0f, 0.0f);
	Vector3 starPosition7_ = new Vector3(0.0f, 0.0f, 0.0f);
	Vector3 starPosition8_ = new Vector3(25.0f, 0.0f, 0.0f);
	Vector3 starPosition9_ = new Vector3(50.0f, 0.0f, 0.0f);
	Vector3 starPosition10_ = new Vector3(75.0f, 0.0f, 0.0f);
	Vector3 starPosition11_ = new Vector3(100.0f, 0.0f, 0.0f);
	Vector3 starPosition12_ = new Vector3(125.0f, 0.0f, 0.0f);
	Vector3 starPosition13_ = new Vector3(150.0f, 0.0f, 0.0f);
	/// <summary>
	/// Each spend slot is moved back here before its tween plays, so a replayed event starts from
	/// the same place.
	/// </summary>
	Vector3 originPosition_ = new Vector3(0.0f, 10.0f, 0.0f);

	// Use this for initialization
	void Start () {
	
		bBackButton_ = false;
		currentPlaySpendSlotIndex_ = 0;
		
		// Clearing onClick before adding the handler keeps BackButton from being attached more
		// than once.
		UIEventListener.Get(backButton_).onClick = null;
		UIEventListener.Get(backButton_).onClick += BackButton;


	}
	
	/// <summary>
	/// Only seven star images are hidden and placed, so unitMaxGrade_ is expected to be between 1
	/// and 7. When spendUnitInfo is null, slot 0 stays hidden, but its tween is still scheduled.
	/// </summary>
	public void SetEventInfo(UnitInfo unitInfo, UnitInfo spendUnitInfo)
	{

		currentUnitInfo_ = unitInfo;
		currentPlaySpendSlotIndex_ = 0;
		
		
		generalCardDeck_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(unitInfo.id_), unitInfo.unitMaxGrade_);
		
		generalNameText_.text = unitInfo.generalName_;
		
		// Hides all seven stars first, so stars left over from an earlier unit with a higher max
		// grade do not stay visible.
		for(int i = 0; i < 7; ++i)
		{
			gradeStarImage_[i].gameObject.SetActive(false);
		}
		
		for(int i = 0; i < unitInfo.unitMaxGrade_; ++i)
		{
			gradeStarImage_[i].gameObject.SetActive(true);
			gradeStarImage_[i].spriteName = "GradeStarEmpty";
		}
		
		// Stars up to the current grade get the filled sprite, which is chosen by max grade. The
		// remaining stars keep the empty sprite.
		for(int i = 0; i < unitInfo.unitGrade_; ++i)
		{
			gradeStarImage_[i].spriteName = GlobalScript.GetGradeStarString(unitInfo.unitMaxGrade_);
		}
		
		// For a max grade outside 1 to 7, no branch runs and the stars keep their previous
		// positions.
		if(unitInfo.unitMaxGrade_ == 1)
		{
			gradeStarImage_[0].gameObject.transform.localPosition =  starPosition7_;
		}
		else if(unitInfo.unitMaxGrade_ == 2)
		{
			gradeStarImage_[0].gameObject.transform.localPosition =  starPosition6_;
			gradeStarImage_[1].gameObject.transform.localPosition = starPosition8_;
		}
		else if(unitInfo.unitMaxGrade_ == 3)
		{
			gradeStarImage_[0].gameObject.transform.localPosition =  starPosition5_;
			gradeStarImage_[1].gameObject.transform.localPosition = starPosition7_;
			gradeStarImage_[2].gameObject.transform.localPosition = starPosition9_;
		}
		else if(unitInfo.unitMaxGrade_ == 4)
		{
			gradeStarImage_[0].gameObject.transform.localPosition =  starPosition4_;
			gradeStarImage_[1].gameObject.transform.localPosition = starPosition6_;
			gradeStarImage_[2].gameObject.transform.localPosition = starPosition8_;
			gradeStarImage_[3].gameObject.transform.localPosition = starPosition10_;
		}
		else if(unitInfo.unitMaxGrade_ == 5)
		{
			gradeStarImage_[0].gameObject.transform.localPosition =  starPosition3_;
			gradeStarImage_[1].gameObject.transform.localPosition = starPosition5_;
			gradeStarImage_[2].gameObject.transform.localPosition = starPosition7_;
			gradeStarImage_[3].gameObject.transform.localPosition = starPosition9_;
			gradeStarImage_[4].gameObject.transform.localPosition = starPosition11_;
		}
		else if(unitInfo.unitMaxGrade_ == 6)
		{
			gradeStarImage_[0].gameObject.transform.localPosition =  starPosition2_;
			gradeStarImage_[1].gameObject.transform.localPosition = starPosition4_;
			gradeStarImage_[2].gameObject.transform.localPosition = starPosition6_;
			gradeStarImage_[3].gameObject.transform.localPosition = starPosition8_;
			gradeStarImage_[4].gameObject.transform.localPosition = starPosition10_;
			gradeStarImage_[5].gameObject.transform.localPosition = starPosition12_;
		}
		else if(unitInfo.unitMaxGrade_ == 7)
		{
			gradeStarImage_[0].gameObject.transform.localPosition =  starPosition1_;
			gradeStarImage_[1].gameObject.transform.localPosition = starPosition3_;
			gradeStarImage_[2].gameObject.transform.localPosition = starPosition5_;
			gradeStarImage_[3].gameObject.transform.localPosition = starPosition7_;
			gradeStarImage_[4].gameObject.transform.localPosition = starPosition9_;
			gradeStarImage_[5].gameObject.transform.localPosition = starPosition11_;
			gradeStarImage_[6].gameObject.transform.localPosition = starPosition13_;
		}
		
		successText_.text = string.Empty;
        for (int i = 0; i < 5; ++i)
		{
			spendItemImage_[i].gameObject.SetActive(false);
			spendItemEdgeImage_[i].gameObject.SetActive(false);
			spendItemNameText_[i].gameObject.SetActive(false);
		}
		
		// Only slot 0, the unit slot, has an outer edge; the item slots do not use one.
		spendItemOutEdgeImage_[0].gameObject.SetActive(false);
		if(spendUnitInfo != null)
		{
			spendItemImage_[0].gameObject.SetActive(true);
			spendItemEdgeImage_[0].gameObject.SetActive(true);
			spendItemNameText_[0].gameObject.SetActive(true);
					
			spendItemOutEdgeImage_[0].gameObject.SetActive(true);
		
			spendItemImage_[0].alpha = 1.0f;
			spendItemImage_[0].gameObject.transform.localPosition = originPosition_;
			spendItemEdgeImage_[0].alpha = 1.0f;
			spendItemEdgeImage_[0].gameObject.transform.localPosition = originPosition_;
			spendItemOutEdgeImage_[0].alpha = 1.0f;
			spendItemOutEdgeImage_[0].gameObject.transform.localPosition = originPosition_;
			spendItemNameText_[0].alpha = 1.0f;
			
			
			spendItemImage_[0].spriteName = GlobalManager.Instance.GetGeneralIconResourceName(spendUnitInfo.id_);
			spendItemEdgeImage_[0].spriteName = GlobalScript.GetGradeSlotLayoutString(spendUnitInfo.unitGrade_);
			spendItemOutEdgeImage_[0].spriteName = GlobalScript.GetUnitFaceSlotOutEdgeString(spendUnitInfo.unitMaxGrade_);
			spendItemNameText_[0].text = spendUnitInfo.generalName_;
		}
	
		// At grade 3 or lower, only the unit slot is used. Otherwise slots 1 to 4 show items read
		// from spendItemIds_ at index i - 1, so spendItemIds_ needs at least four entries.
		int slotCount = 5;
		
		if(unitInfo.unitGrade_ <= 3)
		{
			slotCount = 1;
		}
		else
		{
			slotCount = 5;
		}
		
		for(int i = 1; i < slotCount; ++i)
		{
			ItemInfo itemInfo = GlobalManager.Instance.GetItemInfo(gradeUpUIControl_.spendItemIds_[i - 1]);
			
			spendItemImage_[i].gameObject.SetActive(true);
			spendItemEdgeImage_[i].gameObject.SetActive(true);
			spendItemNameText_[i].gameObject.SetActive(true);

			spendItemImage_[i].alpha = 1.0f;
			spendItemImage_[i].gameObject.transform.localPosition = originPosition_;
			spendItemEdgeImage_[i].alpha = 1.0f;
			spendItemEdgeImage_[i].gameObject.transform.localPosition = originPosition_;
			spendItemNameText_[i].alpha = 1.0f;
			
			spendItemImage_[i].spriteName = itemInfo.iconFileName_;
			spendItemEdgeImage_[i].spriteName = GlobalScript.GetItemGradeSlotLayoutString(itemInfo.grade_);
			spendItemNameText_[i].text = itemInfo.name_;
		}
		
		currentPlaySpendSlotIndex_ = 0;
		// With 5 slots, the slot callbacks fire at 1.0, 1.2, 1.4, 1.6 and 1.8 seconds, and the
		// success text at 2.0. With 1 slot, the slot callback fires at 1.0 and the success text at
		// 1.2.
		float invokeTime = 1.0f;
		for(int i = 0; i < slotCount; ++i)
		{
			Invoke("PlayGeneralSpendSlot", invokeTime);
			invokeTime += 0.2f;
		}
		
		Invoke("PlaySuccessText", invokeTime);
		generalGradeUpEventTween_.Play(true);
		
		// Spawned at a fixed world position. The reference is kept for BackButton.
		getCardEffectObj_ = Instantiate(getCardEffect_, new Vector3(0.0f, 0.25f, 0.0f), Quaternion.identity) as GameObject;
		
	}
	
	/// <summary>
	/// Called once per scheduled Invoke, so itemSpendTween_ needs at least slotCount entries.
	/// </summary>
	void PlayGeneralSpendSlot()
	{
		itemSpendTween_[currentPlaySpendSlotIndex_].Play(true);
		currentPlaySpendSlotIndex_++;
	}
	
	void PlaySuccessText()
	{
		successText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GRADE_UP_SUCCESS);
		successTextTween_.Play(true);
		
		// Fills unitGrade_ + 1 stars to show the new grade. For example, at grade 2, stars 0 to 2
		// become filled.
		for(int i = 0; i < currentUnitInfo_.unitGrade_ + 1; ++i)
		{
			gradeStarImage_[i].spriteName = GlobalScript.GetGradeStarString(currentUnitInfo_.unitMaxGrade_);
		}
		
		EnableBackButton();
		
	}
	
	void EnableBackButton()
	{
		bBackButton_ = true;
		// Tells the grade-up UI that the event has finished, at the same moment the back button
		// becomes usable.
		gradeUpUIControl_.EndGradeUpEvent();
	}
	public void BackButton(GameObject button)
	{
		if(bBackButton_)
		{
			bBackButton_ = false;
		
			// Unity's implicit bool check is false for both a null reference and an already
			// destroyed object.
			if(getCardEffectObj_)
			{
				Destroy(getCardEffectObj_);
				getCardEffectObj_ = null;
			}

			// Playing the tween with false runs it backwards, which hides the event panel.
			generalGradeUpEventTween_.Play(false);
		}
	}
}
