using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes' root objects, as the Unity scenes would hold them. The first scene is the loading scene;
/// Application.LoadLevelAsync asks for the others by name.
/// </summary>
public static class SceneTable
{
	public const string FirstScene = "SceneLoading";

	static readonly Dictionary<string, Action> scenes_ = new Dictionary<string, Action>
	{
		// One GameObject with every table and the loader, which finds each table with GetComponent.
		{ FirstScene, () => Root("AllTableLoader",
			typeof(LocalizeTextTable), typeof(BlockWordTable), typeof(ActiveSkillTable), typeof(LeaderSkillTable),
			typeof(NPCTable), typeof(MissionTable), typeof(FriendNPCTable), typeof(ItemSetTable), typeof(ItemTable),
			typeof(GeneralGiveExpTable), typeof(GrowUpSpendMoneyTable), typeof(GeneralNeedExpTable), typeof(AccountExpTable),
			typeof(AchievementTable), typeof(GeneralTable), typeof(CastleTable), typeof(BuildingTable), typeof(NationRankTable),
			typeof(AllTableLoader)) },
		// The title: network object, title managers and notice board (Player/TitleScene.cs).
		{ "SceneTitle", TitleScene.Build },
		// The game: the main menu, every screen and the battlefield (Player/GameScene*.cs).
		{ "SceneGame", GameScene.Build },
	};

	/// <summary>A root GameObject holding the given components, added in order.</summary>
	public static GameObject Root(string name, params Type[] components)
	{
		var go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>Builds the named scene; false when the table has no such scene.</summary>
	public static bool Build(string scene)
	{
		if (!scenes_.TryGetValue(scene, out Action build)) return false;
		build();
		return true;
	}

	/// <summary>A fresh start: clears the engine, hooks the table in and opens the first scene.</summary>
	public static void Start()
	{
		Engine.Reset();
		PlayerPrefs.Reload();
		Engine.SceneBuilder = Build;
		Engine.Load(FirstScene);
	}
}
