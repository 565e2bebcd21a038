// Stand-in for the Unity engine (UnityEngine): base of every engine object; Instantiate clones as Unity's serializer would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.dead;
        public override bool Equals(object o) => o is Object x ? this == x : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, true);
        public static void Destroy(Object o) => Host.doomed.Add(o);
        public static void DestroyImmediate(Object o) => Host.Kill(o);
        public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object
        {
            var a = FindObjectsOfType<T>(includeInactive);
            return a.Length > 0 ? a[0] : null;
        }
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            var l = new List<T>();
            foreach (var c in Host.All())
                if (c is T t && !c.dead && (includeInactive || c.live)) l.Add(t);
            return l.ToArray();
        }

        //----------------------------------------------------------------- cloning
        static readonly object Skip = new object();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        static Object Clone(Object o, Transform parent, bool under)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (!(o is GameObject) && !(o is Component))
            {
                var n = (Object)New(o.GetType());
                CopyFields(o, n, map);
                n.name = o.name + "(Clone)";
                return n;
            }
            var src = o is Component c ? c.gameObject : (GameObject)o;
            var g = Dup(src, map);
            g.name = src.name + "(Clone)";
            foreach (var p in map)
                if (p.Key is Component k)
                {
                    CopyFields(k, p.Value, map);
                    if (k is Behaviour b) ((Behaviour)p.Value).on = b.on;
                }
            if (under) Transform.Link(g.transform, parent);
            else g.transform.localPosition = src.transform.position;
            Host.Refresh(g);
            return (Object)map[o];
        }

        static GameObject Dup(GameObject s, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name);
            g.active = s.active;
            map[s] = g;
            foreach (var c in s.comps)
                map[c] = c is Transform ? g.transform : g.Attach((Component)New(c.GetType()));
            foreach (var k in s.transform.kids)
                Transform.Link(Dup(k.gameObject, map).transform, g.transform);
            return g;
        }

        internal static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        static void CopyFields(object s, object d, Dictionary<object, object> map)
        {
            var t = s.GetType();
            if (!fields.TryGetValue(t, out var a))
            {
                var l = new List<FieldInfo>();
                for (var x = t; x != null; x = x.BaseType)
                    foreach (var f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))) l.Add(f);
                fields[t] = a = l.ToArray();
            }
            foreach (var f in a)
            {
                var v = Copy(f.GetValue(s), map);
                if (v != Skip) f.SetValue(d, v);
            }
        }

        /// The clone's value of a serialized field: parts of the clone remapped, plain data copied, Skip when Unity would not serialize it.
        static object Copy(object v, Dictionary<object, object> map)
        {
            // A null field of a serializable class stays null in the clone, whereas Unity's
            // serializer gives the clone a new instance.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object) return map.TryGetValue(v, out var m) ? m : v;
            var t = v.GetType();
            if (v is Array || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)(v is Array a ? a.Clone() : Activator.CreateInstance(t, v));
                for (int i = 0; i < n.Count; i++)
                {
                    var e = Copy(n[i], map);
                    n[i] = e == Skip ? null : e;
                }
                return n;
            }
            if (v is Delegate || !t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace != null && t.Namespace.StartsWith("System")) return Skip;
            // Builds the copy from the value's runtime type, whereas Unity's serializer builds a
            // plain serializable field from its declared type and drops subclass data.
            var d = New(t);
            CopyFields(v, d, map);
            return d;
        }
    }
}
