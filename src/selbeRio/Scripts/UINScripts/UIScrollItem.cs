/*
 * A clickable entry in a horizontally scrolling row. It registers with its manager in Awake, and
 * when clicked or selected it springs the surrounding clipped panel so the entry comes into view,
 * without scrolling past either end of the row.
 */
using UnityEngine;

public class UIScrolClickItem : MonoBehaviour
{
	public UIScrollClickItemManager mManager;
	public string ItemName;
	public int ID = -1;
	float mTotalItemLength = 100;
	
	void Awake()
	{
		// The manager must be assigned before Awake, because registration happens here.
		mManager.Add(this);
	}

	void Start()
	{
		// Read in Start, after every item has registered in Awake, so the measured length includes
		// the whole row.
		mTotalItemLength = mManager.GetTotalItemLength();
	}

	public void Shift()
    {
        UICenterOnChild centerOnChild = NGUITools.FindInParents< UICenterOnChild >(gameObject);
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        UIScrollView scrollView = NGUITools.FindInParents< UIScrollView >(gameObject);

        if (scrollView != null && panel != null && panel.clipping != UIDrawCall.Clipping.None)
        {
            UIScrollView sv = panel.GetComponent<UIScrollView>();

            // Figure out the difference between the panel's position and this object's position
            Vector3 offset = -panel.cachedTransform.InverseTransformPoint(transform.position);

            if (!sv.canMoveHorizontally) offset.x = panel.cachedTransform.localPosition.x;
            if (!sv.canMoveVertically) offset.y = panel.cachedTransform.localPosition.y;

			mTotalItemLength = mManager.GetTotalItemLength();
			// Keeps the panel offset between 0 and -(row length - panel width). For example, a
			// 500-wide row in a 300-wide panel gives a limit of -200, so an item at x 350 produces
			// an offset of -350, which is clamped to -200.
			float minPosition = -(mTotalItemLength - panel.width); 
			if(offset.x > 0)
			{
				offset.x = 0;
			}
			if(offset.x < minPosition)
			{
				offset.x = minPosition;
			}

            // Spring the panel to this calculated position
            SpringPanel.Begin(panel.cachedGameObject, offset, 6f);
        }
    }

    void OnClick()
    {
		Shift();
		mManager.ItemClicked(this);
    }
}
