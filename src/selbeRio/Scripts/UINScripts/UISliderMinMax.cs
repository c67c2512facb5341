/*
 * Drives a slider that shows a value together with a minimum and a maximum marker, all scaled by a
 * shared range. Marker positions use 98% of the foreground width plus an 8-unit offset. Set Range
 * or MaxValue before MinValue and Value, because those two setters divide by the range.
 */
using UnityEngine;

public class UISliderMinMax : MonoBehaviour
{
    public UISlider Slider;

    public UISprite MinSprite;
    public UISprite MaxSprite;

    public UILabel ValueLabel;
    public UILabel MaxValueLabel;

    private float mMinValue;
    private float mRange = 1;
    private float mMaxValue = 1;

    public string LabelStringFormat = "0";

    /// <summary>
    /// Values of zero or below are ignored, which keeps the range positive for the divisions below.
    /// </summary>
    public float Range
    {
        set
        {
            if (value > 0)
            {
                if (value < mRange)
                {
                    mRange = value;
                }

                mRange = value;
            }
        }
    }

    public float MaxValue
    {
        set
        {
            if (value > 0)
            {
                // A maximum larger than the range stretches the range, so the marker never goes
                // past the end of the bar.
                if (value > mRange)
                {
                    mRange = value;
                }

                mMaxValue = value;
                // For example, with a foreground width of 100, a value of 50 and a range of 200,
                // the x position is -49 + 0.25 × 98 + 8 = -16.5.
                MaxSprite.transform.localPosition = new Vector3(-(Slider.foregroundWidget.width * 0.98f) / 2 + (value / mRange) * (Slider.foregroundWidget.width * 0.98f) + 8, 0, 0);

				if(MaxValueLabel != null)
				{
					MaxValueLabel.text = "/ "+value.ToString(LabelStringFormat);
				}
            }
        }
    }

    public float MinValue
    {
        set
        {
            mMinValue = value;
			// The minimum is shown as a sprite width measured from the bar's start, not as a
			// position.
			MinSprite.width = Mathf.RoundToInt((value / mRange) * Slider.foregroundWidget.width * 0.98f + 8);
        }
    }

    public float Value
    {
        get
        {
            // Converts the slider's 0–1 fraction back to the range; for example, 0.25 with a range
            // of 200 gives 50.
            return Slider.value * mRange;
        }
        set
        {
            Slider.value = value / mRange;
			if(ValueLabel != null)
			{
				ValueLabel.text = value.ToString(LabelStringFormat);
			}
        }
    }
}
