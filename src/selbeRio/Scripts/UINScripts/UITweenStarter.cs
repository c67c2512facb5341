/*
 * Replays all tweens on this object from the beginning every time it is enabled, after keeping
 * them from starting on their own at load.
 */
using UnityEngine;

[RequireComponent(typeof(UIRect))]
public class UITweenStarter : MonoBehaviour {

    UITweener[] tweens;

    void Awake()
    {
        if(tweens == null)
            tweens = GetComponents<UITweener>();
        if (tweens.Length != 0)
        {
            foreach (UITweener tween in tweens)
            {
                // Unity runs Awake before the first OnEnable, so the tweens are disabled first and
                // then restarted below.
                tween.enabled = false;
            }
        }
    }

    void OnEnable()
    {
        if (tweens.Length != 0)
        {
            foreach (UITweener tween in tweens)
            {
                tween.enabled = true;
                // Resetting before playing forward makes each enable start the tween from its
                // start state.
                tween.ResetToBeginning();
                tween.PlayForward();
            }
        }
    }
}
