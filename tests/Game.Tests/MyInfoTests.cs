using GameServerStandIn;
using UnityEngine;
using Xunit;

public class MyInfoTests
{
	[Fact]
	public void Job7_LoginOpensTheMainMenu()
	{
		Account account = Play.StartInGame();
		Assert.NotNull(account);
		Assert.Equal(GameUIManager.MenuState.MainMenu, GameScene.Find<GameUIManager>().menuState_);
	}
}
