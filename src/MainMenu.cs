/*
 * Drives the main menu and its footer tabs. Init wires each button, clearing old listeners first
 * so repeated calls do not stack handlers, and opens the main tab. Each tab method calls
 * GameManager.SetState, then sets which footer buttons work and which coin display is visible. The
 * broadcast comes back to UpdateAction, which shows or hides the header, main and footer panels
 * and sets the localised title. The next and previous stage buttons follow the timeline's ChekNext
 * and ChekPrev through UpdateWave.
 */
using Dalsaza.Helper.Singleton;
using Dalsaza.SpecialData;
using Dalsaza.system.Language;
using RTLTMPro;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : StateBase {

    //----------------------------------------- 

    public GameObject header;
    public GameObject main;
    public GameObject footer;

    [Header("-> Header")]
    public RTLTextMeshPro title_txt;
    public GameObject coint_obj;
    public GameObject mergeCoin_obj;

    [Header("-> Main")]
    public Button start_btn;
    public Button next_btn;
    public Button prev_btn;
    public Button setting_btn;

    [Header("-> Footer")]
    public Button mainMenu_btn;
    public Button upgrade_btn;
    public Button card_btn;
    public Button shop_btn;

    public UnlockMerge merge;
    public Button merge_btn;

    //------------------------------------------ 

    public void Init()
    {
        // Opens the main tab before the buttons are wired, which also broadcasts MainMenu to every
        // enabled StateBase component.
        ShowMainMenu();

        start_btn.onClick.RemoveAllListeners();
        start_btn.onClick.AddListener(StartGame);

        upgrade_btn.onClick.RemoveAllListeners();
        upgrade_btn.onClick.AddListener(Upgrade);

        mainMenu_btn.onClick.RemoveAllListeners();
        mainMenu_btn.onClick.AddListener(ShowMainMenu);

        card_btn.onClick.RemoveAllListeners();
        card_btn.onClick.AddListener(ShowCard);

        shop_btn.onClick.RemoveAllListeners();
        shop_btn.onClick.AddListener(ShowShop);

        setting_btn.onClick.RemoveAllListeners();
        setting_btn.onClick.AddListener(ShowSetting);

        merge_btn.onClick.RemoveAllListeners();
        merge_btn.onClick.AddListener(ShowMerge);

        // Sets the stage arrows from the current timeline position.
        UpdateWave();
    }

    public void StartGame()
    {
        // The tutorial step is recorded before the GamePlay broadcast makes LevelManager start the
        // match.
        Singleton<TutorialManager>.Instance.Next(Tutorial.Start);
        GameManager.SetState(GameManager.State.GamePlay);
    }

    public void ShowSetting()
    {
        GameManager.SetState(GameManager.State.Setting);
    }

    public void ShowMerge()
    {
        GameManager.SetState(GameManager.State.Game_Merge);

        // The open tab's own button is the one disabled; here that is merge, and the merge coin
        // display replaces the normal one.
        mainMenu_btn.interactable = true;
        upgrade_btn.interactable = true;
        card_btn.interactable = true;
        shop_btn.interactable = true;
        merge_btn.interactable = false;

        mergeCoin_obj.SetActive(true);
        coint_obj.SetActive(false);
    }

    public void ShowMainMenu()
    {
        GameManager.SetState(GameManager.State.MainMenu);

        // The main tab disables its own button and shows the normal coin display.
        mainMenu_btn.interactable = false;
        upgrade_btn.interactable = true;
        card_btn.interactable = true;
        shop_btn.interactable = true;
        merge_btn.interactable = true;

        mergeCoin_obj.SetActive(false);
        coint_obj.SetActive(true);

        // The merge unlock is refreshed each time the main tab opens.
        merge.Init();
    }

    public void Upgrade()
    {
        GameManager.SetState(GameManager.State.Upgrade);

        mainMenu_btn.interactable = true;
        upgrade_btn.interactable = false;
        card_btn.interactable = true;
        shop_btn.interactable = true;
        merge_btn.interactable = true;

        mergeCoin_obj.SetActive(false);
        coint_obj.SetActive(true);

    }

    public void ShowCard()
    {
        GameManager.SetState(GameManager.State.Card);

        mainMenu_btn.interactable = true;
        upgrade_btn.interactable = true;
        card_btn.interactable = false;
        shop_btn.interactable = true;
        merge_btn.interactable = true;

        mergeCoin_obj.SetActive(false);
        coint_obj.SetActive(true);
    }

    public void ShowShop()
    {
        GameManager.SetState(GameManager.State.Shop);

        mainMenu_btn.interactable = true;
        upgrade_btn.interactable = true;
        card_btn.interactable = true;
        shop_btn.interactable = false;
        merge_btn.interactable = true;

        // The shop is the one tab that shows both coin displays.
        mergeCoin_obj.SetActive(true);
        coint_obj.SetActive(true);
    }

    //---------------------------------------------- Change Wave

    public void NextStage()
    {
        GameManager.timeLine.now.NextStage();
    }

    public void PrevStage()
    {
        GameManager.timeLine.now.PrevStage();
    }

    public void UpdateWave()
    {
        // TimeLine.UpdateShower calls this again whenever the stage changes.
        next_btn.interactable = GameManager.timeLine.now.ChekNext;
        // Listeners are cleared before adding, so repeated calls keep exactly one handler on each
        // arrow.
        next_btn.onClick.RemoveAllListeners();
        next_btn.onClick.AddListener(NextStage);

        prev_btn.interactable = GameManager.timeLine.now.ChekPrev;
        prev_btn.onClick.RemoveAllListeners();
        prev_btn.onClick.AddListener(PrevStage);
    }

    //------------------------------------------ Action

    public override void UpdateAction(GameManager.State _state)
    {
        base.UpdateAction(_state);

        switch (_state)
        {
            case GameManager.State.MainMenu:
                header.SetActive(true);
                main.SetActive(true);
                footer.SetActive(true);
                // Titles come from LanguageController, so they follow the chosen language.
                SetHeader(Singleton<LanguageController>.Instance.GetString(Language.Default.Battle));
                setting_btn.gameObject.SetActive(true);
                break;
            case GameManager.State.Card:
                header.SetActive(true);
                main.SetActive(false);
                footer.SetActive(true);
                setting_btn.gameObject.SetActive(false);
                SetHeader(Singleton<LanguageController>.Instance.GetString(Language.Default.Cards));
                break;
            case GameManager.State.Upgrade:
                header.SetActive(true);
                main.SetActive(false);
                footer.SetActive(true);
                SetHeader(Singleton<LanguageController>.Instance.GetString(Language.Default.Upgrades));
                setting_btn.gameObject.SetActive(false);
                break;
            case GameManager.State.Shop:
                header.SetActive(true);
                main.SetActive(false);
                footer.SetActive(true);
                SetHeader(Singleton<LanguageController>.Instance.GetString(Language.Default.Shop));
                setting_btn.gameObject.SetActive(false);
                break;
            case GameManager.State.GamePlay:
                // During a battle the footer tabs are hidden and the title reads Battle.
                header.SetActive(true);
                main.SetActive(false);
                footer.SetActive(false);
                SetHeader(Singleton<LanguageController>.Instance.GetString(Language.Default.Battle));
                setting_btn.gameObject.SetActive(false);
                break;
            case GameManager.State.Game_Merge:
                // The merge states leave the title as it was set before.
                header.SetActive(true);
                main.SetActive(false);
                footer.SetActive(true);
                setting_btn.gameObject.SetActive(false);
                break;
            case GameManager.State.GamePlay_Merge:
                header.SetActive(true);
                main.SetActive(false);
                footer.SetActive(false);
                setting_btn.gameObject.SetActive(false);
                break;
            // Setting changes no panel, so the previous screen's panels stay as they were.
            case GameManager.State.Setting:

                break;
        }
    }

    public void SetHeader(string _title)
    {
        title_txt.text = _title;
    }

    //-------------------------------------------
} // class end
