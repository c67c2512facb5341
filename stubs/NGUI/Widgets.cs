// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel): they keep their state; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint { public int absolute; }

	public AnchorPoint leftAnchor = new AnchorPoint(), rightAnchor = new AnchorPoint(), topAnchor = new AnchorPoint(), bottomAnchor = new AnchorPoint();

	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }
	public abstract float alpha { get; set; }

	/// <summary>The alpha the rect is drawn with: its own times that of the rect it sits in.</summary>
	public float finalAlpha
	{
		get
		{
			var parent = transform.parent == null ? null : transform.parent.GetComponentInParent<UIRect>();
			return parent == null ? alpha : alpha * parent.finalAlpha;
		}
	}

	/// <summary>Anchors keep their offsets; there is no layout to update.</summary>
	public void UpdateAnchors() { }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100, height = 100;

	public override float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public Color effectColor = Color.black;
}

public class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	public Flip flip;
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public string spriteName = string.Empty;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

public class UIDrawCall
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

public class UIPanel : UIRect
{
	public UIDrawCall.Clipping clipping;
	public float width;

	public override float alpha { get; set; } = 1f;
}

public static class NGUITools
{
	public static T FindInParents<T>(GameObject go) where T : Component { return go.GetComponentInParent<T>(); }
}
