/*
 * Tracks a horizontal row of clickable scroll items and moves one highlight sprite onto the
 * selected item. Each item registers itself through Add; the manager indexes items by name for
 * SelectItem and by ID for measuring the row. GetTotalItemLength measures the row width and caches
 * it, and each Add clears that cache. A click raises OnItemSelected and moves the highlight,
 * fading it out and back in when it is already visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIScrollClickItemManager: MonoBehaviour, IItemSelectInterface
{
	public UIWidget CurrentActiveSprite;
	private FadeAnimatedEnable mCurrentActiveSpriteAE;
	Dictionary<string, UIScrolClickItem> mScrollItemsByName;
	Dictionary<int, UIScrolClickItem> mScrollItemsByID;
	/// <summary>
	/// A value of -1 means the cached row length is out of date; Add sets it, and
	/// GetTotalItemLength recomputes it.
	/// </summary>
	float mItemsPixelLengths;
	private UIScrolClickItem mActiveItem = null;

	public void Add(UIScrolClickItem aItem)
	{
		if(mScrollItemsByName == null)
		{
			mScrollItemsByName = new Dictionary<string, UIScrolClickItem>();
		}

		// A later item that has the same name or the same ID replaces the earlier entry in that
		// dictionary.
		if(!mScrollItemsByName.ContainsKey(aItem.ItemName))
		{
			mScrollItemsByName.Add(aItem.ItemName, aItem);
		}
		else
		{
			mScrollItemsByName[aItem.ItemName] = aItem;
		}

		if(mScrollItemsByID == null)
		{
			mScrollItemsByID = new Dictionary<int, UIScrolClickItem>();
		}
		
		if(!mScrollItemsByID.ContainsKey(aItem.ID))
		{
			mScrollItemsByID.Add(aItem.ID, aItem);
		}
		else
		{
			mScrollItemsByID[aItem.ID] = aItem;
		}
		
		mItemsPixelLengths = -1;
	}

	/// <summary>
	/// The row length is the distance from the leftmost to the rightmost item, plus half the
	/// collider width at each end. For example, items at x 0 and x 400 with colliders 100 wide give
	/// 400 + 50 + 50 = 500. At least one item must be registered.
	/// </summary>
	public float GetTotalItemLength()
	{
		if(mItemsPixelLengths == -1)
		{
			// Only the ID dictionary is measured, so if two items share an ID, only the one
			// registered last counts.
			List<UIScrolClickItem> items = new List<UIScrolClickItem>(mScrollItemsByID.Values);
			int count = items.Count;
			float itemsPixelLengths = 0.0f;
			UIScrolClickItem firstItemOnLeft;
			UIScrolClickItem lastItemOnRight;
			
			firstItemOnLeft = items[0];
			lastItemOnRight = items[0];
			for(int i = 1; i < count; ++i)
			{
				if(items[i].transform.localPosition.x < firstItemOnLeft.transform.localPosition.x)
				{
					firstItemOnLeft = items[i];
				}
				if(items[i].transform.localPosition.x > lastItemOnRight.transform.localPosition.x)
				{
					lastItemOnRight = items[i];
				}
			}

			itemsPixelLengths = lastItemOnRight.transform.localPosition.x - firstItemOnLeft.transform.localPosition.x;

			BoxCollider bc = firstItemOnLeft.GetComponent<BoxCollider>();
			if(bc != null)
			{
				itemsPixelLengths += (bc.size.x / 2.0f);
			}
			
			bc = lastItemOnRight.GetComponent<BoxCollider>();
			if(bc != null)
			{
				itemsPixelLengths += (bc.size.x / 2.0f);
			}
			mItemsPixelLengths = itemsPixelLengths;
		}
		return mItemsPixelLengths;
	}

	void SetActiveSprite(UIScrolClickItem aItem)
	{
		mActiveItem = aItem;
		
		if(CurrentActiveSprite.gameObject.activeInHierarchy)
		{
			// The callback reads mActiveItem when the fade-out finishes, so if several clicks
			// arrive during the 0.1 s fade, the highlight lands on the last one.
			mCurrentActiveSpriteAE.Hide(0.1f, 0, ()=>{
				CurrentActiveSprite.transform.localPosition = mActiveItem.transform.localPosition;
				mCurrentActiveSpriteAE.Show(0.1f);
			});
		}
		else
		{
			CurrentActiveSprite.transform.localPosition = mActiveItem.transform.localPosition;
			mCurrentActiveSpriteAE.Show(0.1f);
		}
	}

	public void ItemClicked(UIScrolClickItem aItem)
	{
		// The event is raised on every click, even on the item that is already active; only the
		// highlight move is skipped for a repeat click.
		if(OnItemSelected != null)
		{
			OnItemSelected(aItem.ItemName);
		}
		
		if(mActiveItem == null || aItem != mActiveItem)
		{
			SetActiveSprite(aItem);
		}
	}

	#region IItemSelectInterface
	
	public event System.Action<string> OnItemSelected;
	
	/// <summary>
	/// Unknown names are ignored. Without animation, the highlight jumps straight to the item and
	/// fades in with default settings.
	/// </summary>
	public void SelectItem(string name, bool aWithAnimation)
	{
		UIScrolClickItem item = null;
		if(mScrollItemsByName.ContainsKey(name))
		{
			item = mScrollItemsByName[name];
		}

		if(item != null)
		{
			item.Shift();

			if(aWithAnimation)
			{
				SetActiveSprite(item);
			}
			else
			{
				mActiveItem = item;

				CurrentActiveSprite.transform.localPosition = item.transform.localPosition;
				mCurrentActiveSpriteAE.Show();
			}
		}
	}
	#endregion

	void Awake()
	{
		// Created in Awake so it already exists when items call SelectItem from their own Start or
		// later.
		mCurrentActiveSpriteAE = new FadeAnimatedEnable(CurrentActiveSprite, 0);
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
