/*
 * Shows a tk2d text mesh damage number that drifts 0.1 units upward and hides itself after one
 * second. SetDemageText writes the text and colour, records the current position as the base and
 * sets the height target. FixedUpdate then eases only the y coordinate toward that target.
 */
using UnityEngine;
using System.Text;

public class DemageTextEffectControl : MonoBehaviour {

	public tk2dTextMesh demageText_;
	public ResourcesManager resourcesManager_;
	public Transform myTransform_;

	private float targetPositionY_;
	/// <summary>
	/// Captured in SetDemageText. FixedUpdate rewrites the whole position from it, so x and z stay
	/// where the text was shown.
	/// </summary>
	private Vector3 targetPosition_;

	private float yVelocity_;
	private float smoothTime_ = 0.3F;

	private StringBuilder stringBuilder_ = new StringBuilder();
	
	// Use this for initialization
	void Awake ()
	{
		myTransform_ = transform;
	}
	
	void FixedUpdate ()
	{
		targetPosition_.y = Mathf.SmoothDamp (myTransform_.position.y, targetPositionY_, ref yVelocity_, smoothTime_);

		myTransform_.position = targetPosition_;
	}

	public void SetDemageText(bool bPlayer, bool bCritical, int demage, bool bDown)
	{
		stringBuilder_.Remove( 0, stringBuilder_.Length );

		if( bDown )
		{
			if( bPlayer )
			{
				stringBuilder_.AppendFormat("{0}", demage);
				// The colour is built in the shared GlobalManager scratch value and then copied
				// into the text mesh, since Color is a struct.
				GlobalManager.Instance.colorValue_g.r = 1.0f;
				GlobalManager.Instance.colorValue_g.g = 0.0f;
				GlobalManager.Instance.colorValue_g.b = 0.0f;
				GlobalManager.Instance.colorValue_g.a = 1.0f;
				demageText_.color = GlobalManager.Instance.colorValue_g;
			}
			else
			{
				stringBuilder_.AppendFormat("{0}", demage );
				GlobalManager.Instance.colorValue_g.r = 1.0f;
				GlobalManager.Instance.colorValue_g.g = 1.0f;
				GlobalManager.Instance.colorValue_g.b = 1.0f;
				GlobalManager.Instance.colorValue_g.a = 1.0f;
				demageText_.color = GlobalManager.Instance.colorValue_g;
			}
			
			// The '!!!' suffix is only added on the bDown path, so a critical heal shows just the
			// number.
			if( bCritical )
			{
				stringBuilder_.AppendFormat("!!!");
			}
			
			demageText_.text = stringBuilder_.ToString();
		}
		else
		{
			demageText_.text = stringBuilder_.AppendFormat("{0}", demage).ToString();
			GlobalManager.Instance.colorValue_g.r = 0.0f;
			GlobalManager.Instance.colorValue_g.g = 1.0f;
			GlobalManager.Instance.colorValue_g.b = 0.0f;
			GlobalManager.Instance.colorValue_g.a = 1.0f;
			demageText_.color = GlobalManager.Instance.colorValue_g;
		}

		targetPosition_ = myTransform_.position;
		targetPositionY_ = targetPosition_.y+0.1f;
		
		gameObject.SetActive(true);
		Invoke("DestroyMe", 1.0f);
	}
	
	void DestroyMe()
	{
		gameObject.SetActive(false);
	}
}
