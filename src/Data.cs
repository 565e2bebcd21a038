using UnityEngine;

/// <summary>
/// The game's save: keys and values kept in PlayerPrefs.
/// </summary>
public class Data
{
    public static Data instance = new Data();

    public int GetInt(string _key, int _def = 0) => PlayerPrefs.GetInt(_key, _def);
    public void SetInt(string _key, int _value) => PlayerPrefs.SetInt(_key, _value);
    public string GetString(string _key, string _def = "") => PlayerPrefs.GetString(_key, _def);
    public void SetString(string _key, string _value) => PlayerPrefs.SetString(_key, _value);
    public void Save() => PlayerPrefs.Save();
}
