/*
 * Builds in code the whole scene the game's components expect, then hands it to Host.Load. Add
 * creates a component and, by reflection, fills every null public field whose type is in parts
 * with a new child named after that field, recursing into it. As a result, buttons and texts get
 * paths that match their field names. Small factories make the data assets (upgrades, stages,
 * waves), unit prefabs and tutorial hints. Build wires these into the managers, the menu, the
 * battle and the merge board, closes some panels and loads the result. Build must run before
 * Commands is constructed, because that constructor runs the first frame.
 */
using Dalsaza.Client.Sound;
using Dalsaza.Controller.Rate;
using Dalsaza.SpecialData;
using Dalsaza.SpecialData.Language;
using Dalsaza.system.Currency;
using Dalsaza.system.Language;
using Dalsaza.Tool.Number;
using Dalsaza.Tool.ObjectPool;
using Dalsaza.Tool.Upgrade;
using RTLTMPro;
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene and assets that Unity would load, in their plainest working form: managers, panels,
/// buttons named after their fields, prefabs and data. Art is blank placeholders.
/// </summary>
public static class Scene
{
    //------------------------------------------ Parts made for empty fields

    static readonly Type[] parts = { typeof(GameObject), typeof(Button), typeof(RTLTextMeshPro), typeof(Image), typeof(Animator),
        typeof(ParticleSystem), typeof(AdsUnit), typeof(GameOver), typeof(Win), typeof(HudController), typeof(RewardShower),
        typeof(CurrencyGroupShower_Item), typeof(UpgradeSingle), typeof(ItemSubShowerShop), typeof(UnlockMerge), typeof(LeaderBord),
        typeof(MergeNewShower), typeof(MergeUpgradePanel), typeof(LevelEnemyEditor), typeof(FriendManager), typeof(EnemyManager) };

    /// <summary>
    /// A null parent leaves the new object at the scene root.
    /// </summary>
    static GameObject Node(string _name, Transform _parent)
    {
        var g = new GameObject(_name);
        g.transform.SetParent(_parent);
        return g;
    }

    /// <summary>
    /// A component on a new object, its empty part fields filled with new children named after the
    /// fields; when it has a GameObject root, the other parts go under it.
    /// </summary>
    static T Add<T>(string _name, Transform _parent) where T : Component => (T)Add(typeof(T), _name, _parent);

    /// <summary>
    /// A GameObject is not a Component, so for that type the new node's transform is returned and
    /// callers convert it back.
    /// </summary>
    static Component Add(Type _type, string _name, Transform _parent)
    {
        var g = Node(_name, _parent);
        if (_type == typeof(GameObject))
            return g.transform;
        // AddComponent is called by reflection because the type is known only at run time.
        var c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(_type).Invoke(g, null);
        // Every button built here also carries an Animator.
        if (_type == typeof(Button))
            g.AddComponent<Animator>();
        // Only fields still null after AddComponent are filled, so values set by initializers are
        // kept; baseObj and baseAni are skipped by name.
        var fields = _type.GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Where(f => parts.Contains(f.FieldType) && f.GetValue(c) == null && f.Name != "baseObj" && f.Name != "baseAni")
            .OrderBy(f => f.Name == "root" ? 0 : 1).ToArray();
        // Sorting "root" first lets it take in the later parts: fields root (GameObject) and
        // ok_btn give Name/root and Name/root/ok_btn.
        Transform under = g.transform;
        foreach (var f in fields)
        {
            var part = Add(f.FieldType, f.Name, under);
            // GameObject fields get part.gameObject, because Add returned that node's transform.
            f.SetValue(c, f.FieldType == typeof(GameObject) ? part.gameObject : part);
            if (f.Name == "root" && f.FieldType == typeof(GameObject))
                under = part.transform;
        }
        return c;
    }

    /// <summary>
    /// Reparents parts that Add placed directly under their owner, so their paths follow the screen
    /// layout.
    /// </summary>
    static void Under(Component _parent, params Component[] _children)
    {
        foreach (var c in _children)
            c.transform.SetParent(_parent.transform);
    }

    static T Asset<T>(string _name) where T : ScriptableObject
    {
        var a = ScriptableObject.CreateInstance<T>();
        // The name matters: merge soldier assets' names become their language texts.
        a.name = _name;
        return a;
    }

    static CurrencyManager.CurrencyNeeded Price(CurrencyManager.Type _type, double _count) => new CurrencyManager.CurrencyNeeded { type = _type, count = _count };

    /// <summary>
    /// Levels of one value (or of a value at index 2, the merge category's unlocked item), each next
    /// level priced in _type.
    /// </summary>
    static UpgradeData Upgrades(string _name, CurrencyManager.Type _type, int _slot, params double[] _values)
    {
        // Level i holds _slot + 1 values, all 0 except index _slot, and costs 30·2^(i−1), so four
        // levels cost 15, 30, 60 and 120; with _slot 2 each level reads [0, 0, v].
        var u = Asset<UpgradeData>(_name);
        u.levels = _values.Select((v, i) => new UpgradeData.Level
        {
            values = Enumerable.Range(0, _slot + 1).Select(s => new UpgradeData.Value { name = _name, value = s == _slot ? v : 0 }).ToArray(),
            price = Price(_type, 30 * Math.Pow(2, i - 1))
        }).ToArray();
        return u;
    }

    static Characater Unit(string _name, Soldiers _soldier, double _hp, double _damage, float _range, double _coin)
    {
        // Each prefab is a bare root object; all units fire once a second and move at 1.5.
        var c = new GameObject(_name).AddComponent<Characater>();
        c.Name = _soldier;
        c.icon = new Sprite();
        c.hp = _hp;
        c.gun = new Characater.Gun { damage = _damage, fireRate = 1, range = _range };
        c.coin = _coin;
        c.speed = 1.5f;
        return c;
    }

    static GameObject Base(string _name)
    {
        var g = new GameObject(_name);
        g.AddComponent<Animator>();
        return g;
    }

    static StageData Stage(string _name, WaveEnemy[] _waves, StageData.Soldier[] _soldiers, StageData.Soldier[] _enemies, GameObject _base)
    {
        var s = Asset<StageData>(_name);
        // Every stage has the same coin-priced power levels (1, 1.5, 2, 3) and hp levels (50, 75,
        // 100, 150); it pays 20 coins as a reward.
        s.power = Upgrades(_name + "_Power", CurrencyManager.Type.Coin, 0, 1, 1.5, 2, 3);
        s.hp = Upgrades(_name + "_Hp", CurrencyManager.Type.Coin, 0, 50, 75, 100, 150);
        s.enviroment = _base;
        s.soldiers = _soldiers;
        s.enemySoldiers = _enemies;
        s.waves = _waves;
        s.reward = Price(CurrencyManager.Type.Coin, 20);
        return s;
    }

    static WaveEnemy Wave(string _name, double _hp, GameObject _base, params (WaveEnemy.Type type, float delay, int count)[] _spawns)
    {
        // Each (type, delay, count) tuple becomes one Spawn.
        var w = Asset<WaveEnemy>(_name);
        w.hp = _hp;
        w.baseObj = _base;
        w.spawns = _spawns.Select(s => new WaveEnemy.Spawn { type = s.type, delay = s.delay, count = s.count }).ToArray();
        return w;
    }

    static TutorialController Hint(Transform _parent, Tutorial _state)
    {
        // Each hint has two texts: inState and notState show or hide "at", while tutorialState and
        // normalState show or hide "before".
        var t = Add<TutorialController>("hint_" + _state, _parent);
        var at = Add<RTLTextMeshPro>("at", t.transform);
        var before = Add<RTLTextMeshPro>("before", t.transform);
        at.text = "Tutorial: " + _state;
        before.text = "Tutorial: before " + _state;
        t.state = _state;
        t.inState = Show(at, true);
        t.notState = Show(at, false);
        t.tutorialState = Show(before, true);
        t.normalState = Show(before, false);
        return t;

        // The local function captures one text, so each event toggles only that object.
        UnityEngine.Events.UnityEvent Show(Component _text, bool _on)
        {
            var e = new UnityEngine.Events.UnityEvent();
            e.AddListener(() => _text.gameObject.SetActive(_on));
            return e;
        }
    }

    //------------------------------------------ The scene

    public static GameObject Build()
    {
        var W = WaveEnemy.Type.Soldier_01;
        var types = new[] { WaveEnemy.Type.Soldier_01, WaveEnemy.Type.Soldier_02, WaveEnemy.Type.Soldier_03 };

        // Battle prefabs and data.
        var friends = new[] { Unit("Swordman", Soldiers.Soldier_01, 10, 3, 1, 0), Unit("Archer", Soldiers.Soldier_02, 6, 2, 3, 0), Unit("Knight", Soldiers.Soldier_03, 20, 4, 1, 0) };
        // Only enemies carry a coin reward (3, 4 and 6); friends give 0.
        var enemies = new[] { Unit("Goblin", Soldiers.Enemy_01, 6, 2, 1, 3), Unit("Orc", Soldiers.Enemy_02, 10, 3, 1, 4), Unit("Troll", Soldiers.Enemy_03, 16, 4, 1, 6) };
        float[] costs = { 5, 8, 12 };
        // Friend i pairs with type i at cost 5, 8 or 12, all unlocked; enemySoldiers pair the same
        // types with enemy prefabs.
        var soldiers = types.Select((t, i) => new StageData.Soldier { type = t, prefab = friends[i], powerNeeded = costs[i], unlock = true }).ToArray();
        var enemySoldiers = types.Select((t, i) => new StageData.Soldier { type = t, prefab = enemies[i] }).ToArray();
        var playerBase = Base("PlayerBase");
        var enemyBase = Base("EnemyBase");
        // Each wave tuple reads (type, delay, count); Stage1 has one wave of three Soldier_01 with
        // delay 3. The player base is passed as every stage's environment.
        var s1 = Stage("Stage1", new[] { Wave("Wave1_1", 30, enemyBase, (W, 3, 3)) }, soldiers, enemySoldiers, playerBase);
        var s2 = Stage("Stage2", new[] { Wave("Wave2_1", 40, enemyBase, (W, 3, 3), (WaveEnemy.Type.Soldier_02, 4, 2)),
            Wave("Wave2_2", 50, enemyBase, (WaveEnemy.Type.Soldier_02, 3, 3), (WaveEnemy.Type.Soldier_03, 5, 1)) }, soldiers, enemySoldiers, playerBase);
        var s3 = Stage("Stage3", new[] { Wave("Wave3_1", 60, enemyBase, (WaveEnemy.Type.Soldier_03, 3, 3)) }, soldiers, enemySoldiers, playerBase);

        // A null parent keeps this card outside Scene; it serves as the prefab of the HUD's card
        // pool.
        var card = Add<CardSelectShower>("card", null);
        var stain = new GameObject("stain").AddComponent<GameObjectPoolDefault>();
        var icon = new GameObject("icon").AddComponent<GameObjectPoolDefault>();
        icon.gameObject.AddComponent<Image>();
        var effect = new GameObject("effect").AddComponent<GameObjectPoolDefault>();
        effect.gameObject.AddComponent<ParticleSystem>();

        // Merge prefabs and data: three categories of five levels.
        var item = new GameObject("item").AddComponent<ItemMerge>();
        item.gameObject.AddComponent<CircleCollider2D>();
        item.selectObj = Node("selectObj", item.transform);
        // Chances of 34, 33 and 33 total 100.
        var categories = new[] { "Sword", "Bow", "Magic" }.Select((n, c) => new MergeManager.Category
        {
            name = n,
            Chance = c == 0 ? 34 : 33,
            index = Upgrades("Merge_" + n, CurrencyManager.Type.Merge_Coin, 2, 0, 1, 2, 3),
            items = Enumerable.Range(0, 5).Select(l =>
            {
                // 2000 + 100·c + l lands on the matching enum value: Bow (c = 1), level 3 (l = 2)
                // gives 2102 = Bow_3, and the unit is named "Bow3".
                var u = Unit(n + (l + 1), (Soldiers)(2000 + 100 * c + l), 0, 0, 1, 0);
                u.gameObject.AddComponent<UnityEngine.Rendering.SortingGroup>();
                var d = Asset<MergeSoldierData>(n + (l + 1));
                d.character = u;
                // Both stats double per level and scale with category: Bow3 has hp 10·4·2 = 80 and
                // damage 2·4·2 = 16.
                d.hp = 10 * Math.Pow(2, l) * (c + 1);
                d.damage = 2 * Math.Pow(2, l) * (c + 1);
                return d;
            }).ToArray()
        }).ToArray();

        var scene = new GameObject("Scene").transform;

        // Managers.
        var camera = Add<Camera>("Camera", scene);
        camera.gameObject.AddComponent<CameraShake>();
        var gm = Node("Managers", scene).transform;
        var tutorial = Add<TutorialManager>("TutorialManager", gm);
        // One tutorial item is made per Tutorial name.
        tutorial.tutorials = Enum.GetNames(typeof(Tutorial)).Select(n => new TutorialManager.Item { name = n }).ToArray();
        var sound = Add<SoundController>("SoundController", gm);
        // Indexes 0 to 3 carry the Sfx names so that Sfx values index their clips; index 19 is
        // "Fight", and the rest are "Clip" plus the index.
        sound.clips = Enumerable.Range(0, 20).Select(i => i < 4 ? ((Dalsaza.SpecialData.Sound.Sfx)i).ToString() : i == 19 ? "Fight" : "Clip" + i).ToArray();
        var language = Add<LanguageController>("LanguageController", gm);
        language.current = Asset<LanguageData>("English");
        // Each Language.Default key maps to itself; each merge soldier's enum name maps to its
        // asset name, so "Bow_3" maps to "Bow3".
        language.current.texts = Enum.GetNames(typeof(Language.Default)).Select(k => new LanguageData.Text { key = k, text = k })
            .Concat(categories.SelectMany(c => c.items).Select(d => new LanguageData.Text { key = d.character.Name.ToString(), text = d.name })).ToArray();
        Add<AdsController>("AdsController", gm);
        var currency = Add<CurrencyManager>("CurrencyManager", gm);
        var timeLine = Add<TimeLineManager>("TimeLineManager", gm);
        Add<DailyMission>("DailyMission", gm);
        var effects = Add<EffectManager>("EffectManager", gm);
        // The effect pool holds two objects.
        effects.pools = new[] { new ObjectPool<GameObjectPoolDefault> { prefab = effect, count = 2 } };
        var energy = Add<EnergySystem>("EnergySystem", scene);
        energy.max = 10;
        var rate = Add<Rate>("Rate", scene);
        rate.url = "store://castle";

        // Main menu: header, main and footer.
        var menu = Add<MainMenu>("MainMenu", scene);
        // Regroups the menu's parts so that their paths run through header, main and footer.
        Under(menu.header.transform, menu.title_txt, menu.coint_obj.transform, menu.mergeCoin_obj.transform);
        Under(menu.main.transform, menu.start_btn, menu.next_btn, menu.prev_btn, menu.setting_btn);
        Under(menu.footer.transform, menu.mainMenu_btn, menu.upgrade_btn, menu.card_btn, menu.shop_btn, menu.merge, menu.merge_btn);
        // The merge part's own button is destroyed at once and replaced by the footer button, so
        // one button serves both.
        UnityEngine.Object.DestroyImmediate(menu.merge.merge_btn.gameObject);
        menu.merge.merge_btn = menu.merge_btn;
        menu.merge.step = Tutorial.Start;
        // These texts go to the currencies below, so each shows its amount inside its holder.
        var coin_txt = Add<RTLTextMeshPro>("coin_txt", menu.coint_obj.transform);
        var mergeCoin_txt = Add<RTLTextMeshPro>("mergeCoin_txt", menu.mergeCoin_obj.transform);
        var stage_txt = Add<RTLTextMeshPro>("stage_txt", menu.main.transform);
        var pack = Add<SpecialPack>("SpecialPack", menu.main.transform);
        Under(pack, pack.show_btn);
        pack.showTou = Tutorial.Ready_Make_Soldier;
        pack.packageName = "special_pack";
        pack.rewards = new[] { Price(CurrencyManager.Type.Coin, 1000), Price(CurrencyManager.Type.Merge_Coin, 500) };
        // One reward shower per pack reward, placed under the pack's root.
        pack.showersReward = pack.rewards.Select((r, i) => Add<CurrencyGroupShower_Item>("reward" + (i + 1), pack.root.transform)).ToArray();
        Add<Enviroment>("Enviroment", scene);
        Add<Upgrade>("Upgrade", scene);
        Add<CardController>("CardController", scene);

        // The currencies, each with its texts.
        currency.currencies = new[]
        {
            new CurrencyManager.Currency { type = CurrencyManager.Type.Coin, icon = new Sprite(), start = 100, showers = new[] { coin_txt } },
            new CurrencyManager.Currency { type = CurrencyManager.Type.Merge_Coin, icon = new Sprite(), start = 50, showers = new[] { mergeCoin_txt } },
            new CurrencyManager.Currency { type = CurrencyManager.Type.Cup, icon = new Sprite(), start = 0, showers = new RTLTextMeshPro[0] },
        };

        // The timelines of stages.
        timeLine.indexTimeLine = new Number.SaveNumber();
        // Timeline A holds Stage1 and Stage2 and timeline B holds Stage3; both share stage_txt,
        // and each gets its own SaveNumbers.
        timeLine.times = new[] { ("A", new[] { s1, s2 }), ("B", new[] { s3 }) }.Select(t => new TimeLine
        {
            name = t.Item1, stages = t.Item2, stage_txt = stage_txt,
            indexStage = new Number.SaveNumber(), reachedStage = new Number.SaveNumber(), indexWave = new Number.SaveNumber()
        }).ToArray();

        // The battle: both sides, HUD, end screens, ads.
        var level = Add<LevelManager>("LevelManager", scene);
        // The sides face each other at x = −6 and x = 6; their spawn ranges mirror each other on x
        // (0.5 to 1 and −1 to −0.5) and share y −1 to 1.
        level.friend.transform.position = new Vector3(-6, 0);
        level.friend.rangeMakeX = new Vector2(0.5f, 1);
        level.friend.rangeMakeY = new Vector2(-1, 1);
        level.enemy.isEnemy = true;
        level.enemy.transform.position = new Vector3(6, 0);
        level.enemy.rangeMakeX = new Vector2(-1, -0.5f);
        level.enemy.rangeMakeY = new Vector2(-1, 1);
        level.typeReward = new CurrencyManager.CurrencyName { type = CurrencyManager.Type.Coin };
        level.start_sfx = Dalsaza.SpecialData.Sound.Sfx.Start;
        level.win_sfx = Dalsaza.SpecialData.Sound.Sfx.Win;
        level.lose_sfx = Dalsaza.SpecialData.Sound.Sfx.Lose;
        // A single chained assignment gives both sides the same base-destroy sound.
        level.friend.destoryBase_sfx = level.enemy.destoryBase_sfx = Dalsaza.SpecialData.Sound.Sfx.Destroy_Base;
        level.stainPool = new ObjectPool<GameObjectPoolDefault> { prefab = stain, count = 4 };
        level.rewardShower.icons = new ObjectPool<GameObjectPoolDefault> { prefab = icon, count = 4 };
        // Three cards are pooled under the HUD root.
        level.HUD.cards = new ObjectPool<CardSelectShower> { prefab = card, parent = level.HUD.root.transform, count = 3 };
        // The pause overlay starts hidden; pause_btn shows it after level.Pause, and continue_btn
        // hides it after level.Continue.
        var paused = Node("paused", level.HUD.root.transform);
        paused.SetActive(false);
        Add<Button>("pause_btn", level.HUD.root.transform).onClick.AddListener(() => { level.Pause(); paused.SetActive(true); });
        Add<Button>("continue_btn", paused.transform).onClick.AddListener(() => { level.Continue(); paused.SetActive(false); });
        Under(level.HUD.root.transform, level.extraFood_ads, level.timeUp_ads);
        Hint(level.HUD.root.transform, Tutorial.Make_First_Soldier);
        // Both end screens get two reward showers, reward1 and reward2.
        foreach (var end in new GameOver[] { level.gameOver, level.win })
            end.reward = new[] { 1, 2 }.Select(i => Add<CurrencyGroupShower_Item>("reward" + i, end.root.transform)).ToArray();

        // The merge board, its panels and the opponent maker.
        var merge = Add<MergeManager>("MergeManager", scene);
        var panel = Add<MergePanel>("MergePanel", scene);
        // Buttons and texts from the panel, the energy system and the leaderboard are gathered
        // under the panel's root.
        Under(panel.root.transform, panel.make_btn, panel.play_btn, panel.priceShower, panel.upgrade_btn, panel.capecity_txt,
            energy.energy_txt, merge.leaderBord.cup_txt);
        Under(panel, panel.fincMactchObj.transform, panel.loading_obj.transform, panel.title_txt);
        Add<RTLTextMeshPro>("loading_txt", panel.loading_obj.transform).text = "Loading...";
        Add<RTLTextMeshPro>("hint_txt", merge.toutorial_obj.transform).text = "Drag a soldier onto an equal one to merge them";
        Under(panel.fincMactchObj.transform, panel.startFigth_btn, panel.change_enemy_btn, panel.priceChangeEnemy, panel.back_btn,
            panel.nameEnemy_txt, panel.cupEnemy_txt, panel.countEnemy_txt);
        merge.category = categories;
        // The friend and enemy pools share one item prefab.
        merge.poolItemFriend = new ObjectPool<ItemMerge> { prefab = item, count = 4 };
        merge.poolItemEnemy = new ObjectPool<ItemMerge> { prefab = item, count = 4 };
        merge.limitXPlayer = new Vector2(-4, -1);
        merge.limitYPlayer = new Vector2(-2, 2);
        merge.price = Price(CurrencyManager.Type.Merge_Coin, 10);
        merge.winReward = new[] { Price(CurrencyManager.Type.Merge_Coin, 30), Price(CurrencyManager.Type.Cup, 20) };
        merge.loseReward = new[] { Price(CurrencyManager.Type.Merge_Coin, 10) };
        merge.level.manager = merge;
        // All 15 soldier assets are listed in category order, Sword first.
        merge.level.datas = categories.SelectMany(c => c.items).ToArray();
        merge.level.mergeValue = Price(CurrencyManager.Type.Cup, 100);
        merge.level.priceChangeEnemy = Price(CurrencyManager.Type.Merge_Coin, 5);
        merge.leaderBord.names = new[] { "Arthur", "Brienne", "Cedric", "Dora" };
        // Each category gets one upgrade row, named after it and driven by its index upgrades.
        merge.upgradePanel.upgrades = categories.Select(c =>
        {
            var u = Add<UpgradeSingle>(c.name, merge.upgradePanel.root.transform);
            u.data = c.index;
            return u;
        }).ToArray();

        // These panels start closed.
        foreach (var closed in new[] { energy.root, rate.root, pack.root, panel.loading_obj, merge.upgradePanel.root })
            closed.SetActive(false);
        // GameManager is added last, after every part it may look up exists.
        Add<GameManager>("GameManager", scene).ShowLog = true;
        Host.Load(scene.gameObject);
        return scene.gameObject;
    }
}
