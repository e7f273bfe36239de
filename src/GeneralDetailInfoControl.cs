/*
 * Shows a general's card in a detail popup and closes it from a confirm button.
 * isShowGeneralDetailInfo_ makes show requests be ignored while the popup is open.
 */
using UnityEngine;

public class GeneralDetailInfoControl : MonoBehaviour {

	public GameFieldUIManager fieldUIManager_;

	public UIPlayTween generalDetailInfo_;
	public GameObject confirmButton_;
	public UILabel confirmButtonText_;

	public UILabel titleText_;
	public CardDeckControl cardDeckControl_;
	
	public bool isShowGeneralDetailInfo_;

	// Use this for initialization
	void Start ()
	{
		isShowGeneralDetailInfo_ = false;
		
		titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_TITLE_GENERAL_INFO);
		confirmButtonText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM);
		
		// Clearing onClick before adding keeps a single ConfirmButton handler on the listener.
		UIEventListener.Get(confirmButton_).onClick = null;
		UIEventListener.Get(confirmButton_).onClick += ConfirmButton;
	}

	public void ShowGeneralDetailInfo(int generalId, int unitGrade)
	{
		if( !isShowGeneralDetailInfo_ )
		{
			isShowGeneralDetailInfo_ = true;
			Debug.Log("generalId : " + generalId);
			cardDeckControl_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(generalId)
			                              , unitGrade);
			generalDetailInfo_.Play(true);
		}
	}
	
	public void ConfirmButton (GameObject button)
	{
		if( isShowGeneralDetailInfo_ )
		{
			// The flag is cleared 0.1 seconds after the close tween starts, so show requests in
			// that window are still ignored.
			Invoke("EnableShowFlag", 0.1f);
			generalDetailInfo_.Play(false);
		}
	}

	private void EnableShowFlag()
	{
		isShowGeneralDetailInfo_ = false;
	}
}
