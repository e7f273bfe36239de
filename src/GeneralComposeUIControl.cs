using UnityEngine;

/// <summary>
/// The general compose screen of the corps menu (its fifth slot): SetEnableUI tweens it in and
/// DismissUI tweens it out; isShow_ tells the corps menu whether it has to be dismissed.
/// </summary>
public class GeneralComposeUIControl : MonoBehaviour {

	public UIPlayTween generalComposeTween_;

	public bool isShow_;

	void Awake()
	{
		isShow_ = false;
	}

	public void SetEnableUI()
	{
		isShow_ = true;

		generalComposeTween_.Play(true);
	}

	public void DismissUI()
	{
		isShow_ = false;

		generalComposeTween_.Play(false);
	}
}
