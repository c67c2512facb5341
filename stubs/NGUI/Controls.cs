// Stand-in for NGUI's controls and events (EventDelegate, UIButton, UIToggle, UISlider, UIPopupList, UIInput, UICamera, scroll views).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	internal static void Execute(List<EventDelegate> list)
	{
		foreach (var d in list.ToArray()) d.mCallback();
	}

	/// <summary>Runs the list with sender as its control's static current, as NGUI does.</summary>
	internal static void Execute<T>(List<EventDelegate> list, ref T current, T sender) where T : class
	{
		var was = current;
		current = sender;
		try { Execute(list); }
		finally { current = was; }
	}
}

public class UIWidgetContainer : MonoBehaviour { }

public class UIButton : UIWidgetContainer
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled = true;
	public Color defaultColor = Color.white, hover = Color.white, pressed = Color.white, disabledColor = Color.white;

	/// <summary>NGUI's click message: runs onClick while the button is enabled.</summary>
	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIToggle : UIWidgetContainer
{
	bool mValue;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	public bool value
	{
		get { return mValue; }
		set { if (mValue == value) return; mValue = value; EventDelegate.Execute(onChange); }
	}
}

public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;
	float mValue = 1f;

	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public float value
	{
		get { return mValue; }
		set { value = Mathf.Clamp01(value); if (mValue == value) return; mValue = value; EventDelegate.Execute(onChange, ref current, this); }
	}
}

public class UISlider : UIProgressBar { }

public class UIPopupList : UIWidgetContainer
{
	public static UIPopupList current;
	string mValue;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public string value
	{
		get { return mValue; }
		set { if (mValue == value) return; mValue = value; EventDelegate.Execute(onChange, ref current, this); }
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	string mValue = string.Empty;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	public string value
	{
		get { return mValue; }
		set { if (mValue == value) return; mValue = value; EventDelegate.Execute(onChange, ref current, this); }
	}
}

public static class UICamera
{
	public static Vector2 lastEventPosition;
	/// <summary>The UI camera that saw the last touch.</summary>
	public static Camera currentCamera;
}

public class UIScrollView : MonoBehaviour
{
	public bool canMoveHorizontally = true, canMoveVertically;
}

public class UICenterOnChild : MonoBehaviour { }

/// <summary>Springs a panel to a position over frames.</summary>
public class SpringPanel : MonoBehaviour
{
	Vector3 mTarget;
	float mStrength;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		var sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
		sp.mTarget = pos;
		sp.mStrength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, mTarget, Mathf.Clamp01(mStrength * Time.unscaledDeltaTime));
		if ((transform.localPosition - mTarget).sqrMagnitude < 0.01f)
		{
			transform.localPosition = mTarget;
			enabled = false;
		}
	}
}
