/*
 * Slides a skill description label in from the right and hides it four seconds later. Every call
 * restarts both the slide and the hide timer.
 */
using UnityEngine;

public class ActiveSkillDescControl : MonoBehaviour {

    public UILabel strMsg_ = null;

    public Transform myTransform_ = null;

    private float targetPositionX_ = 0f;

    private Vector3 targetPosition_ = new Vector3(0f, 0f, 0f);

    private float xVelocity_ = 0f;

    private float smoothTime_ = 0.05f;

    private bool bStart_ = false;

    private Vector3 startPosition_ = new Vector3(700f, 0f, 0f);

    private Vector3 endPosition_ = new Vector3(0f, 0f, 0f);

    void Awake () {
        // Caches the transform and starts hidden, so the label appears only when
        // SetActiveSkillDesc runs.
        myTransform_ = transform;
        bStart_ = false;
        gameObject.SetActive(false);
	}

    void FixedUpdate()
    {
        if (bStart_)
        {
            // Only x is eased. y and z come from targetPosition_, which SetActiveSkillDesc sets to
            // endPosition_ (the origin). So x damps from 700 toward 0 over roughly 0.05 s, while y
            // and z stay at 0.
            targetPosition_.x = Mathf.SmoothDamp(myTransform_.position.x, targetPositionX_, ref xVelocity_, smoothTime_);
            myTransform_.position = targetPosition_;
        }
    }

    public void SetActiveSkillDesc(string strMsg)
    {
        // Drops any DisableMe still pending from an earlier call, so a repeated call gets its own
        // full four seconds.
        CancelInvoke();
        strMsg_.text = strMsg;
        myTransform_.position = startPosition_;
        targetPositionX_ = 0f;
        targetPosition_ = endPosition_;
        bStart_ = true;
        gameObject.SetActive(true);
        Invoke("DisableMe", 4f);
    }

    private void DisableMe()
    {
        bStart_ = false;
        gameObject.SetActive(false);
    }
}
