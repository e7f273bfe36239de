/*
 * One row of the skill guide list. SetSlotInfo stores the row's position and skill id and fills a
 * name label plus three text lines. A click only arms a 0.5 s lockout, which EnableButton clears.
 */
using UnityEngine;

public class LeaderSkillGuideControl : MonoBehaviour 
{
	public GameObject pReceiver_;
	
	public UILabel itemNameText1_; 
	public UILabel[] itemAbilityText_;
	
	bool bButtonEnable;
	
	public int slotIndex_;
	
	public long leaderSkillId_;

	void Awake()
	{
		bButtonEnable = false;
	}

	void OnClick()
	{
		if(bButtonEnable)	return;
		bButtonEnable = true;
		Invoke ("EnableButton", 0.5f);
	}
	
	public void SetSlotInfo ( int slotIndex,
							  long leaderSkillId,
							  string itemName,
							  string ability1,
							  string ability2,
							  string ability3 )
	{
		slotIndex_		= slotIndex;
		leaderSkillId_  = leaderSkillId;
		itemNameText1_.text		= itemName;
		
		// itemAbilityText_ needs at least three labels assigned.
		itemAbilityText_[0].text = ability1;
		itemAbilityText_[1].text = ability2;
		itemAbilityText_[2].text = ability3;
	}
	
	private void	EnableButton ()
	{
		bButtonEnable	= false;
	}
}
