/*
 * Displays status text by assigning the given string to the label.
 */
using UnityEngine;

public class LoadingControl : MonoBehaviour {
	
	public UILabel		loadingText_;
	
	public void SetLoadingMessage(string strMsg)
	{
		loadingText_.text = strMsg;
	}
}
