/*
 * Pops up a reward icon whose sprite is chosen by type: silver, unit or item. The icon appears one
 * second after SetGettingInfo at double scale. FixedUpdate then raises it 0.15 units while
 * shrinking it back to scale 1, and it hides itself at the two-second mark. Position eases over
 * 0.3 s and scale over 0.1 s, both through SmoothDamp.
 */
using UnityEngine;
using System.Text;

public class BattleGettingControl : MonoBehaviour {

    /// <summary>
    /// Type codes for SetGettingInfo; any other value leaves the sprite from the previous call in
    /// place.
    /// </summary>
    public const int TYPE_ITEM = 1;

    public const int TYPE_GENERAL = 2;

    public const int TYPE_MONEY = 3;

    public UISprite gettingImage_ = null;

    public Transform myTransform_ = null;

    private float targetPositionY_ = 0f;

    private Vector3 targetPosition_ = new Vector3(0f, 0f, 0f);

    private float yVelocity_ = 0f;

    private float targetScale_ = 0f;

    private Vector3 currentScale_;

    private float xScaleVelocity_ = 0f;

    private float yScaleVelocity_ = 0f;

    private float smoothTime_ = 0.3f;

    private float smoothTime1_ = 0.1f;

    private float smoothTime2_ = 0.1f;

    private bool bStart_ = false;

    private Vector3 scale_ = new Vector3(1f, 1f, 1f);

    private StringBuilder stringBuilder_ = new StringBuilder();

    void Awake()
    {
        myTransform_ = transform;
        bStart_ = false;
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (bStart_)
        {
            // Only y moves. x and z stay at the values captured in targetPosition_ when
            // SetGettingInfo ran.
            targetPosition_.y = Mathf.SmoothDamp(myTransform_.position.y, targetPositionY_, ref yVelocity_, smoothTime_);
            myTransform_.position = targetPosition_;

            currentScale_.x = Mathf.SmoothDamp(myTransform_.localScale.x, targetScale_, ref xScaleVelocity_, smoothTime1_);
            currentScale_.y = Mathf.SmoothDamp(myTransform_.localScale.y, targetScale_, ref yScaleVelocity_, smoothTime2_);

            myTransform_.localScale = currentScale_;
        }
    }

    public void SetGettingInfo(int type, int getMoney)
    {
        if (type == TYPE_MONEY)
        {
            gettingImage_.spriteName = "sp_silver";
        }
        else if (type == TYPE_GENERAL)
        {
            gettingImage_.spriteName = "get_unit";
        }
        else if (type == TYPE_ITEM)
        {
            gettingImage_.spriteName = "get_item";
        }

        // With scale_ at (1,1,1), the icon starts at (2,2,2) and every axis targets 1.
        myTransform_.localScale = scale_ * 2f;
        targetScale_ = scale_.x;

        smoothTime1_ = 0.1f;
        smoothTime2_ = 0.1f;

        targetPosition_ = myTransform_.position;
        // The rise is relative to the position at call time. For example, an icon at y = 1.0 eases
        // toward 1.15.
        targetPositionY_ = targetPosition_.y + 0.15f;
        // Shown from one second to two seconds after the call, so the icon is visible for about
        // one second.
        Invoke("EnableMe", 1f);
        Invoke("DisableMe", 2f);
    }

    private void EnableMe()
    {
        bStart_ = true;
        gameObject.SetActive(true);
    }

    private void DisableMe()
    {
        bStart_ = false;
        gameObject.SetActive(false);
    }
}
