using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingTests
{
	[Fact]
	public void Job1_LoadingSceneLoadsEveryTableAndOpensTheTitle()
	{
		Play.Start();
		UILabel progress = Commands.Find("AllTableLoader.progressText_", 0).GetComponent<UILabel>();
		var shown = new List<string>();
		Play.Until(() => { shown.Add(progress.text); return Engine.LoadedScene == "SceneTitle"; });

		List<int> percents = shown.Where(t => t.StartsWith("Data Loading ")).Select(t => int.Parse(t.Substring(13).TrimEnd('%'))).Distinct().ToList();
		Assert.InRange(percents.First(), 0, 9);
		Assert.Equal(100, percents.Last());
		Assert.Equal(percents.OrderBy(p => p), percents);
		Assert.Contains("LoadLevelAsync SceneTitle", Play.Log.ToString());

		GlobalManager g = GlobalManager.Instance;
		Assert.NotEmpty(g.localizeTextTable_g);
		Assert.NotEmpty(g.blockWordTable_g);
		Assert.NotEmpty(g.generalTable_g);
		Assert.NotEmpty(g.itemTable_g);
		Assert.NotEmpty(g.itemSetTable_g);
		Assert.NotEmpty(g.missionTable_g);
		Assert.NotEmpty(g.npcTable_g);
		Assert.NotEmpty(g.activeSkillTable_g);
		Assert.NotEmpty(g.leaderSkillTable_g);
		Assert.NotEmpty(g.buildingTable_g);
		Assert.NotEmpty(g.accountTable_g);
		Assert.NotEmpty(g.achievementTable_g);
		Assert.NotEmpty(g.generalNeedExpTable_g);
		Assert.NotEmpty(g.generalGiveExpTable_g);
		Assert.NotEmpty(g.growUpSpendMoneyTable_g);
		Assert.NotEmpty(g.worldNationRankTable_g);
		Assert.NotEmpty(g.friendNpcTable_g);
		Assert.Equal(49, g.castleTable_g.Count);
	}
}
