/*
 * Init fills the card pool and hides the root, and callers then show the HUD and feed it money,
 * energy and soldier cards. InitShower hides every card and hands out one pooled card per soldier
 * in order, so card index a is the soldier's position. UpdateShowers refreshes only the cards in
 * use.
 */
using BreakInfinity;
using Dalsaza.Tool.ObjectPool;
using RTLTMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Battle HUD: round coins, energy (count and fill of the next point) and a card per soldier.
/// </summary>
public class HudController : MonoBehaviour
{
    public GameObject root;
    public RTLTextMeshPro money_txt;
    public RTLTextMeshPro energy_txt;
    public Image energy_img;
    public GameObject speedMax;
    public ObjectPool<CardSelectShower> cards;

    //------------------------------------------

    public void Init()
    {
        cards.Init();
        Hide();
    }

    public void Show()
    {
        root.SetActive(true);
    }

    public void Hide()
    {
        root.SetActive(false);
    }

    public void ShowMoney(BigDouble _value)
    {
        money_txt.text = _value.ToString();
    }

    public void ShowSpeedMax()
    {
        speedMax.SetActive(true);
    }

    public void InitShower(StageData.Soldier[] _soldiers, UnityAction<int> _select)
    {
        cards.HideAll();
        // Soldiers beyond the pool's count make new cards, because EmptyObject creates one when
        // none is free.
        for (int a = 0; a < _soldiers.Length; a++)
            cards.EmptyObject.Init(a, _soldiers[a], _select);
    }

    /// <summary>
    /// Unity clamps fillAmount to the range 0 to 1.
    /// </summary>
    public void ShowPlayerEnergy(float _fill, int _power)
    {
        energy_img.fillAmount = _fill;
        energy_txt.text = _power.ToString();
    }

    public void UpdateShowers()
    {
        for (int a = 0; a < cards.lengthItems; a++)
        {
            if (cards.Items[a].GetState())
                cards.Items[a].UpdateShower();
        }
    }
}
