using UnityEngine;

/// <summary>
/// The missions and battle screens' scene data: the seven pooled rows of the support list under its
/// wrap content (inside the list panel), and the same for the achievement list.
/// </summary>
public static partial class GameScene
{
	static partial void BuildMission()
	{
		var support = Find<FriendScrollListManager>();
		support.itemObj_ = ListRows(support.listTween_, support.listPanel_, support.listWrapContent_, support.itemObj_);
		var achievements = Find<AchievementScrollListManager>();
		achievements.itemObj_ = ListRows(achievements.listTween_, achievements.listPanel_, achievements.listWrapContent_, achievements.itemObj_);
	}
}
