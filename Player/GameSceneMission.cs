using UnityEngine;

/// <summary>
/// The missions and battle screens' scene data: the seven pooled rows of the support list under its
/// wrap content (inside the list panel), and the same for the achievement list; the battlefield's places, and its
/// unit and building prefabs (a building's BuildingControl is on a child: the field removes a building by its
/// control's parent).
/// </summary>
public static partial class GameScene
{
	static partial void BuildMission()
	{
		var support = Find<FriendScrollListManager>();
		support.itemObj_ = ListRows(support.listTween_, support.listPanel_, support.listWrapContent_, support.itemObj_);
		var achievements = Find<AchievementScrollListManager>();
		achievements.itemObj_ = ListRows(achievements.listTween_, achievements.listPanel_, achievements.listWrapContent_, achievements.itemObj_);

		// The battlefield on the x-z plane, the player's side at negative z: the five places of each side, the buildings'
		// places (0-5 enemy towers, 6 a player tower, 7 the player's base, 8 the enemy base, 9 the enemy gate) and the
		// places the enemy's AI sends its units to (its gate and towers when defending, the player's base when attacking).
		var field = Find<GameFieldManager>();
		// The field camera looks down at the field at 45 degrees (a screen's height shows the field's depth times 1.4).
		field.fieldCamera_.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
		field.fieldCamera_.transform.position = field.fieldCamera_.transform.rotation * new Vector3(0f, 0f, -10f);
		for (int i = 0; i < 5; i++)
		{
			float x = -0.4f + 0.2f * i;
			field.playerPosition_[i].transform.position = new Vector3(x, 0f, -0.7f);
			field.npcPosition_[i].transform.position = new Vector3(x, 0f, 0.7f);
			field.unitAIManager_.gateTargetPosition_[i] = new Vector3(x, 0f, 0.8f);
			field.unitAIManager_.attackTargetPosition_[i] = new Vector3(x, 0f, -0.9f);
		}
		Vector3[] buildings = { new Vector3(-0.5f, 0f, 0.3f), new Vector3(0.5f, 0f, 0.3f), new Vector3(0f, 0f, 0.3f), new Vector3(-0.5f, 0f, 0.6f),
			new Vector3(0.5f, 0f, 0.6f), new Vector3(0f, 0f, 0.6f), new Vector3(0f, 0f, -0.4f), new Vector3(0f, 0f, -1f), new Vector3(0f, 0f, 1.2f), new Vector3(0f, 0f, 0.9f) };
		for (int i = 0; i < buildings.Length; i++)
		{
			field.buildingPosition_[i].transform.position = buildings[i];
			field.unitAIManager_.towerTargetPosition_[i] = buildings[i < 6 ? i : 9] + new Vector3(0f, 0f, -0.1f);
		}

		// The unit prefabs hold their control, steering and AI, with no target or attacker yet.
		foreach (GameObject unit in field.unitObject_)
		{
			SceneFill.MakePrefab(unit);
			var control = unit.AddComponent<UnitControl>();
			control.targetEnemy_ = control.attackerObject_ = null;
			control.targetEnemyUnitControl_ = control.targetOnlyOne_ = null;
			unit.AddComponent<UnitAIAgent>();
			var steering = unit.AddComponent<UnitSteeringBehaviorsControl>();
			steering.targetEnemy_ = null;
			steering.targetEnemyUnitControl_ = null;
		}
		// A building prefab: its control, with its gauge and range effect, on a child.
		foreach (GameObject building in field.buildingObject_)
		{
			SceneFill.MakePrefab(building);
			var control = Part<BuildingControl>(building, "control");
			control.gameObject.tag = "Building";
			control.targetEnemy_ = null;
			control.buildingUIControl_ = Part<UnitUIControl>(control.gameObject, "buildingUIControl_");
			control.buildingUIControl_.hpGage_ = Part<HpGageUIControl>(control.buildingUIControl_.gameObject, "hpGage_");
			control.rangeEffectControl_ = Part<BuildingRangeRotate>(control.gameObject, "rangeEffectControl_");
		}
	}

	/// <summary>A part of a prefab: a component on a child of its own.</summary>
	static T Part<T>(GameObject owner, string name) where T : Component
	{
		var part = new GameObject(owner.name + "." + name);
		part.transform.SetParent(owner.transform, false);
		return part.AddComponent<T>();
	}
}
