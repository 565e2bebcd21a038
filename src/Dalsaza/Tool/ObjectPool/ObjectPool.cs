using System.Collections.Generic;
using UnityEngine;

namespace Dalsaza.Tool.ObjectPool
{
    /// <summary>
    /// Clones of a prefab kept for reuse; a free item is one whose GetState is false.
    /// </summary>
    [System.Serializable]
    public class ObjectPool<T> where T : Component, ObjectPoolInterface
    {
        public T prefab;
        public Transform parent;
        public int count;
        public List<T> Items = new List<T>();
        public int lengthItems => Items.Count;

        public ObjectPool()
        {
        }

        public ObjectPool(T _prefab, Transform _parent, int _count)
        {
            prefab = _prefab;
            parent = _parent;
            count = _count;
            Init();
        }

        public void Init()
        {
            for (int a = 0; a < count; a++)
                Make();
        }

        // A new clone stays inactive until the caller shows it.
        T Make()
        {
            T item = Object.Instantiate(prefab, parent);
            item.gameObject.SetActive(false);
            Items.Add(item);
            return item;
        }

        public T EmptyObject
        {
            get
            {
                for (int a = 0; a < Items.Count; a++)
                    if (!Items[a].GetState())
                        return Items[a];
                return Make();
            }
        }

        public void HideAll()
        {
            for (int a = 0; a < Items.Count; a++)
                Items[a].Hide();
        }
    }
}
