/*
 * One row of the achievement list. SetSlotInfo fills its labels and clear mark from data prepared
 * by the scroll list. OnClick reports the stored slot index and achievement id to its receiver,
 * then ignores further clicks for half a second.
 */
using UnityEngine;

public class AchievementItemControl : MonoBehaviour
{
	public AchievementUIManager pReceiver_;
	
	public UILabel headText_;
	public UILabel slotInfoText1_;
	public UILabel slotInfoText2_;
	public UILabel rewardText_;
	
	public GameObject clearImage_;
	
	public UISprite headSlotImage_;
	public UISprite slotImage_;
	public UISprite rewardSlotImage_;
	
	private int slotIndex_ = 0;
	private int achievementId_ = 0;
	
	private bool bButtonEnable = false;
	
	private void Awake()
	{
		bButtonEnable = true;
		
		clearImage_.SetActive(false);
	}
	
	private void OnClick()
	{
		if(!bButtonEnable)
			return;
		
		bButtonEnable = false;
		
		// EnableButton reopens clicks after 0.5 s, so a double tap reports only once.
		Invoke("EnableButton", 0.5f);
		
		if(pReceiver_ != null)
		{
			pReceiver_.OnSelectAchievementItem(slotIndex_, achievementId_);
		}
	}
	
	public void SetSlotInfo(int slotIndex, int achievementId, int category, string strInfo1, string strInfo2, string rewardText, bool bClear)
	{
		slotIndex_ = slotIndex;
		achievementId_ = achievementId;
		
		Debug.Log("category : " + category);
		
		// Categories are 1-based, so category 1 maps to TEXT_ACHIEVEMENT_CATEGORY_1 and category 3
		// maps to the entry two after it.
		headText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACHIEVEMENT_CATEGORY_1 + category - 1);
		
		slotInfoText1_.text = strInfo1;
		slotInfoText2_.text = strInfo2;
		
		rewardText_.text = rewardText;
		
		if(bClear)
		{
			clearImage_.SetActive(true);
			// A cleared achievement shows the clear image and blanks the reward text set just
			// above.
			rewardText_.text = string.Empty;
		}
		else
		{
			clearImage_.SetActive(false);
		}
	}
	
	private void EnableButton()
	{
		bButtonEnable = true;
	}
}
