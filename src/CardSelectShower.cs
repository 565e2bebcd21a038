/*
 * Pooled button for one soldier card offered by a stage. Init fills it from a StageData.Soldier
 * and stores a callback. UpdateShower enables the button only when the soldier is unlocked and the
 * friendly side has enough power. A click passes the card's index back through that callback and
 * moves the tutorial on.
 */
using Dalsaza.Helper.Singleton;
using Dalsaza.SpecialData;
using JetBrains.Annotations;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static UnityEngine.EventSystems.EventTrigger;

public class CardSelectShower : MonoBehaviour, Dalsaza.Tool.ObjectPool.ObjectPoolInterface
{
    public StageData.Soldier soldier;
    public int index;
    public Image icon_img;
    public Button btn;
    public RTLTMPro.RTLTextMeshPro power_txt;
    public Color idleColor;
    public Color selectedColor;
    UnityAction<int> select;

    private void Awake()
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(Select);
    }
    public void Init(int _index, StageData.Soldier _soldier,UnityAction<int> _select)
    {
        soldier = _soldier;
        // Writes the card's cost onto the soldier prefab as an int.
        soldier.prefab.powerNeeded = (int)soldier.powerNeeded;
        btn.interactable=soldier.unlock;
        gameObject.SetActive(true);
        print("__________>" + soldier.powerNeeded);
        power_txt.text =soldier.powerNeeded.ToString();
        index = _index;
        icon_img.sprite = soldier.prefab.icon;
        select = _select;
    }
    public void UpdateShower()
    {
        // Both conditions must hold, so a locked soldier stays disabled whatever the power.
        btn.interactable=soldier.unlock && GameManager.level.friend.nowPower>= (int)soldier.powerNeeded;
        if (btn.interactable)
        {
            // Next only advances when the tutorial is exactly at Ready_Make_Soldier, so later
            // polls leave the tutorial where it is.
            TutorialManager.Instance.Next(Tutorial.Ready_Make_Soldier);
            
            btn.animator.Play("Normal");
        }
    }
    public void Select()
    {
        select(index);
        TutorialManager.Instance.Next(Tutorial.Make_First_Soldier);
    }

    public bool GetState()
    {
        return gameObject.activeSelf;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
