// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
#pragma warning disable 660, 661

namespace UnityEngine {
    public class Object {
        public virtual string name { get; set; }
        internal bool dead;

        public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static Object Instantiate(Object original) => Clone(original);
        /// <summary>
        /// The rotation argument is ignored here, while Unity gives the copy that rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            var o = Clone(original);
            (o as GameObject ?? ((Component)o).gameObject).transform.position = position;
            return o;
        }
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);

        // deep copy of a hierarchy; references inside it point at the copies
        static Object Clone(Object o) {
            var g = o is Component c ? c.gameObject : o as GameObject;
            if (g is null) return (Object)o.MemberwiseClone();
            var map = new Dictionary<Object, Object>();
            Collect(g, map);
            foreach (var n in map.Values) {
                for (var t = n.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        var v = f.GetValue(n);
                        if (v is Object x && map.TryGetValue(x, out var y)) f.SetValue(n, y);
                        else if (v is IList l && f.FieldType.IsGenericType) {
                            var k = (IList)Activator.CreateInstance(f.FieldType, l);
                            for (int i = 0; i < k.Count; i++)
                                if (k[i] is Object e && map.TryGetValue(e, out var r)) k[i] = r;
                            f.SetValue(n, k);
                        }
                    }
                if (n is MonoBehaviour m) m.started = m.awoken = false;
                if (n is GameObject ng) PlayerLoop.objs.Add(ng);
            }
            var root = (GameObject)map[g];
            root.name += "(Clone)";
            root.transform.p = null;
            root.transform.localPosition = g.transform.position;
            PlayerLoop.Wake(root);
            return map[o];
        }

        static void Collect(GameObject g, Dictionary<Object, Object> map) {
            map[g] = (Object)g.MemberwiseClone();
            foreach (var c in g.comps) map[c] = (Object)c.MemberwiseClone();
            foreach (var t in g.transform.kids) Collect(t.gameObject, map);
        }

        /// <summary>
        /// Here Destroy acts at once: before the call returns, the object is marked dead, taken off
        /// its parent and stripped of its coroutines and Invokes. Unity only flags the object and
        /// destroys it after the current frame's Update loop, so in Unity code that runs later in
        /// the same frame still sees it alive.
        /// </summary>
        public static void Destroy(Object obj) {
            if (obj is GameObject g) {
                g.transform.p?.kids.Remove(g.transform);
                Kill(g);
            }
            else {
                if (obj is Component c) c.gameObject.comps.Remove(c);
                Dead(obj);
            }
        }

        public static void Destroy(Object obj, float t) => PlayerLoop.dels.Add((obj, Time.t + t));

        static void Kill(GameObject g) {
            Dead(g);
            PlayerLoop.objs.Remove(g);
            foreach (var c in g.comps) Dead(c);
            foreach (var t in g.transform.kids) Kill(t.gameObject);
        }

        static void Dead(Object o) {
            o.dead = true;
            PlayerLoop.invokes.RemoveAll(i => (object)i.m == o);
            PlayerLoop.cos.RemoveAll(c => (object)c.m == o);
        }
    }

    public class GameObject : Object {
        internal List<Component> comps = new();
        internal bool active = true;
        public Transform transform { get; internal set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objs.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.p is null || transform.p.gameObject.activeInHierarchy);

        // deactivation stops the coroutines below; activation wakes what never woke
        public void SetActive(bool value) {
            active = value;
            if (value) PlayerLoop.Wake(this);
            else PlayerLoop.cos.RemoveAll(c => !c.m.gameObject.activeInHierarchy);
        }

        public T GetComponent<T>() {
            foreach (var c in comps)
                if (c is T t) return t;
            return default;
        }

        public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        // first the components that its RequireComponent names and the object lacks, as Unity does
        public Component AddComponent(Type type) {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!comps.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            comps.Add(c);
            if (c is MonoBehaviour m) PlayerLoop.Awake(m);
            return c;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.GetComponent(type);
    }

    // no rotation or scale maths: world position = parent position + local position
    public class Transform : Component {
        internal Transform p;
        internal List<Transform> kids = new();
        public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;

        public Vector3 position {
            get => p is null ? localPosition : p.position + localPosition;
            set => localPosition = p is null ? value : value - p.position;
        }

        public Transform parent { get => p; set => SetParent(value, true); }

        public void SetParent(Transform parent, bool worldPositionStays) {
            var w = position;
            p?.kids.Remove(this);
            p = parent;
            parent?.kids.Add(this);
            if (worldPositionStays) position = w;
        }

        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
    }
}
