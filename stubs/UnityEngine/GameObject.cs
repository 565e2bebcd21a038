// Stand-in for the Unity engine (UnityEngine): a GameObject holds a Transform and components.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal bool active = true, scene;
        internal List<Component> comps = new List<Component>();
        public Transform transform;
        public GameObject gameObject => this;

        public GameObject(string _name)
        {
            name = _name;
            // Outside a loaded scene the new object is not awakened here, whereas Unity puts every
            // new GameObject into the active scene.
            scene = Host.loaded;
            transform = (Transform)Attach(new Transform());
            if (scene) Host.roots.Add(transform);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.p == null || transform.p.gameObject.activeInHierarchy);

        public void SetActive(bool _value)
        {
            if (active == _value) return;
            active = _value;
            Host.Refresh(this);
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            var c = Attach((Component)New(typeof(T)));
            Host.Wake(c, Host.On(this));
            return (T)c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps)
                if (c is T t) return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            var a = GetComponentsInChildren<T>(false);
            return a.Length > 0 ? a[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<T>();
            Collect(transform, includeInactive, l);
            return l.ToArray();
        }

        internal static void Collect<T>(Transform t, bool inc, List<T> l)
        {
            if (!inc && !t.gameObject.activeInHierarchy) return;
            foreach (var c in t.gameObject.comps)
                if (c is T x) l.Add(x);
            foreach (var k in t.kids) Collect(k, inc, l);
        }
    }
}
