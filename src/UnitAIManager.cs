/*
 * Drives the opposing side's units on the fixed-step clock. Once started, every 2 seconds it
 * gathers the positions that enemy units and enemy buildings are fighting over. It then picks a
 * movement target for each enemy unit and hands it to that unit's UnitSteeringBehaviorsControl.
 * The plan used depends on aiId_, which is set from the tutorial flag in PlayerPrefs when the AI
 * is activated and rechecked every 30 seconds. The defensive plan spreads units over tower and
 * gate points, one point per unit, while the offensive plan chases visible player units or fixed
 * attack points; wandering or moving offensive units are then pulled toward the nearest battle
 * position when one exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class UnitAIManager : MonoBehaviour {

	public UILabel frameText_;
	private StringBuilder stringBuilder_ = new StringBuilder();
	private SimpleTimer frameTimer_;
	private SimpleTimer updateStrategyTimer_;		// AI(戦略、戦術)を更新するための時間計測タイマー
	/// <summary>
	/// Started in SetActiveAI and again on each refresh, so the 30-second AI-type check counts from
	/// activation.
	/// </summary>
	private SimpleTimer updateAITypeTimer_;			// AI(戦略、戦術)を更新するための時間計測タイマー
	
	public GameFieldManager fieldManager_;			// ゲームフィールドマネージャ
	public Vector3[] gateTargetPosition_;
	public Vector3[] towerTargetPosition_;
	public Vector3[] attackTargetPosition_;
	
	/// <summary>
	/// Rebuilt on every DecideStrategy call. In the defensive plan the list order is the assignment
	/// priority, with towers first and then gates.
	/// </summary>
	private List<Vector3> targetPositionList_ = new List<Vector3>();	// ターゲット候補ポジションリスト
	/// <summary>
	/// Filled by CalculateBattleSituation on the same 2-second tick, just before DecideStrategy
	/// reads it.
	/// </summary>
	private List<Vector3> battlePositionList_ = new List<Vector3>();	// 戦場ポジションリスト
	/// <summary>
	/// Indices into fieldManager_.enemyList_, counting null slots, of enemies already given a
	/// target this round. This keeps one unit from receiving two defensive points.
	/// </summary>
	private List<int> haveTargetPositionEnemyList_ = new List<int>();	// ターゲット候補ポジションを持っている敵リスト
	private int frameCnt_;
	public bool bStart_;		// AIスタートフラグ
	private int aiId_;
	/// <summary>
	/// Seconds between AI-type refreshes.
	/// </summary>
	private float updateAITypeInterval_;
	
	// Use this for initialization
	void Start () {
		bStart_ = false;
		updateAITypeInterval_ = 30f;
		updateStrategyTimer_ = gameObject.AddComponent<SimpleTimer>();
		updateStrategyTimer_.Start();
		frameTimer_ = gameObject.AddComponent<SimpleTimer>();
		frameTimer_.Start();
		updateAITypeTimer_ = gameObject.AddComponent<SimpleTimer>();
		frameCnt_ = 0;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void FixedUpdate (){
		
		if (!bStart_) {
			// AIがスタートしていない場合は何もしない
			return;
		}
		
		// Every 30 seconds while the field is running, the timer restarts. The type is refreshed
		// only when the stored flag reads 1, which makes SetAIType choose offense, so a defensive
		// AI turns offensive once the flag is set.
		if (updateAITypeTimer_.GetCurrentTime() > updateAITypeInterval_ && fieldManager_.bStart_) {
			updateAITypeTimer_.Start();
			int isPlayedTutorial = PlayerPrefs.GetInt("IsPlayedTutorial");
			if (isPlayedTutorial == 1) {
				// チュートリアル済の場合はAIタイプを更新する
				SetAIType();
			}
		}
		
		// Order matters: the final retargeting step in DecideStrategy reads battlePositionList_,
		// so it must be filled first.
		if (updateStrategyTimer_.GetCurrentTime() > 2f && fieldManager_.bStart_) {
			updateStrategyTimer_.Start();
			CalculateBattleSituation();	// PlayerのUnit、Towerの戦闘状況を確認
			DecideStrategy();			// 戦略、戦術を立てる
		}
	}
	
	/// <summary>
	/// Turning the AI on sets the type at once, so the first DecideStrategy already has a plan
	/// instead of waiting 30 seconds.
	/// </summary>
	public void SetActiveAI(bool bActive, int missionLevel) {
		bStart_ = bActive;
		if (bActive) {
			updateAITypeTimer_.Start();
			SetAIType();
		}
	}
	
	/// <summary>
	/// The forced offense lasts until SetActiveAI(true) reruns SetAIType, which returns it to
	/// defense if the flag is 0.
	/// </summary>
	public void SetAIOffenseType() {
		aiId_ = GlobalScript.AI_Offense;
	}
	private void SetAIType() {
		// PlayerPrefs.GetInt yields 0 for a missing key, so with no stored flag the AI is
		// defensive; any nonzero value selects offense.
		int isPlayedTutorial = PlayerPrefs.GetInt("IsPlayedTutorial");
		if (isPlayedTutorial == 0) {
			// チュートリアル前
			aiId_ = GlobalScript.AI_Defense;
		} else {
			// チュートリアル済
			aiId_ = GlobalScript.AI_Offense;
		}
	}
	
	private void DecideStrategy() {
		// ターゲットをリストに追加
		targetPositionList_.Clear();
		haveTargetPositionEnemyList_.Clear();
		
		if (aiId_ == GlobalScript.AI_Defense) {
			// ディフェンス型のAI
			
			// towerを持たせるAI
			
			// towerTargetPosition_の配列の並びは以下の通り
			// towerTargetPosition_[0]	右
			// towerTargetPosition_[1]	右
			// towerTargetPosition_[2]	真ん中
			// towerTargetPosition_[3]	左
			// towerTargetPosition_[4]	左
			// towerTargetPosition_[4]	雑魚先
			// towerTargetPosition_[5]	右
			// towerTargetPosition_[6]	右
			// towerTargetPosition_[7]	左
			// towerTargetPosition_[8]	左
			// towerTargetPosition_[9]	雑魚先
			for (int i = 0; i < 6; i++) {
				// towerをtargetPositionListの先頭に持ってくる
				bool bTower = fieldManager_.IsEnemyTower(5 - i);
				// Towers are checked from index 5 down to 0, and each present tower adds fixed
				// points: tower 5 adds points 5 and 6, tower 4 adds 7, tower 3 adds 8 and 9, tower
				// 2 adds 0 and 1, tower 1 adds 2, and tower 0 adds 3 and 4.
				if (bTower) {
					if (i == 0) {
						targetPositionList_.Add(towerTargetPosition_[5]);
						targetPositionList_.Add(towerTargetPosition_[6]);
					} else if (i == 1) {
						targetPositionList_.Add(towerTargetPosition_[7]);
					} else if (i == 2) {
						targetPositionList_.Add(towerTargetPosition_[8]);
						targetPositionList_.Add(towerTargetPosition_[9]);
					} else if (i == 3) {
						targetPositionList_.Add(towerTargetPosition_[0]);
						targetPositionList_.Add(towerTargetPosition_[1]);
					} else if (i == 4) {
						targetPositionList_.Add(towerTargetPosition_[2]);
					} else if (i == 5) {
						targetPositionList_.Add(towerTargetPosition_[3]);
						targetPositionList_.Add(towerTargetPosition_[4]);
					}
				}
				// This check runs after each tower, so a two-point tower can overshoot. E.g. with
				// 3 enemies, towers 5 and 3 give 4 points; the fourth goes unused because
				// assignment stops at enemyCnt.
				if (targetPositionList_.Count >= fieldManager_.enemyList_.Count) {
					// targerトを見つけたら、enemyの数だけリストに入れたら、もう探すのを止める
					break;
				}
			}
			
			// Gates are appended in array order only to cover the shortfall, so
			// gateTargetPosition_ needs as many entries as are still missing, up to five.
			if (targetPositionList_.Count < fieldManager_.enemyList_.Count) {
				// towerお探してたらもう途中で終わってしまった！
				for (int i = 0; i < 5; i++) {
					// gateをtargetPositionListの後ろに持ってくる
					targetPositionList_.Add(gateTargetPosition_[i]);
					if (targetPositionList_.Count >= fieldManager_.enemyList_.Count) {
						// enemyの数だけgateを入れたら、もう探すのを止める
						break;
					}
				}
			}
			
			// enemyが次に進む方向を決める
			int enemyCnt = fieldManager_.enemyList_.Count;
			// Walks targetPositionList_ by enemy index, stopping at whichever of the list and
			// enemyList_ ends first. The tower loop takes at most 10 and the gate loop adds at
			// most 5; with more enemies than that the extra enemies keep their current target.
			for (int i = 0; i < enemyCnt && i < targetPositionList_.Count; i++) {
				// enemyポジションから一番近いtargetポジションを先に決定させる
				GameObject aiGameObject = CalculateFromTargetMinDistanceEnemy(targetPositionList_[i]);
				
				// Null when every living enemy is already assigned or is at least 1000 units away;
				// that point then stays unassigned.
				if (aiGameObject != null) {
					aiGameObject.GetComponent<UnitSteeringBehaviorsControl>().SetTargetPosition(targetPositionList_[i]);
				}
			}
		} else if (aiId_ == GlobalScript.AI_Offense) {
			// オフェンス型のAI
			
			foreach (UnitControl player in fieldManager_.playerList_) {
				if (player == null) {
					continue;
				}
				// targerに使っているplayerの座標
				// UnitのみtargetPositionListに追加して、BuildingはtargetPositionListに追加しない
				if (player.unitInfo_.bInSight_ && player.unitInfo_.troopsPoint_ > 0 && !player.bSkillBuildUpAllNoDemage_ && !player.bSkillDefenseAllNoDemage_) {
					// Only player units that are in sight, still have troops and are under neither
					// no-damage skill are taken, using their positions on this tick.
					targetPositionList_.Add(player.myTransform_.position);
				}
				
			}
			
			// Attack points are added, and the retargeting pass below runs, only when there are
			// fewer chase targets than enemies. With enough visible player units, no enemy is
			// redirected here.
			if (targetPositionList_.Count < fieldManager_.enemyList_.Count) {
				// playerの城より遠く e.g. 本殿だけを設定
				for (int i = 0; i < 5; i++) {
					// gateをtargetPositionListの後ろに持ってくる
					targetPositionList_.Add(attackTargetPosition_[i]);
					if (targetPositionList_.Count >= fieldManager_.enemyList_.Count) {
						// enemyの数だけgateを入れたら、もう探すのを止める
						break;
					}
				}
				
				// enemyが次に進む方向を決める
				//これ攻撃に移行したユニットへも、常にターゲット指定してしまってました！
				foreach (UnitControl enemy in fieldManager_.enemyList_) {
					if (enemy == null) {
						continue;
					}
					// enemyポジションから一番近いtargetポジションを先に決定させる
					Vector3 setTargetPosition = CalculateFromEnemyMinDistanceTarget(enemy.myTransform_.position);
					
					// Each enemy independently takes its nearest point, so several may share one.
					enemy.gameObject.GetComponent<UnitSteeringBehaviorsControl>().SetTargetPosition(setTargetPosition);
				}
			}
		} else {
			// エラー処理
		}
		
		// 戦場に居るユニット、居る攻撃物をターゲットにして攻撃させる
		if (battlePositionList_.Count > 0) {
			foreach (UnitControl enemy in fieldManager_.enemyList_) {
				if (enemy == null) {
					continue;
				}
				
				// 仮で全員が戦場ポジションへ行くようにしている
				UnitSteeringBehaviorsControl unitSteeringBehaviorsControl = enemy.gameObject.GetComponent<UnitSteeringBehaviorsControl>();
				// Only units whose own steering AI is offense and that are wandering or moving are
				// retargeted; units in any other state keep their target.
				if (unitSteeringBehaviorsControl.aiId_ == GlobalScript.AI_Offense) {
					if (unitSteeringBehaviorsControl.currentState_ == GlobalScript.AI_STATE_Wander || 
						unitSteeringBehaviorsControl.currentState_ == GlobalScript.AI_STATE_Move){
						Vector3 setTargetPosition = CalculateFromEnemyMinDistanceBattlePosition(enemy.myTransform_.position);
						
						unitSteeringBehaviorsControl.SetTargetPosition(setTargetPosition);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Collects the target positions of living enemy units and enemy buildings. A player unit under
	/// either no-damage skill is left out, so units are not drawn toward it.
	/// </summary>
	private void CalculateBattleSituation() {
		battlePositionList_.Clear();
		
		// 戦場に居るユニットのターゲットポジションをリストに追加
		foreach (UnitControl enemy in fieldManager_.enemyList_) {
			if (enemy == null) {
				continue;
			}
			if (enemy.unitInfo_.troopsPoint_ <= 0) {
				continue;
			}
			if (enemy.targetEnemy_ != null) {
				if (enemy.targetEnemy_.CompareTag("Player") && (enemy.targetEnemy_.GetComponent<UnitControl>().bSkillBuildUpAllNoDemage_ || enemy.targetEnemy_.GetComponent<UnitControl>().bSkillDefenseAllNoDemage_)) {
					continue;
				}
				battlePositionList_.Add(enemy.targetEnemy_.transform.position);
			}
		}

		// 戦場にある攻撃塔のターゲットポジションをリストに追加
		foreach (BuildingControl building in fieldManager_.enemyBuildingList_) {
			// Destroyed buildings contribute nothing.
			if (building.buildingHP_ <= 0) {
				continue;
			}
			if (building.targetEnemy_ != null) {
				battlePositionList_.Add(building.targetEnemy_.transform.position);
			}
		}
	}
	
	/// <summary>
	/// Battle power = attackPoint × (max(0, 5 − attackVelocity) + 1), truncated, plus troopsPoint_.
	/// E.g. attack 10 and velocity 2 give 5−2=3, +1=4, 10×4=40, and with 50 troops the result is
	/// 90; velocity 7 clamps to 0, giving 10 + troops.
	/// </summary>
	private void CalculateBattlePower() {
		// 戦闘力を計算
		for (int i = 0; i < fieldManager_.playerList_.Count; i++) {
			if (fieldManager_.playerList_[i] == null) {
				continue;
			}
			int attackPoint = fieldManager_.playerList_[i].GetComponent<UnitControl>().unitInfo_.attackPoint_;
			float attackVelocity = 5f - fieldManager_.playerList_[i].GetComponent<UnitControl>().unitInfo_.attackVelocity_;
			if (attackVelocity < 0f) {
				attackVelocity = 0f;
			}
			attackVelocity++;
			attackPoint = (int)((float)attackPoint * attackVelocity);
			fieldManager_.playerList_[i].GetComponent<UnitControl>().unitInfo_.battlePower_ = attackPoint + fieldManager_.playerList_[i].GetComponent<UnitControl>().unitInfo_.troopsPoint_;
		}
	}
	
	/// <summary>
	/// Applies the same formula to every player and enemy building, with buildingHP_ in place of
	/// troops; the BuildingControl is taken from each entry's children.
	/// </summary>
	private void CalculateTowerBattlePower() {
		int attackPoint;
		float attackVelocity;
		
		// 塔の戦闘力を計算
		for (int i = 0; i < fieldManager_.playerBuildingList_.Count; i++) {
			attackPoint = fieldManager_.playerBuildingList_[i].GetComponentInChildren<BuildingControl>().attackPoint_;
			attackVelocity = 5f - fieldManager_.playerBuildingList_[i].GetComponentInChildren<BuildingControl>().attackVelocity_;
			if (attackVelocity < 0f) {
				attackVelocity = 0f;
			}
			attackVelocity++;
			attackPoint = (int)((float)attackPoint * attackVelocity);
			fieldManager_.playerBuildingList_[i].GetComponentInChildren<BuildingControl>().battlePower_ = attackPoint + fieldManager_.playerBuildingList_[i].GetComponentInChildren<BuildingControl>().buildingHP_;
		}
		for (int i = 0; i < fieldManager_.enemyBuildingList_.Count; i++) {
			attackPoint = fieldManager_.enemyBuildingList_[i].GetComponentInChildren<BuildingControl>().attackPoint_;
			attackVelocity = 5f - fieldManager_.enemyBuildingList_[i].GetComponentInChildren<BuildingControl>().attackVelocity_;
			if (attackVelocity < 0f) {
				attackVelocity = 0f;
			}
			attackVelocity++;
			attackPoint = (int)((float)attackPoint * attackVelocity);
			fieldManager_.enemyBuildingList_[i].GetComponentInChildren<BuildingControl>().battlePower_ = attackPoint + fieldManager_.enemyBuildingList_[i].GetComponentInChildren<BuildingControl>().buildingHP_;
		}
	}
	
	private GameObject CalculateFromTargetMinDistanceEnemy(Vector3 targetPosition) {
		// targetポジションから最も近いenemyポジションを探すことで、gameObjectを決める
		float prevDistance = 1000f;
		int enemyNum = 0;
		bool bFind = false;
		bool bNext = false;
		// i counts every slot, including null and troop-less ones, so it stays equal to the
		// enemy's index in enemyList_.
		int i = 0;
		foreach (UnitControl enemy in fieldManager_.enemyList_) {
			if (enemy == null) {
				i++;
				continue;
			}
			// Only units with exactly zero troops are skipped.
			if (enemy.unitInfo_.troopsPoint_ == 0) {
				i++;
				continue;
			}
			Vector3 enemyPosition = enemy.myTransform_.position;
			float distance = Vector3.Distance(enemyPosition, targetPosition);
			if (prevDistance > distance) {
				// A nearer enemy that was already assigned this round is passed over, and bNext is
				// reset so the next candidate is judged fresh.
				for (int j = 0; j < haveTargetPositionEnemyList_.Count; j++) {
					if (haveTargetPositionEnemyList_[j] == i) {
						bNext = true;
						break;
					}
				}
				
				if (bNext) {
					bNext = false;
				} else {
					bFind = true;
					prevDistance = distance;
					enemyNum = i;
				}
			}
			
			i++;
		}
		
		if (fieldManager_.enemyList_.Count < 0) {
			return null;
		}
		
		if (bFind) {
			// Recording the index makes the next call for this round skip this enemy.
			haveTargetPositionEnemyList_.Add(enemyNum);
			return fieldManager_.enemyList_[enemyNum].gameObject;
		} else {
			return null;
		}
	}
	
	private Vector3 CalculateFromEnemyMinDistanceTarget(Vector3 enemyPosition) {
		// enemyポジションから最も近いtargetポジションを探す
		float prevDistance = 1000f;
		int num = 0;
		int i = 0;
		
		foreach (Vector3 position in targetPositionList_) {
			float distance = Vector3.Distance(enemyPosition, position);
			if (prevDistance > distance) {
				prevDistance = distance;
				num = i;
			}
			
			i++;
		}
		
		return targetPositionList_[num];
	}
	
	/// <summary>
	/// Callers reach this only when battlePositionList_ has entries; index 0 is the fallback when
	/// nothing is nearer than 1000.
	/// </summary>
	private Vector3 CalculateFromEnemyMinDistanceBattlePosition(Vector3 enemyPosition) {
		// enemyポジションから最も近いbattleポジションを探す
		float prevDistance = 1000f;
		int num = 0;
		int i = 0;
		
		foreach (Vector3 position in battlePositionList_) {
			float distance = Vector3.Distance(enemyPosition, position);
			if (prevDistance > distance) {
				prevDistance = distance;
				num = i;
			}
			
			i++;
		}
		
		return battlePositionList_[num];
	}
}
