using Dalsaza.system.Currency;
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Dalsaza.Tool.Upgrade
{
    /// <summary>
    /// One upgrade's row: its level, the next level's price and the button that buys it.
    /// </summary>
    public class UpgradeSingle : MonoBehaviour
    {
        public UpgradeData data;
        public RTLTextMeshPro level_txt;
        public CurrencyGroupShower_Item price;
        public Button upgrade_btn;

        public void Init()
        {
            level_txt.text = "Lv " + (data.index + 1);
            // At the top level there is nothing left to buy.
            upgrade_btn.interactable = data.nextLevel != null;
            if (data.nextLevel != null)
                price.Show(data.nextLevel.price);
            else
                price.Hide();
            upgrade_btn.onClick.RemoveAllListeners();
            upgrade_btn.onClick.AddListener(() =>
            {
                if (data.Upgrade())
                    Init();
            });
        }
    }
}
