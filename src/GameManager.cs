/*
 * Boots the scene and holds the shared game state. Awake finds each manager, including inactive
 * ones, stores it in a static field for the rest of the code, and initialises the managers in a
 * fixed order. Screen changes go through SetState, which stores the new State and broadcasts it to
 * every StateBase subscribed through AddAction, this class included. Its own UpdateAction saves
 * data once when the game returns to the main menu from a screen that set the save flag, and
 * decides when the ad banner shows. Static helpers cover saving and haptic feedback.
 */
using CandyCoded.HapticFeedback;
using Dalsaza.Controller.Rate;
using Dalsaza.Helper.Singleton;
using Dalsaza.SpecialData;
using Dalsaza.SpecialData.Sound;
using System;
using UnityEngine;

public class GameManager : StateBase
{
    //-------------------------------------------------------------

    public bool ShowLog;
    public static LevelManager level;
    public static MainMenu mainMenu;
    public static Upgrade upgrade;
    public static CardController card;
    public static TimeLineManager timeLine;
    public static Enviroment enviroment;
    public static DailyMission dailyMission;
    public static CameraShake shake;
    public static EffectManager effect;
    public static TutorialManager tutorial;
    public static MergeManager mergeManager;
    public static Rate rate;
    public static EnergySystem energySystem;

    public static bool _playing = false;
    /// <summary>
    /// FriendManager and LevelManager read this to gate energy gain and damage ticks; it is set
    /// true in StartGame and false on Win, on Lose and on returning to the menu.
    /// </summary>
    public static bool playing { get => _playing; set => _playing = value; }

    //-------------------------------------------------------------

    private void Awake()
    {
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Passing true makes FindObjectOfType also return objects that are inactive in the scene,
        // so managers on hidden panels are still found.
        mainMenu = FindObjectOfType<MainMenu>(true);
        timeLine = FindObjectOfType<TimeLineManager>(true);
        level = FindObjectOfType<LevelManager>(true);
        enviroment = FindObjectOfType<Enviroment>(true);
        upgrade = FindObjectOfType<Upgrade>(true);
        card = FindObjectOfType<CardController>(true);
        dailyMission = FindObjectOfType<DailyMission>(true);
        shake = FindObjectOfType<CameraShake>(true);
        effect = FindObjectOfType<EffectManager>(true);
        tutorial = FindObjectOfType<TutorialManager>(true);
        mergeManager = FindObjectOfType<MergeManager>(true);
        rate = FindObjectOfType<Rate>(true);
        energySystem = FindObjectOfType<EnergySystem>(true);

        tutorial.Init();
        // mainMenu.Init reads timeLine.now through UpdateWave and fires SetState(MainMenu), so the
        // timeline is initialised before it.
        timeLine.Init();
        level.Init();
        mainMenu.Init();
        enviroment.Init();
        upgrade.Init();
        card.Init();
        effect.Init();
        dailyMission.Init();
        mergeManager.Init();

        timeLine.now.UpdateShower();
        // Moves the manager to the scene root.
        transform.parent = null;

        GameAnalyticsSDK.GameAnalytics.Initialize();
        GameAnalyticsSDK.GameAnalytics.onInitialize += OnAnalyticsInitialize;

        if (!Application.isEditor)
        {
            // In the editor, logging always stays on; in builds it follows ShowLog.
            Debug.unityLogger.logEnabled = ShowLog;
        }
    }

    void OnAnalyticsInitialize(object sender, bool e)
    {
        Debug.Log("--------GAAAAAAAA");
        Debug.Log(sender.ToString() + "________" + e.ToString());
    }

    public void Start()
    {
        // Unity runs Start after the Awake and OnEnable of objects active at load, so those
        // StateBase subscribers all receive this first broadcast.
        SetState(State.MainMenu);
    }

    //------------------------------------------ Action

    public static string[] format = new string[] { "", "K", "M", "B", "T", "A", "B", "C", "D", "E", "F", "G" };

    /// <summary>
    /// The explicit numbers matter because SetState(int) casts an int straight to this enum, so 4
    /// becomes GamePlay.
    /// </summary>
    public enum State
    {
        MainMenu = 0,
        Card = 1,
        Upgrade = 2,
        Shop = 3,
        GamePlay = 4,
        Setting = 5,
        Game_Merge = 6,
        GamePlay_Merge=7,
        Selecenemy_Merge=8,
    }

    public static Action<State> action;
    public static State state;
    internal static bool merge;

    public static void SetState(State _state)
    {
        // state is set before the broadcast, so handlers that read GameManager.state already see
        // the new value. Subscribers run in the order they were added.
        state = _state;
        if (action!=null)
        {
            action(state);
        }
    }

    public static void SetState(int _state)
    {
        // An int with no matching member is still stored and broadcast, and the switches shown
        // take no case for it.
        state = (State)_state;
        if (action != null)
        {
            action(state);
        }
    }

    public static void AddAction(Action<State> _action)
    {
        // StateBase adds its handler in OnEnable and removes it in OnDisable, so only enabled
        // components hear state changes.
        action += _action;
    }

    public static void RemoveAction(Action<State> _action)
    {
        action -= _action;
    }

    public override void UpdateAction(State _state)
    {
        base.UpdateAction(_state);

        switch (_state)
        {
            case State.MainMenu:
                // Card, Upgrade, Shop and GamePlay set save, and the next MainMenu entry writes
                // Data once and clears the flag; the other states leave the flag as it is.
                if (save)
                {
                    save = false;

                    Data.instance.Save();
                }
                print(Screen.currentResolution.width + "+" + Screen.currentResolution.height);
                enviroment.Show();
                Singleton<AdsController>.Instance.HideBanner();
                break;
            case State.Card:
                save = true;
                Singleton<TutorialManager>.Instance.Next(Tutorial.Show_Page_Card);
                Singleton<AdsController>.Instance.HideBanner();
                break;
            case State.Upgrade:
                save = true;
                Singleton<TutorialManager>.Instance.Next(Tutorial.Go_Upgrade_Page);
                Singleton<TutorialManager>.Instance.Next(Tutorial.Show_Upgrade_Again);
                Singleton<AdsController>.Instance.HideBanner();
                break;
            case State.Shop:
                save = true;
                Singleton<AdsController>.Instance.HideBanner();
                break;
            case State.GamePlay:
                save = true;
                Singleton<AdsController>.Instance.HideBanner();
                break;
            case State.Game_Merge:
                enviroment.Hide();
                Singleton<AdsController>.Instance.HideBanner();
                break;
            case State.GamePlay_Merge:
                // GamePlay_Merge is the only state that shows the banner. Every other listed case
                // except Setting hides it, and Setting leaves it as it is.
                Singleton<AdsController>.Instance.ShowBanner();
                break;
            case State.Setting:
                break;
        }
    }

    //------------------------------------------ Data

    bool save;

    public static void SaveData()
    {
        // Writes both the general save data and the energy system's own state.
        Data.instance.Save();
        energySystem.Save();
    }

    public void SaveData(string str)
    {
        // Ignores its string and runs the static save.
        SaveData();
    }

    //---------------------------------------------- Vibrate

    public static void Vibrate(int _value)
    {
        print("Vibrate_"+_value);
        // Values 0, 1 and 2 map to light, medium and heavy haptics; any other value only prints.
        switch (_value)
        {
            case 0: // Light
                HapticFeedback.LightFeedback();
                break;
            case 1: // Medium
                HapticFeedback.MediumFeedback();
                break;
            case 2: // Heavy
                HapticFeedback.HeavyFeedback();
                break;
        }
    }
}
