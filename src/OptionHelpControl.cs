/*
 * A help-list row that keeps its slot index and label; a click sends that index to pReceiver_ by
 * SendMessage("OptionHelpSelectId"), then ignores clicks for half a second until EnableButton
 * runs.
 */
using UnityEngine;

public class OptionHelpControl : MonoBehaviour
{
	public GameObject pReceiver_ = null;

	public UILabel helpNameText_ = null;
	
	public int slotIndex_ = -1;

	bool bButtonEnable = false;

	void Awake()
	{
		bButtonEnable = false;
	}

	void OnClick()
	{
		if(bButtonEnable == true)
			return;

		bButtonEnable = true;
		
		Invoke("EnableButton", 0.5f);

		if(pReceiver_ != null)
		{
			pReceiver_.SendMessage("OptionHelpSelectId", slotIndex_);
		}
	}

	public void SetSlotInfo(int slotIndex, string itemName)
	{
		slotIndex_ = slotIndex;
		
		helpNameText_.text = itemName;
	}
	
	void EnableButton()
	{
		bButtonEnable = false;
	}
}
