/*
 * Turns the item on, sets the icon from the CurrencyManager entry of the given type and prints the
 * count; Hide turns it off.
 */
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Dalsaza.system.Currency
{
    /// <summary>
    /// Shows one currency amount: its icon and count.
    /// </summary>
    public class CurrencyGroupShower_Item : MonoBehaviour
    {
        public Image icon_img;
        public RTLTextMeshPro count_txt;

        public void Show(CurrencyManager.CurrencyNeeded _value)
        {
            gameObject.SetActive(true);
            // This relies on an entry of this type existing in CurrencyManager, since Get gives
            // null otherwise.
            icon_img.sprite = CurrencyManager.Instance.Get(_value.type).icon;
            count_txt.text = _value.count.ToString();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
