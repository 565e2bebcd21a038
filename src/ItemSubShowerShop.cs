using Dalsaza.system.Currency;
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a price: the currency's icon and the count.
/// </summary>
public class ItemSubShowerShop : MonoBehaviour
{
    public Image icon_img;
    public RTLTextMeshPro count_txt;

    public void Init(CurrencyManager.CurrencyNeeded _price)
    {
        icon_img.sprite = new CurrencyManager.CurrencyName { type = _price.type }.GetSprite;
        count_txt.text = _price.count.ToString();
    }
}
