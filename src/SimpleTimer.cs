using UnityEngine;

/// <summary>
/// Stopwatch component. Start restarts it at zero, GetCurrentTime gives the seconds since then in
/// game time (Time.time, so a zero time scale holds it), and AddTime pushes the start later, so the
/// time read back is smaller by that much: a wait measured against it becomes that much longer.
/// Start is also the engine's first-frame message, so a timer the caller never starts counts from
/// its first frame; one started in the frame it was added is restarted once more at that frame.
/// </summary>
public class SimpleTimer : MonoBehaviour {

	private float startTime_;

	void Awake()
	{
		// Counts from creation until the first Start.
		startTime_ = Time.time;
	}

	public void Start()
	{
		startTime_ = Time.time;
	}

	public void AddTime(float time)
	{
		startTime_ += time;
	}

	public float GetCurrentTime()
	{
		return Time.time - startTime_;
	}
}
