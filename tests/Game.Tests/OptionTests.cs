using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>The guide book and the options, from the main menu.</summary>
public class OptionTests
{
	static GeneralScrollListManager guideGenerals_ { get { return GameScene.Find<GuideBookUIManager>().generalListManager_; } }

	/// <summary>The nations of the generals the guide lists.</summary>
	static List<int> ListedNations()
	{
		// Maps each listed card back to its table general through generalDbId_, cast to int for
		// the lookup.
		return guideGenerals_.generalItemList_.Select(card => GlobalManager.Instance.GetGeneralInfo(
			(int)card.GetComponent<ScrollItemEventHandler>().generalDbId_).nation_).ToList();
	}

	static void OpenOptions()
	{
		Play.Run("click GameUIManager.sideOptionButtonObj_");
		Commands.Wait(1.5f);
	}

	/// <summary>The popup's message, then the popup closed.</summary>
	static string PopupMessage()
	{
		PopupControl popup = GameScene.Find<GameUIManager>().popupControl_;
		Play.Until(() => popup.bShow_, 5f);
		string message = popup.msgText_.text;
		Play.Run("click PopupControl.onlyConfirmButton_");
		return message;
	}

	static void Coupon(string code)
	{
		Play.Run("type OptionUIManager.codeInputText_ " + code);
		Play.Run("click OptionUIManager.codeInputButton_");
	}

	[Fact]
	public void GuideListsEachCategorySortsAndShowsDetail()
	{
		Play.StartInGame();
		Play.Run("click MenuMainUIManager.menuButtons_[5]");
		Commands.Wait(1f);
		Play.Run("click GuideBookUIManager.slotButtons_[0]");
		Commands.Wait(1f);
		List<int> nations = ListedNations();
		// The first slot is expected to list exactly the nation 0 generals that are at their max
		// grade and have an id below 10000. A table edit changes this count with no code change.
		int expected = GlobalManager.Instance.generalTable_g.Count(g => g.nation_ == 0 && g.grade_ == g.maxGrade_ && g.id_ < 10000);
		Assert.Equal(expected, nations.Count);
		Assert.All(nations, n => Assert.Equal(0, n));

		Play.Run("click GuideBookUIManager.sortButtons_[1]");
		Commands.Wait(1f);
		// NotEmpty comes first because Assert.All passes on an empty list.
		Assert.NotEmpty(ListedNations());
		Assert.All(ListedNations(), n => Assert.Equal(1, n));

		// A card opens the general's detail from the table.
		GameObject card = guideGenerals_.generalItemList_[0];
		GeneralInfo general = GlobalManager.Instance.GetGeneralInfo((int)card.GetComponent<ScrollItemEventHandler>().generalDbId_);
		NGUIInput.Click(card);
		Commands.Wait(0.2f);
		Assert.Contains(general.name_, GameScene.Find<GeneralGuideInfoControl>().generalInfoText_[0].text);

		// Equipment: each sort lists the items of one kind.
		Play.Run("click GuideBookUIManager.sideBackButtonObj4_");
		Commands.Wait(1f);
		Play.Run("click GuideBookUIManager.slotButtons_[1]");
		Commands.Wait(1f);
		ItemManageScrollListManager items = GameScene.Find<GuideBookUIManager>().itemManageListManager_;
		Assert.Equal(GlobalManager.Instance.itemTable_g.Values.Count(i => i.itemType_ == 0), items.equipItemList_.Count);
		Play.Run("click GuideBookUIManager.sortButtons_[2]");
		Commands.Wait(1f);
		int armors = GlobalManager.Instance.itemTable_g.Values.Count(i => i.itemType_ == 2);
		// If the table had no type 2 items, the count equality below would pass trivially at 0.
		Assert.True(armors > 0);
		Assert.Equal(armors, items.equipItemList_.Count);
	}

	[Fact]
	public void SoundOffSurvivesARestartAndAutoBattleToggles()
	{
		Play.StartInGame();
		OpenOptions();
		Play.Run("click OptionUIManager.slotButtons_[0]");
		Commands.Wait(0.5f);
		Play.Run("click OptionUIManager.soundOffButton_");
		Assert.True(GameScene.Find<AudioManager>().audio.mute);
		Play.Run("click OptionUIManager.autoBattleOnButton_");
		// The on button stores 0 and the off button stores 1 under "AutoBattle"; both values are
		// checked.
		Assert.Equal(0, PlayerPrefs.GetInt("AutoBattle"));
		Play.Run("click OptionUIManager.autoBattleOffButton_");
		Assert.Equal(1, PlayerPrefs.GetInt("AutoBattle"));

		// A second start with the same prefs logs in with the saved UID: the music stays muted.
		Play.Start(keepPrefs: true);
		Play.Until(() => Engine.LoadedScene == "SceneTitle");
		Commands.Wait(2.5f);
		Play.Run("click TitleUIManager.startButton_");
		Play.Until(() => Engine.LoadedScene == "SceneGame", 10f);
		Commands.Wait(1f);
		Assert.True(GameScene.Find<AudioManager>().audio.mute);
		// With the sound off, "PlaySound" is expected to read 1 after the restart.
		Assert.Equal(1, PlayerPrefs.GetInt("PlaySound"));
	}

	[Fact]
	public void HelpPagesListAndOpenTheirText()
	{
		Play.StartInGame();
		OpenOptions();
		Play.Run("click OptionUIManager.slotButtons_[1]");
		Commands.Wait(0.5f);
		Play.Run("click OptionUIManager.slotButtons_[1]");
		Commands.Wait(0.5f);
		OptionHelpScrollListManager help = GameScene.Find<OptionHelpScrollListManager>();
		Assert.Equal(OptionHelpScrollListManager.MAX_HELP_OPTION_2, help.optionHelpList_.Count);
		// Help item 2 must open text key TEXT_OPTION_GAME_RULE_TEXT_1 + 2, so the help texts' keys
		// have to run consecutively from the first.
		Play.Run("click OptionHelpScrollListManager.optionHelpPrefab_(Clone) 2");
		Assert.Equal(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_GAME_RULE_TEXT_1 + 2), PopupMessage());
	}

	[Fact]
	public void CouponGivesItsRewardOnceAndUnknownShowsItsMessage()
	{
		Account account = Play.StartInGame();
		int cash = account.avatar.cash;
		OpenOptions();
		Play.Run("click OptionUIManager.slotButtons_[3]");
		Commands.Wait(0.5f);
		Coupon("WELCOME");
		Assert.Equal(Accounts.COUPONS[0].message, PopupMessage());
		// WELCOME adds 30 cash. The label uses "N0", so it carries the current culture's group
		// separators (1030 shows as "1,030" with comma grouping).
		Assert.Equal(cash + 30, account.avatar.cash);
		Assert.Equal((cash + 30).ToString("N0"), GameScene.Find<MyInfoManager>().myCashText_.text);

		// A used code and an unknown code each show their own message. The cash check after them
		// proves neither grants again.
		Coupon("WELCOME");
		Assert.Equal(Accounts.USED_COUPON_MESSAGE, PopupMessage());
		Coupon("NOSUCHCODE");
		Assert.Equal(Accounts.UNKNOWN_COUPON_MESSAGE, PopupMessage());
		Assert.Equal(cash + 30, account.avatar.cash);
	}

	[Fact]
	public void SupportMailOpensTheMailLink()
	{
		Play.StartInGame();
		OpenOptions();
		Play.Run("click OptionUIManager.slotButtons_[2]");
		Assert.Contains("mailto:", Play.Log.ToString());
	}

	[Fact]
	public void ChangedPasswordWorksForRecovery()
	{
		Account account = Play.StartInGame();
		OpenOptions();
		Play.Run("click OptionUIManager.changeButtonObj_");
		Play.Run("type ChangePasswordControl.oldPasswordText_ wrong");
		Play.Run("type ChangePasswordControl.newPasswordText_ secret9");
		Play.Run("click ChangePasswordControl.confirmButtonObj_");
		// A wrong old password shows the recovery notice and leaves the password at "pass1".
		Assert.Equal(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_USER_RECOVERY), PopupMessage());
		Assert.Equal("pass1", account.password);

		// Only the old field is retyped; the new field still holds "secret9".
		Play.Run("type ChangePasswordControl.oldPasswordText_ pass1");
		Play.Run("click ChangePasswordControl.confirmButtonObj_");
		Assert.Equal("The password has been changed.", PopupMessage());

		// A fresh install (the tutorial played) recovers the account on the title screen with the new password.
		string prefs = System.IO.Path.GetTempFileName();
		// This prefs file holds one tab-separated line and no UID. The title screen must therefore
		// recover the account by ID and the new password, and success is the UID pref matching the
		// account.
		System.IO.File.WriteAllText(prefs, "IsPlayedTutorial\t1\n");
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		Play.Start(keepPrefs: true);
		Play.Until(() => Engine.LoadedScene == "SceneTitle");
		Commands.Wait(2.5f);
		Play.Run("click TitleUIManager.pastLoginButton_");
		Play.Run("type TitleUIManager.idText_ " + account.avatar.nickName);
		Play.Run("type TitleUIManager.pwText_ secret9");
		Play.Run("click TitleUIManager.generateButton_");
		Play.Until(() => PlayerPrefs.GetString("UID") == account.avatar.uid.ToString(), 10f);
	}

	[Fact]
	public void ChangedIdShowsOnTheMyInfoBar()
	{
		Account account = Play.StartInGame();
		OpenOptions();
		Play.Run("click OptionUIManager.IdChangeButtonObj_");
		// The uid suffix keeps the new name distinct across tests that share the server.
		string name = "New" + account.avatar.uid;
		Play.Run("type IdChangePopupControl.inputText_ " + name);
		Play.Run("click IdChangePopupControl.confirmButton_");
		Assert.Equal("Change your ID to this one?", GameScene.Find<GameUIManager>().popupControl_.msgText_.text);
		Play.Run("click PopupControl.confirmButton_");
		Play.Until(() => account.avatar.nickName == name, 5f);
		Commands.Wait(0.2f);
		Assert.Equal(name, GameScene.Find<MyInfoManager>().myIdText_.text);
	}

	[Fact]
	public void TakenIdIsRefusedByTheServer()
	{
		Account other = Play.StartInGame();
		Account account = Play.StartInGame();
		OpenOptions();
		Play.Run("click OptionUIManager.IdChangeButtonObj_");
		Play.Run("type IdChangePopupControl.inputText_ " + other.avatar.nickName);
		Play.Run("click IdChangePopupControl.confirmButton_");
		Play.Run("click PopupControl.confirmButton_");
		Assert.Equal(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_ALREADY_USE_ID), PopupMessage());
		Assert.NotEqual(other.avatar.nickName, account.avatar.nickName);
	}

	[Fact]
	public void ShortOrBlockedIdAndShortPasswordAreRefusedBeforeAnyRequest()
	{
		Account account = Play.StartInGame();
		string name = account.avatar.nickName;
		OpenOptions();
		Play.Run("click OptionUIManager.IdChangeButtonObj_");
		Play.Run("type IdChangePopupControl.inputText_ x");
		Play.Run("click IdChangePopupControl.confirmButton_");
		Assert.Equal(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_TITLE_ID_INPUT_PLEASE), PopupMessage());
		Commands.Wait(0.6f);
		Play.Run("type IdChangePopupControl.inputText_ badword");
		Play.Run("click IdChangePopupControl.confirmButton_");
		Assert.Equal(GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_DONT_USE_ID), PopupMessage());

		Play.Run("click OptionUIManager.changeButtonObj_");
		Play.Run("type ChangePasswordControl.oldPasswordText_ pass1");
		// "abc" is 3 characters, one under the 4-character minimum.
		Play.Run("type ChangePasswordControl.newPasswordText_ abc");
		Play.Run("click ChangePasswordControl.confirmButtonObj_");
		Assert.Equal("The new password must be at least 4 characters.", PopupMessage());
		Commands.Wait(0.5f);
		Assert.Equal(name, account.avatar.nickName);
		Assert.Equal("pass1", account.password);
	}

	[Fact]
	public void ServerRefusesABlockedOrEmptyIdAndAnEmptyPassword()
	{
		Account account = Play.StartInGame();
		Accounts accounts = Servers.Game.Accounts;
		// This calls the server directly, skipping the client's checks. An empty password also
		// returns code 6.
		Assert.Equal(6 /* INVALID_NAME */, accounts.ChangeId(account, "badword"));
		Assert.Equal(6 /* INVALID_NAME */, accounts.ChangeId(account, ""));
		Assert.Equal(6 /* INVALID_NAME */, accounts.ChangePassword(account, "pass1", ""));
		Assert.Equal("pass1", account.password);
	}
}
