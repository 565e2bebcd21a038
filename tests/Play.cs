/*
 * Shared base for the game tests. Start points PlayerPrefs at a temporary JSON file unique to the
 * test object, clears it, writes any seeded keys and calls Build. Build resets static flags, the
 * random seed and the time scale, then builds the scene and a fresh Commands interpreter. Run
 * hands text lines to that interpreter, while B and T find active UI by path suffix. Dispose
 * unloads, deletes the file and fails the test if Host.errors grew; parallel runs are off because
 * this state is static.
 */
using CandyCoded.HapticFeedback;
using Dalsaza.system.Currency;
using Dalsaza.system.Shop;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected Commands cmd;
    /// <summary>
    /// Baseline error count taken when the test object is made; Dispose compares against it.
    /// </summary>
    readonly int errors = Host.errors;
    readonly string save = Path.Combine(Path.GetTempPath(), "castle-" + Guid.NewGuid() + ".json");

    protected void Start(params (string key, object value)[] _save)
    {
        Host.Unload();
        PlayerPrefs.path = save;
        PlayerPrefs.DeleteAll();
        foreach (var (k, v) in _save)
            if (v is int i) PlayerPrefs.SetInt(k, i); else PlayerPrefs.SetString(k, (string)v);
        Build();
    }

    protected void Restart()
    {
        // Saving first lets Reload read back what this run wrote.
        PlayerPrefs.Save();
        Host.Unload();
        PlayerPrefs.Reload();
        Build();
    }

    void Build()
    {
        UnityEngine.Random.InitState(7);
        GameManager.playing = false;
        // Private static flags reached by reflection and reset, so nothing carries over from an
        // earlier build.
        foreach (var f in new[] { typeof(GameManager).GetField("merge", BindingFlags.Static | BindingFlags.NonPublic),
            typeof(MergeManager).GetField("isSave", BindingFlags.Static | BindingFlags.NonPublic) })
            f.SetValue(null, false);
        MergeManager.selected = null;
        Time.timeScale = 1;
        ShopManager.Instance.pay = false;
        HapticFeedback.last = null;
        Scene.Build();
        cmd = new Commands();
    }

    protected void Run(params string[] _lines)
    {
        foreach (var l in _lines)
            cmd.Run(l);
    }

    protected void WinBattle(bool _claim = true)
    {
        // Space adds energy for four card 3 presses; 13 s lets the battle end.
        Run("click start_btn", "key space", "click card/btn 3", "click card/btn 3", "click card/btn 3", "click card/btn 3", "wait 13");
        if (_claim)
            Run("click win/root/mainMenu_btn");
    }

    protected void Drag(Characater _from, Vector2 _to) => Run(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2} {3}",
        _from.transform.position.x, _from.transform.position.y, _to.x, _to.y));

    protected static (string, object) Board(params (int name, float x)[] _units) => ("Merge_01", "[" + string.Join(",", _units.Select(u =>
        string.Format(CultureInfo.InvariantCulture, "{{\"name\":{0},\"pos\":{{\"x\":{1},\"y\":0}}}}", u.name, u.x))) + "]");

    /// <summary>
    /// The leading slash forces whole-segment matches: "btn" matches ".../card/btn" but not
    /// ".../card_btn".
    /// </summary>
    static bool Ends(Component _c, string _name) => ("/" + Commands.Path(_c.transform)).EndsWith("/" + _name);
    /// <summary>
    /// _n counts from 1; the result is null past the last match.
    /// </summary>
    protected static Button B(string _name, int _n = 1) => UnityEngine.Object.FindObjectsOfType<Button>().Where(b => Ends(b, _name)).ElementAtOrDefault(_n - 1);
    /// <summary>
    /// Null when no active text matches, since FindObjectsOfType skips inactive objects.
    /// </summary>
    protected static string T(string _name) => UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>().FirstOrDefault(t => Ends(t, _name))?.text;
    protected static double Cur(CurrencyManager.Type _type) => CurrencyManager.Instance.Get(_type).value.ToDouble();
    protected static FriendManager Friend => GameManager.level.friend;
    protected static MergeManager Merge => GameManager.mergeManager;

    public void Dispose()
    {
        int e = Host.errors - errors;
        Host.Unload();
        File.Delete(save);
        Assert.Equal(0, e);
    }
}
