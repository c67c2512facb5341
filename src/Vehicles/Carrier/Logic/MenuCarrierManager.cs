/*
 * Drives the carrier level list in the menu. Items register by ID, and AdjustCarrierModeUI works
 * out the furthest unlocked stage and paints each item's icon, mark, price and rating. Picking an
 * item in the mode selector decides whether that stage can be raced, stores the result in the
 * selection fields and flags, and reports the stage's level, time of day and way types through
 * CarrierRaceInfoEvent. Items are addressed by IDs 1 to the number of carrier infos (list position
 * plus one), so every such ID must be registered before the list methods run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuCarrierManager : MonoBehaviour
{
	public Transform CarrierModeSelectorObject;

	private PlayerData.CarrierInfo mSelectedCarrierInfo = null;
	private IItemSelectInterface mCarrierModeSelector = null;
	private IMenuSoundInterface mSound =  null;
	private Dictionary<int, MenuCarrierItem> mItemsByID = null;
	private bool mVehiclePerformanceRatingOK;
	private bool mSelectedCarrierAvailable = false;
	private string mCurrentItemName = null;
	
	private void PlayButtonSound()
	{
		if(mSound != null)
		{
			mSound.PlayButtonSound();
		}
	}
	
	public event Action<bool, bool> SelectedCarrierAvailableEvent;

	public event Action<string, int, int> CarrierRaceInfoEvent;
	
	// Use this for initialization
	void Start () 
	{
	
		CarrierModeSelector.OnItemSelected += OnCarrierModeScrollClicked;
		mSound = DRAVATROSingleManager<SoundController>.Instance;
	}
	
	/// <summary>
	/// The dictionary is created on first registration, and a duplicate ID overwrites the earlier
	/// item.
	/// </summary>
	public void Add(MenuCarrierItem aItem)
	{
		if(mItemsByID == null)
		{
			mItemsByID = new Dictionary<int, MenuCarrierItem>();
		}
		if(!mItemsByID.ContainsKey(aItem.ID))
		{
			mItemsByID.Add(aItem.ID, aItem);
		}
		else
		{
			mItemsByID[aItem.ID] = aItem;
		}
	}
	
	public void SetLevelNames()
	{
		List<PlayerData.CarrierInfo> carrierInfo = PlayerData.CarrierInfo.GetCarrierInfoList();
		// IDs run from 1 to Count, and a missing ID throws KeyNotFoundException.
		for(int i = 1;i < carrierInfo.Count+1;i++)
		{
			mItemsByID[i].SetLevelName(DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Level()+" "+ i);
		}
	}
	
	public bool VehiclePerformanceRatingOK
	{
		get
		{
			return mVehiclePerformanceRatingOK;
		}
	}
	
	public bool SelectedCarrierAvailable
	{
		get
		{
			return mSelectedCarrierAvailable;
		}		
	}
	
	public void AdjustCarrierModeUI()
	{
		List<PlayerData.CarrierInfo> carrierInfo = PlayerData.CarrierInfo.GetCarrierInfoList();
		
		// Scans back from the second-to-last stage for the latest completed one and makes the
		// stage after it current. The last stage is skipped because it has no successor. If no
		// stage is done, the stored current stage is kept.
		for(int j = carrierInfo.Count-2;j >= 0;j--)
		{
			if(carrierInfo[j].Done)
			{
				PlayerData.CarrierInfo aCarrierInfo2 = PlayerData.CarrierInfo.GetCarrierInfoByIndex(carrierInfo[j].Index+1);
				DRAVATROSingletone<PlayerData>.Instance.CurrentCarrierStage = aCarrierInfo2.Name;
				break;
			}
		}	
		
		
		PlayerData.CarrierInfo aCarrierInfo = PlayerData.CarrierInfo.GetCarrierInfoByName(DRAVATROSingletone<PlayerData>.Instance.CurrentCarrierStage);
		int maxIndex = aCarrierInfo.Index;
		
		for(int i = 1;i < carrierInfo.Count+1;i++)
		{
			if(carrierInfo[i-1].Type == PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint)
			{
				mItemsByID[i].SetLevelSprite("CheckPointCarrier");
			}
			else if(carrierInfo[i-1].Type == PlayerData.CarrierInfo.ECarrierInfoType.eOvertake)
			{
				mItemsByID[i].SetLevelSprite("OvertakeCarrier");
			}
			else if(carrierInfo[i-1].Type == PlayerData.CarrierInfo.ECarrierInfoType.eTime)
			{
				mItemsByID[i].SetLevelSprite("Against Time");
			}
			else if(carrierInfo[i-1].Type == PlayerData.CarrierInfo.ECarrierInfoType.ePointBased)
			{
				mItemsByID[i].SetLevelSprite("PointCarrier");
			}
			
			// Stages before the current one get a mark from their results (2 with bonus, 1 done, 0
			// not done). The current one is marked the same way, and later stages get -1.
			if(i < maxIndex)
			{
				if(carrierInfo[i-1].Done)
				{
					if(carrierInfo[i-1].DoneWithBonus)
					{
						mItemsByID[i].MarkItem(2);
					}
					else
					{
						mItemsByID[i].MarkItem(1);
					}
				}
				else
				{
					mItemsByID[i].MarkItem(0);
				}
			}
			else if(i == maxIndex)
			{
				if(carrierInfo[i-1].Done)
				{
					if(carrierInfo[i-1].DoneWithBonus)
					{
						mItemsByID[i].MarkItem(2);
					}
					else
					{
						mItemsByID[i].MarkItem(1);
					}
					
					// If the current stage is already done, the next stage becomes current and
					// maxIndex moves up, so the following iteration can match it as the new
					// current stage.
					if(carrierInfo.Count > i)
					{
						PlayerData.CarrierInfo next = PlayerData.CarrierInfo.GetCarrierInfoByIndex(aCarrierInfo.Index+1);
						if(next != null)
						{
							DRAVATROSingletone<PlayerData>.Instance.CurrentCarrierStage = next.Name;
							maxIndex = next.Index;
						}
					}
				}
				else
				{
					mItemsByID[i].MarkItem(0);
				}
			}
			else
			{
				mItemsByID[i].MarkItem(-1);	
			}
			
			
			mItemsByID[i].SetPriceBonus(carrierInfo[i-1].Price.ToString(), carrierInfo[i-1].Bonus.ToString());
			
			// This must follow MarkItem, because the item picks its rating layout from the mark
			// just set.
			mItemsByID[i].SetPerformanceRating(carrierInfo[i-1].PerformanceRating, Config.Game.PlayerVehiclePerformancedata.PerformanceRating, carrierInfo[i-1].Score);
		}
	}
	
	private IItemSelectInterface CarrierModeSelector
	{
		get
		{
			if(mCarrierModeSelector == null)
			{
				mCarrierModeSelector = CarrierModeSelectorObject.GetComponent<IItemSelectInterface>();
			}
			return mCarrierModeSelector;
		}
	}
	
	public PlayerData.CarrierInfo SelectedCarrierInfo
	{
		get
		{
			return mSelectedCarrierInfo;
		}
	}
	
	private void OnCarrierModeScrollClicked(string aName)
	{
		// Clicking the already selected item again does nothing, not even a sound.
		if(mCurrentItemName != aName)
		{
			PlayButtonSound();
			_OnCarrierModeScrollClickedProcess(aName);
		}
	}	
	
	private void _OnCarrierModeScrollClickedProcess(string aName)
	{
		bool retValue = true;
		mSelectedCarrierInfo = PlayerData.CarrierInfo.GetCarrierInfoByName(aName);
		if(mSelectedCarrierInfo != null)
		{
			PlayerData.CarrierInfo aKnowCarrierInfo = PlayerData.CarrierInfo.GetCarrierInfoByName(DRAVATROSingletone<PlayerData>.Instance.CurrentCarrierStage);
			if(aKnowCarrierInfo != null)
			{
				// The rating check passes if the player's vehicle meets the requirement or the
				// stage is already done.
				mVehiclePerformanceRatingOK = (mSelectedCarrierInfo.PerformanceRating <= Config.Game.PlayerVehiclePerformancedata.PerformanceRating || mSelectedCarrierInfo.Done == retValue);
				// Stages beyond the current one are locked. Availability is cleared and
				// SelectedCarrierStage stays unchanged, but the race info is still reported.
				if(mSelectedCarrierInfo.Index > aKnowCarrierInfo.Index)
				{
					mSelectedCarrierAvailable = false;
					if(CarrierRaceInfoEvent != null)
					{
						CarrierRaceInfoEvent(mSelectedCarrierInfo.LevelType, mSelectedCarrierInfo.TimeOfDayType, mSelectedCarrierInfo.WayType);
					}
				}
				else
				{
					mSelectedCarrierAvailable = true;

					DRAVATROSingletone<PlayerData>.Instance.SelectedCarrierStage = mSelectedCarrierInfo.Name;
					if(CarrierRaceInfoEvent != null)
					{
						CarrierRaceInfoEvent(mSelectedCarrierInfo.LevelType, mSelectedCarrierInfo.TimeOfDayType, mSelectedCarrierInfo.WayType);
					}
				}
			}
		}
		// The name is stored even when it matched no stage, so repeated clicks on it are ignored
		// too.
		mCurrentItemName = aName;
	}

	/// <summary>
	/// Moves the selector to the current stage without raising its selection event, then processes
	/// aName directly, skipping the same-name check and the button sound.
	/// </summary>
	public void OnCarrierModeScrollClickedProcess(string aName)
	{
		CarrierModeSelector.SelectItem(DRAVATROSingletone<PlayerData>.Instance.CurrentCarrierStage, setEventCall:false);
		_OnCarrierModeScrollClickedProcess(aName);
	}
}
