/*
 * Plays a UIPlayTween group forward, 0 for fade-in and 1 for fade-out, and activates blockBox_
 * during fade-out until OnFadeInEnd deactivates it.
 */
using UnityEngine;

public class FadeControl : MonoBehaviour {

	public UIPlayTween fadeTween_;
	public GameObject blockBox_;


	public void FadeIn()
	{
		fadeTween_.tweenGroup = 0;
		fadeTween_.Play (true);
		
		Debug.Log("FadeIn");
	}


	public void FadeOut()
	{
		fadeTween_.tweenGroup = 1;
		fadeTween_.Play (true);
		if ( blockBox_ != null )
		{
			blockBox_.SetActive(true);
		}
		
		Debug.Log("FadeOut");
	}

	public void OnFadeInEnd()
	{
		if ( blockBox_ != null )
		{
			blockBox_.SetActive(false);
		}
	}


}
