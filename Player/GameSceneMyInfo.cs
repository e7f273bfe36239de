using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game scene's data for the main menu, the my info bar and their popups: the main menu's
/// widgets sit in the first of the six panels that GameUIManager shows and hides
/// (menuEnableContols_), which start hidden until the main UI starts, with the new-info badge off;
/// the shared popup, the premium popup and the level-up popup are panels that start hidden.
/// </summary>
public static partial class GameScene
{
	static partial void BuildMyInfo()
	{
		TitleScene.Popup(Find<PopupControl>());

		var ui = Find<GameUIManager>();
		var menu = Find<MenuMainUIManager>();
		TitleScene.Panel(ui.menuEnableContols_[0], Parts(menu.menuTexts_, menu.menuButtons_, menu.generalSlot_, menu.sideBarName_,
			menu.sideButtonName_, menu.leaderSkillNameText_, menu.teamButtonText_, menu.teamButton_, menu.newMsgBg_, menu.newMsgText_));
		for (int i = 1; i < 6; i++)
			TitleScene.Panel(ui.menuEnableContols_[i]);
		menu.newMsgBg_.SetActive(false);
		menu.newMsgText_.SetActive(false);

		var premium = Find<PremiumPopupControl>();
		TitleScene.Panel(premium.premiumUITween_, Parts(premium.buyButtons_, premium.buyButtonText1_, premium.buyButtonText2_,
			premium.buyButtonText3_, premium.infoTexts_, premium.closeButton_, premium.titleText_, premium.noticeText_, premium.closeButtonText_));
		TitleScene.Panel(premium.backTween_);

		var levelUp = Find<AccountLevelUpPopupControl>();
		TitleScene.Panel(levelUp.popupTween_, levelUp.titleText_, levelUp.levelDescText_, levelUp.costText_, levelUp.staminaText_,
			levelUp.restoreText_, levelUp.closeButtonText_, levelUp.closeButton_);
		TitleScene.Panel(levelUp.backTween_);
	}

	/// <summary>Scene objects and arrays of them, as one list.</summary>
	static Object[] Parts(params object[] parts)
	{
		var all = new List<Object>();
		foreach (object part in parts)
		{
			if (part is IEnumerable many)
				foreach (object o in many) all.Add((Object)o);
			else
				all.Add((Object)part);
		}
		return all.ToArray();
	}
}
