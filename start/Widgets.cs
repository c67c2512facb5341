using System;
using System.Reflection;
using UnityEngine;

/// <summary>The blank NGUI widgets a scene's unassigned widget fields get, as an editor scene would hold them.</summary>
public static class Widgets
{
	/// <summary>
	/// Gives each serialized field of c whose type is an NGUI widget, control or tween and that holds nothing a blank
	/// one on a child named after the field (tweens stay disabled until played, textures are blank); array fields get empty arrays.
	/// </summary>
	public static void Fill(Component c)
	{
		for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				if (f.GetValue(c) != null || !IsWidget(type) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
				if (f.FieldType.IsArray)
				{
					f.SetValue(c, Array.CreateInstance(type, 0));
					continue;
				}
				var go = new GameObject(f.Name);
				go.transform.SetParent(c.transform, false);
				var widget = (Behaviour)go.AddComponent(type);
				if (widget is UITweener) widget.enabled = false;
				if (widget is UITexture) ((UITexture)widget).mainTexture = new Texture2D(2, 2);
				f.SetValue(c, widget);
				Fill(widget);
			}
	}

	static bool IsWidget(Type t)
	{
		return !t.IsAbstract && (typeof(UIWidget).IsAssignableFrom(t) || typeof(UIWidgetContainer).IsAssignableFrom(t)
			|| typeof(UIInput).IsAssignableFrom(t) || typeof(UITweener).IsAssignableFrom(t));
	}
}
