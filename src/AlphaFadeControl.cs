/*
 * Plays the fade tween forward for FadeOn and in reverse for FadeOff.
 */
using UnityEngine;

public class AlphaFadeControl : MonoBehaviour
{
    public UIPlayTween fadeTween_;

    public void FadeOn()
    {
        fadeTween_.Play(true);
    }
    public void FadeOff()
    {
        fadeTween_.Play(false);
    }


}
