/*
 * A slide-in combo counter. It shows the count when the combo is above 1, and Update drains
 * ComboSprite by the timer's Value / Interval while active. The first timer passed to SetCombo is
 * kept for good and its OnTick hides the widget; later timers are ignored.
 */
using UnityEngine;

public class UIOvertakeCombo : MonoBehaviour
{
	//Unity properties
	public UIWidget ComboWidget;
	public UIWidget AnimationRoot;
	public UILabel ComboLabel;
	public UISprite ComboSprite;
	public DRAVATROTimer mTimer;
	
	private bool mActive;
	private PositionAnimatedEnable mComboWidgetAE;
	private float mAnimationTime = 0.2f;
		
	void Start()
	{
		// The hidden x offset slides the widget past the root's edge. For example, root width 400,
		// widget x 150 and widget width 100 give 200 - 150 + 50 + 20 = 120.
		mComboWidgetAE = new PositionAnimatedEnable(ComboWidget, new Vector3(AnimationRoot.width/2 - Mathf.Abs(AnimationRoot.transform.InverseTransformPoint(ComboWidget.transform.position).x) + ComboWidget.width/2 + 20, 0, 0));
		mComboWidgetAE.Hide();
	}
	
	void Update()
	{
		if (mActive && mTimer != null) {
			ComboSprite.fillAmount = mTimer.Value/mTimer.Interval;
		}
	}
	
	public void SetCombo(int aCombo, DRAVATROTimer aTimer)
	{
		// Only the first timer is stored and subscribed, so Hide is attached once.
		if (mTimer == null) {
			mTimer = aTimer;
			mTimer.OnTick += Hide;
		}
		
		if(aCombo > 1)
		{
			ComboLabel.text = aCombo.ToString();
			Show();
		}
		else
		{
			mActive = false;
			// The label is updated only after the half-length hide completes, so the visible
			// number does not change while the widget slides out.
			mComboWidgetAE.Hide(duration: mAnimationTime * 0.5f, onComplete: () => {
				ComboLabel.text = aCombo.ToString();
			});
		}
	}
	
	public void Hide()
	{
		mActive = false;
		mComboWidgetAE.Hide(duration: mAnimationTime * 0.5f);
	}
	
	private void Show()
	{
		mActive = true;
		mComboWidgetAE.Show(duration: mAnimationTime);
	}
}
