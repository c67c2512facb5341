using UnityEngine;

/// <summary>Slides a widget in from, and out to, its local position plus the hidden offset.</summary>
public class PositionAnimatedEnable : AnimatedEnable
{
	public PositionAnimatedEnable(UIWidget aWidget, Vector3 aHiddenOffset) : base(aWidget)
	{
		mHidden = mShown + aHiddenOffset;
	}

	protected override Vector3 Value
	{
		get { return mWidget.transform.localPosition; }
		set { mWidget.transform.localPosition = value; }
	}
}
