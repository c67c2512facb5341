/*
 * Switches which on-screen control scheme is visible, shows or hides the manual gear buttons, and
 * resets every steering wheel widget.
 */
using UnityEngine;

public class UIControllerManager : MonoBehaviour
{
	public GameObject[] ManualGearButtons;
	public GameObject[] Controllers;
	public UISteeringWheel[] SteeringWheels;
	
	// Use this for initialization
	private void Start ()
	{
	}

	public void Reset()
	{
		foreach (UISteeringWheel SteeringWheel in SteeringWheels)
		{
			SteeringWheel.Reset();
		}	
	}

	public void SetControllerMode(int mode)
	{
		for (int i = 0; i < Controllers.Length; i++)
		{
			// Only the controller whose index equals mode stays active; a mode that is out of
			// range hides all of them.
			Controllers[i].SetActive(i == mode);
		}
	}

	public void SetGearboxUIController(bool aIsAutomaticGear)
	{
		foreach(var item in ManualGearButtons)
		{
			item.SetActive(!aIsAutomaticGear);
		}
	}
}
