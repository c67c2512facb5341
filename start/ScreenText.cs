using System.IO;
using UnityEngine;

/// <summary>The show command: what the screen holds - the scene's name, then every visible label text and sprite name and each control's value, in hierarchy order.</summary>
public static class ScreenText
{
	public static void Print(TextWriter output)
	{
		output.WriteLine("[" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "]");
		foreach (var root in Engine.Roots) Print(root.transform, output);
	}

	static void Print(Transform t, TextWriter output, UIPanel clip = null)
	{
		if (!t.gameObject.activeInHierarchy) return;
		foreach (var w in t.GetComponents<UIWidget>())
		{
			if (!w.enabled || w.finalAlpha <= 0f || clip != null && !InView(clip, w)) continue;
			var label = w as UILabel;
			var sprite = w as UISprite;
			if (label != null && label.text.Length > 0) output.WriteLine("label: " + label.text);
			if (sprite != null && sprite.spriteName.Length > 0) output.WriteLine("sprite: " + sprite.spriteName);
		}
		foreach (var c in t.GetComponents<UIWidgetContainer>())
		{
			if (c is UIToggle) output.WriteLine("toggle " + t.name + ": " + ((UIToggle)c).value);
			if (c is UIProgressBar) output.WriteLine("slider " + t.name + ": " + ((UIProgressBar)c).value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			if (c is UIPopupList) output.WriteLine("popup " + t.name + ": " + ((UIPopupList)c).value);
		}
		var panel = t.GetComponent<UIPanel>();
		if (panel != null && panel.clipping != UIDrawCall.Clipping.None) clip = panel;
		foreach (Transform child in t) Print(child, output, clip);
	}

	/// <summary>A clipping panel draws the widgets that reach into its width, which stays in place while the panel scrolls.</summary>
	static bool InView(UIPanel panel, UIWidget w)
	{
		float x = panel.transform.localPosition.x + panel.transform.InverseTransformPoint(w.transform.position).x;
		return x + w.width / 2f > 0f && x - w.width / 2f < panel.width;
	}
}
