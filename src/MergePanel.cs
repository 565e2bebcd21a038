/*
 * Merge-mode screen with a main view and a match-finding view. Init binds each button to a
 * MergeManager call and shows the enemy-change price. UpdateAction shows the main view in
 * Game_Merge and hides both views in the other listed states. MakeItem and ShowMain refresh the
 * make button from the manager's current price.
 */
using UnityEngine;
using UnityEngine.UI;

public class MergePanel : StateBase
{
    public MergeManager mergeManager;
    public GameObject root;
    public Button make_btn;
    public Button play_btn;
    public ItemSubShowerShop priceShower;
    public Button upgrade_btn;
    public RTLTMPro.RTLTextMeshPro capecity_txt;
    public Animator capecityani;
#region Header
    [Header("-> Header")]
    public RTLTMPro.RTLTextMeshPro title_txt;
#endregion
#region  Match Find   
    [Header("-> Match Find")]
    public GameObject fincMactchObj;
    public Button startFigth_btn;
    public Button change_enemy_btn;
    public Dalsaza.system.Currency.CurrencyGroupShower_Item priceChangeEnemy;
    public Button back_btn;
    public RTLTMPro.RTLTextMeshPro nameEnemy_txt;
    public RTLTMPro.RTLTextMeshPro cupEnemy_txt;
    public RTLTMPro.RTLTextMeshPro countEnemy_txt;
#endregion
#region loading
    [Header("-> Loading")]
    public GameObject loading_obj;
    /// <summary>
    /// Write-only: setting it shows or hides the loading overlay.
    /// </summary>
    public bool Loading
    {
        set
        {
            loading_obj.SetActive(value);
        }
    }
#endregion

    public void Init(MergeManager _merge)
    {
        mergeManager= _merge;
        make_btn.onClick.RemoveAllListeners();
        make_btn.onClick.AddListener(MakeItem);
        play_btn.onClick.RemoveAllListeners();
        play_btn.onClick.AddListener(Play);
        upgrade_btn.onClick.RemoveAllListeners();
        upgrade_btn.onClick.AddListener(ShowUpgrade);
        startFigth_btn.onClick.RemoveAllListeners();
        startFigth_btn.onClick.AddListener(StartWar);
        change_enemy_btn.onClick.RemoveAllListeners();
        change_enemy_btn.onClick.AddListener(ChangeEnemy);
        back_btn.onClick.RemoveAllListeners();
        back_btn.onClick.AddListener(BackToMerge);
        // The enemy-change price is shown only here, in Init.
        priceChangeEnemy.Show(mergeManager.level.priceChangeEnemy);

    }
    public void StartWar()
    {
        mergeManager.StartWar();
    }
    public void ChangeEnemy()
    {
        // The coroutine runs on this component, so it stops if this panel's GameObject is
        // deactivated.
        StartCoroutine(mergeManager.SwitchEnemy());
    }
    public void MakeItem()
    {
        mergeManager.MakeItem();
        // Refreshes at once so the button and price shower reflect the manager's price after the
        // item is made.
        UpdateValue();
    }
    public void SetCapecity(string _value)
    {
        capecity_txt.text = _value;
    }
    public void ShowUpgrade()
    {
        mergeManager.upgradePanel.Show();
    }
    public void Play()
    {
        StartCoroutine(mergeManager.Play());
    }
    public void BackToMerge()
    {
        mergeManager.BackToPlay();
    }
    public override void UpdateAction(GameManager.State _state)
    {
        base.UpdateAction(_state);

        // States that are not listed leave both views as they are.
        switch (_state)
        {
            case GameManager.State.Selecenemy_Merge:
            case GameManager.State.GamePlay_Merge:
            case GameManager.State.MainMenu:
            case GameManager.State.GamePlay:
                Hide();
                break;
            case GameManager.State.Game_Merge:
                ShowMain();
                break;
        }
    }

    public void SetHeader(string _title)
    {
        title_txt.text = _title;
    }
    /// <summary>
    /// The show and hide methods here never leave the main view and the match-find view visible
    /// together.
    /// </summary>
    public void ShowMain()
    {
        root.SetActive(true);
        fincMactchObj.SetActive(false);
        UpdateValue();
    }
    public void ShowGamePlay()
    {
        root.SetActive(false);
        fincMactchObj.SetActive(false);
    }
    public void ShowSelectWar()
    {
        root.SetActive(false);
        fincMactchObj.SetActive(true);
    }
    public void UpdateValue()
    {
        make_btn.interactable = mergeManager.price.Available;
        priceShower.Init(mergeManager.price);
    }
    public void Hide()
    {
        root.gameObject.SetActive(false);
        fincMactchObj.SetActive(false);
    }

    internal void ShowNoCapecity()
    {
        capecityani.Play("Shake");
    }
}
