/*
 * Runs a popup in which the player picks one of five classes for a unit. SetClassChangePopup opens
 * it, stores the GameObject that should receive the choice, and shows a cost based on the unit's
 * max grade. Each class button passes its index to SetClassSelect, which closes the popup and
 * sends OnSelectChangeClass with that index to the receiver. Closing by the close button or Escape
 * hides the popup without sending a choice.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClassChangePopupControl : MonoBehaviour
{
	public GameUIManager gameUIManager_;
	public GameObject	closeButton_;

	public GameObject[]	classChangeButton_;

	public UILabel		closeButtonText_;
	public UILabel[]	classChangeButtonText_;
	public UILabel		titleText_;
	public UILabel		descText_;
	public UILabel		needCashText_;

	public UIPlayTween	classChangePopupUITween_;
	public UIPlayTween	backTween_;

	public GameObject	pReceiver_;

	private bool		bDisableButton_;
	public bool			isShow_;

	void Awake()
	{
		isShow_ = false;
	}

	void Update()
	{
		// Escape acts only while the popup is shown. bDisableButton_ blocks repeated presses until
		// EnableButton clears it 0.3 s later.
		if(Input.GetKeyDown(KeyCode.Escape) == true && isShow_ == true)
		{
			if(bDisableButton_ == true)
				return;
			
			bDisableButton_			= true;
			Invoke("EnableButton", 0.3f);
			Debug.Log("aaa");
			CloseButton(null);
		}
	}

	void Start()
	{
		bDisableButton_			= false;

		UIEventListener.Get(closeButton_).onClick		= null;
		UIEventListener.Get(closeButton_).onClick		+= CloseButton;
		
		// Five buttons and five labels are expected. Label i reads TEXT_CLASS_SOLDIER + i, the
		// same index its button later sends.
		for(int i=0; i<5; i++)
		{
			UIEventListener.Get(classChangeButton_[i]).onClick		= null;
			
			classChangeButtonText_[i].text					= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + i);
		}

		UIEventListener.Get(classChangeButton_[0]).onClick		+= Class1Button;
		UIEventListener.Get(classChangeButton_[1]).onClick		+= Class2Button;
		UIEventListener.Get(classChangeButton_[2]).onClick		+= Class3Button;
		UIEventListener.Get(classChangeButton_[3]).onClick		+= Class4Button;
		UIEventListener.Get(classChangeButton_[4]).onClick		+= Class5Button;

		titleText_.text			= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CORP_CLASS_CHANGE);
		descText_.textEx		= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_CHANGE_POPUP_DESC_1);

		closeButtonText_.text	= GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLOSE);
	}

	/// <summary>
	/// Showing the popup clears bDisableButton_, so a choice can be made again after an earlier
	/// selection.
	/// </summary>
	public void SetClassChangePopup(UnitInfo selectedUnitInfo, GameObject receiver)
	{
		classChangePopupUITween_.Play(true);
		backTween_.Play(true);

		isShow_					= true;
		bDisableButton_			= false;

		pReceiver_				= receiver;

		// Max grades 3 to 7 map to costs 5, 10, 15, 20 and 30, and any other grade leaves 0. For
		// example, grade 5 shows 15 followed by the cost text.
		int needMoney			= 0;

		if(selectedUnitInfo.unitMaxGrade_ == 7) // 7성
		{
			needMoney			= 30;
		}
		else if(selectedUnitInfo.unitMaxGrade_ == 6) // 6성
		{
			needMoney			= 20;
		}
		else if(selectedUnitInfo.unitMaxGrade_ == 5) // 5성
		{
			needMoney			= 15;
		}
		else if(selectedUnitInfo.unitMaxGrade_ == 4)  // 4성
		{
			needMoney			= 10;
		}
		else if(selectedUnitInfo.unitMaxGrade_ == 3) // 3성
		{
			needMoney			= 5;
		}

		gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);

		needCashText_.text		= gameUIManager_.stringBuilder_.AppendFormat("{0} {1}",
			needMoney, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_CHANGE_POPUP_DESC_2)).ToString();
	}

	public void Class1Button(GameObject button)
	{
		SetClassSelect(0);
	}
	public void Class2Button(GameObject button)
	{
		SetClassSelect(1);
	}
	public void Class3Button(GameObject button)
	{
		SetClassSelect(2);
	}
	public void Class4Button(GameObject button)
	{
		SetClassSelect(3);
	}
	public void Class5Button(GameObject button)
	{
		SetClassSelect(4);
	}

	private void SetClassSelect(int index)
	{
		// The flag blocks a second selection while the popup closes. Only the next
		// SetClassChangePopup or a scheduled EnableButton clears it.
		if(bDisableButton_ == true)
			return;
		
		bDisableButton_			= true;
		
		isShow_					= false;

		classChangePopupUITween_.Play(false);
		backTween_.Play(false);

		// SendMessage calls OnSelectChangeClass on the receiver's components, passing the
		// zero-based index. With no receiver set, nothing is sent.
		if(pReceiver_)
			pReceiver_.SendMessage("OnSelectChangeClass", index);
	}

	public void CloseButton(GameObject button)
	{
		isShow_					= false;
		
		classChangePopupUITween_.Play(false);
		backTween_.Play(false);
	}

	private void EnableButton()
	{
		bDisableButton_			= false;
	}
}
