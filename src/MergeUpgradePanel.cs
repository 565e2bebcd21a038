/*
 * Upgrade popup: Show opens it, rebinds the close button and calls Init on every UpgradeSingle,
 * and Hide closes it.
 */
using Dalsaza.Tool.Upgrade;
using UnityEngine;
using UnityEngine.UI;

public class MergeUpgradePanel : MonoBehaviour
{
    public GameObject root;
    public UpgradeSingle[] upgrades;
    public Button close_btn;
    public void Show()
    {

        root.SetActive(true);
        close_btn.onClick.RemoveAllListeners();
        close_btn.onClick.AddListener(Hide);
        for (int i = 0; i < upgrades.Length; i++)
        {
            upgrades[i].Init();
        }
    }


    public void Hide()
    {
        root.SetActive(false);
        // Each close triggers the merge manager's level-up check.
        GameManager.mergeManager.ChekLevelUp();
    }
}
