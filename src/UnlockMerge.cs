using Dalsaza.SpecialData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The merge tab works, and its lock hides, once the tutorial has reached step.
/// </summary>
public class UnlockMerge : MonoBehaviour
{
    public Tutorial step;
    public Button merge_btn;
    public GameObject lock_obj;

    public void Init()
    {
        bool open = TutorialManager.Instance.state >= step;
        merge_btn.interactable = open;
        lock_obj.SetActive(!open);
    }
}
