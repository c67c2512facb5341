/*
 * Turns groups of vehicle GameObjects on and off. The interior, exterior and hood switches each
 * first hide every object in AllList and then show their own list, so which group is visible
 * depends on the last of these three calls. The multiplayer switch sets its list to a given state,
 * and the garage switch only hides its list; neither touches AllList. Null entries in any list are
 * skipped, but each list itself must be assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAVATRO.MobileUI;

public class PlayerVehiclePartEnabler : MonoBehaviour {
    public List<GameObject> InterriorList;
    public List<GameObject> ExterriorList;
    public List<GameObject> HoodList;
    public List<GameObject> GarageDisableList;
    public List<GameObject> AllList;
    public List<GameObject> MultiplayerList;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Interriorun düzgün çalışması için kapatılıp açılması lazım. Kapalıyken child buna duyuyor.
    /// </summary>
    public void SetInterriorEnabled()
    {
        for (int i = 0; i < AllList.Count; i++)
        {
            if (AllList[i] != null)
            {
                // An object held in both AllList and the chosen list ends up active, because the
                // showing loop runs second.
                AllList[i].SetActive(false);
            }
        }
        for (int i = 0; i < InterriorList.Count; i++)
        {
            if (InterriorList[i] != null)
            {
                InterriorList[i].SetActive(true);
            }
        }
    }

    public void SetExterriorEnabled()
    {
        for (int i = 0; i < AllList.Count; i++)
        {
            if (AllList[i] != null)
            {
                AllList[i].SetActive(false);
            }
        }
        for (int i = 0; i < ExterriorList.Count; i++)
        {
            if (ExterriorList[i] != null)
            {
                ExterriorList[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Unlike the other switches, this one can both show and hide, and it leaves every other list
    /// as it is.
    /// </summary>
    public void SetMultiplayerExterriorEnabled(bool enabled) {
        for (int i = 0; i < MultiplayerList.Count; i++) {
            if (MultiplayerList[i] != null) {
                MultiplayerList[i].SetActive(enabled);
            }
        }
    }

    public void SetHoodEnabled()
    {
        for (int i = 0; i < AllList.Count; i++)
        {
            if (AllList[i] != null)
            {
                AllList[i].SetActive(false);
            }
        }
        for (int i = 0; i < HoodList.Count; i++)
        {
            if (HoodList[i] != null)
            {
                HoodList[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only hides. In this class an object from GarageDisableList is shown again only by a switch
    /// whose own list also holds it.
    /// </summary>
    public void SetGarageEnabled()
    {
        for (int i = 0; i < GarageDisableList.Count; i++)
        {
            if (GarageDisableList[i] != null)
            {
                GarageDisableList[i].SetActive(false);
            }
        }
    }
}
