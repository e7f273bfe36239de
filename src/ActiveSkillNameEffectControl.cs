/*
 * Shows a skill name label with a caller-given colour prefix and outline colour, then destroys its
 * own GameObject three seconds after Start.
 */
using UnityEngine;

public class ActiveSkillNameEffectControl : MonoBehaviour {

    public UILabel nameText_ = null;

    void Start()
    {
        Invoke("DestroyMe", 3f);
    }

    public void SetDemageText(string skillName, string nameColor, Color nameOutlineColor)
    {
        // The colour string is prepended with no separator, so the label must be able to read it
        // as part of the text.
        nameText_.text = nameColor + skillName;
        nameText_.effectColor = nameOutlineColor;
    }

    private void DestroyMe()
    {
        Destroy(gameObject);
    }
}
