/*
 * Tweens a toggle sprite onto this object's position, or onto a reference widget's position when
 * one is set, each time the button is clicked. Checked state is read back from where the sprite
 * sits.
 */
using UnityEngine;

public class ToggleAnimation : MonoBehaviour {

	public float TranstitionTime = 0.1f;
	public bool Checked = false;
	public UIButton Button = null;
	
	public UISprite ToggleSprite;
	public UIWidget ReferenceWidgetTransform;

	public bool ForceGlobelPositionAnimation = false;
	
	void Awake()
	{
		if(Button == null)
			Button = GetComponent<UIButton>();
		
		if(Button != null)
		{
			// The click handler is registered, and the initial state applied, only when a UIButton
			// is found either in the field or on this object.
			Button.onClick.Add (new EventDelegate(OnClick));
			SetInitialState(Checked);
		}
	}
	
	void Start(){
		
	}
	
	void OnEnable(){
		
	}
	
	void OnClick(){
		var parentTransform = ToggleSprite.gameObject.transform.parent;
		// With a parent, the target is converted into the parent's local space before tweening;
		// otherwise the world position is passed and the last argument is false.
		if(parentTransform != null  || ForceGlobelPositionAnimation)
		{
			if(ReferenceWidgetTransform == null)
				new TweenedPositionTransition(ToggleSprite, parentTransform.InverseTransformPoint(gameObject.transform.position), TranstitionTime, 0.0f, null, null, 0, true);
			else
				new TweenedPositionTransition(ToggleSprite, parentTransform.InverseTransformPoint(ReferenceWidgetTransform.transform.position), TranstitionTime, 0.0f, null, null, 0, true);
		}
		else
		{
			if(ReferenceWidgetTransform == null)
				new TweenedPositionTransition(ToggleSprite, gameObject.transform.position, TranstitionTime, 0.0f, null, null, 0, false);
			else
				new TweenedPositionTransition(ToggleSprite, ReferenceWidgetTransform.transform.position, TranstitionTime, 0.0f, null, null, 0, false);
		}
	}
	
	public bool IsChecked
    {
		get{
			float distance = 100.0f;
			if(ReferenceWidgetTransform == null)
				distance = (ToggleSprite.transform.position - gameObject.transform.position).sqrMagnitude;
			else
				distance = (ToggleSprite.transform.position - ReferenceWidgetTransform.transform.position).sqrMagnitude;
			// A squared distance under 0.02 means within about 0.14 units, so an offset of 0.1
			// gives 0.01 and counts as checked. The Checked field is not consulted.
			return distance < 0.02f;
		}
    }
	
	
	public void SetInitialState(bool aChecked)
	{
		// Only a true state moves the sprite; false leaves it where it is.
		if(aChecked)
		{
			if(ReferenceWidgetTransform == null)
				ToggleSprite.transform.position = gameObject.transform.position;
			else
				ToggleSprite.transform.position = ReferenceWidgetTransform.gameObject.transform.position;
		}
		Checked = aChecked;
	}
}
