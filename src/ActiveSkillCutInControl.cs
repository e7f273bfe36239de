/*
 * Pauses the game and shows a skill-activation cut-in for either the player's or the enemy's side.
 * It plays the two shared background tweens, then fills in only that side's widgets: it sets the
 * general card image from the general id and unit grade, writes a message, and plays that side's
 * slot tween. The message joins the general's name, a localized phrase, the skill name and a
 * second localized phrase. Time.timeScale is set to zero here and is not changed back anywhere in
 * this class.
 */
using UnityEngine;
using System.Text;

public class ActiveSkillCutInControl : MonoBehaviour {

    public GameObject enemyBossAIAgent_ = null;

    public UnitManager unitManager_ = null;

    public CardDeckControl myGeneral_ = null;

    public CardDeckControl enemyGeneral_ = null;

    public UILabel myMentText_ = null;

    public UILabel enemyMentText_ = null;

    public UILabel myGeneralMentText_ = null;

    public UILabel enemyGeneralMentText_ = null;

    public UIPlayTween mySlotTween_ = null;

    public UIPlayTween enemySlotTween_ = null;

    public UIPlayTween backBlockTween_ = null;
    
    public UIPlayTween backSpriteTween_ = null;

    private StringBuilder stringBuilder_ = new StringBuilder();

    /// <summary>
    /// Records which side the most recent cut-in was shown for; it is set on every ShowSkillCutIn
    /// call.
    /// </summary>
    private bool pPlayer_ = false;

    void Start () {

	}

    public void ShowSkillCutIn(bool bPlayer, int generalId, int unitGrade, int skillId)
    {
        this.pPlayer_ = bPlayer;
        // A time scale of zero stops FixedUpdate and scaled Invoke timers game-wide while the
        // cut-in is up.
        Time.timeScale = 0f;
        
        this.backBlockTween_.Play(true);
        this.backSpriteTween_.Play(true);

        if (bPlayer)
        {
            ActiveSkillInfo info = GlobalManager.Instance.GetActiveSkillInfo(skillId);
            myGeneral_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(generalId), unitGrade);

            // The builder is shared between calls, so it must be emptied first or the previous
            // message would stay in front of the new one. The format then gives "name phrase1
            // skill phrase2" with single spaces between the four parts.
            stringBuilder_.Remove(0, stringBuilder_.Length);
            myMentText_.text = stringBuilder_.AppendFormat("{0} {1} {2} {3}", GlobalManager.Instance.GetGeneralName(generalId), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_SKILL_ACTIVATE_1), info.name_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_SKILL_ACTIVATE_2)).ToString();
            this.mySlotTween_.Play(true);
            
        }
        else
        {
            ActiveSkillInfo info = GlobalManager.Instance.GetActiveSkillInfo(skillId);
            enemyGeneral_.SetCardImage(GlobalManager.Instance.GetGeneralResourceName(generalId), unitGrade);

            stringBuilder_.Remove(0, stringBuilder_.Length);
            enemyMentText_.text = stringBuilder_.AppendFormat("{0} {1} {2} {3}", GlobalManager.Instance.GetGeneralName(generalId), GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_SKILL_ACTIVATE_1), info.name_, GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_BATTLE_MESSAGE_SKILL_ACTIVATE_2)).ToString();
            this.enemySlotTween_.Play(true);
        }
    }
}
