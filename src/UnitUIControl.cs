/*
 * Fills a unit's overhead label and HP gauge. SetUnitInfo sets the colored name, the class icon
 * and the side flag. It places the two edge sprites around the label's width and then hides the
 * name parts, so callers must call EnableNameUI to show them. The HP calls pass straight through
 * to the gauge.
 */
using UnityEngine;

public class UnitUIControl : MonoBehaviour {
	public HpGageUIControl hpGage_;

	public UISprite classImage_;
	public UISprite flagImage_;
	public UISprite gageImage_;
	public UISprite nameEdgeLeftImage_;
	public UISprite nameEdgeRightImage_;

	public UILabel unitName_;

	public void SetUnitInfo(string generalName, int generalClass, int generalGrade, bool bPlayer, int index){
		EnableNameUI ();

		unitName_.text = GlobalScript.GetGradeColorStr (generalGrade) + generalName;

		classImage_.spriteName = GlobalScript.GetClassIconString (generalClass);

		nameEdgeLeftImage_.spriteName = GlobalScript.GetGeneralNameEdgeString (generalGrade);

		nameEdgeRightImage_.spriteName = GlobalScript.GetGeneralNameEdgeString (generalGrade);

		// The edges sit outside half the label width. For example, width 120 gives half 60, so the
		// left edge goes to x = -70 and the right edge to x = 73.
		int nameWidthHalf = unitName_.width / 2;

		nameEdgeLeftImage_.gameObject.transform.localPosition = new Vector3 (nameWidthHalf * -1 - 10,  - 49, 100);
		nameEdgeRightImage_.gameObject.transform.localPosition = new Vector3 (nameWidthHalf + 13, - 49, 100);
		// Player units get a green gauge and green flags, enemies red. Index 0 gets the leader
		// flag variant on either side.
		if (bPlayer) {
			gageImage_.color = new Color (0, 1, 0, 1);

			if(index == 0){
				flagImage_.spriteName = "flag_leader_green1";
			}else{
				flagImage_.spriteName = "flag_green";
			}
		} else {
			if(index == 0){
				flagImage_.spriteName = "flag_leader_red";
			}else{
				flagImage_.spriteName = "flag_red";

			}
			gageImage_.color = new Color (1, 0, 0, 1);
		}

		DisableNameUI();
	}

	public void SetHpUp(int currentHp, int maxHp) {
		hpGage_.SetHpUp (currentHp, maxHp);
	}

	public void SetHpDown(int currentHp, int maxHp) {
		hpGage_.SetHpDown (currentHp, maxHp);
	}
	
	public void EnableNameUI(){
		nameEdgeLeftImage_.gameObject.SetActive (true);
		nameEdgeRightImage_.gameObject.SetActive (true);
		unitName_.gameObject.SetActive (true);
	}

	public void DisableNameUI(){
		nameEdgeLeftImage_.gameObject.SetActive (false);
		nameEdgeRightImage_.gameObject.SetActive (false);
		unitName_.gameObject.SetActive (false);
	}
}
