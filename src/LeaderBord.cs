/*
 * Gives a random opponent name and shows the player's Cup balance, refreshed each time the object
 * is enabled.
 */
using Dalsaza.system.Currency;
using RTLTMPro;
using UnityEngine;

/// <summary>
/// Opponent names and the player's cups.
/// </summary>
public class LeaderBord : MonoBehaviour
{
    public string[] names;
    public RTLTextMeshPro cup_txt;

    /// <summary>
    /// The int overload of Random.Range excludes the max, so every index is valid.
    /// </summary>
    public string GetRandomname => names[Random.Range(0, names.Length)];

    private void OnEnable()
    {
        UpdateCup();
    }

    public void UpdateCup()
    {
        cup_txt.text = new CurrencyManager.CurrencyNeeded { type = CurrencyManager.Type.Cup }.nowValue.ToString();
    }
}
