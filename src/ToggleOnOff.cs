/*
 * Shows an on/off state by fading a sprite's alpha and swapping two widget lists: EnableList is
 * active while on, DisableList while off. SetInitialState applies a state instantly, and SetState
 * animates it.
 */
using UnityEngine;

public class ToggleOnOff : MonoBehaviour {

	public float TranstitionTime = 0.1f;
	public bool Checked = false;
	public UIButton Button = null;
	
	public UISprite ToggleSprite;
	public UIWidget ReferenceWidgetTransform;

	public bool OneShot = false;
	
	public UIWidget[] DisableList;
	public UIWidget[] EnableList;
	private bool mOneShotFlag = false;
	
	void Awake()
	{
		if(Button == null)
			Button = GetComponent<UIButton>();
		
		if(Button != null)
		{
			Button.onClick.Add (new EventDelegate(OnClick));
		}
		// Runs whether or not a button was found, so the lists and the alpha match Checked after
		// Awake.
		SetInitialState(Checked);
		
		if(ReferenceWidgetTransform != null)
			ToggleSprite.transform.position = ReferenceWidgetTransform.transform.position;
	}
	
	void Start(){
		
	}
	
	public void SetState(bool on)
	{
		if(on)
		{
			if(ReferenceWidgetTransform != null)
				ToggleSprite.transform.position = ReferenceWidgetTransform.transform.position;
			
			// The list swap and the Checked update wait for the fade's completion callback, so
			// Checked still holds the old value while the fade runs.
			new TweenedFadeTransition(ToggleSprite, ToggleSprite.alpha, 1.0f, TranstitionTime, 0.0f, ()=>{
				foreach(var ui in DisableList)
				{
					ui.gameObject.SetActive(false);
				}
				foreach(var ui in EnableList)
				{
					ui.gameObject.SetActive(true);
				}
				Checked = true;
			});
		}
		else
		{
			if(ReferenceWidgetTransform != null)
				ToggleSprite.transform.position = ReferenceWidgetTransform.transform.position;
			
			new TweenedFadeTransition(ToggleSprite, ToggleSprite.alpha, 0.0f, TranstitionTime, 0.0f, ()=>{
				foreach(var ui in DisableList)
				{
					ui.gameObject.SetActive(true);
				}
				foreach(var ui in EnableList)
				{
					ui.gameObject.SetActive(false);
				}
				Checked = false;
			});
		}
	}
	
	void OnClick()
	{
	}
	
	public void SetInitialState(bool aChecked)
	{
		if(aChecked)
		{
			ToggleSprite.alpha = 1.0f;
		}
		else
		{
			ToggleSprite.alpha = 0.0f;
		}
		
		// Every entry in both lists must be non-null; each list is set to the opposite activity of
		// the other.
		foreach(var ui in DisableList)
		{
			ui.gameObject.SetActive(!aChecked);
		}
		foreach(var ui in EnableList)
		{
			ui.gameObject.SetActive(aChecked);
		}
		Checked = aChecked;
	}
}
