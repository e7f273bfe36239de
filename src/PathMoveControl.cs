using UnityEngine;

/// <summary>
/// A flying arrow (or stone). The caller sets rootPosition_, targetPosition_, moveTime_ and
/// delayTime_, then Create places it at the root and flies it along an arc to the target in
/// moveTime_ seconds, nose first. delayTime_ seconds after Create it goes away: destroyed when
/// bDestroy_ (a one-off copy), else hidden for reuse (a pooled arrow). The trail is switched on
/// only after the arrow is placed, so a reused arrow draws no streak from where it last landed.
/// </summary>
public class PathMoveControl : MonoBehaviour {

	public Vector3 rootPosition_;
	public Vector3 targetPosition_;
	public float moveTime_;
	public float delayTime_;
	public bool bDestroy_;
	public Renderer trailControl_;

	// Height of the arc's top, as a share of the flight distance.
	private const float ARC_HEIGHT_FACTOR = 0.2f;

	private Transform myTransform_;
	private float moveTimer_;
	private bool bMove_;

	void Awake()
	{
		myTransform_ = transform;
		bMove_ = false;
	}

	public void Create()
	{
		CancelInvoke("EndPath");

		moveTimer_ = 0.0f;
		bMove_ = true;

		myTransform_.position = rootPosition_;
		myTransform_.LookAt(targetPosition_);

		trailControl_.enabled = true;

		Invoke("EndPath", delayTime_);
	}

	void Update()
	{
		if (bMove_ == false)
		{
			return;
		}

		moveTimer_ += Time.deltaTime;

		float rate = 1.0f;
		if (moveTime_ > 0.0f)
		{
			rate = Mathf.Clamp01(moveTimer_ / moveTime_);
		}

		Vector3 position = GetPathPosition(rate);
		// Faces along the path: toward the next point while flying, toward the target at the end.
		Vector3 forward = GetPathPosition(Mathf.Clamp01(rate + 0.01f)) - position;
		if (forward.sqrMagnitude > 0.0f)
		{
			myTransform_.rotation = Quaternion.LookRotation(forward);
		}
		myTransform_.position = position;

		// Landed: it stays where it struck until EndPath.
		if (rate >= 1.0f)
		{
			bMove_ = false;
		}
	}

	/// <summary>The point at rate 0..1 of the flight: straight from root to target, raised by a parabola.</summary>
	Vector3 GetPathPosition(float rate)
	{
		Vector3 position = Vector3.Lerp(rootPosition_, targetPosition_, rate);

		Vector3 flat = targetPosition_ - rootPosition_;
		flat.y = 0.0f;
		position.y += flat.magnitude * ARC_HEIGHT_FACTOR * 4.0f * rate * (1.0f - rate);

		return position;
	}

	void EndPath()
	{
		bMove_ = false;

		if (bDestroy_ == true)
		{
			Destroy(gameObject);
		}
		else
		{
			trailControl_.enabled = false;
			gameObject.SetActive(false);
		}
	}
}
