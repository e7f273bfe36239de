/*
 * Shows a localized battle-start title and a stage label. They appear one second after
 * SetBattleStart at triple scale and ease back to scale 1. At three seconds they stretch and
 * flatten, and at 3.1 s they are hidden.
 */
using UnityEngine;

public class BattleStartControl : MonoBehaviour {

    public UILabel titleText_ = null;

    public UILabel stageText_ = null;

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

    public void SetBattleStart(string stageText)
    {
        titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_FIELD_BATTLE_START);
        stageText_.text = stageText;
        scale_ = originScale_;
        targetScalex_ = scale_.x;
        // Both targets come from scale_.x, so each axis eases to 1.
        targetScaley_ = scale_.x;

        smoothTime1_ = 0.12f;
        smoothTime2_ = 0.12f;

        scale_.x *= 3;
        scale_.y *= 3;
        // scale_ stays at (3,3,3) after this, and OutBattleStart reads it later.
        myTransform_.localScale = scale_;

        Invoke("EnableMe", 1f);
        // The exit animation gets 0.1 s before DestroyMe hides the object.
        Invoke("OutBattleStart", 3f);
        Invoke("DestroyMe", 3.1f);
    }

    private void EnableMe()
    {
        bStart_ = true;
        gameObject.SetActive(true);
    }

    private void OutBattleStart()
    {
        smoothTime1_ = 0.1f;
        smoothTime2_ = 0.05f;

        // The x target is 3 × 2 = 6 and the y target is 0.5. Because y damps faster (0.05 s) than
        // x (0.1 s), the text flattens before it finishes widening.
        targetScalex_ = scale_.x * 2f;
        targetScaley_ = 0.5f;
    }

    private void DestroyMe()
    {
        bStart_ = false;
        gameObject.SetActive(false);
    }

}
