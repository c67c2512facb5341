/*
 * A single level entry in the carrier menu. It registers itself with its manager on wake, and the
 * manager then fills its labels and sprite and sets its mark state. MarkItem stores the mode that
 * SetPerformanceRating later reads, so the mark must be set before the rating for the rating area
 * to match it.
 */
using UnityEngine;

public class MenuCarrierItem : MonoBehaviour
{
	public MenuCarrierManager	mManager;
	
	public UILabel		PriceValueLabel;
	public UILabel		BonusValueLabel;
	public UISprite		LevelSprite;
	public UILabel		LevelName;
	public UILabel		PerformanceRatingValue;
	public UILabel		PerformanceRating;
	public UIWidget[]	EnabledMarkList;
	public UIWidget[]	DisabledMarkList;
	public UIWidget[]	Enabled2MarkList;
	
	public int ID;

	/// <summary>
	/// Holds the last mode passed to MarkItem. It stays -1 until then, so the rating area uses the
	/// required-rating layout by default.
	/// </summary>
	private int mMark = -1;
	
	

	// Use this for initialization
	private void Awake()
	{
		// mManager must be assigned in the scene. The manager keys items by ID, so a later item
		// with the same ID replaces an earlier one.
		mManager.Add(this);
	}
	
	public void SetLevelName(string aName)
	{
		LevelName.text = aName;
	}

	public void SetPosition(Vector3 position)
	{
		transform.localPosition = position;
	}
	
	public void SetPriceBonus( string price, string bonus )
	{
		PriceValueLabel.text   = price;
		BonusValueLabel.text   = bonus;		
	}
	
	public void SetPerformanceRating( int rating, int currentRating, int maxScore )
	{
		// Marks 1 and 2 (completed stages) show the best score under a high score caption. Marks
		// -1 and 0 show the required rating instead.
		if(mMark >= 1)
		{
			PerformanceRatingValue.topAnchor.absolute = 43;
			PerformanceRatingValue.bottomAnchor.absolute = 11;
			

			PerformanceRating.topAnchor.absolute = 96;
			PerformanceRating.bottomAnchor.absolute = 46;
			
			PerformanceRatingValue.color = Config.Menu.WhitColor;
			PerformanceRating.color = Config.Menu.GreenColor;
			// A score of zero or less is shown as a dash.
			if(maxScore > 0)
			{
				PerformanceRatingValue.text = maxScore.ToString();
			}
			else
			{
				PerformanceRatingValue.text = "-";
			}
			PerformanceRating.text = "\n" + DRAVATROSingleManager<LocalizedStringBuilder>.Instance.HighScore();
		}
		else
		{
			PerformanceRatingValue.topAnchor.absolute = 83;
			PerformanceRatingValue.bottomAnchor.absolute = 51;

			PerformanceRating.topAnchor.absolute = 50;
			PerformanceRating.bottomAnchor.absolute = 0;
			// The colour compares the player's rating with the requirement. With 50 required, a
			// rating of 60 or more is green, 45 is red and 55 is yellow.
			if(currentRating >= rating + 10)
			{
				PerformanceRatingValue.color = Config.Menu.GreenColor;
				PerformanceRating.color = Config.Menu.GreenColor;
			}
			else if(currentRating < rating)
			{
				PerformanceRatingValue.color = Config.Menu.RedColor;
				PerformanceRating.color = Config.Menu.RedColor;
			}
			else
			{
				PerformanceRatingValue.color = Config.Menu.YellowColor;
				PerformanceRating.color = Config.Menu.YellowColor;
			}
			PerformanceRating.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.PerformanceRatingRequierd();
			PerformanceRatingValue.text = rating.ToString();
		}
		
		// The anchor offsets changed above only take effect once the anchors are recomputed.
		PerformanceRating.UpdateAnchors();
		PerformanceRatingValue.UpdateAnchors();
	}

	public void SetLevelSprite(string aName)
	{
		LevelSprite.spriteName = aName;
	}
	
	public void MarkItem(int mode)
	{
		// Mode -1 shows only the disabled marks, 0 hides every mark, 1 shows the enabled marks,
		// and 2 also shows the second enabled set. Any other value only updates mMark.
		mMark = mode;
	
		if(mode == -1)
		{
			foreach (UIWidget i in EnabledMarkList)
			{
				i.gameObject.SetActive(false);
			}
			
			foreach (UIWidget i in DisabledMarkList)
			{
				i.gameObject.SetActive(true);	
			}
			
			foreach (UIWidget i in Enabled2MarkList)
			{
				i.gameObject.SetActive(false);
			}
		}
		else if(mode == 0)
		{
			foreach (UIWidget i in EnabledMarkList)
			{
				i.gameObject.SetActive(false);
			}
			
			foreach (UIWidget i in DisabledMarkList)
			{
				i.gameObject.SetActive(false);
			}
			
			foreach (UIWidget i in Enabled2MarkList)
			{
				i.gameObject.SetActive(false);
			}
		}
		else if(mode == 1)
		{
			foreach (UIWidget i in EnabledMarkList)
			{
				i.gameObject.SetActive(true);
			}
			
			foreach (UIWidget i in DisabledMarkList)
			{
				i.gameObject.SetActive(false);
			}
			
			foreach (UIWidget i in Enabled2MarkList)
			{
				i.gameObject.SetActive(false);
			}
		}
		else if(mode == 2)
		{
			foreach (UIWidget i in EnabledMarkList)
			{
				i.gameObject.SetActive(true);
			}
			
			foreach (UIWidget i in DisabledMarkList)
			{
				i.gameObject.SetActive(false);
			}
			
			foreach (UIWidget i in Enabled2MarkList)
			{
				i.gameObject.SetActive(true);
			}
		}
	}
}
