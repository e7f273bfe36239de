/*
 * Fills a general's slot with edge, face, nation and star sprites and a name label from a
 * UnitInfo, then plays slotTween_ forward. DismissUI plays the tween backward. Start hides the
 * object until it is needed.
 */
using UnityEngine;

public class DrawGeneralSlotControl : MonoBehaviour 
{
    public UISprite outEdgeImage_;
    
    public UISprite edgeImage_;
    public UISprite faceImage_;
    public UISprite nationIcon_;
    public UISprite[] starImage_;
    
    public UILabel generalName_;
    
    public UIPlayTween slotTween_;
    
    void Start()
    {
        gameObject.SetActive(false);
    }
    
    public void SetGeneralInfo(UnitInfo generalInfo)
    {
        if(generalInfo != null)
        {
            outEdgeImage_.spriteName = GlobalScript.GetUnitFaceSlotOutEdgeString(generalInfo.unitMaxGrade_);
            
            edgeImage_.spriteName = GlobalScript.GetGradeSlotLayoutString(generalInfo.unitMaxGrade_);
            faceImage_.spriteName = GlobalManager.Instance.GetGeneralIconResourceName(generalInfo.id_);
            
            nationIcon_.spriteName = GlobalScript.GetUnitNationIcon(generalInfo.unitNation_);
            
            // Hides all seven stars first, so a slot reused for a lower-grade general shows no
            // leftover stars. starImage_ must hold at least seven entries.
            for(int i = 0; i < 7; ++i)
            {
                starImage_[i].gameObject.SetActive(false);
            }
            
            // Shows one empty star for each max grade, then fills the first unitGrade_ of them.
            // For example, max 5 and grade 3 gives three filled stars and two empty ones.
            for(int i = 0; i < generalInfo.unitMaxGrade_; ++i)
            {
                starImage_[i].gameObject.SetActive(true);
                starImage_[i].spriteName = "GradeStarEmpty";
            }
            
            for(int i = 0; i< generalInfo.unitGrade_; ++i)
            {
                starImage_[i].spriteName = GlobalScript.GetGradeStarString(generalInfo.unitMaxGrade_);
            }
                
            // The class text id is TEXT_CLASS_SOLDIER offset by unitClass_ - 1, so class 1 maps to
            // TEXT_CLASS_SOLDIER itself.
            generalName_.text = generalInfo.generalName_ + "(" + GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CLASS_SOLDIER + generalInfo.unitClass_ - 1 ) + ")";
        }
        
        // This runs even when generalInfo is null and then shows the slot's earlier contents.
        slotTween_.Play(true);
    }
    
    public void DismissUI()
    {
        slotTween_.Play(false);
    }
}
