/*
 * Shows a card for one general. SetUnitInfo fills its sprites and labels from a GeneralInfo, sets
 * the transform to three times size and activates the object. FixedUpdate then eases the x and y
 * scale back toward 1 on each physics step. DismissUI hides the object again.
 */
using UnityEngine;


public class CardDeckLayOutControl : MonoBehaviour
{
    public GameUIManager gameUIManager_;
    public UISprite  nationIcon_;
    
    public UISprite edgeOutImage_;
    public UISprite classBg_;
    public UISprite classIcon_;
    
    public UILabel levelText_;
    public UILabel nameText_;
    
    public Transform myTransform_;
    
    /// <summary>
    /// The scale that FixedUpdate eases x and y toward. SetUnitInfo sets it to originScale_.x,
    /// which is 1.
    /// </summary>
    private float targetScale_;
    private Vector3 currentScale_;
    /// <summary>
    /// Velocity that SmoothDamp carries between steps; it is updated by ref on each call.
    /// </summary>
    private float yVelocity_;
    private float smoothTime_ = 0.2f;
    
    private Vector3 startScale_ = new Vector3(3.0f, 3.0f, 1.0f);
    private Vector3 originScale_ = new Vector3(1.0f, 1.0f, 1.0f);

    void Awake()
    {
        
    }

    void FixedUpdate()
    {
        currentScale_.x = Mathf.SmoothDamp(myTransform_.localScale.x, targetScale_, ref yVelocity_, smoothTime_);
        currentScale_.y = Mathf.SmoothDamp(myTransform_.localScale.y, targetScale_, ref yVelocity_, smoothTime_);
        
        // z is copied unchanged, so it stays at the 1 set from startScale_.
        currentScale_.z = myTransform_.localScale.z;
        myTransform_.localScale = currentScale_;
    }
    
    public void SetUnitInfo(GeneralInfo generalInfo)
    {
        targetScale_ = originScale_.x;
        // Starting at 3 lets FixedUpdate visibly shrink the card down to 1.
        myTransform_.localScale = startScale_;
        
        edgeOutImage_.spriteName = GlobalScript.GetUnitSlotOutEdgeString(generalInfo.maxGrade_);
        
        classIcon_.spriteName = GlobalScript.GetClassIconString (generalInfo.class1_);
        classBg_.spriteName   = GlobalScript.GetUnitClassBgIcon (generalInfo.nation_);
        nationIcon_.spriteName  = GlobalScript.GetUnitNationIcon(generalInfo.nation_);
        
        // The builder belongs to gameUIManager_ and is reused, so it is emptied first to keep
        // earlier text out of the label.
        gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
        levelText_.text = gameUIManager_.stringBuilder_.AppendFormat("1").ToString();
        
        gameUIManager_.stringBuilder_.Remove(0, gameUIManager_.stringBuilder_.Length);
        nameText_.text = gameUIManager_.stringBuilder_.AppendFormat( "{0}", generalInfo.name_ ).ToString();
        
        gameObject.SetActive(true);
    }
    
    public void DismissUI()
    {
        gameObject.SetActive(false);
    }
}
