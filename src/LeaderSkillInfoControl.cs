/*
 * Detail panel for one leader skill. SetLeaderSkillIntro fills the name, the description and a
 * "label:class" line from the global skill tables. The confirm button plays the panel tween in
 * reverse to close it.
 */
using UnityEngine;

using System.Text;
using System.Collections.Generic;

public class LeaderSkillInfoControl : MonoBehaviour
{
	public UILabel 		leaderSkillName_;
	public UILabel 		leaderSkillDesc_;
	public UILabel 		leaderSkillUseClass_;
	
	public UIPlayTween	leaderSkillInfoTween_;
	public GameObject 	confirmButtonObj_;
	
	private int 		    dbId;
	
	public StringBuilder stringBuilder_ = new StringBuilder();
	
	// Use this for initialization
	void Start () 
	{
		
		UIEventListener.Get(confirmButtonObj_).onClick = null;
		UIEventListener.Get(confirmButtonObj_).onClick += ConfirmButton;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void SetLeaderSkillIntro(long SkillID)
	{
		// The id is narrowed to int for the lookups. GetLeaderSkillInfo must return an entry,
		// since skill.desc_ is read without a null check.
		dbId					= (int)SkillID;
		
	  	LeaderSkillInfo skill = GlobalManager.Instance.GetLeaderSkillInfo(dbId);
		
		leaderSkillName_.text	= GlobalManager.Instance.GetLeaderSkillName( dbId );
		leaderSkillDesc_.text = skill.desc_;
		
		
		stringBuilder_.Remove ( 0, stringBuilder_.Length );	
		
		// The class name comes from TEXT_UNIT_CLASS_1 offset by useClass_, so class 0 shows
		// TEXT_UNIT_CLASS_1 itself.
		string JobNameStr	= stringBuilder_.AppendFormat ( "{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_LEADER_COMMENT_1),  GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_CLASS_1 + (skill.useClass_))).ToString ();
		leaderSkillUseClass_.text	= JobNameStr;
		
		stringBuilder_.Remove ( 0, stringBuilder_.Length );		
	}
	

	void ConfirmButton(GameObject button)
	{	
			leaderSkillInfoTween_.Play(false);
	}
}
