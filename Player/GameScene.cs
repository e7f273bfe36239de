using UnityEngine;

/// <summary>
/// The game scene's root objects: GameUIManager, whose references bring in every screen by scene fill (the
/// network object comes from the title scene and lives on). The parts of the scene data that the screens
/// rely on are set by each area's Build method, in its own file (GameScene*.cs).
/// </summary>
public static partial class GameScene
{
	public static void Build()
	{
		if (GameObject.Find("NetworkManager") == null)
			SceneTable.Root("NetworkManager", typeof(NetworkCore), typeof(NetworkManager));
		SceneTable.Root("GameUIManager", typeof(GameUIManager));
		BuildMyInfo();
		BuildCorps();
		BuildShop();
		BuildMission();
		BuildFriendMail();
		BuildWorld();
		BuildOption();
	}

	static partial void BuildMyInfo();
	static partial void BuildCorps();
	static partial void BuildShop();
	static partial void BuildMission();
	static partial void BuildFriendMail();
	static partial void BuildWorld();
	static partial void BuildOption();

	/// <summary>The scene's instance of a component type.</summary>
	public static T Find<T>() where T : Component
	{
		return (T)SceneFill.FindInstance(typeof(T));
	}
}
