using Dalsaza.Helper.Singleton;
using RTLTMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A rewarded-ad button: a press plays the ad; on the reward the button hides and reward is called.
/// </summary>
public class AdsUnit : MonoBehaviour
{
    public RTLTextMeshPro label_txt;
    public Button ad_btn;

    public void Init(string _label, UnityAction _reward)
    {
        gameObject.SetActive(true);
        label_txt.text = _label;
        ad_btn.onClick.RemoveAllListeners();
        ad_btn.onClick.AddListener(() => Singleton<AdsController>.Instance.ShowRewardedVideo(() =>
        {
            Hide();
            _reward();
        }));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
