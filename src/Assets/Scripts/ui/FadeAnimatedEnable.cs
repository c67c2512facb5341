using UnityEngine;

/// <summary>Fades a widget between its alpha and the hidden alpha.</summary>
public class FadeAnimatedEnable : AnimatedEnable
{
	public FadeAnimatedEnable(UIWidget aWidget, float aHiddenAlpha = 0.0f) : base(aWidget)
	{
		mHidden = new Vector3(aHiddenAlpha, 0, 0);
	}

	/// <summary>UIManager's form: the duration and delay are given again with each Show and Hide.</summary>
	public FadeAnimatedEnable(UIWidget aWidget, float aDuration, float aDelay, float aHiddenAlpha) : this(aWidget, aHiddenAlpha)
	{
	}

	protected override Vector3 Value
	{
		get { return new Vector3(mWidget.alpha, 0, 0); }
		set { mWidget.alpha = value.x; }
	}
}
