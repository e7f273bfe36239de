/*
 * Fills a scrolling grid with guide rows built from the leaderSkill_ prefab, either one per leader
 * skill or one per active skill of a chosen scale, and tears them down again. Both builders probe
 * ids 1 to MAX_LOADING_CNT in the global tables and skip missing ids. Each created row gets a
 * running slot number and goes into leaderSkillList_, which RemoveItem later destroys. After each
 * build or removal the grid is repositioned and the view and scroll bar return to the start.
 * setSkillFlag_ decides which info panel infoButton opens.
 */
using UnityEngine;

using System.Text;
using System.Collections.Generic;

public class LeaderSkillScrollListManager : MonoBehaviour
{
	/// <summary>
	/// Upper bound on skill ids probed per build; ids above 500 are never listed.
	/// </summary>
	public const int MAX_LOADING_CNT	= 500;

	public GameObject	pReceiver_;
	
	public GameObject	leaderSkill_;
	public GameObject infoButton_;
	
	public UIPlayTween leaderSkillInfo_;
	public UIPlayTween activeSkillInfo_;
	
	public UIGrid		grid_;
	
	public UIScrollView	itemListPanel_;
	public UIScrollBar	scrollBar_;
	
	int loadPosition_;
	
	public StringBuilder stringBuilder_ = new StringBuilder();
	
	public List<GameObject>	leaderSkillList_ = new List<GameObject>();
	public List<GameObject>	activeSkillList_ = new List<GameObject>();	
	
	public int currentFilter_;
	
	public bool setSkillFlag_;
	
	long	exceptDbId_;
	
	int		listState_;

	private void Awake ()
	{
		loadPosition_	= 0;
		exceptDbId_		= 0;
		
		// Runs after each drag so the panel can report hitting an end of the list.
		itemListPanel_.onDragFinished		= OnDragFinished;
		
		setSkillFlag_ = false;

	}
	
	private void OnDragFinished ()
	{
		// The constrain offset is the shift needed to bring the content bounds back inside the
		// clipped panel. A positive y is logged as top, a negative one as bottom, and zero logs
		// nothing.
		var constrain	= itemListPanel_.panel.CalculateConstrainOffset (
			itemListPanel_.bounds.min,
			itemListPanel_.bounds.max
			);
		
		if ( constrain.y > 0 )
		{
			Debug.Log ( "top!!!" );
		}
		
		else if ( constrain.y < 0 )
		{
			Debug.Log ( "Bottom!!!" ); 
		}
	}

	public void AddLeaderSkillGuideItem()
	{
		// num counts only created rows, so with ids 1, 2 and 4 present the rows get slot indexes
		// 0, 1 and 2.
		int num	= 0;
				
		for( int i = 0 ; i < MAX_LOADING_CNT; i++ )
		{
			LeaderSkillInfo leaderSkill		= GlobalManager.Instance.GetLeaderSkillInfo(i+1);
			
			if(leaderSkill == null)continue;
			
			var pItem				= Instantiate ( leaderSkill_, new Vector3 ( 0.0f, 0.0f, 0.0f ), Quaternion.identity ) as GameObject;
			pItem.transform.parent	= grid_.transform;
			pItem.transform.localScale	= new Vector3 ( 1.0f, 1.0f, 1.0f );
			
			var scriptItem		= pItem.GetComponent <LeaderSkillGuideControl> ();
			// Every row gets the same receiver object this manager holds.
			scriptItem.pReceiver_	= pReceiver_;
			
			//LEADER DESC
			stringBuilder_.Remove ( 0, stringBuilder_.Length );		
			string desc	= stringBuilder_.AppendFormat("{0}", leaderSkill.desc_).ToString ();
			
			//바뀐 리더 컨셉
			stringBuilder_.Remove ( 0, stringBuilder_.Length );		
			string JobNameStr	= stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_GUIDE_LEADER_COMMENT_1),  GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_UNIT_CLASS_1 + (leaderSkill.useClass_))).ToString ();
			
			stringBuilder_.Remove ( 0, stringBuilder_.Length );		
			// Two spaces are used as the third line, leaving it visually empty.
			string noComment	= stringBuilder_.AppendFormat("{0}{1}" , " ", " ").ToString ();
			
			stringBuilder_.Remove ( 0, stringBuilder_.Length );		
			string name	= stringBuilder_.AppendFormat("{0}", leaderSkill.name_).ToString ();
			
						
			// The row title comes from GetLeaderSkillName by skill id.
			scriptItem.SetSlotInfo(num, leaderSkill.id_, GlobalManager.Instance.GetLeaderSkillName(leaderSkill.id_) , desc, JobNameStr, noComment);
			
			num++;
			
			leaderSkillList_.Add ( pItem );
		}
		
			
		loadPosition_	+= MAX_LOADING_CNT;
		
		grid_.Reposition ();
		itemListPanel_.ResetPosition ();
		scrollBar_.value		= 0.0f;	

	}
	
	public void AddActiveSkillGuideItem(int skilllevel)
	{
		Debug.Log("skilllevel : " + skilllevel);
		
		int num	= 0;		
		for( int i = 0 ; i < MAX_LOADING_CNT; i++ )
		{
			ActiveSkillInfo leaderSkill		= GlobalManager.Instance.GetActiveSkillInfo(i+1);
			

			
			if(leaderSkill == null)continue;
			// Only skills whose skillScale_ equals the requested level are listed, and slot
			// numbers restart at 0 for this list.
			if(leaderSkill.skillScale_!= skilllevel)continue;
			
			var pItem				= Instantiate ( leaderSkill_, new Vector3 ( 0.0f, 0.0f, 0.0f ), Quaternion.identity ) as GameObject;
			pItem.transform.parent	= grid_.transform;
			pItem.transform.localScale	= new Vector3 ( 1.0f, 1.0f, 1.0f );
			
			var scriptItem		= pItem.GetComponent <LeaderSkillGuideControl> ();
			scriptItem.pReceiver_	= pReceiver_;
			
			//LEADER DESС
			stringBuilder_.Remove ( 0, stringBuilder_.Length );		
			string desc	= stringBuilder_.AppendFormat("{0}", leaderSkill.desc_).ToString ();
			
			//바뀐 리더 컨셉
			stringBuilder_.Remove ( 0, stringBuilder_.Length );		
			// The second line pairs a label with the skill type name, TEXT_ACTIVE_AKILLTYPE_1
			// offset by skillType_. The third line shows the MP cost from GetActiveSkillUseMp.
			string JobNameStr	= stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACTIVE_COMMENT_1),  GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_ACTIVE_AKILLTYPE_1 + (leaderSkill.skillType_))).ToString ();
			
			stringBuilder_.Remove ( 0, stringBuilder_.Length );		
			string useMp	= stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACTIVE_COMMENT_2),  GlobalManager.Instance.GetActiveSkillUseMp(leaderSkill.id_)).ToString ();
			
			stringBuilder_.Remove ( 0, stringBuilder_.Length );		
			// The title is the skill name followed by its scale text in parentheses.
			string name	= stringBuilder_.AppendFormat("{0}({1})", leaderSkill.name_, GlobalManager.Instance.GetLocalText ( GlobalScript.TEXT_GUIDE_ACTIVE_SCALE_1 + (leaderSkill.skillScale_))).ToString ();
			
						
			scriptItem.SetSlotInfo(num, leaderSkill.id_, name , desc, JobNameStr, useMp);
			
			num++;
			
			// Active rows also go into leaderSkillList_, so RemoveItem clears them the same way as
			// leader rows.
			leaderSkillList_.Add ( pItem );
		}
		
			
		loadPosition_	+= MAX_LOADING_CNT;
		
		grid_.Reposition ();
		itemListPanel_.ResetPosition ();
		scrollBar_.value		= 0.0f;	

	}
	
	public void SetReceiver(GameObject pReceiver)
	{
		pReceiver_ = pReceiver;	
	}
	
	/// <summary>
	/// Only resets the counter and realigns the grid; existing rows stay.
	/// </summary>
	public void ResetUI()
	{
		loadPosition_ = 0;
		grid_.Reposition();
	}
	
	public void infoButton(GameObject pReceiver)
	{
		
		// True opens the active skill panel, false the leader skill panel.
		if(setSkillFlag_)
		{
			activeSkillInfo_.Play(true);
		}
		else
		{
			leaderSkillInfo_.Play(true);
		}		
	}
	
	public void RemoveItem ()
	{
		loadPosition_	= 0;
		
		for ( int i = 0; i < leaderSkillList_.Count; i++ )
		{
			// DestroyImmediate removes each row at once, so the following Reposition sees an empty
			// grid instead of rows still waiting for end-of-frame destruction.
			DestroyImmediate ( leaderSkillList_[i] );
			leaderSkillList_[i]	= null;
		}
		
		leaderSkillList_.Clear ();
		
		grid_.Reposition ();
		itemListPanel_.ResetPosition ();
		scrollBar_.value		= 0.0f;	
	}
}
