using System;
using System.IO;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Account creation, login, recovery, notices and the daily check through the title scene as the Player joins it (after the loading scene), with the game
/// server and notice server stand-ins started in this process on loopback.
/// </summary>
public class TitleTests
{
	static readonly object serverLock_ = new object();
	static int nameCount_;

	/// <summary>The server stand-ins, started once, and the settings that point the game at them.</summary>
	static void StartServers()
	{
		lock (serverLock_)
		{
			if (Servers.Game == null) Servers.Start(GameServer.DEFAULT_PORT, NoticeServer.DEFAULT_PORT);
		}
	}

	static string NewName() { return "Hero" + (++nameCount_) + DateTime.Now.Second; }

	static string Text(int id) { return GlobalManager.Instance.GetLocalText(id); }

	static UILabel Label(string name) { return Commands.Find(name, 0).GetComponent<UILabel>(); }

	static void Run(string command)
	{
		string answer = Commands.Run(command);
		Assert.True(answer.Length == 0, command + ": " + answer);
	}

	/// <summary>
	/// A start of the Player up to the title screen. The tutorial battle of SceneGame comes before
	/// the account (TitleUIManager goes there while IsPlayedTutorial is 0), so the prefs say it was played.
	/// </summary>
	static void StartToTitle(bool keepPrefs)
	{
		StartServers();
		if (!keepPrefs)
		{
			string prefs = Path.GetTempFileName();
			File.WriteAllText(prefs, "IsPlayedTutorial\t1\n");
			Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		}
		Play.Start(keepPrefs: true);
		Play.Until(() => Engine.LoadedScene == "SceneTitle");
		Commands.Wait(2.5f);
	}

	/// <summary>Start, server select, the first nation slot, confirm: the nickname panel opens.</summary>
	static void OpenNickNamePanel()
	{
		Run("click TitleUIManager.startButton_");
		Run("click TitleUIManager.severSelect1Button_");
		Run("click TitleUIManager.slot1Button_");
		Run("click TitleUIManager.nationSelectConfirmButton_");
		Commands.Wait(1f);
		Assert.NotNull(Commands.Find("TitleUIManager.nickNameTween_", 0));
	}

	static void Generate(string id, string password)
	{
		Run("type TitleUIManager.idText_ " + id);
		Run("type TitleUIManager.pwText_ " + password);
		Run("click TitleUIManager.generateButton_");
	}

	static void AssertPopup(int textId)
	{
		PopupControl popup = (PopupControl)SceneFill.FindInstance(typeof(PopupControl));
		Assert.True(popup.bShow_);
		Assert.Equal(Text(textId), Label("PopupControl.msgText_").text);
		Run("click PopupControl.onlyConfirmButton_");
		Assert.False(popup.bShow_);
	}

	/// <summary>The daily reward popup shows after the login; its confirm closes it.</summary>
	static void WaitDailyRewardPopup()
	{
		Play.Until(() => Commands.Find("DailyCheckPopup.dailyPopupTween_", 0) != null, 10f);
	}

	/// <summary>Makes an account through the title screen and returns its nickname.</summary>
	static string MakeAccount()
	{
		StartToTitle(keepPrefs: false);
		OpenNickNamePanel();
		string name = NewName();
		Generate(name, "pass1");
		WaitDailyRewardPopup();
		return name;
	}

	[Fact]
	public void NewAccountIsMadeSavedLoggedInAndGoesToTheGame()
	{
		StartToTitle(keepPrefs: false);
		OpenNickNamePanel();

		// Nothing typed: the label still holds the input prompt.
		Run("type TitleUIManager.pwText_ pass1");
		Run("click TitleUIManager.generateButton_");
		AssertPopup(GlobalScript.TEXT_TITLE_ID_INPUT_PLEASE);

		string blocked = GlobalManager.Instance.blockWordTable_g.Keys.First(w => w.Length >= 2 && w.Length <= 10 && !w.Contains(' '));
		Generate(blocked, "pass1");
		AssertPopup(GlobalScript.TEXT_NOTICE_MSG_DONT_USE_ID);

		string name = NewName();
		Generate(name, "pass1");
		WaitDailyRewardPopup();

		Account account = Servers.Game.Accounts.FindByNickName(name);
		Assert.NotNull(account);
		Assert.Equal(account.avatar.uid.ToString(), PlayerPrefs.GetString("UID"));
		AvatarInfo avatar = GlobalManager.Instance.myAvatarInfo_g;
		Assert.Equal(name, avatar.nickName_);
		Assert.Equal(GlobalScript.Nation_W, avatar.nation_);
		Assert.Equal(Accounts.START_MONEY, avatar.money_);
		Assert.True(avatar.stamina_ > 0);
		Assert.Equal(Accounts.START_GENERAL_COUNT, GlobalManager.Instance.networkGeneralUnitList_g.Count);
		Assert.Contains(GlobalManager.Instance.networkGeneralUnitList_g, u => u.id_ == Accounts.STARTER_GENERALS[0] && u.teamIndex_[0] == 1);
		Assert.Equal(3, GlobalManager.Instance.myItemList_g.Count);
		Assert.True(GlobalManager.Instance.bNetworkLoginReadyState_g);

		// The reward popup closes; the daily check button goes on to the game scene.
		Run("click DailyCheckPopup.dailyPopupButton_");
		Run("click TitleUIManager.dailyCheckButton_");
		Commands.Wait(1f);
		Assert.Contains("LoadLevelAsync SceneGame", Play.Log.ToString());
	}

	[Fact]
	public void TakenNickNameIsRefused()
	{
		string name = MakeAccount();
		StartToTitle(keepPrefs: false);
		OpenNickNamePanel();
		Generate(name, "other1");
		Commands.Wait(1f);
		AssertPopup(GlobalScript.TEXT_NOTICE_MSG_ALREADY_USE_ID);
		Assert.Equal("", PlayerPrefs.GetString("UID"));
	}

	[Fact]
	public void SecondStartLogsInWithTheSavedUid()
	{
		string name = MakeAccount();
		string uid = PlayerPrefs.GetString("UID");
		Run("click DailyCheckPopup.dailyPopupButton_");
		Run("click TitleUIManager.dailyCheckButton_");
		Commands.Wait(1f);

		GlobalManager.Instance.myAvatarInfo_g = new AvatarInfo();
		StartToTitle(keepPrefs: true);
		Run("click TitleUIManager.startButton_");
		// Checked in today already: the login goes straight on to the game.
		Play.Until(() => Play.Log.ToString().Contains("LoadLevelAsync SceneGame"), 10f);
		Assert.Equal(uid, GlobalManager.Instance.myAvatarInfo_g.uid_.ToString());
		Assert.Equal(name, GlobalManager.Instance.myAvatarInfo_g.nickName_);
		Assert.Equal(Accounts.START_GENERAL_COUNT, GlobalManager.Instance.networkGeneralUnitList_g.Count);
	}

	[Fact]
	public void RecoveryByIdAndPassword()
	{
		StartServers();
		string name = NewName();
		long uid;
		Assert.Equal(0 /* SUCCESS */, Servers.Game.Accounts.Make(name, "secret1", GlobalScript.Nation_C, out uid));

		StartToTitle(keepPrefs: false);
		Assert.NotNull(Commands.Find("TitleUIManager.pastButtonTween_", 0));
		Run("click TitleUIManager.pastLoginButton_");
		Generate(name, "wrong1");
		Commands.Wait(1f);
		AssertPopup(GlobalScript.TEXT_NOTICE_USER_RECOVERY);
		Assert.Equal("", PlayerPrefs.GetString("UID"));

		Generate(name, "secret1");
		WaitDailyRewardPopup();
		Assert.Equal(uid.ToString(), PlayerPrefs.GetString("UID"));
		Assert.Equal(name, GlobalManager.Instance.myAvatarInfo_g.nickName_);
		Assert.Equal(GlobalScript.Nation_C, GlobalManager.Instance.myAvatarInfo_g.nation_);
	}

	[Fact]
	public void NoticeTabsLoadPictureAndLink()
	{
		StartToTitle(keepPrefs: false);
		NoticeManager notice = (NoticeManager)SceneFill.FindInstance(typeof(NoticeManager));
		for (int n = 1; n <= 5; n++)
		{
			Run("click NoticeManager.noticeChangeButton_[" + (n - 1) + "]");
			string picture = Servers.Notice.BaseUrl + "/img/0" + n + ".png";
			Play.Until(() => notice.texture_.mainTexture != null && notice.texture_.mainTexture.name == picture, 10f);
			Assert.Equal(NoticeServer.BlankPng, ((Texture2D)notice.texture_.mainTexture).bytes);
			Commands.Wait(0.5f);

			Run("click NoticeManager.noticeImageButton_");
			Assert.Equal(Servers.Notice.LinkOf(n), Application.OpenedUrls.Last());
		}
	}

	[Fact]
	public void DailyCheckRewardShows()
	{
		MakeAccount();
		LoginEventInfo info = GlobalManager.Instance.loginEventInfo_g;
		Assert.Equal(1, info.myLoginAccumulate_);
		Assert.Equal(Accounts.EVENT_DAYS, info.eventCount_);
		Assert.Equal(1, info.gainType_g[0]);

		// Day 1 gives cash: the popup names it, and a mail brings it (the gold is not added yet).
		Assert.Equal("1", Label("DailyCheckPopup.todayDate_").text);
		Assert.Equal(info.attachInfo_g[0] + " " + Text(GlobalScript.TEXT_CASH_GOLD), Label("DailyCheckPopup.todayItemText_").text);
		Assert.Equal(Accounts.START_CASH, GlobalManager.Instance.myAvatarInfo_g.cash_);
		Assert.Equal(Text(GlobalScript.TEXT_TUTORIAL_REWARD_NOTICE), Label("DailyCheckPopup.dailyCheckText2_").text);
		Assert.Equal("CheckImage", Commands.Find("DailyCheckManager.dailyCheckImage_[0]", 0).GetComponent<UISprite>().spriteName);
		Assert.Equal(PlayerPrefs.GetInt("TodayDate"), Servers.Game.Today());

		Run("click DailyCheckPopup.dailyPopupButton_");
		Assert.Null(Commands.Find("DailyCheckPopup.dailyPopupTween_", 0));
	}
}
