/*
 * Shows the rate panel unless PlayerPrefs "Rated" is 1. Rate opens url, stores Rated = 1, saves
 * and hides; close only hides, so a later Show opens it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalsaza.Controller.Rate
{
    /// <summary>
    /// The rate-us panel, shown until the player rates: rate opens the store page, close hides.
    /// </summary>
    public class Rate : MonoBehaviour
    {
        public GameObject root;
        public Button rate_btn;
        public Button close_btn;
        public string url;

        public void Show()
        {
            if (PlayerPrefs.GetInt("Rated", 0) == 1)
                return;
            root.SetActive(true);
            // Removing old listeners first keeps repeated Show calls from stacking handlers.
            rate_btn.onClick.RemoveAllListeners();
            rate_btn.onClick.AddListener(() =>
            {
                Application.OpenURL(url);
                PlayerPrefs.SetInt("Rated", 1);
                PlayerPrefs.Save();
                Hide();
            });
            close_btn.onClick.RemoveAllListeners();
            close_btn.onClick.AddListener(Hide);
        }

        public void Hide()
        {
            root.SetActive(false);
        }
    }
}
