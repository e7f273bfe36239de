/*
 * Shows a damage or heal number built from up to seven digit sprites. The number pops in enlarged
 * and shrinks back to the requested size. SetDemageText picks how many sprites to show from the
 * value's size and places them centred around x = 0. It then gives each slot one digit sprite and
 * a colour, activates the object and schedules DestroyMe half a second later. FixedUpdate eases
 * the local scale toward targetScale_ on both axes each physics step. DestroyMe only deactivates
 * the object, so another SetDemageText call can show the same instance again.
 */
using UnityEngine;

public class DemageTextControl : MonoBehaviour {

	/// <summary>
	/// Digit slots ordered from the ones digit upward, so index 0 is the rightmost digit.
	/// SetDemageText touches indices 0 to 6, so at least seven entries are needed.
	/// </summary>
	public tk2dSprite[] numberImgaes_;
	/// <summary>
	/// Assigned in Awake from this object's own transform, which replaces any value set in the
	/// inspector.
	/// </summary>
	public Transform myTransform_;

	/// <summary>
	/// Set from scale.x on each show; FixedUpdate eases both the x and the y scale toward this one
	/// value.
	/// </summary>
	private float targetScale_;
	private Vector3 currentScale_;
	
	/// <summary>
	/// Running velocities that Mathf.SmoothDamp reads and updates on each call; they are not reset
	/// between shows.
	/// </summary>
	private float xVelocity_;
	private float yVelocity_;
	/// <summary>
	/// Smoothing times for the x and y axes. SetDemageText sets them to 0.05 and 0.15 for critical
	/// hits and to 0.1 and 0.1 otherwise.
	/// </summary>
	private float smoothTime1_ = 0.1F;
	private float smoothTime2_ = 0.1F;

	/// <summary>
	/// Thirteen slots 10 units apart, from -60 to 60. Digits use every other slot, so neighbouring
	/// digits sit 20 apart. Odd digit counts use slots centred on 0 (3 digits at -20, 0 and 20),
	/// and even counts are shifted by 10 (2 digits at -10 and 10).
	/// </summary>
	private Vector3 numberPosition1_ = new Vector3 (-60.0f, 0.0f, 0.0f);
	private Vector3 numberPosition2_ = new Vector3 (-50.0f, 0.0f, 0.0f);
	private Vector3 numberPosition3_ = new Vector3 (-40.0f, 0.0f, 0.0f);
	private Vector3 numberPosition4_ = new Vector3 (-30.0f, 0.0f, 0.0f);
	private Vector3 numberPosition5_ = new Vector3 (-20.0f, 0.0f, 0.0f);
	private Vector3 numberPosition6_ = new Vector3 (-10.0f, 0.0f, 0.0f);
	private Vector3 numberPosition7_ = new Vector3 (0.0f, 0.0f, 0.0f);
	private Vector3 numberPosition8_ = new Vector3 (10.0f, 0.0f, 0.0f);
	private Vector3 numberPosition9_ = new Vector3 (20.0f, 0.0f, 0.0f);
	private Vector3 numberPosition10_ = new Vector3 (30.0f, 0.0f, 0.0f);
	private Vector3 numberPosition11_ = new Vector3 (40.0f, 0.0f, 0.0f);
	private Vector3 numberPosition12_ = new Vector3 (50.0f, 0.0f, 0.0f);
	private Vector3 numberPosition13_ = new Vector3 (60.0f, 0.0f, 0.0f);

	// Use this for initialization
	void Awake () 
	{
		myTransform_ = transform;
	}
	
	void FixedUpdate()
	{
		// Each axis starts from the transform's current scale, so the enlarged scale set in
		// SetDemageText shrinks toward targetScale_ over roughly its smoothing time. Inside
		// FixedUpdate, Time.deltaTime (SmoothDamp's default step) equals the fixed time step.
		currentScale_.x = Mathf.SmoothDamp(myTransform_.localScale.x, targetScale_, ref xVelocity_, smoothTime1_);
		currentScale_.y = Mathf.SmoothDamp(myTransform_.localScale.y, targetScale_, ref yVelocity_, smoothTime2_);

		myTransform_.localScale = currentScale_;
	}

	/// <summary>
	/// bDown and bPlayer together choose the colour scheme. bCritical only changes the pop-in
	/// scaling, and scale sets the final size the number settles at.
	/// </summary>
	public void SetDemageText (bool bPlayer, bool bCritical, int demage, bool bDown, Vector3 scale)
	{
		targetScale_ = scale.x;

		// A critical hit starts four times as wide but at normal height, and its x settles faster
		// than its y. A normal hit starts doubled on both axes. With scale (1,1,1), a critical hit
		// starts at (4,1,1) and only shrinks sideways, while a normal hit starts at (2,2,1).
		if( bCritical )
		{
			smoothTime1_ = 0.05F;
			smoothTime2_ = 0.15F;
			
			scale.x = scale.x*4;
		}
		else
		{
			smoothTime1_ = 0.1F;
			smoothTime2_ = 0.1F;
			
			scale.x = scale.x*2;
			scale.y = scale.y*2;
		}

		// Applied at once so that the first FixedUpdate eases from the enlarged size.
		myTransform_.localScale = scale;
		
		int numberCount = 1;
		
		// Each branch shows as many sprites as the decimal value has digits, hides the rest and
		// positions the shown ones. For example, 345 falls in the 100 to 999 branch: it shows
		// indices 0 to 2 at x = 20, 0 and -20 and sets numberCount to 3.
		if( demage >= 1000000 )
		{
			numberImgaes_[6].gameObject.SetActive(true);
			numberImgaes_[5].gameObject.SetActive(true);
			numberImgaes_[4].gameObject.SetActive(true);
			numberImgaes_[3].gameObject.SetActive(true);
			numberImgaes_[2].gameObject.SetActive(true);
			numberImgaes_[1].gameObject.SetActive(true);
			numberImgaes_[0].gameObject.SetActive(true);
			
			numberImgaes_[0].gameObject.transform.localPosition = numberPosition13_;
			numberImgaes_[1].gameObject.transform.localPosition = numberPosition11_;
			numberImgaes_[2].gameObject.transform.localPosition = numberPosition9_;
			numberImgaes_[3].gameObject.transform.localPosition = numberPosition7_;
			numberImgaes_[4].gameObject.transform.localPosition = numberPosition5_;
			numberImgaes_[5].gameObject.transform.localPosition = numberPosition3_;
			numberImgaes_[6].gameObject.transform.localPosition = numberPosition1_;
			
			numberCount = 7;
		}
		else if( demage < 1000000 && demage >= 100000 )
		{
			numberImgaes_[6].gameObject.SetActive(false);
			numberImgaes_[5].gameObject.SetActive(true);
			numberImgaes_[4].gameObject.SetActive(true);
			numberImgaes_[3].gameObject.SetActive(true);
			numberImgaes_[2].gameObject.SetActive(true);
			numberImgaes_[1].gameObject.SetActive(true);
			numberImgaes_[0].gameObject.SetActive(true);
			
			numberImgaes_[0].gameObject.transform.localPosition = numberPosition12_;
			numberImgaes_[1].gameObject.transform.localPosition = numberPosition10_;
			numberImgaes_[2].gameObject.transform.localPosition = numberPosition8_;
			numberImgaes_[3].gameObject.transform.localPosition = numberPosition6_;
			numberImgaes_[4].gameObject.transform.localPosition = numberPosition4_;
			numberImgaes_[5].gameObject.transform.localPosition = numberPosition2_;
			
			numberCount = 6;
		}
		else if( demage < 100000 && demage >= 10000 )
		{
			numberImgaes_[6].gameObject.SetActive(false);
			numberImgaes_[5].gameObject.SetActive(false);
			numberImgaes_[4].gameObject.SetActive(true);
			numberImgaes_[3].gameObject.SetActive(true);
			numberImgaes_[2].gameObject.SetActive(true);
			numberImgaes_[1].gameObject.SetActive(true);
			numberImgaes_[0].gameObject.SetActive(true);
			
			numberImgaes_[0].gameObject.transform.localPosition = numberPosition11_;
			numberImgaes_[1].gameObject.transform.localPosition = numberPosition9_;
			numberImgaes_[2].gameObject.transform.localPosition = numberPosition7_;
			numberImgaes_[3].gameObject.transform.localPosition = numberPosition5_;
			numberImgaes_[4].gameObject.transform.localPosition = numberPosition3_;
			
			numberCount = 5;
		}
		else if( demage < 10000 && demage >= 1000 )
		{
			numberImgaes_[6].gameObject.SetActive(false);
			numberImgaes_[5].gameObject.SetActive(false);
			numberImgaes_[4].gameObject.SetActive(false);
			numberImgaes_[3].gameObject.SetActive(true);
			numberImgaes_[2].gameObject.SetActive(true);
			numberImgaes_[1].gameObject.SetActive(true);
			numberImgaes_[0].gameObject.SetActive(true);
			
			numberImgaes_[0].gameObject.transform.localPosition = numberPosition10_;
			numberImgaes_[1].gameObject.transform.localPosition = numberPosition8_;
			numberImgaes_[2].gameObject.transform.localPosition = numberPosition6_;
			numberImgaes_[3].gameObject.transform.localPosition = numberPosition4_;
			
			numberCount = 4;
		}
		else if( demage < 1000 && demage >= 100)
		{
			numberImgaes_[6].gameObject.SetActive(false);
			numberImgaes_[5].gameObject.SetActive(false);
			numberImgaes_[4].gameObject.SetActive(false);
			numberImgaes_[3].gameObject.SetActive(false);
			numberImgaes_[2].gameObject.SetActive(true);
			numberImgaes_[1].gameObject.SetActive(true);
			numberImgaes_[0].gameObject.SetActive(true);
			
			numberImgaes_[0].gameObject.transform.localPosition = numberPosition9_;
			numberImgaes_[1].gameObject.transform.localPosition = numberPosition7_;
			numberImgaes_[2].gameObject.transform.localPosition = numberPosition5_;
			
			numberCount = 3;
		}
		else if( demage < 100 && demage >= 10)
		{
			numberImgaes_[6].gameObject.SetActive(false);
			numberImgaes_[5].gameObject.SetActive(false);
			numberImgaes_[4].gameObject.SetActive(false);
			numberImgaes_[3].gameObject.SetActive(false);
			numberImgaes_[2].gameObject.SetActive(false);
			numberImgaes_[1].gameObject.SetActive(true);
			numberImgaes_[0].gameObject.SetActive(true);
			
			numberImgaes_[0].gameObject.transform.localPosition = numberPosition8_;
			numberImgaes_[1].gameObject.transform.localPosition = numberPosition6_;
			
			numberCount = 2;
		}
		else
		{
			// Values below 10, negative ones included, show a single sprite centred at x = 0.
			numberImgaes_[6].gameObject.SetActive(false);
			numberImgaes_[5].gameObject.SetActive(false);
			numberImgaes_[4].gameObject.SetActive(false);
			numberImgaes_[3].gameObject.SetActive(false);
			numberImgaes_[2].gameObject.SetActive(false);
			numberImgaes_[1].gameObject.SetActive(false);
			numberImgaes_[0].gameObject.SetActive(true);
			
			numberImgaes_[0].gameObject.transform.localPosition = numberPosition7_;
			
			numberCount = 1;
		}

		string demageStr = demage.ToString();
		string numberStr = string.Empty;
		
		// bDown with bPlayer uses plain digit sprites tinted red. bDown without bPlayer uses the
		// Yellow_ sprites tinted yellow. Otherwise plain sprites are tinted green.
		if( bDown )
		{
			if( bPlayer )
			{
				for( int count = 0 ; count < numberCount ; count++ )
				{
					// Slot count takes character Length-1-count, so digits are read from the end.
					// For 345, slot 0 gets '5', slot 1 gets '4' and slot 2 gets '3'.
					string number_str = demageStr.Substring(demageStr.Length - 1 - count, 1);
					
					if( number_str.CompareTo("0") == 0 )
					{
						numberStr = "0";
					}
					else if( number_str.CompareTo("1") == 0 )
					{
						numberStr = "1";
					}
					else if( number_str.CompareTo("2") == 0 )
					{
						numberStr = "2";
					}
					else if( number_str.CompareTo("3") == 0 )
					{
						numberStr = "3";
					}
					else if( number_str.CompareTo("4") == 0 )
					{
						numberStr = "4";
					}
					else if( number_str.CompareTo("5") == 0 )
					{
						numberStr = "5";
					}
					else if( number_str.CompareTo("6") == 0 )
					{
						numberStr = "6";
					}
					else if( number_str.CompareTo("7") == 0 )
					{
						numberStr = "7";
					}
					else if( number_str.CompareTo("8") == 0 )
					{
						numberStr = "8";
					}
					else if( number_str.CompareTo("9") == 0 )
					{
						numberStr = "9";
					}
					
					numberImgaes_[count].SetSprite(numberStr);
					numberImgaes_[count].color = Color.red;
				}
			}
			else
			{
				for( int count = 0 ; count < numberCount ; count++ )
				{
					string number_str = demageStr.Substring(demageStr.Length - 1 - count, 1);
					
					if( number_str.CompareTo("0") == 0 )
					{
						numberStr = "Yellow_0";
					}
					else if( number_str.CompareTo("1") == 0 )
					{
						numberStr = "Yellow_1";
					}
					else if( number_str.CompareTo("2") == 0 )
					{
						numberStr = "Yellow_2";
					}
					else if( number_str.CompareTo("3") == 0 )
					{
						numberStr = "Yellow_3";
					}
					else if( number_str.CompareTo("4") == 0 )
					{
						numberStr = "Yellow_4";
					}
					else if( number_str.CompareTo("5") == 0 )
					{
						numberStr = "Yellow_5";
					}
					else if( number_str.CompareTo("6") == 0 )
					{
						numberStr = "Yellow_6";
					}
					else if( number_str.CompareTo("7") == 0 )
					{
						numberStr = "Yellow_7";
					}
					else if( number_str.CompareTo("8") == 0 )
					{
						numberStr = "Yellow_8";
					}
					else if( number_str.CompareTo("9") == 0 )
					{
						numberStr = "Yellow_9";
					}
					
					numberImgaes_[count].SetSprite(numberStr);
					numberImgaes_[count].color = Color.yellow;
				}
			}
		}
		else
		{
			for( int count = 0 ; count < numberCount ; count++ )
			{
				string number_str = demageStr.Substring(demageStr.Length - 1 - count, 1);
				
				if( number_str.CompareTo("0") == 0 )
				{
					numberStr = "0";
				}
				else if( number_str.CompareTo("1") == 0 )
				{
					numberStr = "1";
				}
				else if( number_str.CompareTo("2") == 0 )
				{
					numberStr = "2";
				}
				else if( number_str.CompareTo("3") == 0 )
				{
					numberStr = "3";
				}
				else if( number_str.CompareTo("4") == 0 )
				{
					numberStr = "4";
				}
				else if( number_str.CompareTo("5") == 0 )
				{
					numberStr = "5";
				}
				else if( number_str.CompareTo("6") == 0 )
				{
					numberStr = "6";
				}
				else if( number_str.CompareTo("7") == 0 )
				{
					numberStr = "7";
				}
				else if( number_str.CompareTo("8") == 0 )
				{
					numberStr = "8";
				}
				else if( number_str.CompareTo("9") == 0 )
				{
					numberStr = "9";
				}
				
				numberImgaes_[count].SetSprite(numberStr);
				numberImgaes_[count].color = Color.green;
			}
		}

		// With bDown set, a value of 10000000 or more has more digits than there are slots. All
		// seven slots, which the earlier loop filled from the lowest seven digits, are overwritten
		// with 9, so the number reads 9999999.
		if( (demage >= 10000000) && bDown )
		{
			if( bPlayer )
			{
				for( int count = 0 ; count < 7 ; count++)
				{
					numberImgaes_[count].SetSprite("9");
					numberImgaes_[count].color = Color.red;
				}
			}
			else
			{
				for( int count = 0 ; count < 7 ; count++)
				{
					numberImgaes_[count].SetSprite("Yellow_9");
					numberImgaes_[count].color = Color.yellow;
				}
			}
		}

		// Activation follows the sprite setup; the 0.5 second timer runs DestroyMe by name.
		gameObject.SetActive(true);
		Invoke("DestroyMe", 0.5f);
	}

	public void DestroyMe()
	{
		// CancelInvoke drops every pending Invoke on this component, so if DestroyMe is called
		// directly, the scheduled call does not fire later.
		CancelInvoke();
		gameObject.SetActive(false);
	}
}
