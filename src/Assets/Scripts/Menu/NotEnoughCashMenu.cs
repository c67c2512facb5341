/*
 * Fills the not-enough-currency dialog. Depending on whether store inventory is loaded, it shows
 * either the recommendation text or a retrieving-store-items label, then colors the button, title
 * and icons for coins or cash.
 */
using UnityEngine;

public class NotEnoughCashMenu : MonoBehaviour
{
    public UILabel NotEnoughCashRetreivingStoreItemsLabel;
    public UILabel NotEnoughCashLabel;
    public UILabel Title;
    public Transform NotEnoughCashParent;
    public UIWidget CashIcons;
    public UIWidget CoinIcons;
    public UIButton Button;



    public void SetText(string text, bool inventoryloaded, bool isCoin = false)
    {
        if (inventoryloaded)
        {
            NotEnoughCashRetreivingStoreItemsLabel.gameObject.SetActive(false);
            NotEnoughCashParent.gameObject.SetActive(true);
            // The text is applied only when inventory is loaded; otherwise the label keeps its
            // previous text while hidden.
            NotEnoughCashLabel.text = text;
            }
        else
        {
            NotEnoughCashRetreivingStoreItemsLabel.gameObject.SetActive(true);
            NotEnoughCashParent.gameObject.SetActive(false);
        }

        // Paint by Currency
        if (isCoin)
        {
            Button.defaultColor = Config.Menu.YellowColor;
            Button.pressed = Config.Menu.DarkYellowColor;
            Button.hover = Config.Menu.YellowColor;
            // The title is wrapped in a color tag from Config.Menu and closed by the [-] suffix,
            // which is NGUI's end-of-color markup.
            Title.text = Config.Menu.YellowColoredTextTag + DRAVATROSingleManager<LocalizedStringBuilder>.Instance.NotEnoughGold() + " ![-]";
        }
        else
        {
            Button.defaultColor = Config.Menu.GreenColor;
            Button.pressed = Config.Menu.DarkGreenColor;
            Button.hover = Config.Menu.GreenColor;
            Title.text = Config.Menu.GreenColoredTextTag + DRAVATROSingleManager<LocalizedStringBuilder>.Instance.NotEnoughCash() + " ![-]";
        }

        CashIcons.gameObject.SetActive(!isCoin);
        CoinIcons.gameObject.SetActive(isCoin);
    }
}
