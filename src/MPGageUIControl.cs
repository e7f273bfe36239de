/*
 * Animates an MP slider from empty to full and tells totalMpControl_ when the fill completes.
 */
using UnityEngine;

public class MPGageUIControl : MonoBehaviour {

	public UISlider mpGageSlider_;
	public TotalMpControl totalMpControl_;

	public int index_;

	private float startGageValue_;
	private float endGageValue_;
	private float gageMoveTime_;
	
	public bool bMpStart_;
	
	// Use this for initialization
	void Awake ()
	{
		bMpStart_ = false;
	}

	void FixedUpdate ()
	{
		if( bMpStart_ )
		{
			// Progress grows by 0.15 per second, so a fill from 0 to 1 takes about 6.7 seconds.
			gageMoveTime_ += Time.deltaTime * 0.15f;
			
			if( gageMoveTime_ <= 1.0f )
			{
				float gageValue = Mathf.Lerp( startGageValue_, endGageValue_, gageMoveTime_);
				mpGageSlider_.value = gageValue;
			}
			else
			{
				// Clearing bMpStart_ first makes OnMpGageReady fire once per fill.
				bMpStart_ = false;
				totalMpControl_.OnMpGageReady();
			}
		}
	}
	
	public void StartMpGageBar()
	{
		bMpStart_ = true;
		gageMoveTime_ = 0.0f;
		startGageValue_ = 0.0f;
		endGageValue_ = 1.0f;
	}
	
	public void ResetMpGageBar()
	{
		bMpStart_ = false;
		gageMoveTime_ = 0.0f;
		startGageValue_ = 0.0f;
		endGageValue_ = 0.0f;
		mpGageSlider_.value = 0.0f;
	}
	
	public void FillMpGageBar()
	{
		bMpStart_ = false;
		gageMoveTime_ = 0.0f;
		startGageValue_ = 0.0f;
		endGageValue_ = 0.0f;
		mpGageSlider_.value = 1.0f;
	}
	
	public float GetGageValue()
	{
		return mpGageSlider_.value;
	}
	
	public float GetGageMoveTime()
	{
		return gageMoveTime_;
	}
	
	/// <summary>
	/// Sets only the shown value and the 0-to-1 range. Once SetGageMoveTime restarts the fill, the
	/// next FixedUpdate replaces the value with the one lerped from that move time.
	/// </summary>
	public void SetGageValue( float value )
	{
		mpGageSlider_.value = value;
		startGageValue_ = 0.0f;
		endGageValue_ = 1.0f;
	}
	
	public void SetGageMoveTime( float moveTime )
	{
		bMpStart_ = true;
		gageMoveTime_ = moveTime;
	}
}
