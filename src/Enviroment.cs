/*
 * Toggles the scenery root; Init only shows it.
 */
using UnityEngine;

/// <summary>
/// The menu's scenery.
/// </summary>
public class Enviroment : MonoBehaviour
{
    public GameObject root;

    public void Init()
    {
        Show();
    }

    public void Show()
    {
        root.SetActive(true);
    }

    public void Hide()
    {
        root.SetActive(false);
    }
}
