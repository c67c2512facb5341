/*
 * Registers itself with the localization manager in Awake and receives localized text through the
 * write-only Text property. The text goes to the label, with Prefix appended after it when
 * AddPrefix is set, and to the popup list, split into items on semicolons.
 */
using UnityEngine;

public class UILocalizationElement : MonoBehaviour 
{
    #region Exposed
    public int ID;
    public UILabel Label;
    public UIPopupList PopUpList;
    public bool AddPrefix;
    public string Prefix = string.Empty;
    #endregion //Exposed

    #region Properties
    public string Text
    {
        set
        {
            if (null != Label)
            {
                if (AddPrefix)
                {
                    Label.text = value + Prefix;
                }
                else
                {
                    Label.text = value;
                }
            }
            if (null != PopUpList)
            {
                // The old items are cleared first, so each assignment replaces the list.
                PopUpList.items.Clear();

                char[] separator = { ';' };
                // Split keeps empty entries, so "a;b;" yields three items, the last one empty.
                string[] items = value.Split(separator);
                for (int itemIdx = 0; itemIdx < items.Length; ++itemIdx)
                {
                    PopUpList.items.Add(items[itemIdx]);
                }
            }
        }
    }
    #endregion //Properties

    #region Monobehaviour
    void Awake()
    {
        DRAVATROSingleManager<UILocalizationManager>.Instance.Add(this);
    }
    #endregion //Monobehaviour
}
