using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game scene's data for the world: each world screen is a panel that its opening tween plays
/// and that holds the screen's own widgets and buttons, hidden until the screen opens; the screen's other tweens
/// (backgrounds, side bars) are empty panels. The board's message field is an input whose change event (NGUI's
/// onChange in the scene) calls WorldBoardWriteUIControl.OnChangeInput.
/// </summary>
public static partial class GameScene
{
	static partial void BuildWorld()
	{
		var main = Find<WorldMainUIManager>();
		WorldScreen(main, main.sideBarTypeTween2_, main.nationChangeButtonTween_, main.sideButtonTween_, main.sideBarTypeTween1_, main.popupListTween_);
		foreach (UIPlayTween tween in main.slotBarTween_)
			TitleScene.Panel(tween);

		var map = Find<WorldMapUIControl>();
		WorldScreen(map, map.worldMapUITween_, map.leftSideTween_, map.sideButtonTween_);
		var state = Find<WorldStateMapUIControl>();
		WorldScreen(state, state.stateMapBgTween_, state.backTween_, state.topInfoTween_, state.bottomInfoTween_);
		foreach (UIPlayTween tween in state.stateMapTweens_)
			TitleScene.Panel(tween);

		var info = Find<CastleInfoUIControl>();
		WorldScreen(info, info.castleInfoTween_, info.backTween_);
		var attack = Find<CastleAttackUIControl>();
		WorldScreen(attack, attack.attackAndDefenseTween_, attack.backTween_);
		var affairs = Find<CastleAffairsUIControl>();
		WorldScreen(affairs, affairs.castleAffairsTween_, affairs.backTween_);
		var castleRank = Find<CastleRankUIControl>();
		WorldScreen(castleRank, castleRank.castleRankTween_, castleRank.backTween_, castleRank.rankListTween_);
		var history = Find<CastleHistoryUIControl>();
		WorldScreen(history, history.castleHistoryTween_, history.backTween_, history.recordListTween_);
		var rank = Find<WorldRankUIControl>();
		WorldScreen(rank, rank.rankUITween_, rank.backTween_, rank.rankListTween_);
		var board = Find<WorldBoardUIControl>();
		WorldScreen(board, board.boardTween_, board.backTween_);
		var nation = Find<NationSelectPopupUIControl>();
		WorldScreen(nation, nation.nationSelectPopupTween_, nation.backTween_);
		var nationRank = Find<NationRankUIControl>();
		WorldScreen(nationRank, nationRank.rankUITween_, nationRank.backTween_);
		var friendly = Find<WorldFriendlyMatchUIControl>();
		WorldScreen(friendly, friendly.friendListTween_, friendly.leftSideTween_);

		var write = Find<WorldBoardWriteUIControl>();
		WorldScreen(write, write.boardWriteTween_, write.backTween_);
		UIInput input = write.inputText_.gameObject.AddComponent<UIInput>();
		input.label = write.inputText_;
		write.inputText_.gameObject.AddComponent<InputChange>().changed = write.OnChangeInput;
	}

	/// <summary>
	/// A world screen: its opening tween's panel holds the screen's widgets and objects (its UILabel, UISprite and
	/// GameObject fields and arrays of them), and it and the screen's other tweens start hidden.
	/// </summary>
	static void WorldScreen(MonoBehaviour screen, UIPlayTween open, params UIPlayTween[] others)
	{
		var parts = new List<object>();
		foreach (FieldInfo field in screen.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = field.GetValue(screen);
			if (value is GameObject || value is UILabel || value is UISprite || value is GameObject[] || value is UILabel[] || value is UISprite[])
				parts.Add(value);
		}
		TitleScene.Panel(open, Parts(parts.ToArray()));
		foreach (UIPlayTween other in others)
			TitleScene.Panel(other);
	}
}
