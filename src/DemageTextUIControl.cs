/*
 * Shows a damage number on an NGUI label with a text colour and a darker effect colour. It replays
 * its tween from the start and deactivates the object after one second. bDown with bPlayer gives
 * red on dark red, bDown without bPlayer gives white on black, and anything else gives green on
 * dark green.
 */
using UnityEngine;
using System.Text;

public class DemageTextUIControl : MonoBehaviour {

	public UILabel demageText_;
	public ResourcesManager resourcesManager_;
	public UIPlayTween playTween_;
	public Transform myTransform_;

	private StringBuilder stringBuilder_ = new StringBuilder();
	
	// Use this for initialization
	void Awake ()
	{
		myTransform_ = transform;
	}
	
	public void SetDemageText(bool bPlayer, bool bCritical, int demage, bool bDown)
	{
		// The builder is reused between calls, so it is emptied first.
		stringBuilder_.Remove( 0, stringBuilder_.Length );

		if( bDown )
		{
			if( bPlayer )
			{
				stringBuilder_.AppendFormat("{0}", demage);
				GlobalManager.Instance.colorValue_g.r = 1.0f;
				GlobalManager.Instance.colorValue_g.g = 0.0f;
				GlobalManager.Instance.colorValue_g.b = 0.0f;
				GlobalManager.Instance.colorValue_g.a = 1.0f;
				demageText_.color = GlobalManager.Instance.colorValue_g;
				// 128/255 is about 0.5, half the brightness of the text colour.
				GlobalManager.Instance.colorValue_g.r = 128/255.0f;
				GlobalManager.Instance.colorValue_g.g = 0/255.0f;
				GlobalManager.Instance.colorValue_g.b = 0/255.0f;
				GlobalManager.Instance.colorValue_g.a = 1.0f;
				demageText_.effectColor = GlobalManager.Instance.colorValue_g;
			}
			else
			{
				stringBuilder_.AppendFormat("{0}", demage );
				GlobalManager.Instance.colorValue_g.r = 1.0f;
				GlobalManager.Instance.colorValue_g.g = 1.0f;
				GlobalManager.Instance.colorValue_g.b = 1.0f;
				GlobalManager.Instance.colorValue_g.a = 1.0f;
				demageText_.color = GlobalManager.Instance.colorValue_g;
				GlobalManager.Instance.colorValue_g.r = 0.0f;
				GlobalManager.Instance.colorValue_g.g = 0.0f;
				GlobalManager.Instance.colorValue_g.b = 0.0f;
				GlobalManager.Instance.colorValue_g.a = 1.0f;
				demageText_.effectColor = GlobalManager.Instance.colorValue_g;
			}
			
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
			GlobalManager.Instance.colorValue_g.r = 0.0f;
			GlobalManager.Instance.colorValue_g.g = 128/255.0f;
			GlobalManager.Instance.colorValue_g.b = 0.0f;
			GlobalManager.Instance.colorValue_g.a = 1.0f;
			demageText_.effectColor = GlobalManager.Instance.colorValue_g;
		}

		// resetOnPlay restarts the tween from its beginning each time, so a reused label replays
		// the full animation.
		playTween_.resetOnPlay = true;	
		playTween_.Play(true);

		// This method never activates the GameObject itself; DestroyMe only deactivates it.
		Invoke("DestroyMe", 1.0f);
	}
	
	void DestroyMe()
	{
		gameObject.SetActive(false);
	}
}
