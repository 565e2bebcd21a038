/*
 * Result screen that lists currency rewards and returns to the main menu. Show copies the rewards
 * and fills one shower per reward. It either hands DoubleCoin to the ad unit as its callback or
 * hides the ad unit. DoubleCoin doubles every copied count and redraws the showers. MainMenu hides
 * the screen and calls the stored callback with whether the reward was doubled.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Dalsaza.system.Currency;

public class GameOver : MonoBehaviour
{
    public GameObject root;
    public CurrencyGroupShower_Item[] reward;
    public AdsUnit ad;
    public Button mainMenu_btn;
    UnityAction<bool> mainMenu;
    bool x2=false;
    CurrencyManager.CurrencyNeeded[] rewardValue;
    public void Init()
    {
        Hide();
    }
    public void DoubleCoin()
    {
        root.SetActive(true);
        ad.gameObject.SetActive(false);
        for (int i = 0; i < rewardValue.Length; i++)
        {
            rewardValue[i].count *= 2;
            reward[i].Show(rewardValue[i]);
        }
        x2 = true;
    }
    public void MainMenu()
    {
        Hide();
        mainMenu(x2);
    }

    public void Show(CurrencyManager.CurrencyNeeded _reward, UnityAction<bool> _mainMenu ,bool _showX2)
    {
        // Wraps a single reward in a one-element array; unlike the array overload, _showX2 has no
        // default here.
        Show(new CurrencyManager.CurrencyNeeded[1] { _reward },_mainMenu,_showX2);
    }
    public void Show(CurrencyManager.CurrencyNeeded[] _reward, UnityAction<bool> _mainMenu ,bool _showX2 = true)
    {
        // Hides all showers first so slots past the new reward count stay empty; each reward needs
        // a shower at the same index.
        for (int i = 0, b = reward.Length;i < b; i++)
        {
            reward[i].Hide();
        }
        mainMenu = _mainMenu;
        x2=false;
        // Clone gives a new array holding the same elements, which DoubleCoin then changes in
        // place.
        rewardValue=  (CurrencyManager.CurrencyNeeded[])_reward.Clone();
        root.SetActive(true);
        for (int i = 0; i < rewardValue.Length; i++)
        {
            reward[i].Show(rewardValue[i]);
        }
        if (_showX2)
        {
            ad.Init("X2", DoubleCoin);
        }
        else
        {
            ad.Hide();
        }
        mainMenu_btn.onClick.RemoveAllListeners();
        mainMenu_btn.onClick.AddListener(MainMenu);
    }
    public void Hide()
    {
        root.SetActive(false);
    }
}
