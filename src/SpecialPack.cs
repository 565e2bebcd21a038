/*
 * One-time purchasable pack. OnEnable shows its open button only once the tutorial has reached
 * showTou and the PlayerPrefs flag under packageName is still 0. Show lists the rewards and starts
 * the shop market, and Hide stops it. The purchase callback grants each reward, sets the flag to 1
 * and runs Init again, which hides the button.
 */
using Dalsaza.system.Currency;
using Dalsaza.system.Shop;
using UnityEngine;
using UnityEngine.UI;

public class SpecialPack : MonoBehaviour
{
    public Dalsaza.SpecialData.Tutorial showTou;
    public GameObject root;
    public string packageName;
    public CurrencyManager.CurrencyNeeded[] rewards;
    [Header("-> Shower")]
    public CurrencyGroupShower_Item[] showersReward;
    public Button buy_btn;
    public Button close_btn;
    public Button show_btn;

    private void OnEnable()
    {
        // Relies on the order of the Tutorial enum, where later steps compare greater.
        if (Dalsaza.Helper.Singleton.Singleton<TutorialManager>.Instance.state >= showTou)
        {
            Init();
        }
        else
        {
            show_btn.gameObject.SetActive(false);
        }
    }
    public void Init()
    {
        if (PlayerPrefs.GetInt(packageName, 0) == 0)
        {
            show_btn.onClick.RemoveAllListeners();
            show_btn.onClick.AddListener(Show);
            show_btn.gameObject.SetActive(true);
        }
        else
        {
            show_btn.gameObject.SetActive(false);
        }
        
    }
    public void Show()
    {
        root.SetActive(true);

        // rewards needs at least as many entries as showersReward.
        for (int i = 0; i < showersReward.Length; i++)
        {
            showersReward[i].Show(rewards[i]);
        }

        close_btn.onClick.RemoveAllListeners();
        close_btn.onClick.AddListener(Hide);
        buy_btn.onClick.RemoveAllListeners();
        buy_btn.onClick.AddListener(Purchuse);
        Dalsaza.system.Shop.ShopManager.Instance.StartMarket();
    }
    public void Hide()
    {
        root.SetActive(false);
        Dalsaza.system.Shop.ShopManager.Instance. StopMarket();
    }
    public void Purchuse()
    {
        Dalsaza.system.Shop.ShopManager.Instance.Purchuse(packageName,AddReward);
    }
    public void AddReward()
    {
        Hide();
        for (int i = 0; i < rewards.Length; i++)
        {
            // Each reward is animated from the position of its shower, so showersReward must be at
            // least as long as rewards.
            Dalsaza.system.Currency.CurrencyManager.Instance.AddCurrency(rewards[i], showersReward[i].transform.position, "Shop", "SpecialPack", 8);
        }
        PlayerPrefs.SetInt(packageName,1);
        Init();
    }
}
