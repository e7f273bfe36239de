/*
 * Turns mouse input on the battlefield into unit selection and a drag line, and answers range,
 * nearest-target, supply and avoidance queries over the player and enemy unit and building lists
 * held by fieldManager_. Update only latches button presses into flags, and FixedUpdate consumes
 * them, so a press is not lost between physics steps. Pointer positions come from uiFieldCamera_
 * and are mapped onto the field plane by moving y into z (z = 1.4·y) and setting y to 0. The query
 * methods scan those lists in order, skip null or defeated entries as each one states, and return
 * the first match, the nearest match, or a list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitManager : MonoBehaviour {

	public ResourcesManager resourcesManager_;
	public GameFieldManager fieldManager_;
	public Camera fieldCamera_;
	public Camera uiFieldCamera_;
	
	public LineRenderer dragLine_;
	public GameObject rangeImage_;
	/// <summary>
	/// Written by GetByPassDirection on every call; it holds the absolute value of the
	/// cross-product test for the last avoidance check.
	/// </summary>
	public float vectorCrossDistance_;

	private Vector3 skillPosition_;
	private bool bDragState_;
	public bool bDragRangeState_;
	private GameObject selectedSkillTarget_;

	/// <summary>
	/// Set in Update and cleared in FixedUpdate; they carry a button press or release across to the
	/// next fixed step.
	/// </summary>
	private bool bMouseDownFlag_, bMouseUpFlag_; 
	
	public bool isAutoPlay_;
	public int enemyAISkillLeaderActivateIndex_;
	
	// Use this for initialization
	void Start () {
		bDragState_ = false;
		bDragRangeState_ = false;
		dragLine_.enabled = false;
		
		bMouseDownFlag_ = false;
		bMouseUpFlag_ = false;

		rangeImage_.SetActive(false);
		isAutoPlay_ = false;
	}
	
	// Update is called once per frame
	void Update () {

		// The same three guards open FixedUpdate, so input is neither latched nor handled before
		// the field starts or while the menu or continue prompt is shown.
		if (!fieldManager_.bStart_) return;

		if (fieldManager_.fieldUIManager_.menuUIControl_.isShowMenu_) return;
		if (fieldManager_.fieldUIManager_.continueControl_.isShowContinue_) return;

		// GetMouseButtonDown and GetMouseButtonUp are true only in the frame of the event, and
		// FixedUpdate may not run that frame, so the event is stored until it does.
		if (Input.GetMouseButtonDown(0)) {
			bMouseDownFlag_ = true;
		}
		
		if (Input.GetMouseButtonUp(0)) {
			bMouseUpFlag_ = true;
		}

	}
	
	void FixedUpdate () {

		if (!fieldManager_.bStart_) return;

		if (fieldManager_.fieldUIManager_.menuUIControl_.isShowMenu_) return;
		if (fieldManager_.fieldUIManager_.continueControl_.isShowContinue_) return;
		
		if (bMouseDownFlag_) {
			bMouseDownFlag_ = false;
			// touchPosition is remapped to field coordinates below, but screenPosition keeps the
			// raw ray origin for the region test in the branch where no unit is found.
			Ray touchRay = uiFieldCamera_.ScreenPointToRay(Input.mousePosition);
			Vector3 touchPosition = touchRay.origin;
			Vector3 screenPosition = touchRay.origin;
			// A touch anywhere outside the rectangle x in [-0.5, 0.65] with y at or below -0.76
			// closes the skill button.
			if(touchPosition.y >-0.76f || touchPosition.x>0.65f || touchPosition.x < -0.5f){
				fieldManager_.fieldUIManager_.CloseUseSkillButton();
			}
			// Maps the UI point to the field plane. For example, ray origin y = -0.5 gives z =
			// -0.5 + (-0.2) = -0.7, and y becomes 0.
			touchPosition.z = touchPosition.y + (touchPosition.y * 0.4f);
			touchPosition.y = 0.0f;

			// Only living player units within 0.15 of the mapped point can be picked. The nearest
			// one wins.
			UnitControl clostestUnit = GetPlayerClosetTouchPosition(touchPosition, 0.15f);
			if (clostestUnit!=null) {

				if(clostestUnit.index_ != fieldManager_.fieldUIManager_.selectedUnitSlotIndex_){
					fieldManager_.fieldUIManager_.CloseUseSkillButton();
				}

				// GetPlayerClosetTouchPosition already drops units with troopsPoint_ <= 0, so the
				// branch is chosen by moveSpeed_ alone. A moving unit is also stopped before the
				// drag starts.
				if (clostestUnit.moveSpeed_==0 && clostestUnit.unitInfo_.troopsPoint_>0) {
					ClearAllUnitSelect();
					fieldManager_.fieldUIManager_.SetRepositionUnitFieldSelected(clostestUnit.index_);	
					clostestUnit.unitUIControl_.EnableNameUI();
					clostestUnit.bSelected_ = true;

					Ray dragStartRay = uiFieldCamera_.ScreenPointToRay(Input.mousePosition);
					Vector3 dragStartPosition = dragStartRay.origin;

					Vector3 selectedUnitPosition = clostestUnit.myTransform_.position;
					dragStartPosition.x = selectedUnitPosition.x;
					// Converts the unit's field z back to the UI y the drag line uses. For
					// example, z = -0.7 gives y = -0.4949. Both ends start at the unit, so the
					// line has zero length until the pointer moves.
					dragStartPosition.y = (selectedUnitPosition.z * 0.707f);
					dragStartPosition.z = 0.0f;
					dragLine_.SetPosition(0, dragStartPosition);
					dragLine_.SetPosition(1, dragStartPosition);
					bDragState_ = true;
					dragLine_.enabled = true;
				} else if (clostestUnit.moveSpeed_!=0 && clostestUnit.unitInfo_.troopsPoint_>0) {
					ClearAllUnitSelect();
					fieldManager_.fieldUIManager_.SetRepositionUnitFieldSelected(clostestUnit.index_);	
					clostestUnit.unitUIControl_.EnableNameUI();
					clostestUnit.bSelected_ = true;
					clostestUnit.StopMove();

					Ray dragStartRay = uiFieldCamera_.ScreenPointToRay(Input.mousePosition);
					Vector3 dragStartPosition = dragStartRay.origin;
					
					Vector3 selectedUnitPosition = clostestUnit.myTransform_.position;
					dragStartPosition.x = selectedUnitPosition.x;
					dragStartPosition.y = (selectedUnitPosition.z * 0.707f);
					dragStartPosition.z = 0.0f;
					dragLine_.SetPosition(0, dragStartPosition);
					dragLine_.SetPosition(1, dragStartPosition);
					bDragState_ = true;
					dragLine_.enabled = true;
				}
				
				fieldManager_.fieldUIManager_.SelectDownUnitSlot(clostestUnit.index_);				
			} else {
				// With no unit under the touch, selection is cleared only outside the same
				// rectangle used above.
				if(screenPosition.y >-0.76f || screenPosition.x>0.65f || screenPosition.x < -0.5f){
					Debug.Log("Select Clear");
					ClearAllUnitSelect();
					fieldManager_.fieldUIManager_.ClearSlotUnitSelected();
				}
			}
		}

		// The release is handled after the press in the same step, so a press and release latched
		// together start and end the drag at once.
		if (bMouseUpFlag_) {
			bMouseUpFlag_ = false;
			bDragState_ = false;
			dragLine_.enabled = false;
		}

		if (bDragState_) {
			Ray touchRay = uiFieldCamera_.ScreenPointToRay(Input.mousePosition);
			Vector3 touchPosition = touchRay.origin;
			Vector3 touchPosition3D = touchRay.origin;
			
			touchPosition3D.z = touchPosition3D.y + (touchPosition3D.y * 0.4f) + 0.1f;
			touchPosition.z = 0.0f;
			
			// Only the end point follows the pointer. The start stays at the unit position set
			// when the drag began.
			dragLine_.SetPosition(1, touchPosition);
		}
		
		// bDragRangeState_ is public and is not set in this class. While it is true, rangeImage_
		// follows the pointer on the field plane, offset by 0.1 in z.
		if (bDragRangeState_) {
			Ray touchRay = uiFieldCamera_.ScreenPointToRay(Input.mousePosition);
			Vector3 touchPosition = touchRay.origin;
			
			touchPosition.z = touchPosition.y + (touchPosition.y * 0.4f) + 0.1f;
			touchPosition.y = 0.0f;

			rangeImage_.transform.position = touchPosition;
		}
	}

	/// <summary>
	/// Ends any drag, clears player selection and name labels, and plays "Wait" on living units of
	/// both sides. Defeated units keep their current animation.
	/// </summary>
	public void ResetUnitManager() {
		bDragState_ = false;
		dragLine_.enabled = false;

		foreach (UnitControl unitComponent in fieldManager_.playerList_) {
			if (unitComponent == null) continue;
			unitComponent.unitUIControl_.DisableNameUI();
			unitComponent.bSelected_ = false;
			if(unitComponent.unitInfo_.troopsPoint_ > 0){
				unitComponent.PlayUnitAni("Wait");
			}
		}

		foreach (UnitControl unitComponent in fieldManager_.enemyList_) {
			if (unitComponent == null) continue;
			if(unitComponent.unitInfo_.troopsPoint_ > 0){
				unitComponent.PlayUnitAni("Wait");
			}
		}
		
		fieldManager_.fieldUIManager_.skillRangeEffect_.SetActive(false);
		fieldManager_.fieldUIManager_.unitFieldSelectedImage_.SetActive(false);
	}

	private void ClearAllUnitSelect() {
		foreach (UnitControl unitComponent in fieldManager_.playerList_) {
			if (unitComponent == null) continue;
			unitComponent.unitUIControl_.DisableNameUI();
			unitComponent.bSelected_ = false;
		}
	}

	/// <summary>
	/// Every living player unit is sent toward the position of buildingPosition_[9].
	/// </summary>
	public void SetCommandRush() {
		foreach (UnitControl unitComponent in fieldManager_.playerList_) {
			if (unitComponent == null) continue;
			if(unitComponent.unitInfo_.troopsPoint_ <= 0) continue;
			unitComponent.SetCommandRush(fieldManager_.buildingPosition_[9].transform.position);
		}
	}

	public void SetCommandBack() {
		// index advances for every non-null unit, defeated ones included, but not for null
		// entries. So playerPosition_ is indexed by a unit's place among the non-null entries.
		int index = 0;
		foreach (UnitControl unitComponent in fieldManager_.playerList_) {
			if (unitComponent == null)
				continue;
			if (unitComponent.unitInfo_.troopsPoint_ <= 0) {
				index++;
				continue;
			}
			unitComponent.SetCommandBack(fieldManager_.playerPosition_ [index].transform.position);
			index++;
		}//end foreach
	}

	public void SetCommandStop() {
		foreach (UnitControl unitComponent in fieldManager_.playerList_) {
			if (unitComponent == null) continue;
			if(unitComponent.unitInfo_.troopsPoint_ <= 0) continue;
			unitComponent.StopMove();
		}
	}

	/// <summary>
	/// Collects player units within a fixed radius of myPosition. rangeType 0 to 4 selects 0.05,
	/// 0.2, 0.3, 0.4 or 10. Any other value leaves the radius at 0, so only a unit at exactly
	/// myPosition matches.
	/// </summary>
	public List<UnitControl> GetPlayerInMySkillRange(Vector3 myPosition,int rangeType,int checkType) {
		List<UnitControl> unitComponentList = new List<UnitControl>();
		Vector3 tempTargetPosition=Vector3.zero;
		float attackRange = 0.0f;
		float targetDistance = 0.0f;
		
		if(rangeType == 0){
			attackRange = 0.05f;
		}else if(rangeType ==1){
			attackRange = 0.2f;
		}else if(rangeType ==2){
			attackRange = 0.3f;
		}else if(rangeType ==3){
			attackRange = 0.4f;
		}else if(rangeType ==4){
			attackRange = 10.0f;
		}
		
		for(int i =0; i < fieldManager_.playerList_.Count; ++i){
			if(fieldManager_.playerList_[i] == null) continue;
			
			// checkType 0 keeps living units, 1 keeps defeated ones, and 2 drops the unit in the
			// selected slot. Any other value applies no filter.
			if(checkType == 0){
				if(fieldManager_.playerList_[i].unitInfo_.troopsPoint_ <= 0) continue;
			}else if(checkType == 1){
				if(fieldManager_.playerList_[i].unitInfo_.troopsPoint_ > 0) continue;
			}else if(checkType == 2){
				if(fieldManager_.playerList_[i].index_==fieldManager_.fieldUIManager_.selectedUnitSlotIndex_) continue;
			}
			
			tempTargetPosition = fieldManager_.playerList_[i].myTransform_.position;
			
			targetDistance = Vector3.Distance(tempTargetPosition, myPosition);
			if(attackRange >= targetDistance){
				unitComponentList.Add(fieldManager_.playerList_[i]);
			}
		}
		
		return unitComponentList;
	}
	
	/// <summary>
	/// Same radius table and filters as GetPlayerInMySkillRange, except checkType 2 drops the enemy
	/// whose index_ is 0.
	/// </summary>
	public List<UnitControl> GetEnemyInMySkillRange(Vector3 myPosition,int rangeType,int checkType) {
		List<UnitControl> unitComponentList = new List<UnitControl>();
		Vector3 tempTargetPosition=Vector3.zero;
		float attackRange = 0.0f;
		float targetDistance = 0.0f;
		
		if(rangeType == 0){
			attackRange = 0.05f;
		}else if(rangeType ==1){
			attackRange = 0.2f;
		}else if(rangeType ==2){
			attackRange = 0.3f;
		}else if(rangeType ==3){
			attackRange = 0.4f;
		}else if(rangeType ==4){
			attackRange = 10.0f;
		}
		
		for(int i =0; i < fieldManager_.enemyList_.Count; ++i){
			if(fieldManager_.enemyList_[i] == null) continue;
			
			if(checkType == 0){
				if(fieldManager_.enemyList_[i].unitInfo_.troopsPoint_ <= 0) continue;
			}else if(checkType == 1){
				if(fieldManager_.enemyList_[i].unitInfo_.troopsPoint_ > 0) continue;
			}else if(checkType == 2){
				if(fieldManager_.enemyList_[i].index_==0) continue;
			}
			
			tempTargetPosition = fieldManager_.enemyList_[i].myTransform_.position;
			
			targetDistance = Vector3.Distance(tempTargetPosition, myPosition);
			if(attackRange >= targetDistance){
				unitComponentList.Add(fieldManager_.enemyList_[i]);
			}
		}
		
		return unitComponentList;
	}
	
	/// <summary>
	/// Here rangeType 0 means radius 0, not 0.05. Buildings with buildingHP_ &lt;= 0 are skipped,
	/// and entries are not null-checked.
	/// </summary>
	public List<BuildingControl> GetEnemyBuildingInMySkillRange(Vector3 myPosition,int rangeType) {
		List<BuildingControl> buildingComponentList = new List<BuildingControl>();
		Vector3 tempTargetPosition=Vector3.zero;
		float attackRange = 0.0f;
		float targetDistance = 0.0f;
		
		if(rangeType == 0){
			attackRange = 0.0f;
		}else if(rangeType ==1){
			attackRange = 0.2f;
		}else if(rangeType ==2){
			attackRange = 0.3f;
		}else if(rangeType ==3){
			attackRange = 0.4f;
		}else if(rangeType ==4){
			attackRange = 10.0f;
		}

		for(int i =0; i < fieldManager_.enemyBuildingList_.Count; ++i){
			
			if(fieldManager_.enemyBuildingList_[i].buildingHP_ <= 0) continue;
			
			
			tempTargetPosition = fieldManager_.enemyBuildingList_[i].myTransform_.position;
			
			targetDistance = Vector3.Distance(tempTargetPosition, myPosition);
			if(attackRange >= targetDistance){
				buildingComponentList.Add(fieldManager_.enemyBuildingList_[i]);
			}
		}
		
		return buildingComponentList;
	}


	/// <summary>
	/// Returns the first match in list order, not the nearest. A non-negative targetEnemyIndex
	/// accepts only that unit, and a non-negative targetBuildingIndex skips the unit scan and
	/// accepts only the building with that positionIndex_. Buildings are scanned only when
	/// bCheckBuilding is true and no enemy index is given. Returns null when nothing is in range.
	/// </summary>
	public GameObject GetEnemyInMyAttackRange(Transform myTransform, float attackRange, bool bCheckBuilding, int targetEnemyIndex, int targetBuildingIndex) {

		if (targetBuildingIndex < 0) {
			foreach (UnitControl unitComponent in fieldManager_.enemyList_) {
				if (unitComponent == null) continue;
				if(unitComponent.unitInfo_.troopsPoint_ <= 0 ||  !unitComponent.unitInfo_.bInSight_) continue;

				Vector3 enemyPosition = unitComponent.myTransform_.position;
				float targetDistance = Vector3.Distance(enemyPosition, myTransform.position);
				if (attackRange >= targetDistance) {
					if (targetEnemyIndex >= 0) {
						if (unitComponent.index_ == targetEnemyIndex) {
							return unitComponent.gameObject;
						}
					} else {
						return unitComponent.gameObject;
					}
				}
			}
		}

		if (bCheckBuilding && targetEnemyIndex<0) {
			foreach (BuildingControl buildingControl in fieldManager_.enemyBuildingList_) {
				
				if (buildingControl.buildingHP_ <= 0 || !buildingControl.bInSight_) {
					continue;
				}
				
				Vector3 enemyPosition = buildingControl.myTransform_.position;
				float targetDistance = Vector3.Distance(enemyPosition, myTransform.position);
				if (attackRange >= targetDistance) {
					if (targetBuildingIndex >= 0) {
						if (buildingControl.positionIndex_ == targetBuildingIndex) {
							return buildingControl.gameObject;
						}
					} else {
						return buildingControl.gameObject;
					}
				}
			}
		}
		
		return null;
	}

	public GameObject GetPlayerInMyAttackRange(Transform myTransform,int targetIndex, float attackRange, bool bCheckBuilding) {

		// The preferred target is tested by distance alone, with no null, troop, sight or
		// invulnerability check, before the general scan.
		if (targetIndex >= 0) {
			Vector3 playerPosition = fieldManager_.playerList_[targetIndex].myTransform_.position;
			float targetDistance = Vector3.Distance(playerPosition, myTransform.position);
			if (attackRange >= targetDistance) {
				return fieldManager_.playerList_[targetIndex].gameObject;
			}
		}
		
		foreach (UnitControl unitComponent in fieldManager_.playerList_) {
			if (unitComponent == null) continue;
			if(unitComponent.unitInfo_.troopsPoint_ <= 0 ||  !unitComponent.unitInfo_.bInSight_) continue;
			// Units with either of these skill flags set are never picked by the general scan.
			if (unitComponent.bSkillBuildUpAllNoDemage_ || unitComponent.bSkillDefenseAllNoDemage_) continue;
			
			Vector3 playerPosition = unitComponent.myTransform_.position;
			float targetDistance = Vector3.Distance(playerPosition, myTransform.position);
			if (attackRange >= targetDistance) {
				return unitComponent.gameObject;
			}
		}
		
		if (bCheckBuilding) {
			foreach (BuildingControl buildingControl in fieldManager_.playerBuildingList_) {

				if (buildingControl.buildingHP_ <= 0 || !buildingControl.bInSight_) {
					continue;
				}

				Vector3 playerPosition = buildingControl.myTransform_.position;
				float targetDistance = Vector3.Distance(playerPosition, myTransform.position);
				if (attackRange >= targetDistance) {
					return buildingControl.gameObject;
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Draws supply from the first base of that side whose supplyRange_ covers the unit and that
	/// has stock left, and returns the amount granted. For example, with stock 30, a request of 50
	/// returns 30 and leaves 0, and a request of 20 returns 20 and leaves 10. Returns 0 if no base
	/// qualifies.
	/// </summary>
	public int GetSupplyPointFromBaseInRange(Transform myTransform, bool bPlayer, int supplyPoint) {
		
		int supplyResult = 0;

		if (bPlayer) {
			foreach (BuildingControl buildingControl in fieldManager_.playerBuildingList_) {
				if(buildingControl.buildingType_ != GlobalScript.BUILDING_TYPE_Base) continue;
				Vector3 enemyPosition = buildingControl.myTransform_.position;
				float targetDistance = Vector3.Distance(enemyPosition, myTransform.position);
				// On the player side a base must also have buildingHP_ > 0. The enemy branch below
				// does not test hit points.
				if (buildingControl.supplyRange_ >= targetDistance && buildingControl.supplyPoint_>0 && buildingControl.buildingHP_>0) {
					if(supplyPoint > buildingControl.supplyPoint_) {
						supplyResult = buildingControl.supplyPoint_;
						buildingControl.supplyPoint_ = 0;
						buildingControl.SetSupply();
						return supplyResult;
					} else {
						buildingControl.supplyPoint_ -= supplyPoint;
						buildingControl.SetSupply();
						return supplyPoint;
					}
				}
			}
		} else {
			foreach (BuildingControl buildingControl in fieldManager_.enemyBuildingList_) {
				if(buildingControl.buildingType_ != GlobalScript.BUILDING_TYPE_Base) continue;
				Vector3 enemyPosition = buildingControl.myTransform_.position;
				float targetDistance = Vector3.Distance(enemyPosition, myTransform.position);
				if (buildingControl.supplyRange_ >= targetDistance && buildingControl.supplyPoint_>0) {
					if(supplyPoint > buildingControl.supplyPoint_) {
						supplyResult = buildingControl.supplyPoint_;
						buildingControl.supplyPoint_ = 0;
						buildingControl.SetSupply();
						return supplyResult;
					} else {
						buildingControl.supplyPoint_ -= supplyPoint;
						buildingControl.SetSupply();
						return supplyPoint;
					}
				}
			}
		}
		
		return supplyResult;
	}

	public BuildingControl GetEnemyBaseInMinDistance(Transform myTransform) {
		// Starting at 1000 means a base at distance 1000 or more is never chosen.
		float minDistance = 1000f;
		int minIndex = -1;
		// index counts every list entry, skipped ones included, so minIndex points back into
		// enemyBuildingList_.
		int index = 0;
		foreach (BuildingControl buildingControl in fieldManager_.enemyBuildingList_) {
			if(buildingControl.buildingHP_ <= 0){
				index ++;
				continue;
			}

			if(buildingControl.buildingType_ != GlobalScript.BUILDING_TYPE_Base){
				index++;
				continue;
			}

			Vector3 enemyPosition = buildingControl.myTransform_.position;
			float targetDistance = Vector3.Distance(enemyPosition, myTransform.position);
			if(buildingControl.supplyPoint_ >0 && minDistance > targetDistance){
				minDistance = targetDistance;
				minIndex = index;
			}
			index++;
		}
		
		if (fieldManager_.enemyBuildingList_.Count < 0) return null;

		if (minIndex >= 0) {
			return fieldManager_.enemyBuildingList_[minIndex];
		}
		
		return null;
	}

	/// <summary>
	/// Returns the first living player base whose attackRange_ is smaller than its distance to
	/// myTransform, that is, one the unit is outside of. Returns null if there is none.
	/// </summary>
	public BuildingControl GetPlayerBaseInMinDistanceAndForDefense(Transform myTransform) {

		int index = 0;
		foreach (BuildingControl buildingControl in fieldManager_.playerBuildingList_) {
			if(buildingControl.buildingHP_ <= 0){
				index ++;
				continue;
			}

			if(buildingControl.buildingType_ != GlobalScript.BUILDING_TYPE_Base){
				index++;
				continue;
			}
			
			Vector3 enemyPosition = buildingControl.myTransform_.position;
			float targetDistance = Vector3.Distance(enemyPosition, myTransform.position);
			if(fieldManager_.playerBuildingList_[index].attackRange_ <targetDistance){
				return fieldManager_.playerBuildingList_[index];
			}
			index++;
		}
		
		return null;
	}

	/// <summary>
	/// Returns the nearest living player base with supply left. It returns null as soon as any
	/// living base has the unit strictly inside its supplyRange_, even if a nearer candidate was
	/// already recorded.
	/// </summary>
	public BuildingControl GetPlayerBaseInMinDistanceAndHaveSupply(Transform myTransform){

		float minDistance = 1000f;
		int minIndex = -1;
		int index = 0;
		foreach (BuildingControl buildingControl in fieldManager_.playerBuildingList_) {
			if(buildingControl.buildingHP_ <= 0){
				index ++;
				continue;
			}
			
			if(buildingControl.buildingType_ != GlobalScript.BUILDING_TYPE_Base){
				index++;
				continue;
			}
			
			Vector3 enemyPosition = buildingControl.myTransform_.position;
			float targetDistance = Vector3.Distance(enemyPosition, myTransform.position);
			if(buildingControl.supplyPoint_ >0 && minDistance > targetDistance){
				minDistance = targetDistance;
				minIndex = index;
			}
			index++;
			if(buildingControl.supplyRange_ > targetDistance){
				return null;
			}
		}
		
		if (fieldManager_.playerBuildingList_.Count < 0) return null;
		
		if (minIndex >= 0) {
			return fieldManager_.playerBuildingList_[minIndex];
		}
		
		return null;
	}

	/// <summary>
	/// Nearest living, in-sight enemy, ignoring any farther than 1000. index counts skipped
	/// entries, so it stays aligned with enemyList_.
	/// </summary>
	public UnitControl GetEnemyInMinDistanceAndInSight(Transform myTransform) {
		float minDistance = 1000f;
		int minIndex = -1;
		int index = 0;
		foreach (UnitControl unitComponent in fieldManager_.enemyList_) {
			if (unitComponent == null) {
				index++;
				continue;
			}
			if (unitComponent.unitInfo_.troopsPoint_ <= 0) {
				index++;
				continue;
			}

			if(!unitComponent.unitInfo_.bInSight_) {
				index++;
				continue;
			}
			
			Vector3 enemyPosition = unitComponent.myTransform_.position;
			float targetDistance = Vector3.Distance(enemyPosition, myTransform.position);
			if(minDistance > targetDistance){
				minDistance = targetDistance;
				minIndex = index;
			}
			index++;
		}
		
		if (minIndex >= 0) {
			return fieldManager_.enemyList_[minIndex];
		}
		
		return null;
	}

	/// <summary>
	/// Returns 0 when nothing blocks the way, otherwise 1 or 2 from GetByPassDirection for the
	/// first obstacle found. Obstacles are checked in this order: enemy buildings, player
	/// buildings, stationary living enemy units, stationary living player units. An obstacle counts
	/// only if it is within its byPassRange_ and not behind the unit, meaning the dot product with
	/// forward is &gt;= 0. enemyIndex and playerIndex let the caller exclude itself, and -1
	/// excludes none.
	/// </summary>
	public int CheckByPassBuilding(Transform myTransform, int enemyIndex, int playerIndex) {

		foreach (BuildingControl buildingControl in fieldManager_.enemyBuildingList_) {
			Vector3 enemyPosition = buildingControl.myTransform_.position;
			float targetDistance = Vector3.Distance(enemyPosition, myTransform.position);
			if(buildingControl.byPassRange_ >= targetDistance){
				Vector3 dirVector = buildingControl.transform.position - myTransform.position;
				if(Vector3.Dot(myTransform.forward, dirVector)>=0.0f){
					return GetByPassDirection(myTransform.forward,dirVector,myTransform.up);
				}
			}
		}
		foreach (BuildingControl buildingControl in fieldManager_.playerBuildingList_) {
			Vector3 enemyPosition = buildingControl.myTransform_.position;
			float targetDistance = Vector3.Distance(enemyPosition, myTransform.position);
			if(buildingControl.byPassRange_ >= targetDistance){
				Vector3 dirVector = buildingControl.transform.position - myTransform.position;
				if(Vector3.Dot(myTransform.forward, dirVector)>=0.0f){
					return GetByPassDirection(myTransform.forward,dirVector,myTransform.up);
				}
			}
		}


		int index = 0;
		foreach (UnitControl unitComponent in fieldManager_.enemyList_) {
			if (enemyIndex == index) {
				index++;
				continue;
			}
			if (unitComponent == null) {
				index++;
				continue;
			}

			// For enemies, standing still is read from the UnitSteeringBehaviorsControl
			// component's moveSpeed_. Player units below use UnitControl.moveSpeed_.
			UnitSteeringBehaviorsControl moveControl = unitComponent.gameObject.GetComponent<UnitSteeringBehaviorsControl>();

			Vector3 enemyPosition = unitComponent.myTransform_.position;
			float targetDistance = Vector3.Distance(enemyPosition, myTransform.position);
			
			if(unitComponent.byPassRange_ >= targetDistance && unitComponent.unitInfo_.troopsPoint_ > 0 && moveControl.moveSpeed_==0){
				Vector3 dirVector = unitComponent.myTransform_.position - myTransform.position;
				if(Vector3.Dot(myTransform.forward, dirVector)>=0.0f){
					return GetByPassDirection(myTransform.forward,dirVector,myTransform.up);
				}
			}
			index++;
		}

		index = 0;
		foreach (UnitControl unitComponent in fieldManager_.playerList_) {
			if (playerIndex == index) {
				index++;
				continue;
			}
			if (unitComponent == null) {
				index++;
				continue;
			}
			
			Vector3 enemyPosition = unitComponent.myTransform_.position;
			float targetDistance = Vector3.Distance(enemyPosition, myTransform.position);
			if(unitComponent.byPassRange_ >= targetDistance && unitComponent.unitInfo_.troopsPoint_ > 0 && unitComponent.moveSpeed_==0){
				Vector3 dirVector = unitComponent.myTransform_.position - myTransform.position;
				if(Vector3.Dot(myTransform.forward, dirVector)>=0.0f){
					return GetByPassDirection(myTransform.forward,dirVector,myTransform.up);
				}
			}
			index++;
		}

		return 0;
	}

	/// <summary>
	/// The sign of (fwd × dir)·up tells which side of the heading the target lies on. For example,
	/// fwd (0,0,1), dir (0.3,0,0.5) and up (0,1,0) give cross (0,0.3,0), dot 0.3, result 1, and
	/// vectorCrossDistance_ 0.3. A target to the left gives a negative dot and 2. A target dead
	/// ahead gives 0 and 1.
	/// </summary>
	private int GetByPassDirection(Vector3 myFwd, Vector3 targetDir,Vector3 myUp){
		Vector3 crossResult  = Vector3.Cross(myFwd,targetDir);
		float testDot = Vector3.Dot(crossResult, myUp);
		vectorCrossDistance_ = Mathf.Abs(testDot);
		
		if(testDot >= 0.0f){
			return 1;
		} else if (testDot < 0.0f){
			return 2;
		} else {
			return 1;
		}
	}

	/// <summary>
	/// bTargetFind is needed because minIndex starts at 0, which is a valid list index. Without it,
	/// the first entry would be returned when nothing lies within checkRange.
	/// </summary>
	private UnitControl GetPlayerClosetTouchPosition(Vector3 touchPosition, float checkRange) {
		
		float minDistance = 1000f;
		int minIndex = 0;
		bool bTargetFind = false;
		int index = 0;
		foreach (UnitControl unitComponent in fieldManager_.playerList_) {
			if (unitComponent == null) {
				index++;
				continue;
			}
			if (unitComponent.unitInfo_.troopsPoint_ <= 0) {
				index++;
				continue;
			}
			
			Vector3 playerPosition = unitComponent.myTransform_.position;
			float targetDistance = Vector3.Distance(playerPosition, touchPosition);
			if (checkRange >= targetDistance) {
				bTargetFind = true;
				if(minDistance > targetDistance){
					minDistance = targetDistance;
					minIndex = index;
				}
			}
			index++;
		}
		
		if (bTargetFind) {
			return fieldManager_.playerList_[minIndex];
		}
		
		return null;
	}

	/// <summary>
	/// Does nothing when auto play is off. Otherwise auto play is suspended and turned back on
	/// after 3 seconds.
	/// </summary>
	public void RestartAutoAI() {
		if (isAutoPlay_) {
			isAutoPlay_ = false;
			// Invoke finds the method by name, so renaming StartAutoAI silently breaks the
			// restart.
			Invoke("StartAutoAI",3.0f);
		}
	}

	private void StartAutoAI() {
		isAutoPlay_ = true;
	}

}
