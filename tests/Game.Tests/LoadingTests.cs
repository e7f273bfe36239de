using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingTests
{
	[Fact]
	public void LoadingSceneLoadsEveryTableAndOpensTheTitle()
	{
		Play.Start();
		// What each frame leaves on the screen, as `show` would list it.
		var shown = new List<string>();
		Play.Until(() =>
		{
			GameObject progress = Commands.Find("AllTableLoader.progressText_", 0);
			if (progress != null) shown.Add(progress.GetComponent<UILabel>().text);
			return Engine.LoadedScene == "SceneTitle";
		});

		// "Data Loading " is 13 characters, so Substring(13) leaves a text like "42%". Distinct
		// keeps each percent once, in the order it first showed.
		List<int> percents = shown.Where(t => t.StartsWith("Data Loading ")).Select(t => int.Parse(t.Substring(13).TrimEnd('%'))).Distinct().ToList();
		// The first frame caught must come before a tenth of the tables is loaded.
		Assert.InRange(percents.First(), 0, 9);
		Assert.Equal(100, percents.Last());
		// The list must equal its own sorted copy, so the percentage never goes back between
		// frames.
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
		// A building's volley is nine pooled arrows over 0.4 s (BuildingControl): a faster attack speed runs past its pool.
		Assert.All(g.buildingTable_g, b => Assert.True(b.attackSpeed_ >= 0.4f, "building " + b.id_));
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
