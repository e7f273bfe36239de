using UnityEngine;

/// <summary>
/// The shared message popup: a title, a message and either one confirm button or confirm and
/// cancel. The caller names the methods the buttons call back on its object (by SendMessage), so
/// each screen keeps its own OnConfirmButton / OnCancelButton or other names. Escape works as the
/// cancel button (the confirm button of a one-button popup).
/// </summary>
public class PopupControl : MonoBehaviour 
{
	public UIPlayTween popupTween_;
	public UIPlayTween backBlockFullTween_;

	public UILabel titleText_;
	public UILabel msgText_;
	public UILabel confirmText_;
	public UILabel cancelText_;
	public UILabel onlyConfirmText_;

	public GameObject confirmButton_;
	public GameObject cancelButton_;
	public GameObject onlyConfirmButton_;

	public GameObject pReceiver_;

	public bool bShow_;

	private bool bOnlyConfirm_;
	private string confirmFunction_;
	private string cancelFunction_;

	void Awake()
	{
		bShow_ = false;
	}

	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(confirmButton_).onClick = null;
		UIEventListener.Get(confirmButton_).onClick += OnConfirmButton;
		UIEventListener.Get(onlyConfirmButton_).onClick = null;
		UIEventListener.Get(onlyConfirmButton_).onClick += OnConfirmButton;
		UIEventListener.Get(cancelButton_).onClick = null;
		UIEventListener.Get(cancelButton_).onClick += OnCancelButton;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (bShow_ && Input.GetKeyDown(KeyCode.Escape))
		{
			if (bOnlyConfirm_)
				OnConfirmButton(null);
			else
				OnCancelButton(null);
		}
	}

	/// <summary>
	/// Opens the popup. bOnlyConfirm shows the single confirm button (with confirmText); otherwise
	/// confirm and cancel. The buttons send confirmFunction / cancelFunction to pReceiver.
	/// </summary>
	public void SetShowPopup(string title, string msg, GameObject pReceiver, bool bOnlyConfirm,
							 string confirmText, string cancelText, string confirmFunction, string cancelFunction)
	{
		pReceiver_ = pReceiver;
		bOnlyConfirm_ = bOnlyConfirm;
		confirmFunction_ = confirmFunction;
		cancelFunction_ = cancelFunction;

		titleText_.text = title;
		msgText_.text = msg;
		confirmText_.text = confirmText;
		cancelText_.text = cancelText;
		onlyConfirmText_.text = confirmText;

		onlyConfirmButton_.SetActive(bOnlyConfirm);
		confirmButton_.SetActive(!bOnlyConfirm);
		cancelButton_.SetActive(!bOnlyConfirm);

		bShow_ = true;
		popupTween_.Play(true);
		backBlockFullTween_.Play(true);
	}

	void ClosePopup()
	{
		bShow_ = false;
		popupTween_.Play(false);
		backBlockFullTween_.Play(false);
	}

	public void OnConfirmButton(GameObject button)
	{
		if (!bShow_) return;
		ClosePopup();
		if (pReceiver_ != null && !string.IsNullOrEmpty(confirmFunction_))
			pReceiver_.SendMessage(confirmFunction_, SendMessageOptions.DontRequireReceiver);
	}

	public void OnCancelButton(GameObject button)
	{
		if (!bShow_) return;
		ClosePopup();
		if (pReceiver_ != null && !string.IsNullOrEmpty(cancelFunction_))
			pReceiver_.SendMessage(cancelFunction_, SendMessageOptions.DontRequireReceiver);
	}
}
