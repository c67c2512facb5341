using System;
using UnityEngine;

/// <summary>A one-shot slide of a widget to a position (local, or world when aLocal is false); then the callbacks fire once.</summary>
public class TweenedPositionTransition
{
	public TweenedPositionTransition(UIWidget aWidget, Vector3 aPosition, float aDuration, float aDelay = 0.0f, Action onComplete = null, Action onEachIterationComplete = null, int iterations = 0, bool aLocal = true, int easing = 0)
	{
		Transform transform = aWidget.transform;
		UITools.Animate(() => aWidget, aDuration, aDelay, easing, () =>
		{
			Vector3 from = aLocal ? transform.localPosition : transform.position;
			return t =>
			{
				if (aLocal)
					transform.localPosition = Vector3.Lerp(from, aPosition, t);
				else
					transform.position = Vector3.Lerp(from, aPosition, t);
			};
		}, () =>
		{
			if (onEachIterationComplete != null)
				onEachIterationComplete();
			if (onComplete != null)
				onComplete();
		});
	}
}
