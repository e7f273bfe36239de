/*
 * Fills a popup with one active skill's name, description, type, MP cost, range and time, all
 * looked up through GlobalManager by the id given to SetLeaderSkillIntro. Clicking the confirm
 * button hides the popup by playing its tween backwards. Each stat line is a localized heading, a
 * colon and the value, built in one shared StringBuilder.
 */
using UnityEngine;

public class ActiveSkillInfoControl : MonoBehaviour
{
	public UILabel			activeSkillName_;
	public UILabel			activeSkillDesc_;
	public UILabel			activeSkillType_;
	public UILabel			activeSkillUseMP_;
	public UILabel			activeSkillRange_;
	public UILabel			activeSkillTime_;
	
	public UIPlayTween		activeSkillInfoTween_;

	public GameObject		confirmButtonObj_; // 확인 버튼

	public System.Text.StringBuilder stringBuilder_ = new System.Text.StringBuilder();
	private int dbId;

	void Start()
	{
		// Clearing onClick before adding the handler leaves ConfirmButton registered once, even if
		// this listener already had handlers.
		UIEventListener.Get(confirmButtonObj_).onClick			= null;
		UIEventListener.Get(confirmButtonObj_).onClick			+= ConfirmButton;
	}
	
	void Update()
	{
	}
	
	public void SetLeaderSkillIntro(long SkillID)
	{
		// The id is cast to int for every GlobalManager lookup below.
		dbId = (int)SkillID;

		ActiveSkillInfo activeSkillInfo = GlobalManager.Instance.GetActiveSkillInfo(dbId);
		activeSkillName_.text = GlobalManager.Instance.GetActiveSkillName(dbId);
		activeSkillDesc_.text = activeSkillInfo.desc_;
		// The builder is emptied before each line because AppendFormat adds to what is already
		// there; without this, each label would repeat the earlier lines.
		stringBuilder_.Remove(0, stringBuilder_.Length);
		// The type text id is TEXT_ACTIVE_AKILLTYPE_1 offset by skillType_, so skillType_ 2 reads
		// the id two past that constant; range text works the same way from TEXT_RANGE_COMMENT_1.
		string typeString = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACTIVE_COMMENT_1), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACTIVE_AKILLTYPE_1 + activeSkillInfo.skillType_)).ToString();
		activeSkillType_.text = typeString;
		stringBuilder_.Remove(0, stringBuilder_.Length);
		typeString = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACTIVE_COMMENT_2), GlobalManager.Instance.GetActiveSkillUseMp(activeSkillInfo.id_)).ToString();
		activeSkillUseMP_.text = typeString;
		stringBuilder_.Remove(0, stringBuilder_.Length);
		typeString = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACTIVE_COMMENT_3), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_RANGE_COMMENT_1 + activeSkillInfo.rangeType_)).ToString();
		activeSkillRange_.text = typeString;
		stringBuilder_.Remove(0, stringBuilder_.Length);
		typeString = stringBuilder_.AppendFormat("{0}:{1}", GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_ACTIVE_COMMENT_4), activeSkillInfo.timeType_).ToString();
		activeSkillTime_.text = typeString;
	}
	
	void ConfirmButton(GameObject button)
	{
		activeSkillInfoTween_.Play(false);
	}
}
