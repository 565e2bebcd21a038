// Stand-in for the Unity engine (UnityEngine): components, the Transform, scripts and their coroutines, assets.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awake, live, started;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set { on = value; Host.Wake(this, Host.On(go)); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object _message) => Debug.Log(_message);

        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this };
            c.stack.Push(_routine);
            Host.co.Add(c);
            Host.Step(c);
            return c;
        }
        public void StopAllCoroutines()
        {
            foreach (var c in Host.co)
                if (c.owner == this) c.done = true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Coroutine wait;
        internal double until;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float _seconds) { seconds = _seconds; }
    }

    /// Position only: world position = parent's position + localPosition.
    public class Transform : Component
    {
        internal Transform p;
        internal List<Transform> kids = new List<Transform>();
        public Vector3 localPosition;

        public Vector3 position
        {
            get => p == null ? localPosition : p.position + localPosition;
            set => localPosition = p == null ? value : value - p.position;
        }
        public Transform parent
        {
            get => p;
            set => SetParent(value);
        }
        public int childCount => kids.Count;
        public Transform GetChild(int _index) => kids[_index];

        public void SetParent(Transform _parent) => SetParent(_parent, true);
        public void SetParent(Transform _parent, bool _worldPositionStays)
        {
            var w = position;
            Link(this, _parent);
            if (_worldPositionStays) position = w;
            Host.Refresh(go);
        }

        internal static void Link(Transform t, Transform _parent)
        {
            if (t.p != null) t.p.kids.Remove(t);
            else Host.roots.Remove(t);
            t.p = _parent;
            if (_parent != null) _parent.kids.Add(t);
            else if (t.go.scene) Host.roots.Add(t);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)New(typeof(T));
    }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Gives the first live Camera found, whereas Unity's main is the enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
        /// <summary>
        /// Returns the point unchanged in this stub, whereas Unity projects the screen point
        /// through the camera into world space.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 _position) => _position;
    }

    /// Remembers the last state played and its bools.
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string state { get; private set; }
        public void Play(string _state) => state = _state;
        public void SetBool(string _name, bool _value) => bools[_name] = _value;
        public bool GetBool(string _name) => bools.TryGetValue(_name, out var v) && v;
        public void Rebind() => (state, bools) = (null, new Dictionary<string, bool>());
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Empty body, so nothing is emitted, whereas Unity starts the particle system and, when
        /// asked, its children.
        /// </summary>
        public void Play(bool _withChildren) { }
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = Vector2.one, offset;
        /// <summary>
        /// Tests an axis-aligned box moved by position only, whereas Unity's test also follows the
        /// transform's rotation and scale.
        /// </summary>
        public bool OverlapPoint(Vector2 _point)
        {
            Vector2 c = (Vector2)transform.position + offset;
            return live && Math.Abs(_point.x - c.x) <= size.x / 2 && Math.Abs(_point.y - c.y) <= size.y / 2;
        }
    }

    public class CircleCollider2D : Behaviour
    {
        public float radius = 0.5f;
        public Vector2 offset;
        public bool OverlapPoint(Vector2 _point) => live && Vector2.Distance(_point, (Vector2)transform.position + offset) <= radius;
    }
}
