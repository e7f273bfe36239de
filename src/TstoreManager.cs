/*
 * Bridges Unity to the current Android activity: Start fetches it once, the Call methods invoke
 * its PaymentRequest and CommandRequest with an app ID and payment ID, and the Complete methods
 * store result strings.
 */
using UnityEngine;

public class TstoreManager : MonoBehaviour {
    
    AndroidJavaObject AndroidPlugin = null;
	private string strLabelPayment = string.Empty;
	private string strLabelQuery = string.Empty;


	void Start() {
        // Attaches this thread to the JVM before Initiate's JNI calls.
        AndroidJNI.AttachCurrentThread();
		Initiate();
	}

    void Destroy()
    {
       if (AndroidPlugin != null)
          AndroidPlugin.Dispose();
    }

	void Update() {
	}

    /// <summary>
    /// Returns 0 when the current activity was obtained, else -1.
    /// </summary>
    int 
    Initiate()
    {
       AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

       if (activityClass != null) {
          AndroidPlugin = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
          activityClass.Dispose();

          if (AndroidPlugin == null)
             return -1;
          else
             return 0;
       }
       return -1;
    }
    
    public void CommandComplete(string strParam)
    {
		// Each handler clears the other label, so only the latest result is kept.
		strLabelQuery = "Result of command request = "+strParam;
		strLabelPayment = string.Empty;
    }

    public void PurchaseComplete(string strParam)
    {
		strLabelPayment = "Result of payment request = "+strParam;
		strLabelQuery = string.Empty;
    }

    int CallPaymentRequest(string appId, string paymentId)
    {
        if ( AndroidPlugin != null ) {
            int retCode = AndroidPlugin.Call<int>("PaymentRequest", appId, paymentId);
            return retCode;
        } else {
            return 0;
        }
    }

	int CallCommandRequest(string appId, string paymentId)
	{
		if ( AndroidPlugin != null ) {
			// Sends the fixed command "request_purchase_history" with a trailing 0 after the two
			// IDs.
			int retCode = AndroidPlugin.Call<int>("CommandRequest", appId, paymentId, "request_purchase_history", 0);
			return retCode;
		} else {
			return 0;
		}
	}
}
