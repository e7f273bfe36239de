/*
 * Shows a compact summary panel for one general in the corps menu and links it to the full info
 * panel. SetGeneralInfo must run first, because it fills the labels and stores the id that the
 * delayed detail lookup reads. The detail button hides this panel and opens the full panel after a
 * short delay, and OnCloseGeneralFullInfoUI brings it back. The confirm button hides the panel and
 * sets the manager's selected step to 1.
 */
using UnityEngine;

public class GeneralSimpleInfoControl : MonoBehaviour
{
	public MenuCorpsUIManager corpUIManager_;
	public GeneralFullInfoControl generalFullInfoControl_;
	public CardDeckControl generalCardDeck_;

	public GameObject equipButtonObj_;
	public GameObject detailButtonObj_;
	public GameObject confirmButtonObj_;

	public UILabel[] generalInfoText_;
	public UILabel[] abilityNameText_;
	public UILabel[] abilityValueText_;
	public UILabel equipButtonText_;
	public UILabel detailButtonText_;
	public UILabel confirmButtonText_;

	public UIPlayTween generalSimpleInfoTween_;

	/// <summary>
	/// Database id from the last SetGeneralInfo call; ShowGeneralFullInfoUI fetches the general
	/// again by this id rather than keeping the UnitInfo.
	/// </summary>
	private long	generalDbId_;


	// Use this for initialization
	void Start () 
	{
		// Clearing onClick before adding leaves exactly this one handler on the button, whatever
		// was attached before.
		UIEventListener.Get( detailButtonObj_ ).onClick = null;
		UIEventListener.Get( detailButtonObj_ ).onClick += new UIEventListener.VoidDelegate( DetailInfoButton );

		UIEventListener.Get( confirmButtonObj_ ).onClick = null;
		UIEventListener.Get( confirmButtonObj_ ).onClick += new UIEventListener.VoidDelegate( ConfirmButton );

		// Label i shows local text id TEXT_SORT_TONG + i, so the five ability names must sit at
		// consecutive ids; abilityNameText_ needs at least five entries.
		for(int i = 0; i < 5; i++)
		{
			abilityNameText_[i].text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SORT_TONG + i );
		}
		equipButtonText_.text	= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_ON_EQUIP );
		detailButtonText_.text	= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_DETAIL_INFO );
		confirmButtonText_.text	= GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CONFIRM );
	}

	public void SetGeneralInfo( long generalDbId )
	{
		generalDbId_ = generalDbId;
		UnitInfo generalInfo = GlobalManager.Instance.GetGeneralUnitInfo( generalDbId );

		// The string builder is shared through gameUIManager_, so it is emptied before each line;
		// without the Remove each label would also carry the previous line's text.
		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		// Nation and class names are text ids offset by the value; class is one-based, so
		// unitClass_ 1 maps to TEXT_CLASS_SOLDIER itself and unitClass_ 3 to TEXT_CLASS_SOLDIER +
		// 2.
		string str = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1} {2} [{3}]", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_SELECTED_GENERAL ), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_SHORT_NATION_W + (int)generalInfo.unitNation_ ), generalInfo.generalName_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CLASS_SOLDIER + generalInfo.unitClass_ - 1) ).ToString();
		generalInfoText_[0].text = str;

		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		str = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : +{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_BUILD_UP_INFO), generalInfo.generalUpCnt_ ).ToString();
		generalInfoText_[1].text = str;

		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		str = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : ★{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_GRADE_INFO), generalInfo.unitGrade_ ).ToString();
		generalInfoText_[2].text = str;

		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		str = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : Lv.{1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CORP_LEVEL_INFO), generalInfo.level_ ).ToString();
		generalInfoText_[3].text = str;

		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		// generalInfoText_ needs eight labels: 0 to 3 hold name, build-up, grade and level, and 4
		// to 7 hold attack and the three defence values shown as percentages.
		generalInfoText_[4].text = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_ATTACK_POINT ), generalInfo.attackPoint_ ).ToString();

		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		generalInfoText_[5].text = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}%", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_MELE_DEFENSE_POINT ), generalInfo.meleDefensePoint_ ).ToString();

		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		generalInfoText_[6].text = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}%", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_RANGE_DEFENSE_POINT ), generalInfo.rangeDefensePoint_ ).ToString();

		corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
		generalInfoText_[7].text = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}%", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_UNIT_SKILL_DEFENSE_POINT ), generalInfo.skillDefensePoint_ ).ToString();

		for(int i = 0; i < 5; i++)
		{
			corpUIManager_.gameUIManager_.stringBuilder_.Remove( 0, corpUIManager_.gameUIManager_.stringBuilder_.Length );
			str = corpUIManager_.gameUIManager_.stringBuilder_.AppendFormat( "{0}", generalInfo.totalAbility_[i] ).ToString();
			abilityValueText_[i].text = str;
		}
	}

	public void DetailInfoButton( GameObject button )
	{
		// Both this panel's tween and the manager's half back-block tween play in reverse to hide
		// them.
		generalSimpleInfoTween_.Play( false );
		corpUIManager_.backBlockHalfTween_.Play( false );
		// Invoke finds the method by its name string, so renaming ShowGeneralFullInfoUI breaks
		// this without a compile error; the 0.3 second delay lets the hide tweens run first.
		Invoke( "ShowGeneralFullInfoUI", 0.3f );
	}
	void ShowGeneralFullInfoUI()
	{
		UnitInfo generalInfo = GlobalManager.Instance.GetGeneralUnitInfo( generalDbId_ );

		generalFullInfoControl_.ShowGeneralFullInfoUI( generalInfo, this.gameObject );
	}

	public void ConfirmButton( GameObject button )
	{
		Debug.Log ("aaaaaaaaaaaa");
		generalSimpleInfoTween_.Play( false );
		corpUIManager_.backBlockHalfTween_.Play( false );

		corpUIManager_.currentSelectedStep_ = 1;
	}

	public void OnCloseGeneralFullInfoUI()
	{
		// Plays the same two tweens forward, undoing the hide from DetailInfoButton.
		generalSimpleInfoTween_.Play( true );
		corpUIManager_.backBlockHalfTween_.Play( true );
	}
}
