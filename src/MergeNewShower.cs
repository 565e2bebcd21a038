/*
 * Shows a popup with a character's localized name and icon by setting the animator's Show flag.
 * Awake hides it and wires the button once to Hide.
 */
using Dalsaza.Helper.Singleton;
using Dalsaza.system.Language;
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;

public class MergeNewShower : MonoBehaviour
{
    public Animator root;
    public RTLTextMeshPro title_txt;
    public Button Click_btn;
    public Image icon_img;

    private void Awake()
    {
        Hide();
        Click_btn.onClick.RemoveAllListeners();
        Click_btn.onClick.AddListener(Hide);
    }
    public void Show(Characater _characater)
    {
        root.SetBool("Show",true);
        title_txt.text = Singleton<LanguageController>.Instance.GetString(_characater.Name);
        icon_img.sprite = _characater.icon;
    }
    public void Hide()
    {
        root.SetBool("Show", false);
    }

}
