using System;
using UnityEngine;

/// <summary>A one-shot fade of a widget's alpha from one value to another; then onComplete fires.</summary>
public class TweenedFadeTransition
{
	public TweenedFadeTransition(UIWidget aWidget, float aFrom, float aTo, float aDuration, float aDelay, Action onComplete)
	{
		UITools.Animate(() => aWidget, aDuration, aDelay, 0, () => t => aWidget.alpha = Mathf.Lerp(aFrom, aTo, t), onComplete);
	}
}
