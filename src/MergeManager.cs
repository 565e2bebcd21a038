/*
 * Runs the merge mode: the player's soldiers sit on a board, are bought with MakeItem, saved as
 * JSON of name and position, and rebuilt from that save on every Show. Play charges energy and
 * builds an enemy army from the level data. StartWar then sets GameManager.playing, after which
 * FixedUpdate drives firing and retargeting on fixed timers and LateUpdate's mouse handling stops.
 * Each SoldierType calls its end callback when its last soldier is removed; that ends the battle
 * as a win or loss and, after a delay, shows a reward panel whose claim rebuilds the board. Init
 * must run first, since it wires those callbacks and sums the category weights.
 */
using BreakInfinity;
using CodeStage.AntiCheat.ObscuredTypes;
using Dalsaza.SpecialData.Language;
using Dalsaza.SpecialData.Sound;
using Dalsaza.system.Currency;
using Dalsaza.Tool.ObjectPool;
using Dalsaza.Tool.Upgrade;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Dalsaza.SpecialData.Language.LanguageData;

public class MergeManager : StateBase
{
    /// <summary>
    /// Energy cost taken by Play before a battle; if the energy system refuses it, its panel is
    /// shown and no battle starts.
    /// </summary>
    public ObscuredInt startFee = 5;
    #region 0-Data
    [System.Serializable]
    public class Category
    {
        public string name;
        public MergeSoldierData[] items;
        public UpgradeData index;
        /// <summary>
        /// Returns the item at the category's current upgrade level, read from the third value of
        /// index.nowLevel; for example a value of 3 returns items[3]. The first read after that
        /// level changes also stores it under "Lock" plus the name and sends an analytics design
        /// event, so each change is reported once.
        /// </summary>
        public MergeSoldierData GetLast
        {
            get
            {
                if (PlayerPrefs.GetInt("Lock" + name, 0) != (int)index.nowLevel.values[2].value.ToDouble())
                {
                    PlayerPrefs.SetInt("Lock" + name, (int)index.nowLevel.values[2].value.ToDouble());
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Merge:LevelUp:" + name+":"+ ((int)index.nowLevel.values[2].value.ToDouble()).ToString());
                }
                return items[(int)index.nowLevel.values[2].value.ToDouble()];
            }
        }
        /// <summary>
        /// Relative weight used by GetRandomSoldier; the weights of all categories are summed into
        /// sumChance in Init.
        /// </summary>
        public int Chance = 25;
    }
    /// <summary>
    /// A live roster of one side's soldiers. count mirrors the list and is the bound every loop
    /// uses, so soldiers must go through Add and Remove rather than the list directly.
    /// </summary>
    [System.Serializable]
    public class SoldierType
    {
        public int count;
        /// <summary>
        /// Invoked by Remove when the count reaches zero; Init sets it to LoseGame for friend and
        /// WinGame for enemy. Clear empties the roster without calling it.
        /// </summary>
        public UnityEngine.Events.UnityAction end;

        public List<Characater> characaters = new List<Characater>();
        /// <summary>
        /// In play mode each character's own Clear runs before its object is destroyed, while in
        /// the editor the object is destroyed immediately; the list and count are reset afterwards.
        /// </summary>
        public void Clear()
        {
            for (int a = characaters.Count - 1; a > -1; a--)
            {
                if (Application.isPlaying)
                {
                    characaters[a].Clear();
                    Destroy(characaters[a].gameObject);
                }
                else
                {
                    DestroyImmediate(characaters[a].gameObject);
                }
            }
            characaters.Clear();
            count = 0;
        }
        public void Add(Characater _char)
        {
            characaters.Add(_char);
            count++;
        }
        /// <summary>
        /// Only a character actually in the list lowers the count, so a repeated Remove cannot
        /// trigger end a second time.
        /// </summary>
        public void Remove(Characater characater)
        {
            if (characaters.Remove(characater))
            {
                count--;

                if (count == 0)
                    end();
            }
        }
        public void Fire()
        {
            for (int a = 0; a < count; a++)
                characaters[a].Fire();

        }
        public void UpdateHp()
        {
            for (int a = 0; a < count; a++)
                characaters[a].UpdataDamage();
        }
        public void FindTarget()
        {
            for (int a = 0; a < count; a++)
                characaters[a].FindTarget();
        }
        private int indexCash;
        private float distanceCash = 10000;
        private float distance;
        /// <summary>
        /// Linear scan for the closest character, keeping the first one on ties. Distances of 10000
        /// or more never win, so if every soldier is that far away the first one is returned; an
        /// empty roster gives null.
        /// </summary>
        internal Hp FindNear(Vector2 _pos)
        {
            indexCash = -1;
            distanceCash = 10000;
            for (int a = 0; a < count; a++)
            {
                distance = Vector2.Distance(_pos, characaters[a].transform.position);
                if (distance < distanceCash)
                {
                    indexCash = a;
                    distanceCash = distance;
                }
            }
            if (indexCash == -1)
            {
                if (count == 0)
                    return null;
                return characaters[0];
            }
            return characaters[indexCash];
        }

        List<Hp> targets = new List<Hp>();
        /// <summary>
        /// Returns the same reusable list on every call, so a caller must finish with the result
        /// before calling again; the test is a strict less-than on the 2D distance.
        /// </summary>
        internal IEnumerable<Hp> FindTargets(Vector3 _pos, float _distance)
        {
            targets.Clear();
            for (int a = 0; a < count; a++)
            {
                if (Vector2.Distance(_pos, characaters[a].transform.position) < _distance)
                    targets.Add(characaters[a]);
            }
            return targets;
        }
    }
    [System.Serializable]
    public class SoldierSaveData
    {
        public Soldiers name;
        public Vector2 pos;
    }
    /// <summary>
    /// Board objects that take mouse input; LateUpdate asks ClickableChekClick with the world-space
    /// pointer and, on a hit, calls the matching press, hold or release handler.
    /// </summary>
    public interface Clickable
    {
        bool ClickableChekClick(Vector2 _pos);
        void ClickableOnMouseDown(Vector2 _pos);
        void ClickableOnMouseUp(Vector2 _pos);
        void ClickableOnMouse(Vector2 _pos);
    }
    #endregion
    #region 1-Parameter
    public bool click;
    public GameObject root;
    public MergePanel panel;
    public MergeUpgradePanel upgradePanel;
    public MergeNewShower soldierNewShower;
    /// <summary>
    /// The board item currently picked up; LateUpdate clears it and the selection highlight on
    /// every button release.
    /// </summary>
    public static ItemMerge selected;
    public GameObject toutorial_obj;

    [Header("-> Header")]
    public Category[] category;
    #region Clickable
    /// <summary>
    /// Kept in step with countClickable through AddClickable and RemoveClickable; LateUpdate loops
    /// up to countClickable, so adding to the list directly would leave an entry unvisited.
    /// </summary>
    public List<Clickable> clickables = new List<Clickable>();
    public int countClickable;

    #endregion

    /// <summary>
    /// Maximum number of friend soldiers; MakeItem refuses to buy past it, and Load and Save show
    /// the count against it.
    /// </summary>
    public int capecity = 16;
    #region 1-Showers
    public List<Clickable> clickableList = new List<Clickable>();
    public int countclickableList;
    [Header("-> Showers")]
    public Vector2 limitXPlayer;
    public Vector2 limitYPlayer;
    public ObjectPool<ItemMerge> poolItemFriend;
    public ObjectPool<ItemMerge> poolItemEnemy;
    public CurrencyManager.CurrencyNeeded price;
    #region 2-SoldierSpawner
    public SoldierType friend = new SoldierType();
    public SoldierType enemy = new SoldierType();
    [Header("-> Damage")]
    public float timeDamage = 0.5f;

    #endregion
    #endregion

    #region 3-Level
    [Header("-> Showers Enemy")]
    public LevelEnemyEditor level;
    public Vector2 limitXEnemy;
    public Vector2 limitYEnemy;
    /// <summary>
    /// A random point inside the player area; Random.Range on floats can return either end.
    /// </summary>
    public Vector2 GetRandomPos => new Vector2
    {
        x = Random.Range(limitXPlayer.x, limitXPlayer.y),
        y = Random.Range(limitYPlayer.x, limitYPlayer.y)
    };
    /// <summary>
    /// Mirrors the player area across the y axis by negating the X limits; for example player x
    /// from 1 to 4 gives enemy x between -1 and -4.
    /// </summary>
    public Vector2 GetRandomPosEnemy => new Vector2
    {
        x = Random.Range(-limitXPlayer.x, -limitXPlayer.y),
        y = Random.Range(limitYPlayer.x, limitYPlayer.y)
    };
    #endregion
    /// <summary>
    /// Stored as 0 or 1 under "SetMerge"; while false, Init shows the tutorial object.
    /// </summary>
    public bool Merged
    {
        get => PlayerPrefs.GetInt("SetMerge", 0) == 1;
        set => PlayerPrefs.SetInt("SetMerge", value ? 1 : 0);
    }
    #endregion
    #region 2-Function
    /// <summary>
    /// Must run before Show or Play. It prepares both pools, finds and binds the panel, and hooks
    /// the roster end callbacks to LoseGame and WinGame. It also totals the category Chance weights
    /// into sumChance, which GetRandomSoldier draws against.
    /// </summary>
    public void Init()
    {
        poolItemEnemy.Init();
        poolItemFriend.Init();
        panel = FindObjectOfType<MergePanel>(true);
        panel.Init(this);
        friend.end = LoseGame;
        enemy.end = WinGame;
        level.DeleteGame();
        sumChance = 0;
        for (int a = 0; a < category.Length; a++)
        {
            sumChance += category[a].Chance;
        }
        toutorial_obj.SetActive(!Merged);
    }
    /// <summary>
    /// Empties both rosters and returns all pooled items, leaving the board blank for Show to
    /// reload from the save.
    /// </summary>
    public void Clear()
    {
        friend.Clear();
        enemy.Clear();
        poolItemFriend.HideAll();
        poolItemEnemy.HideAll();
    }
    public void ReMakeSoldeirs()
    {
        Load();
    }
    internal static bool isSave;
    /// <summary>
    /// Board input runs only outside a battle. On press, only the first clickable in list order
    /// that reports a hit gets the press, and click is set. While the button is held, every hit
    /// clickable gets the drag, but only if the press hit something. On release, clickables are
    /// visited from the end, the selection is dropped, and a save requested through isSave is
    /// written once.
    /// </summary>
    private void LateUpdate()
    {
        if (GameManager.playing)
            return;
        cashPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            for (int a = 0; a < countClickable; a++)
            {
                if (clickables[a].ClickableChekClick(cashPos))
                {
                    clickables[a].ClickableOnMouseDown(cashPos);
                    click = true;
                    return;
                }
            }
            return;
        }
        if (Input.GetMouseButton(0) && click)
        {
            for (int a = 0; a < countClickable; a++)
            {
                if (clickables[a].ClickableChekClick(cashPos))
                    clickables[a].ClickableOnMouse(cashPos);
            }
            return;
        }
        if (Input.GetMouseButtonUp(0))
        {
            for (int a = countClickable - 1; a > -1; a--)
            {
                if (clickables[a].ClickableChekClick(cashPos))
                    clickables[a].ClickableOnMouseUp(cashPos);
            }
            if (selected != null)
            {
                selected = null;
                ClearSelect();
                ShowSelect(null);
            }
            click = false;
            if(isSave)
            {
                isSave = false;
                Save();
            }
        }
    }
    Vector2 cashPos;
    float cashDamage;
    float cashUpdateHp;
    /// <summary>
    /// Runs only during a battle. Both timers start at zero, so the first tick fires and retargets
    /// at once. After that, units fire every timeDamage seconds (0.5 by default), and health and
    /// targets refresh every 0.2 seconds.
    /// </summary>
    public void FixedUpdate()
    {
        if (!GameManager.playing)
            return;
        if (cashDamage <= 0)
        {
            cashDamage = timeDamage;
            DamageUnit();
        }
        if (cashUpdateHp <= 0)
        {
            UpdateState();
            cashUpdateHp = 0.2f;
            FindTarget();
        }
        cashUpdateHp -= Time.fixedDeltaTime;
        cashDamage -= Time.fixedDeltaTime;
    }
    /// <summary>
    /// Reopening always rebuilds the board from the save rather than keeping live objects, so
    /// anything not yet saved is dropped.
    /// </summary>
    public void Show()
    {
        root.SetActive(true);
        Clear();
        ReMakeSoldeirs();
        panel.ShowMain();
        GameManager.merge = true;
    }
    public void Hide()
    {
        root.SetActive(false);
        Clear();
    }

    private void OnDrawGizmosSelected()
    {
        Debug.DrawLine(new Vector2(limitXPlayer.x, limitYPlayer.x), new Vector2(limitXPlayer.x, limitYPlayer.y), Color.blue);
        Debug.DrawLine(new Vector2(limitXPlayer.y, limitYPlayer.x), new Vector2(limitXPlayer.y, limitYPlayer.y), Color.blue);
        Debug.DrawLine(new Vector2(limitXPlayer.x, limitYPlayer.x), new Vector2(limitXPlayer.y, limitYPlayer.x), Color.blue);
        Debug.DrawLine(new Vector2(limitXPlayer.x, limitYPlayer.y), new Vector2(limitXPlayer.y, limitYPlayer.y), Color.blue);

        Debug.DrawLine(new Vector2(limitXEnemy.x, limitYEnemy.x), new Vector2(limitXEnemy.x, limitYEnemy.y), Color.red);
        Debug.DrawLine(new Vector2(limitXEnemy.y, limitYEnemy.x), new Vector2(limitXEnemy.y, limitYEnemy.y), Color.red);
        Debug.DrawLine(new Vector2(limitXEnemy.x, limitYEnemy.x), new Vector2(limitXEnemy.y, limitYEnemy.x), Color.red);
        Debug.DrawLine(new Vector2(limitXEnemy.x, limitYEnemy.y), new Vector2(limitXEnemy.y, limitYEnemy.y), Color.red);
    }

    /// <summary>
    /// Reads the saved roster from "Merge_01", using a built-in default when none exists, and
    /// spawns one pooled friend item per entry. Each entry's soldier data is looked up by its
    /// numeric name.
    /// </summary>
    public void Load()
    {
        int count = 0;
        var c = JsonConvert.DeserializeObject<SoldierSaveData[]>(
            Data.instance.GetString("Merge_01", "[{\"name\":2000,\"pos\":{\"x\":-2.15941024,\"y\":-1.87824869}}]"));
        count = c.Length;
        for (int a = 0; a < count; a++)
        {
            poolItemFriend.EmptyObject.Born(c[a].pos, FindChar((int)c[a].name));
        }
        panel.SetCapecity(count.ToString() + "/" +capecity.ToString());
    }
    /// <summary>
    /// Writes the friend roster in list order as name and position under the key Load reads, then
    /// persists game data. The shape must stay SoldierSaveData for Load to parse it.
    /// </summary>
    public void Save()
    {
        var c = new SoldierSaveData[friend.count];
        for (int a = 0; a < friend.count; a++)
        {
            c[a] = new SoldierSaveData();
            c[a].name = friend.characaters[a].Name;
            c[a].pos = friend.characaters[a].transform.position;
        }
        Data.instance.SetString("Merge_01", JsonConvert.SerializeObject(c));
        GameManager.SaveData();
        panel.SetCapecity(friend.count.ToString() + "/" + capecity.ToString());
    }
    /// <summary>
    /// Rebuilds the enemy side from level data. Entries in sol_01, sol_02 and sol_03 are item
    /// indices into categories 0, 1 and 2; for example a value of 2 in sol_02 spawns
    /// category[1].items[2] at a random mirrored position. The panel then shows a random
    /// leaderboard name with the level's cup and count.
    /// </summary>
    public void MakeLevelEnemy()
    {
        poolItemEnemy.HideAll();
        enemy.Clear();
        level.LoadDataEnemy();

        for (int a = 0, aCount = level.sol_01.soldiers.Count; a < aCount; a++)
        {
            MakeEnemy(new MergeDataEnemy.Soldier
            {
                pos = GetRandomPosEnemy,
                soldier = category[0].items[level.sol_01.soldiers[a]]
            });
        }
        for (int a = 0, aCount = level.sol_02.soldiers.Count; a < aCount; a++)
        {
            MakeEnemy(new MergeDataEnemy.Soldier
            {
                pos = GetRandomPosEnemy,
                soldier = category[1].items[level.sol_02.soldiers[a]]
            });
        }
        for (int a = 0, aCount = level.sol_03.soldiers.Count; a < aCount; a++)
        {
            MakeEnemy(new MergeDataEnemy.Soldier
            {
                pos = GetRandomPosEnemy,
                soldier = category[2].items[level.sol_03.soldiers[a]]
            });
        }
        panel.nameEnemy_txt.text = leaderBord.GetRandomname;
        panel.cupEnemy_txt.text = level.cup.ToString();
        panel.countEnemy_txt.text = level.count.ToString();
    }
    /// <summary>
    /// Enemy items are born with the flag set to true and start at full health.
    /// </summary>
    public void MakeEnemy(MergeDataEnemy.Soldier _data)
    {
        ItemMerge a = poolItemEnemy.EmptyObject;
        a.Born(_data.pos, _data.soldier, true);
        a.characater.ResetHp();
    }
    /// <summary>
    /// Capacity is checked before price, so a full board shows the capacity notice without
    /// charging, and an unaffordable price does nothing. After spawning, the price is taken and the
    /// board is saved at once.
    /// </summary>
    public void MakeItem()
    {
        if (friend.count >= capecity)
        {
            panel.ShowNoCapecity();
            return;
        }
        if (price.Available)
        {
            poolItemFriend.EmptyObject.Born(new Vector2
            {
                x = Random.Range(limitXPlayer.x, limitXPlayer.y),
                y = Random.Range(limitYPlayer.x, limitYPlayer.y)
            }, GetRandomSoldier);
            price.Use("Merge", "MakeItem");
            Save();
            GameManager.Vibrate(2);
        }
    }
    /// <summary>
    /// Picks a category by weight and returns its current unlocked item, except that with exactly
    /// one friend soldier it returns category[1].items[0]. Example with weights 25, 25 and 50
    /// (sumChance 100): a roll of 30 becomes 5 after category 0 and -20 after category 1, so
    /// category 1 is chosen.
    /// </summary>
    public MergeSoldierData GetRandomSoldier
    {
        get
        {
            if (friend.count == 1)
                return category[1].items[0];
            int a = -1;
            int result = Random.Range(0, sumChance);
            print(result.ToString() + " / " + sumChance.ToString());
            while (result >= 0)
            {
                a++;
                result -= category[a].Chance;
            }
            a = Mathf.Clamp(a, 0, category.Length);
            return category[a].GetLast;
        }
    }

    /// <summary>
    /// Enemies fire before friends in each damage tick.
    /// </summary>
    public void DamageUnit()
    {
        enemy.Fire();
        friend.Fire();
    }
    public void UpdateState()
    {
        enemy.UpdateHp();
        friend.UpdateHp();
    }
    public void FindTarget()
    {
        enemy.FindTarget();
        friend.FindTarget();
    }

    /// <summary>
    /// The playing guard lets only the first ending of a battle take effect, so a later roster
    /// emptying is ignored. The enemy roster is cleared, time scale is restored, and the win panel
    /// appears after 1.5 seconds.
    /// </summary>
    public void WinGame()
    {
        if (!GameManager.playing)
            return;
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Merge:Win");
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "Level");
        GameManager.playing = false;
        enemy.Clear();
        Time.timeScale = 1;
        StartCoroutine(DelayWin());
        GameManager.playing = false;
    }
    public void LoseGame()
    {
        if (!GameManager.playing)
            return;
        GameManager.playing = false;
        Time.timeScale = 1;
        StartCoroutine(DelayLose(true));
        GameManager.playing = false;
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Merge:GameOver");
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "Level");
    }
    /// <summary>
    /// Waits 1.5 seconds when _delay is true and 0.5 otherwise; LoseGame passes true.
    /// </summary>
    IEnumerator DelayLose(bool _delay)
    {
        if (_delay)
            yield return new WaitForSeconds(1.5f);
        else
            yield return new WaitForSeconds(0.5f);
        Dalsaza.Helper.Singleton.Singleton<Dalsaza.Client.Sound.SoundController>.Instance.Play((int)GameManager.level.lose_sfx);
        GameManager.level.gameOver.Show(loseReward, ClaimRewardLose);
        GameManager.level.stainPool.HideAll();
    }
    IEnumerator DelayWin()
    {
        yield return new WaitForSeconds(1.5f);
        Dalsaza.Helper.Singleton.Singleton<Dalsaza.Client.Sound.SoundController>.Instance.Play((int)GameManager.level.win_sfx);
        GameManager.level.win.Show(winReward, ClaimRewardWin);
        Time.timeScale = 1;
        GameManager.level.stainPool.HideAll();
    }
    #endregion
    #region 3-Reward
    [Header("-> reward")]
    public CurrencyManager.CurrencyNeeded[] winReward;
    public CurrencyManager.CurrencyNeeded[] loseReward;
    /// <summary>
    /// Claiming reopens the board from the save, switches back to the merge state and pays each win
    /// reward, doubled when _X2 is true; for example a count of 50 pays 100.
    /// </summary>
    public void ClaimRewardWin(bool _X2)
    {
        Show();
        GameManager.SetState(GameManager.State.Game_Merge);
        for (int a = 0; a < winReward.Length; a++)
            CurrencyManager.Instance.AddCurrency(new CurrencyManager.CurrencyNeeded
            { type = winReward[a].type, count = winReward[a].count * (_X2 ? 2 : 1) }, GameManager.level.win.mainMenu_btn.transform.position, "Merge", "EndGame", 3);
        panel.UpdateValue();
        if (_X2)
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Merge:Ads:X2");
        leaderBord.UpdateCup();
    }
    /// <summary>
    /// Works like ClaimRewardWin but pays loseReward; the coins start from the win panel's
    /// main-menu button position.
    /// </summary>
    public void ClaimRewardLose(bool _X2)
    {
        Show();
        GameManager.SetState(GameManager.State.Game_Merge);
        for (int a = 0; a < loseReward.Length; a++)
            CurrencyManager.Instance.AddCurrency(new CurrencyManager.CurrencyNeeded
            { type = loseReward[a].type, count = loseReward[a].count * (_X2 ? 2 : 1) }, GameManager.level.win.mainMenu_btn.transform.position, "Merge", "EndGame", 3);
        panel.UpdateValue();
        if (_X2)
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Merge:Ads:X2");
        leaderBord.UpdateCup();
    }

    #endregion
    #region 4-State

    /// <summary>
    /// Every listed state except Game_Merge and Setting hides and clears the board. Setting leaves
    /// it as it is, and states not listed change nothing.
    /// </summary>
    public override void UpdateAction(GameManager.State _state)
    {
        base.UpdateAction(_state);
        switch (_state)
        {
            case GameManager.State.MainMenu:
                Hide();
                break;
            case GameManager.State.Card:
                Hide();
                break;
            case GameManager.State.Upgrade:
                Hide();
                break;
            case GameManager.State.Shop:
                Hide();
                break;
            case GameManager.State.Game_Merge:
                Show();
                break;
            case GameManager.State.Setting:
                break;
            case GameManager.State.GamePlay:
                Hide();
                break;
        }
    }

    #endregion
    #region Menu
    public PlaceMerge FindEmpetyObject()
    {
        for (int a = 0; a < capecity; a++)
        { }
        return null;
    }
    /// <summary>
    /// Coroutine. The energy fee is taken first; if it is refused, the energy panel is shown and
    /// nothing else happens. Otherwise the war selection appears after a loading pause and the
    /// enemy army is built. The pause is always one second, because Random.RandomRange with ints
    /// excludes its maximum.
    /// </summary>
    public IEnumerator Play()
    {
        if (!GameManager.energySystem.Use(startFee))
        {
            GameManager.energySystem.ShowPanel();
            yield break;
        }
        
        panel.Loading = true;
        yield return new WaitForSeconds(Random.RandomRange(1, 2));
        panel.Loading = false;
        MakeLevelEnemy();
        panel.ShowSelectWar();
    }
    /// <summary>
    /// Backs out before battle: returns to the main panel and removes the enemy army that Play
    /// built.
    /// </summary>
    public void BackToPlay()
    {
        panel.ShowMain();
        poolItemEnemy.HideAll();
        enemy.Clear();
    }
    /// <summary>
    /// Targets are found before the state switch, so units already have targets when FixedUpdate
    /// starts firing.
    /// </summary>
    public void StartWar()
    {
        GameManager.merge = true;
        GameManager.playing = true;
        FindTarget();
        panel.ShowGamePlay();
        GameManager.SetState(GameManager.State.GamePlay_Merge);
        Dalsaza.Helper.Singleton.Singleton<Dalsaza.Client.Sound.SoundController>.Instance.Play(19);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Merge:Play");
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Level");
    }
    /// <summary>
    /// Rerolls the enemy army only when the change price is paid; otherwise nothing happens.
    /// </summary>
    public IEnumerator SwitchEnemy()
    {
        if (level.priceChangeEnemy.Use("Merge", "SwitchEnemy"))
        {
            panel.Loading = true;
            yield return new WaitForSeconds(Random.RandomRange(1, 2));
            panel.Loading = false;
            MakeLevelEnemy();
        }
    }
    #endregion
    #region 5-UpgradePanel
    /// <summary>
    /// Searches every category for the name and returns the item one step above it. The inner loop
    /// stops before the last item, so the top item of a category, or an unknown name, gives null.
    /// </summary>
    public MergeSoldierData NextLevel(Soldiers _name)
    {
        for (int a = 0, i = category.Length; a < i; a++)
        {
            for (int b = 0, j = category[a].items.Length - 1; b < j; b++)
            {
                if (_name == category[a].items[b].character.Name)
                    return category[a].items[b + 1];
            }
        }
        return null;
    }
    /// <summary>
    /// Does not return the item for the given name. It returns the current unlocked item of
    /// whichever category contains that name, or null.
    /// </summary>
    public MergeSoldierData NowLevel(Soldiers _name)
    {
        for (int a = 0, i = category.Length; a < i; a++)
        {
            for (int b = 0, j = category[a].items.Length; b < j; b++)
            {
                if (_name == category[a].items[b].character.Name)
                    return category[a].GetLast;
            }
        }
        return null;
    }
    #endregion
    #region 6-Clickable

    /// <summary>
    /// Adding and removing keep countClickable equal to the list size; a failed remove leaves the
    /// count unchanged.
    /// </summary>
    public void AddClickable(Clickable _clickable)
    {
        clickables.Add(_clickable);
        countClickable++;
    }
    public void RemoveClickable(Clickable _clickable)
    {
        if (clickables.Remove(_clickable))
            countClickable--;
    }
    
    internal Hp FindNearPlayerSoldier(Vector2 _pos)
    {
        return friend.FindNear(_pos);
    }
    internal Hp FindNearEnemySoldier(Vector2 _pos)
    {
        return enemy.FindNear(_pos);
    }

    /// <summary>
    /// Compares the enum value as an int, matching how Load reads names; returns the first match,
    /// or null.
    /// </summary>
    public MergeSoldierData FindChar(int _name)
    {
        for (int a = 0, i = category.Length; a < i; a++)
        {
            for (int b = 0, j = category[a].items.Length; b < j; b++)
            {
                if ((int)category[a].items[b].character.Name == _name)
                    return category[a].items[b];
            }
        }
        return null;
    }

    /// <summary>
    /// Upgrades placed soldiers. When the category's unlocked item has more damage than a soldier's
    /// gun, a new item with that data is spawned at the same spot and the old item is hidden. The
    /// pass runs from the end, so if hiding drops an entry from friend, the ones not yet visited
    /// keep their indices; the board is saved afterwards.
    /// </summary>
    internal void ChekLevelUp()
    {
        for (int a = friend.count - 1; a > -1; a--)
        {
            if (NowLevel(friend.characaters[a].Name).damage > friend.characaters[a].gun.damage)
            {
                poolItemFriend.EmptyObject.Born(friend.characaters[a].transform.position, NowLevel(friend.characaters[a].Name));
                friend.characaters[a].transform.GetComponentInChildren<ItemMerge>().Hide();
            }
                
        }
        Save();
    }

    /// <summary>
    /// Only active pooled items get the highlight call, while ClearSelect resets every item in the
    /// pool.
    /// </summary>
    public void ShowSelect(ItemMerge _item)
    {
        for (int a = 0; a < poolItemFriend.lengthItems; a++)
        { if (poolItemFriend.Items[a].gameObject.activeSelf)poolItemFriend.Items[a].SetSelect(_item); }
    }
    public void ClearSelect()
    {
        for (int a = 0; a < poolItemFriend.lengthItems; a++)
            poolItemFriend.Items[a].ClearSelect();
    }

    #endregion
    #region 7-LeaderBord
    [Header("-> LeaderBord")]
    public LeaderBord leaderBord;
    #endregion
    /// <summary>
    /// Total of all Chance weights, set in Init; it is GetRandomSoldier's roll range.
    /// </summary>
    private int sumChance;
    private BigDouble _sum = 0;
}
