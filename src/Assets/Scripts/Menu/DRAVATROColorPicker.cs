/*
 * Lets the user pick a color by pressing or dragging a thumb over a spectrum texture. Each press
 * or drag moves the thumb under the pointer, clamps it inside the widget, samples the texture at
 * the thumb and assigns the result to Value, which raises OnColorChangeEvent. The pressed flag is
 * set only by a press and cleared by every Value assignment, so listeners see true just for the
 * change that starts a gesture.
 */
using System;
using UnityEngine;

public class DRAVATROColorPicker : UIWidgetContainer
{
    [SerializeField] private UITexture colorSpectrum;
    [SerializeField] private UISprite thumb;
    private Transform thumbTrans;
    private UIWidget uiWidget;

    private Texture2D texture;

	[HideInInspector][SerializeField] protected Color mValue = Color.white;
    private bool mPressed;

    public static Color LastColor;

    public event Action<bool, Color> OnColorChangeEvent;
    public Color Value
    {
        get
        {
            return mValue;
        }
        set
        {
            mValue = value;
            if (OnColorChangeEvent != null)
            {
                OnColorChangeEvent(mPressed, value);
            }
            // Cleared after notifying, so drag updates that follow a press report false.
            mPressed = false;
        }
    }

    public Vector2 ThumbPosition 
    { 
        get 
        { 
            return thumbTrans.localPosition; 
        }
        set 
        { 
            thumbTrans.localPosition = value;
            Value = GetColor();
        } 
    }

    void Awake()
    {
        thumbTrans = thumb.transform;
        uiWidget = GetComponent<UIWidget>();
        texture = colorSpectrum.mainTexture as Texture2D;

        Value = GetColor();
        mPressed = false;
    }

    void OnPress(bool pressed)
    {
        if (!pressed)
        {
            return;
        }

        mPressed = true;
        UpdateThumbPosition();
        Value = GetColor();
    }

    void OnDrag(Vector2 delta)
    {
        UpdateThumbPosition();
        Value = GetColor();
    }

    Color GetColor()
    {
        // Maps the local thumb position from -width/2..width/2 to texture coordinates 0..1. For a
        // width of 200 and x of 50, u is (50 + 100) / 200 = 0.75.
        return texture.GetPixelBilinear((thumbTrans.localPosition.x + uiWidget.width * .5f) / uiWidget.width,
                                        (thumbTrans.localPosition.y + uiWidget.height * .5f) / uiWidget.height);
    }

    void UpdateThumbPosition()
    {
        Vector2 pos = UICamera.lastEventPosition;
        pos.x = Mathf.Clamp01(pos.x / Screen.width);
        pos.y = Mathf.Clamp01(pos.y / Screen.height);

        // The world position is set first so the resulting local position can be read back and
        // clamped to the widget's half-size.
        thumbTrans.position = UICamera.currentCamera.ViewportToWorldPoint(pos);
        
        thumbTrans.localPosition = new Vector2(Mathf.Clamp(thumbTrans.localPosition.x, -uiWidget.width * .5f, uiWidget.width * .5f),
                                                 Mathf.Clamp(thumbTrans.localPosition.y, -uiWidget.height * .5f, uiWidget.height * .5f));
    }
}
