/*
 * Colors the widget from the Colors array, using the integer assigned to Value as the index.
 */
using UnityEngine;

[RequireComponent (typeof(UIWidget))]
public class GUIColorChangeFromInt : MonoBehaviour {
	public Color[] Colors ;

	UIWidget mWidget ;
	int mOldValue ;

	void Awake () {
		mWidget = GetComponent<UIWidget>();
		// Starting at -1 lets the first assignment of index 0 apply.
		mOldValue = -1 ;
	}

	void Start () {

	}

	public int Value {
		set
		{
			if (mWidget != null && Colors.Length > 0 && mOldValue !=value && value< Colors.Length) {
				mWidget.color = Colors[value];
			}
			mOldValue = value ;
		}
	}

}
