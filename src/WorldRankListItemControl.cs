/*
 * Fills one rank list row: SetRankInfo sets title, id and points, while SetRankHelpInfo puts a
 * description in the id label and leaves points unchanged.
 */
using UnityEngine;

public class WorldRankListItemControl : MonoBehaviour {

	public UILabel	rankTitleText_	= null;
	public UILabel	idText_			= null;
	public UILabel	rankPointText_	= null;
	
	public void SetRankInfo (string rankTitle, string id, string rankPoint) {
		rankTitleText_.text = rankTitle;
		idText_.text = id;
		rankPointText_.text	= rankPoint;
	}

	public void SetRankHelpInfo (string rankTitle, string desc) {
		rankTitleText_.text = rankTitle;
		idText_.text = desc;
	}
}
