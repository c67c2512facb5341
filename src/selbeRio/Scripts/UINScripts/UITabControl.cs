/*
 * Runs a set of tab panels where at most one is open at a time. Clicking the open tab's button
 * closes it; clicking another button closes the open panel and then opens the new one. Panels open
 * and close by scaling their height, and a highlight sprite fades in over the active button.
 * Clicks that arrive while a panel is still animating are dropped by guards in Show and Hide.
 */
using UnityEngine;

public class UITabControl : MonoBehaviour
{
    private static class Config
    {
        public static float MenuTranstitionTime = 0.2f;
        public static float MenuDelayTime = 0.0f;
    }

    public Transform SoundController;

    public UIWidget[] Widgets;
    public Transform[] ButtonTransforms;
    public UIWidget CurrentActiveSprite;
    private ScaleAnimatedEnable[] mWidgetsAEs;
    private FadeAnimatedEnable mCurrentActiveSpriteAE;


    /// <summary>
    /// A panel is marked active only when its show animation finishes, and inactive when its hide
    /// animation finishes, so panels in mid-animation count as inactive.
    /// </summary>
    private bool[] mActiveWidgets;

    private IMenuSoundInterface mSound;

    public void OnButton1Clicked()
    {
        Handle(0);
    }

    public void OnButton2Clicked()
    {
        Handle(1);
    }

    public void OnButton3Clicked()
    {
        Handle(2);
    }

    public void OnButton4Clicked()
    {
        Handle(3);
    }

    void Start()
    {
        mActiveWidgets = new bool[Widgets.Length];
        mWidgetsAEs = new ScaleAnimatedEnable[Widgets.Length];
        mCurrentActiveSpriteAE = new FadeAnimatedEnable(CurrentActiveSprite, 0);
        mCurrentActiveSpriteAE.Hide();

        for (int i = 0; i < Widgets.Length; ++i)
        {
            // The hidden scale keeps x and z at 1 and sets y to 0, so panels collapse vertically.
            mWidgetsAEs[i] = new ScaleAnimatedEnable(Widgets[i], new Vector3(1.0f, 0, 1.0f));

            mActiveWidgets[i] = false;
            // Zero duration and zero delay make every panel start fully collapsed.
            mWidgetsAEs[i].Hide(0, 0, null, null, 0);
        }

        if (SoundController != null)
            mSound = SoundController.GetComponent<IMenuSoundInterface>();
    }

    private void PlayButtonSound()
    {
        if (mSound != null)
            mSound.PlayButtonSound();
    }

    void Handle(int aIndex)
    {
        if (mActiveWidgets[aIndex])
        {
            PlayButtonSound();
            //Hide Current
            Hide(true, aIndex, Config.MenuTranstitionTime, Config.MenuDelayTime);
        }
        else
        {
            //Hide all Active Widgets
            bool hiding = false;
            // The new panel is shown from the hide callback, so it opens only after the old panel
            // and the highlight have both finished hiding.
            for (int i = 0; i < mActiveWidgets.Length; ++i)
            {
                if (mActiveWidgets[i])
                {
                    hiding = true;
                    Hide(false, i, Config.MenuTranstitionTime, Config.MenuDelayTime, () =>
                    {
                        PlayButtonSound();
                        Show(false, aIndex, Config.MenuTranstitionTime, Config.MenuDelayTime);
                    });
                }
            }

            if(!hiding)
            {
                PlayButtonSound();
                Show(true, aIndex, Config.MenuTranstitionTime, Config.MenuDelayTime);
            }
        }
    }

    private void Show(bool enableCurrentActiveSprite, int index, float aDuration, float aDelay, System.Action onComplete = null)
    {
        for (int i = 0; i < mActiveWidgets.Length; ++i)
        {
            // Any panel that is still in its show animation cancels this call, so rapid clicks
            // cannot open two panels.
            if (mWidgetsAEs[i].Showing)
                return;
        }

        mWidgetsAEs[index].Show(aDuration, aDelay, () =>
        {
            mActiveWidgets[index] = true;
            if (onComplete != null)
                onComplete();
        });

        if (CurrentActiveSprite != null && !mCurrentActiveSpriteAE.IsShowing)
        {
            // The highlight moves to the new button only when it is not already showing; after a
            // switch, the preceding hide guarantees this.
            CurrentActiveSprite.transform.position = ButtonTransforms[index].position;
            mCurrentActiveSpriteAE.Show(aDuration, aDelay);
        }
    }

    private void Hide(bool disableCurrentActiveSprite, int index, float aDuration, float aDelay, System.Action onComplete = null)
    {
        for (int i = 0; i < mActiveWidgets.Length; ++i)
        {
            if (mWidgetsAEs[i].Hiding)
                return;
        }

        // onComplete needs two completions: the panel's and the highlight's. If the highlight is
        // absent or already hiding, the count starts at 1, so the panel's completion alone is
        // enough.
        int completeCount = (CurrentActiveSprite != null && !mCurrentActiveSpriteAE.IsHiding) ? 0 : 1;
        mWidgetsAEs[index].Hide(aDuration, aDelay, () =>
    {
        mActiveWidgets[index] = false;
        ++completeCount;

        if (onComplete != null && completeCount == 2)
            onComplete();
    });

        if (CurrentActiveSprite != null && !mCurrentActiveSpriteAE.IsHiding)
        {
            mCurrentActiveSpriteAE.Hide(aDuration, aDelay, () =>
            {
                ++completeCount;

                if (onComplete != null && completeCount == 2)
                    onComplete();
            });
        }
    }
}
