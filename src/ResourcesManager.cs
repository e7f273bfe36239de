using UnityEngine;

/// <summary>
/// The battlefield's pools, made once when the game scene loads: flying arrows (PathMoveControl)
/// and the damage-carrying arrow markers (ArrowControl, tagged "Arrow") for units and buildings,
/// and the damage numbers (DemageTextControl) for units and buildings. Users take pool slots by
/// index (a unit or building owns its slots) or round-robin through the activate counts. When the
/// pools are ready bLoadReady_ is set; GameUIManager takes it (and clears it) to start the main
/// menu.
/// </summary>
public class ResourcesManager : MonoBehaviour {

	// Arrows: six per unit, player units 0..4 then enemy units 5..9 (enemy slots start at 30).
	public const int ARROW_COUNT_PER_UNIT = 6;
	public const int UNIT_COUNT = 10;
	// Nine per building, one building per field position 0..9.
	public const int ARROW_COUNT_PER_BUILDING = 9;
	public const int BUILDING_POSITION_COUNT = 10;
	// Damage numbers are reused in turn; the users wrap their counts at these sizes.
	public const int DEMAGE_TEXT_COUNT_FOR_UNIT = 20;
	public const int DEMAGE_TEXT_COUNT_FOR_BUILDING = 15;

	// Prefabs.
	public GameObject arrowObject_;
	public GameObject arrowControlObject_;
	public GameObject demageTextObject_;

	// The pools, made in Start (not set in the scene).
	[System.NonSerialized] public PathMoveControl[] arrowForUnits_;
	[System.NonSerialized] public GameObject[] arrowControlForUnits_;
	[System.NonSerialized] public PathMoveControl[] arrowForBuildings_;
	[System.NonSerialized] public GameObject[] arrowControlForBuildings_;

	[System.NonSerialized] public DemageTextControl[] demageTextEffectForUnits_;
	[System.NonSerialized] public DemageTextControl[] demageTextEffectForBuildings_;

	public int demageTextEffectActivateCntForUnit_;
	public int demageTextEffectActivateCntForBuilding_;

	public bool bLoadReady_;

	void Awake()
	{
		bLoadReady_ = false;
		demageTextEffectActivateCntForUnit_ = 0;
		demageTextEffectActivateCntForBuilding_ = 0;
	}

	void Start()
	{
		LoadResources();

		bLoadReady_ = true;
	}

	void LoadResources()
	{
		arrowForUnits_ = new PathMoveControl[ARROW_COUNT_PER_UNIT * UNIT_COUNT];
		for (int i = 0; i < arrowForUnits_.Length; i++)
		{
			arrowForUnits_[i] = CreateArrow();
		}

		arrowControlForUnits_ = new GameObject[UNIT_COUNT];
		for (int i = 0; i < arrowControlForUnits_.Length; i++)
		{
			arrowControlForUnits_[i] = CreateArrowControl();
		}

		arrowForBuildings_ = new PathMoveControl[ARROW_COUNT_PER_BUILDING * BUILDING_POSITION_COUNT];
		for (int i = 0; i < arrowForBuildings_.Length; i++)
		{
			arrowForBuildings_[i] = CreateArrow();
		}

		arrowControlForBuildings_ = new GameObject[BUILDING_POSITION_COUNT];
		for (int i = 0; i < arrowControlForBuildings_.Length; i++)
		{
			arrowControlForBuildings_[i] = CreateArrowControl();
		}

		demageTextEffectForUnits_ = new DemageTextControl[DEMAGE_TEXT_COUNT_FOR_UNIT];
		for (int i = 0; i < demageTextEffectForUnits_.Length; i++)
		{
			demageTextEffectForUnits_[i] = CreateDemageText();
		}

		demageTextEffectForBuildings_ = new DemageTextControl[DEMAGE_TEXT_COUNT_FOR_BUILDING];
		for (int i = 0; i < demageTextEffectForBuildings_.Length; i++)
		{
			demageTextEffectForBuildings_[i] = CreateDemageText();
		}
	}

	PathMoveControl CreateArrow()
	{
		GameObject arrow = Instantiate(arrowObject_, Vector3.zero, Quaternion.identity) as GameObject;
		arrow.transform.parent = transform;

		PathMoveControl pathMoveControl = arrow.GetComponent<PathMoveControl>();
		pathMoveControl.bDestroy_ = false;

		arrow.SetActive(false);

		return pathMoveControl;
	}

	GameObject CreateArrowControl()
	{
		GameObject arrowControl = Instantiate(arrowControlObject_, Vector3.zero, Quaternion.identity) as GameObject;
		arrowControl.transform.parent = transform;
		// Units and buildings take a hit from what touches them only when it is tagged "Arrow".
		arrowControl.tag = "Arrow";

		arrowControl.SetActive(false);

		return arrowControl;
	}

	DemageTextControl CreateDemageText()
	{
		GameObject demageText = Instantiate(demageTextObject_, Vector3.zero, Quaternion.identity) as GameObject;
		demageText.transform.parent = transform;

		DemageTextControl demageTextControl = demageText.GetComponent<DemageTextControl>();

		demageText.SetActive(false);

		return demageTextControl;
	}

	/// <summary>
	/// Hides every damage number still showing, when the battle is left.
	/// </summary>
	public void DismissDemageText()
	{
		for (int i = 0; i < demageTextEffectForUnits_.Length; i++)
		{
			demageTextEffectForUnits_[i].DestroyMe();
		}

		for (int i = 0; i < demageTextEffectForBuildings_.Length; i++)
		{
			demageTextEffectForBuildings_[i].DestroyMe();
		}
	}
}
