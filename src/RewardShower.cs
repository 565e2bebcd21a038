using Dalsaza.Tool.ObjectPool;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Flies a reward icon from one point to another over time, then calls done. Icons come from a
/// pool, so several can fly at once.
/// </summary>
public class RewardShower : MonoBehaviour
{
    public ObjectPool<GameObjectPoolDefault> icons;
    public float time = 0.5f;

    private void Awake()
    {
        icons.Init();
    }

    public void Show(Sprite _icon, Vector2 _from, Vector2 _to, UnityAction _done)
    {
        StartCoroutine(Fly(_icon, _from, _to, _done));
    }

    IEnumerator Fly(Sprite _icon, Vector2 _from, Vector2 _to, UnityAction _done)
    {
        GameObjectPoolDefault item = icons.EmptyObject;
        item.GetComponent<Image>().sprite = _icon;
        item.Show(_from);
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            item.transform.position = _from + (_to - _from) * (t / time);
            yield return null;
        }
        item.Hide();
        _done();
    }
}
