using UnityEngine;

/// <summary>Scales a widget between its local scale and the hidden scale.</summary>
public class ScaleAnimatedEnable : AnimatedEnable
{
	public ScaleAnimatedEnable(UIWidget aWidget, Vector3 aHiddenScale) : base(aWidget)
	{
		mHidden = aHiddenScale;
	}

	public bool Showing { get { return IsShowing; } }
	public bool Hiding { get { return IsHiding; } }

	public void Show(float duration, float delay, bool deactivateAfterAnimation)
	{
		Show(duration, delay, null, null, 1, deactivateAfterAnimation);
	}

	public void Hide(float duration, float delay, bool deactivateAfterAnimation)
	{
		Hide(duration, delay, null, null, 1, deactivateAfterAnimation);
	}

	protected override Vector3 Value
	{
		get { return mWidget.transform.localScale; }
		set { mWidget.transform.localScale = value; }
	}
}
