/*
 * Sets a label to a unit name from the player's Units setting. A value of 1 picks MPH or MIL, any
 * other value KMH or KM, chosen by isSpeed. It runs on Start and, when changeOnEnable is set, on
 * each enable.
 */
using UnityEngine;

public class UIKMtoMIL : MonoBehaviour 
{
    public UILabel label;

    public bool isSpeed = false;
    /// <summary>
    /// Lets the label follow a units change made while the object was disabled.
    /// </summary>
    public bool changeOnEnable = false;

    void Start()
    {
        Change();
    }
    
    void OnEnable()
    {
        if (changeOnEnable)
        {
            Change();
        }
    }

    private void Change()
    {
        if (DRAVATROSingletone<PlayerData>.Instance.Units == 1)
        {
            if (isSpeed)
            {
                label.text = "MPH";
            }
            else
            {
                label.text = "MIL";
            }
        }
        else
        {
            if (isSpeed)
            {
                label.text = "KMH";
            }
            else
            {
                label.text = "KM";
            }
        }
    }
}
