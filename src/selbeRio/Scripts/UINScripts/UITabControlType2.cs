/*
 * Shows exactly one panel from a group and colours its tab button with the activated colour, and
 * the others with the disabled colour. Tab 0 opens on Start, and clicking the current tab does
 * nothing.
 */
using UnityEngine;

public class UITabControlType2 : MonoBehaviour
{
    private static class Config
    {
        public static float MenuTranstitionTime = 0.2f;
        public static float MenuDelayTime = 0.0f;
    }

    public Transform SoundController;

    public UIWidget[] Widgets;
    /// <summary>
    /// Must have at least as many entries as Widgets, because the loop indexes Buttons with the
    /// same index.
    /// </summary>
    public UIButton[] Buttons;

    public Color ActivatedColor;
    public Color DisabledColor;

    private int mCurrentTabIndex = 0;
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
        if (SoundController != null)
            mSound = SoundController.GetComponent<IMenuSoundInterface>();

        // Applied in Start, so before Start runs, the panels keep whatever active state the scene
        // gave them.
        SwitchTab(mCurrentTabIndex);
    }

    private void PlayButtonSound()
    {
        if (mSound != null)
            mSound.PlayButtonSound();
    }

    void Handle(int aIndex)
    {
        if (aIndex != mCurrentTabIndex)
        {
            PlayButtonSound();
            SwitchTab(aIndex);
            mCurrentTabIndex = aIndex;
        }
    }

    private void SwitchTab(int index)
    {
        // An index outside the Widgets array leaves every panel and colour unchanged.
        if (index >= 0 && index < Widgets.Length)
        {
            for (int i = 0; i < Widgets.Length; ++i)
            {
                if (i != index)
                {
                    //Disable
                    Widgets[i].gameObject.SetActive(false);
                    // All four button state colours are set to the same value, so an inactive tab
                    // looks the same when hovered, pressed or disabled.
                    Buttons[i].disabledColor = DisabledColor;
                    Buttons[i].hover = DisabledColor;
                    Buttons[i].defaultColor = DisabledColor;
                    Buttons[i].pressed = DisabledColor;
                }
                else
                {
                    //Activate
                    Widgets[i].gameObject.SetActive(true);
                    Buttons[i].disabledColor = ActivatedColor;
                    Buttons[i].hover = ActivatedColor;
                    Buttons[i].defaultColor = ActivatedColor;
                    Buttons[i].pressed = ActivatedColor;
                }
            }
        }
    }
}
