using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The title scene's root objects and the parts of its scene data the code relies on: the network
/// object (NetworkManager with NetworkCore; both keep it across scenes, so it is built only once),
/// TitleManager (with its AudioSource) and the notice board. The title UI, the popup, the fade and
/// the daily check board and popup come in as the managers' references (scene fill). What the
/// scene file would also hold: the 31 day slots of the daily check board, and the popup panels
/// that a tween shows and hides (the shared popup, the nickname and password panel, the daily
/// reward popup), which hold their labels and buttons and start hidden.
/// </summary>
public static class TitleScene
{
	public const int DailySlotCount = 31;

	public static void Build()
	{
		if (GameObject.Find("NetworkManager") == null)
			SceneTable.Root("NetworkManager", typeof(NetworkCore), typeof(NetworkManager));
		SceneTable.Root("TitleManager", typeof(AudioSource), typeof(TitleManager));
		SceneTable.Root("NoticeManager", typeof(NoticeManager));

		var daily = Find<DailyCheckManager>();
		Slots(daily.dailyCheckBox_, "DailyCheckManager.dailyCheckBox_", go => go.AddComponent<UISprite>());
		Slots(daily.dailyCheckImage_, "DailyCheckManager.dailyCheckImage_", go => go.AddComponent<UISprite>().gameObject);
		Slots(daily.dailyDateText_, "DailyCheckManager.dailyDateText_", go => go.AddComponent<UILabel>().gameObject);
		Slots(daily.dailyItemImage_, "DailyCheckManager.dailyItemImage_", go => go.AddComponent<UISprite>().gameObject);
		Slots(daily.dailyItemText_, "DailyCheckManager.dailyItemText_", go => go.AddComponent<UILabel>().gameObject);

		Popup(Find<PopupControl>());

		var ui = Find<TitleUIManager>();
		Panel(ui.nickNameTween_, ui.userMentText_, ui.idText_, ui.idText2_, ui.pwText_, ui.pwText2_, ui.generateText_,
			ui.generateButton_, ui.backButton_, ui.nickNameCreateTitleText_, ui.passworCreateTitleText_, ui.passworCreateDescText_,
			ui.IDChangeText_, ui.PWChangeText_, ui.idInputDescText_, ui.passwordInputDescText_);

		var reward = Find<DailyCheckPopup>();
		Panel(reward.dailyPopupTween_, reward.dailyCheckText1_, reward.dailyCheckText2_, reward.dailyCheckText3_,
			reward.todayItemImage_, reward.todayItemText_, reward.todayDate_, reward.dayText_, reward.confirmText_,
			reward.dailyPopupButton_);
	}

	static T Find<T>() where T : Component
	{
		return (T)SceneFill.FindInstance(typeof(T));
	}

	public static void Slots<T>(List<T> list, string name, System.Func<GameObject, T> make)
	{
		list.Clear();
		for (int i = 0; i < DailySlotCount; i++)
			list.Add(make(new GameObject(name + "[" + i + "]")));
	}

	/// <summary>The shared popup: its panel holds its texts and buttons and starts hidden.</summary>
	public static void Popup(PopupControl popup)
	{
		Panel(popup.popupTween_, popup.titleText_, popup.msgText_, popup.confirmText_, popup.cancelText_, popup.onlyConfirmText_,
			popup.confirmButton_, popup.cancelButton_, popup.onlyConfirmButton_);
	}

	/// <summary>The tween's object becomes the panel: the contents move under it, and it starts hidden.</summary>
	public static void Panel(UIPlayTween tween, params Object[] contents)
	{
		GameObject panel = tween.tweenTarget != null ? tween.tweenTarget : tween.gameObject;
		foreach (Object o in contents)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null && go != panel) go.transform.SetParent(panel.transform, false);
		}
		panel.SetActive(false);
	}
}
