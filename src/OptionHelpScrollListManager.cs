/*
 * Fills a scrolling grid with rows made from optionHelpPrefab_ for one of three help sets of 35,
 * 12 or 7 rows, each labelled with localized text at consecutive ids from that set's base id.
 * Every row copies pReceiver_ at creation, so SetReceiver must come before an Add call for row
 * clicks to reach the receiver. Add calls append to optionHelpList_ without clearing it, so
 * switching sets needs RemoveItem first or rows pile up.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class OptionHelpScrollListManager : MonoBehaviour
{
	public GameObject pReceiver_ = null;
	
	public const int MAX_HELP_OPTION_1 = 35;
	public const int MAX_HELP_OPTION_2 = 12;
	public const int MAX_HELP_OPTION_3 = 7;
	
	public GameObject optionHelpPrefab_ = null;
	
	public GameObject infoButton_ = null;

	public StringBuilder stringBuilder_ = new StringBuilder();
	
	public PopupControl popupControl_ = null;
	
	public UIGrid grid_ = null;
	public UIScrollView itemListPanel_ = null;
	public UIScrollBar scrollBar_ = null;
	
	public List<GameObject> optionHelpList_ = new List<GameObject>();

	int loadPosition_ = 0;

	void Awake()
	{
		loadPosition_ = 0;

		itemListPanel_.onDragFinished = OnDragFinished;
		
		UIEventListener.Get (infoButton_).onClick = null;
		UIEventListener.Get (infoButton_).onClick += infoButton;
	}
	
	void OnDragFinished()
	{
		// The constrain offset is what would pull the content back inside the panel; the sign of
		// its y tells which vertical end was overshot, and zero, meaning within bounds, logs
		// nothing.
		Vector3 constraint = itemListPanel_.panel.CalculateConstrainOffset((Vector2)itemListPanel_.bounds.min, (Vector2)itemListPanel_.bounds.max);
		
		if (constraint.y > 0)
		{
			Debug.Log("top!!!");
		}
		else if (constraint.y < 0)
		{
			Debug.Log("Bottom!!!");
		}
	}


	public void AddOptionHelpItem1()
	{
		int nPosY = 0;
		for(int i=0;i<MAX_HELP_OPTION_1;i++)
		{
			GameObject option = (GameObject)Instantiate(optionHelpPrefab_, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			
			// Assigning transform.parent keeps the world scale, so localScale is reset to 1 to
			// match the grid's own scale.
			option.transform.parent = grid_.transform;
			
			option.transform.localScale = new Vector3(1, 1, 1);

			OptionHelpControl optionHelpControl = option.GetComponent< OptionHelpControl >();
				
			optionHelpControl.pReceiver_ = pReceiver_;

			// Slot index restarts at 0 in every set, so the receiver gets 0 to 34 here but also 0
			// to 11 and 0 to 6 from the other sets.
			optionHelpControl.SetSlotInfo(i, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_HELP_NAME_1 + i));
			
			
			nPosY ++;

			optionHelpList_.Add(option);
		}

		loadPosition_ += MAX_HELP_OPTION_1;
		
		// Layout is redone once after the loop; the scroll view and scroll bar are then moved back
		// to their start.
		grid_.Reposition();
		itemListPanel_.ResetPosition();
		scrollBar_.value = 0;
	}

	public void AddOptionHelpItem2()
	{
		int nPosY = 0;
		for(int i=0;i<MAX_HELP_OPTION_2;i++)
		{
			GameObject option = (GameObject)Instantiate(optionHelpPrefab_, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			
			option.transform.parent = grid_.transform;
			
			option.transform.localScale = new Vector3(1, 1, 1);

			OptionHelpControl optionHelpControl = option.GetComponent< OptionHelpControl >();
				
			optionHelpControl.pReceiver_ = pReceiver_;

			optionHelpControl.SetSlotInfo(i, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_GAME_RULE_NAME_1 + i));
			nPosY ++;
			
			optionHelpList_.Add(option);
		}
		
		loadPosition_ += MAX_HELP_OPTION_2;
		
		grid_.Reposition();
		itemListPanel_.ResetPosition();
		scrollBar_.value = 0;
	}
	
	public void AddOptionHelpItem3()
	{
		int nPosY = 0;
		for(int i=0;i<MAX_HELP_OPTION_3;i++)
		{
			GameObject option = (GameObject)Instantiate(optionHelpPrefab_, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			
			option.transform.parent = grid_.transform;
			
			option.transform.localScale = new Vector3(1, 1, 1);

			OptionHelpControl optionHelpControl = option.GetComponent< OptionHelpControl >();
				
			optionHelpControl.pReceiver_ = pReceiver_;

			optionHelpControl.SetSlotInfo(i, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_INFO_NAME_1 + i));
			nPosY ++;
			
			optionHelpList_.Add(option);
		}
		
		loadPosition_ += MAX_HELP_OPTION_3;
		
		grid_.Reposition();
		itemListPanel_.ResetPosition();
		scrollBar_.value = 0;
	}

	public void SetReceiver(GameObject pReceiver)
	{
		pReceiver_ = pReceiver;
	}

	/// <summary>
	/// Only resets the counter and lays out the grid again; existing rows stay.
	/// </summary>
	public void ResetUI()
	{
		loadPosition_ = 0;
		
		grid_.Reposition();
	}

	public void RemoveItem()
	{
		loadPosition_ = 0;

		for(int i=0;i<optionHelpList_.Count;i++)
		{
			// DestroyImmediate removes the rows now, so the Reposition below lays out an empty
			// grid instead of rows still waiting for end-of-frame destruction.
			DestroyImmediate(optionHelpList_[i]);
			optionHelpList_[i] = null;
		}

		optionHelpList_.Clear();

		grid_.Reposition();
		itemListPanel_.ResetPosition();
		scrollBar_.value = 0;
	}
	
	public void infoButton(GameObject button)
	{
	}
}
