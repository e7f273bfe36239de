using System;
using UnityEngine;

/// <summary>
/// The game scene's data for the options: the password change form (a scene object nothing
/// references) in the panel that the options' change button plays, the ID change popup and the
/// coupon input in their panels, and the ID input's change event (NGUI's onChange in the scene),
/// which calls IdChangePopupControl.OnChangeInput.
/// </summary>
public static partial class GameScene
{
	static partial void BuildOption()
	{
		var option = Find<OptionUIManager>();
		var password = SceneTable.Root("ChangePasswordControl", typeof(ChangePasswordControl)).GetComponent<ChangePasswordControl>();
		password.changerPasswordTween_ = option.changePasswordTween_;
		TitleScene.Panel(option.changePasswordTween_, password.oldPasswordText_, password.newPasswordText_,
			password.passwordTitleText_, password.closeButtonObj_, password.confirmButtonObj_);
		TitleScene.Panel(option.codeInputOption_, option.codeInputText_, option.codeInputButton_);

		var id = option.idChangePopupControl_;
		TitleScene.Panel(id.changePopupTween_, id.confirmButton_, id.closeButton_, id.confirmText_, id.closeText_,
			id.titleText_, id.inputText_);
		UIInput input = id.inputText_.gameObject.AddComponent<UIInput>();
		input.label = id.inputText_;
		id.inputText_.gameObject.AddComponent<InputChange>().changed = id.OnChangeInput;
	}

	/// <summary>Calls its action when the input beside it gets a new value (the input's onChange).</summary>
	class InputChange : MonoBehaviour
	{
		public Action changed;
		string last_ = "";

		void Update()
		{
			UIInput input = GetComponent<UIInput>();
			if (input.value == last_) return;
			last_ = input.value;
			changed();
		}
	}
}
