/*
 * Animates a score multiplier badge between the 1x, 2x and 4x states. Widget 1 shows the 2x state
 * and widget 2 is added for 4x. SetMultiplier plays tweens forward to move up and in reverse to
 * move down, choosing them by the previous multiplier. The tween finished callbacks hide a widget
 * only once its scale has shrunk to nearly zero, so finishing a forward tween leaves it visible.
 */
using UnityEngine;

public class ScoreMultipliedHandler : MonoBehaviour
{
    public UIWidget MultiplierWidget1;
    public TweenPosition Widget1PositionTween;
    public TweenScale Widget1ScaleTween;

    public UIWidget MultiplierWidget2;
    public TweenScale Widget2ScaleTween;
    public TweenColor LabelTweenColor;

    public UIWidget[] texts;

    private int mOldMultiplier;

    private EventDelegate on4to2FinishedDelegate;
    private EventDelegate on2to1FinishedDelegate;

    // Use this for initialization
    void Start()
    {
        on4to2FinishedDelegate = new EventDelegate(On4to2Finished);
        on2to1FinishedDelegate = new EventDelegate(On2to1Finished);

        // mOldMultiplier is set to 1 before SetMultiplier(1), so the first call takes the reset
        // branch that hides both widgets and disables the tweens.
        mOldMultiplier = 1;
        SetMultiplier(1);

        // Attach onfinished delegates.
        Widget1ScaleTween.AddOnFinished(on2to1FinishedDelegate);
        Widget2ScaleTween.AddOnFinished(on4to2FinishedDelegate);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void On4to2Finished()
    {
        // A scale below 0.01 means the reverse tween has finished shrinking the widget.
        if (MultiplierWidget2.transform.localScale.x < 0.01f)
            MultiplierWidget2.gameObject.SetActive(false);
    }

    void On2to1Finished()
    {
        if (MultiplierWidget1.transform.localScale.x < 0.01f)
        {
            MultiplierWidget1.gameObject.SetActive(false);
            MultiplierWidget2.gameObject.SetActive(false);
        }
    }
    
    public void SetMultiplier(int multiplier)
    {
        if (multiplier == 2)
        {
            // On2to1 finished will turn off the widget2
            // thus we need to turn on first for normal 1 to 2 case
            if (mOldMultiplier == 1)
            {
                MultiplierWidget1.gameObject.SetActive(true);
                MultiplierWidget2.gameObject.SetActive(false);
                Widget1ScaleTween.PlayForward();
                LabelTweenColor.PlayForward();
            }
            else if (mOldMultiplier == 4)
            {
                Widget1PositionTween.PlayReverse();
                Widget2ScaleTween.PlayReverse();
            }
        }
        else if (multiplier == 4)
        {
            MultiplierWidget1.gameObject.SetActive(true);
            MultiplierWidget2.gameObject.SetActive(true);
            LabelTweenColor.PlayForward();
            Widget1PositionTween.PlayForward();
            Widget2ScaleTween.PlayForward();
        }
        else
        {
            // Dropping from 2 reverses the scale tween, and On2to1Finished hides both widgets
            // afterwards. From any other value, including 4, both widgets are hidden at once
            // without animation.
            if (mOldMultiplier == 2)
            {
                Widget1ScaleTween.PlayReverse();
                LabelTweenColor.PlayReverse();
            }
            else
            {
                MultiplierWidget1.gameObject.SetActive(false);
                MultiplierWidget2.gameObject.SetActive(false);
                Widget1PositionTween.enabled = false;
                Widget1ScaleTween.enabled = false;
                Widget2ScaleTween.enabled = false;
            }
        }

        mOldMultiplier = multiplier;

    }
}
