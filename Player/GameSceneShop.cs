using UnityEngine;

/// <summary>
/// The game scene's data for the draw and shop screens: the draw screen's panel, which
/// holds its buttons and texts and starts hidden; the ten-draw slots, each shown by its own tween;
/// the side bars holding their back buttons and titles; the shop's five slot bars, each holding its
/// button and name; and the battle's gold charge panel (ContinueUIControl.chargeControl_), which
/// CashChargePopupControl runs, holding its five pack buttons and close button.
/// </summary>
public static partial class GameScene
{
	static partial void BuildShop()
	{
		DrawUIControl draw = Find<DrawUIControl>();
		if (draw != null)
		{
			foreach (DrawGeneralSlotControl slot in draw.drawGeneralSlotControl_)
				slot.slotTween_.tweenTarget = slot.gameObject;
			TitleScene.Panel(draw.drawUITween_, draw.cardButton_, draw.drawFriendButton_, draw.drawCashButton_, draw.drawFreeButton_,
				draw.draw10Button_, draw.highDrawButton_, draw.drawConfirmButton_, draw.drawContinueButton_, draw.descTopText_,
				draw.descBottomText_, draw.drawFriendButtonText1_, draw.drawFriendButtonText2_, draw.drawCashButtonText1_,
				draw.drawCashButtonText2_, draw.highDrawButtonText1_, draw.highDrawButtonText2_, draw.drawFreeButtonText1_,
				draw.drawFreeButtonText2_, draw.confirmButtonText_, draw.continueButtonTex1_, draw.continueButtonTex2_,
				draw.draw10ButtonText_, draw.draw10Title_);
		}
		MenuDrawUIManager drawMenu = Find<MenuDrawUIManager>();
		if (drawMenu != null)
			TitleScene.Panel(drawMenu.sideBarType2_, drawMenu.sideBackButtonObj_, drawMenu.sideBarNameType2_);

		MenuShopUIManager shop = Find<MenuShopUIManager>();
		if (shop != null)
		{
			TitleScene.Panel(shop.sideBarType2_, shop.sideBackButtonObj_, shop.sideBarNameType2_);
			for (int i = 0; i < 5; i++)
				TitleScene.Panel(shop.slotBar_[i], shop.slotButtons_[i], shop.slotBarName_[i]);
		}

		ContinueUIControl continueUI = Find<ContinueUIControl>();
		if (continueUI != null && Find<CashChargePopupControl>() == null)
		{
			if (continueUI.chargeControl_.tweenTarget == null)
				continueUI.chargeControl_.tweenTarget = new GameObject("CashChargePopupControl");
			CashChargePopupControl charge = continueUI.chargeControl_.tweenTarget.AddComponent<CashChargePopupControl>();
			charge.cashChargePopupTween_ = continueUI.chargeControl_;
			TitleScene.Panel(continueUI.chargeControl_, charge.closeButton_);
			for (int i = 0; i < 5; i++)
				TitleScene.Panel(continueUI.chargeControl_, charge.chargeButton_[i], charge.chargeButtonText_[i]);
		}
	}
}
