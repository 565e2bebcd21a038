using UnityEngine;

namespace Dalsaza.Tool.ObjectPool
{
    /// <summary>
    /// A plain pooled object (the battle's stain) shown at a point.
    /// </summary>
    public class GameObjectPoolDefault : MonoBehaviour, ObjectPoolInterface
    {
        public void Show(Vector2 _pos)
        {
            transform.position = _pos;
            gameObject.SetActive(true);
        }

        public bool GetState()
        {
            return gameObject.activeSelf;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
