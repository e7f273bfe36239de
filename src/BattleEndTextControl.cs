/*
 * Shows two end-of-battle lines that appear one second after SetBattleEnd at double size.
 * FixedUpdate then shrinks them back to the original scale, damping each axis separately with
 * SmoothDamp. DismissUI hides them and stops the animation.
 */
using UnityEngine;

public class BattleEndTextControl : MonoBehaviour {

    public UILabel endText1_ = null;

    public UILabel endText2_ = null;

    public Transform myTransform_ = null;

    private float targetScalex_ = 0f;

    private float targetScaley_ = 0f;

    private Vector3 currentScale_;

    private float xVelocity_ = 0f;

    private float yVelocity_ = 0f;

    private float smoothTime1_ = 0.1f;

    private float smoothTime2_ = 0.1f;

    private bool bStart_ = false;

    private Vector3 scale_ = new Vector3(1f, 1f, 1f);

    private Vector3 originScale_ = new Vector3(1f, 1f, 1f);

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
            currentScale_.x = Mathf.SmoothDamp(myTransform_.localScale.x, targetScalex_, ref xVelocity_, smoothTime1_);
            currentScale_.y = Mathf.SmoothDamp(myTransform_.localScale.y, targetScaley_, ref yVelocity_, smoothTime2_);

            myTransform_.localScale = currentScale_;
        }
    }

    public void SetBattleEnd(string strText1, string strText2)
    {
        endText1_.text = strText1;
        endText2_.text = strText2;
        scale_ = originScale_;
        targetScalex_ = scale_.x;
        // Both targets come from scale_.x; since originScale_ is (1,1,1), each axis targets 1.
        targetScaley_ = scale_.x;

        smoothTime1_ = 0.12f;
        smoothTime2_ = 0.12f;

        scale_.x *= 2;
        scale_.y *= 2;
        // The doubled scale is applied while the object is still hidden. The first visible frame
        // therefore starts at 2 and eases to 1 over about 0.12 s.
        myTransform_.localScale = scale_;

        // Visibility and the per-frame damping begin together once this one-second delay ends.
        Invoke("EnableMe", 1f);
    }

    private void EnableMe()
    {
        bStart_ = true;
        gameObject.SetActive(true);
    }

    public void DismissUI()
    {
        // Clearing bStart_ stops FixedUpdate from touching the scale while the object is hidden.
        bStart_ = false;
        gameObject.SetActive(false);
    }
}
