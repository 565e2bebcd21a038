/*
 * Runs a battle between the player's FriendManager and the EnemyManager and settles its reward.
 * Entering GamePlay calls StartGame, which resets both sides, sets GameManager.playing and arms
 * the two ad offers. While a match is playing and merge mode is off, LateUpdate drives a damage
 * tick on both sides at a fixed interval. Coins collected in the match gather in totalReward
 * through AddReward. Win and Lose stop play, wait, then show a result screen whose callback
 * reaches MainMenu, which credits the reward, doubled when asked, and returns to the main menu
 * state.
 */
using BreakInfinity;
using Dalsaza.Client.Sound;
using Dalsaza.Helper.Singleton;
using Dalsaza.SpecialData;
using Dalsaza.SpecialData.Sound;
using Dalsaza.system.Currency;
using Dalsaza.Tool.ObjectPool;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class LevelManager : StateBase {

    //--------------------------------------------

    public FriendManager friend;
    public EnemyManager enemy;

    [Header("-> UI")]
    public GameOver gameOver;
    public HudController HUD;
    public Win win;

    [Header("-> Reward")]

    public CurrencyManager.CurrencyName typeReward;
    public RewardShower rewardShower;
    /// <summary>
    /// Coins earned this match; StartGame resets it to 0, and it grows only when a reward animation
    /// finishes.
    /// </summary>
    public BigDouble totalReward;

    [Header("-> Damage")]
    public float timeDamage=0.5f;
    float cashDamage;

    [Header("-> Video")]
    public AdsUnit extraFood_ads;
    public AdsUnit timeUp_ads;

    [Header("-> Stain")]
    public ObjectPool<GameObjectPoolDefault> stainPool;

    [Header("-> Sfx")]
    public Sfx start_sfx;
    public Sfx win_sfx;
    public Sfx lose_sfx;

    //----------------------------------------------

    internal void Init()
    {
        HUD.Init();
        gameOver.Init();
        win.Init();
        stainPool.Init();
    }

    /// <summary>
    /// Time scale saved by Pause and restored by Continue.
    /// </summary>
    float timeScaleCash = 0;
    private void LateUpdate()
    {
        // No damage ticks run while the merge flag is set.
        if (!GameManager.merge)
        {
            Damage();
        }
    } 

    //--------------------------------------------

    internal void StartGame()
    {
        gameObject.SetActive(true);
        HUD.Show();
        enemy.Restart();
        enemy.SetFinalTarget(enemy);
        enemy.Init();
        enemy.Play();

        // Order matters here: friend.SetData sets the energy rate before playing becomes true, and
        // InitAds reads friend.pools[0], which exists only after friend.Init.
        friend.SetData(GameManager.timeLine.now.nowStage);
        friend.Init();
        friend.Restart();
        friend.SetFinalTarget(friend);

        totalReward = 0;
        GameManager.level.HUD.ShowMoney(totalReward);
        // Clears any 1.5x speed left over from TimesUp in an earlier match.
        Time.timeScale = 1;
        GameManager.playing = true;
        GameManager.merge = false;
        UpdateBase();
        InitAds();

        Singleton<SoundController>.Instance.Play((int)start_sfx);

        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, GameManager.timeLine.now.nowStage.name);
        
    }

    public void UpdateBase()
    {
        // Copies the current wave and stage from the timeline into both sides and swaps in their
        // base visuals; the MainMenu state calls it too, so the bases match the selected stage.
        enemy.data = GameManager.timeLine.now.nowWave;
        friend.SetData(GameManager.timeLine.now.nowStage);

        friend.ShowBase(GameManager.timeLine.now.nowStage.enviroment);
        enemy.ShowBase(GameManager.timeLine.now.nowWave.baseObj);
    }

    public override void UpdateAction(GameManager.State _state)
    {
        base.UpdateAction(_state);

        switch (_state)
        {
            case GameManager.State.MainMenu:
                UpdateBase();
                friend.Restart();
                enemy.Restart();
                break;
            case GameManager.State.GamePlay:
                friend.gameObject.SetActive(true);
                enemy.gameObject.SetActive(true);
                StartGame();
                break;
            case GameManager.State.Game_Merge:
                // Merge mode hides both sides, but only the enemy object is deactivated here.
                enemy.gameObject.SetActive(false);
                friend.Hide();
                enemy.Hide();
                break;
        }
    }

    //---------------------------------------------- Win & Lose

    public void Lose(bool _delay)
    {
        enemy.End();
        // The time scale goes back to 1 before the delay because WaitForSeconds runs on scaled
        // time: at 0 after Pause the delay would never end, and at 1.5 it would be shorter.
        Time.timeScale = 1;
        StartCoroutine(DelayLose(_delay));
        // Clearing playing stops energy gain and damage ticks while the delay runs.
        GameManager.playing = false;
        HUD.Hide();

        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, GameManager.timeLine.now.nowStage.name);
    }

    private IEnumerator DelayLose(bool _delay)
    {
        // A death of the player's base passes true and waits 3 seconds, while false waits 0.5
        // seconds.
        if (_delay)
            yield return new WaitForSeconds(3f);
        else
            yield return new WaitForSeconds(0.5f);
        Singleton<SoundController>.Instance.Play((int)lose_sfx);
        // A lost match with nothing collected still pays 9.
        if (totalReward==0)
        {
            totalReward=9;
        }

        // MainMenu is the result screen's callback, so the loss reward is credited when the player
        // leaves the screen.
        gameOver.Show(new CurrencyManager.CurrencyNeeded
        {            type = typeReward.type,            count = totalReward
        },MainMenu,true);
        Time.timeScale = 1;
        Singleton<TutorialManager>.Instance.Next(Tutorial.Five_Defaet);
        Singleton<TutorialManager>.Instance.Next(Tutorial.Four_Defaet);
        Singleton<TutorialManager>.Instance.Next(Tutorial.Third_Defaet);
        Singleton<TutorialManager>.Instance.Next(Tutorial.Second_Defaet);
        stainPool.HideAll();
    }

    public void Win()
    {
        enemy.End();
        GameManager.playing = false;
        Time.timeScale = 1;
        HUD.Hide();
        StartCoroutine(DelayWin());
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, GameManager.timeLine.now.nowStage.name);
    }

    private IEnumerator DelayWin()
    {
        yield return new WaitForSeconds(3f);
        Singleton<SoundController>.Instance.Play((int)win_sfx);
        // The screen shows the collected coins plus the stage's fixed reward, e.g. 40 + 60 = 100.
        // The stage reward joins totalReward only inside the callback, so MainMenu pays 100, or
        // 200 when the callback gets true.
        win.Show(new CurrencyManager.CurrencyNeeded
        {
            type = typeReward.type,
            count = totalReward + GameManager.timeLine.now.nowStage.reward.count
        }, (bool value)=> 
        { totalReward += GameManager.timeLine.now.nowStage.reward.count;
            MainMenu(value);
            // The wave is marked won and the rate prompt shown only after the reward is credited
            // and the menu state entered.
            GameManager.timeLine.WinWave();
            GameManager.rate.Show();
        }, true);
        Time.timeScale = 1;
        stainPool.HideAll();
    }

    public void MainMenu(bool _X2)
    {
        GameManager.playing = false;
        // Doubling applies to the whole total, so 100 collected pays 200.
        if (_X2)
        {
            CurrencyManager.Instance.AddCurrency(new CurrencyManager.CurrencyNeeded
            {
                type = typeReward.type,
                count = totalReward * 2
            }, GameManager.level.win.mainMenu_btn.transform.position, "Level", "Reward", 5);
        }
        else
        {
            CurrencyManager.Instance.AddCurrency(new CurrencyManager.CurrencyNeeded
            {
                type = typeReward.type,
                count = totalReward
            }, GameManager.level.win.mainMenu_btn.transform.position, "Level", "Level", 5);
        }

        // Because GamePlay set GameManager's save flag, this return to MainMenu also writes the
        // save data.
        GameManager.SetState(GameManager.State.MainMenu);
    }

    public void Pause()
    {
        // Pause saves the current scale, so Continue restores a 1.5x boost rather than forcing 1.
        timeScaleCash = Time.timeScale;
        Time.timeScale = 0;
    }

    public void Continue()
    {
        Time.timeScale = timeScaleCash;
    }

    //---------------------------------------------- Reward

    internal void AddReward(BigDouble _value, Vector2 _startPos)
    {
        // Coins fly from _startPos to the HUD money label, and totalReward grows only when that
        // animation's callback runs.
        rewardShower.Show(typeReward.GetSprite, _startPos, Camera.main.ScreenToWorldPoint(GameManager.level.HUD.money_txt.transform.position), () => 
        {
            totalReward += _value;
            GameManager.level.HUD.ShowMoney(totalReward);
        });
    }

    //---------------------------------------------- Damage

    public void Damage()
    {
        if (!GameManager.playing)
        {
            return;
        }

        // cashDamage starts at 0, so the first playing frame ticks at once. After that the timer
        // resets to the full timeDamage, e.g. a tick every 0.5 seconds, and any overshoot is
        // dropped.
        if (cashDamage <= 0)
        {
            cashDamage = timeDamage;
            // Both sides apply damage before either side updates its state.
            friend.DamageUnit();
            enemy.DamageUnit();
            friend.UpdateState();
            enemy.UpdateState();
        }

        cashDamage -= Time.deltaTime;
    }

    //---------------------------------------------- 

    int countAddFood;
    public void InitAds()
    {
        // The ad's extra energy is twice Soldier_01's cost plus the power upgrade index, e.g. a
        // cost of 5 and an index of 3 give 13; the same number is the button label.
        countAddFood = 2 * friend.pools[0].prefab.powerNeeded + GameManager.upgrade.power.data.index;
        extraFood_ads.Init(countAddFood.ToString(), AddExtraFood);
        timeUp_ads.Init("X1.5", TimesUp);
    }

    public void AddExtraFood()
    {
        friend.AddPower(countAddFood);
    }

    public void TimesUp()
    {
        // The scale stays at 1.5 until StartGame, Win or Lose sets it back to 1, or Continue
        // restores an earlier value.
        Time.timeScale = 1.5f;
    }

    //---------------------------------------------- Stain

    public void ShowStain(Vector2 _pos)
    {
        // Takes a hidden stain from the pool and shows it at the given position.
        stainPool.EmptyObject.Show(_pos);
    }

    //--------------------------------------------
} // class end
