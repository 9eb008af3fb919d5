// Stand-in for the Unity engine's player loop, serializer and asset loading. Not Unity: the host
// (the example and the tests) builds the scene, then calls Engine.Frame to run it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class Scope : IDisposable
        {
            public Action end;
            public void Dispose() => end();
        }

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float until;
            public int frame;
        }

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<GameObject> loading = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static bool buildingAssets, loadingScene;
        static int frameCount;

        /// <summary>Objects made inside are prefabs and assets: out of the scene, none of their scripts run.</summary>
        public static IDisposable Assets()
        {
            buildingAssets = true;
            return new Scope { end = () => buildingAssets = false };
        }

        /// <summary>Objects made inside wake (Awake, OnEnable) when it ends, as a loaded scene does.</summary>
        public static IDisposable Loading()
        {
            loadingScene = true;
            return new Scope
            {
                end = () =>
                {
                    loadingScene = false;
                    loading.ForEach(g => g.held = false);
                    loading.ToList().ForEach(g => Refresh(g, false));
                    loading.Clear();
                }
            };
        }

        /// <summary>Forgets the whole scene without running anything, and the time, input and services with it.</summary>
        public static void Reset()
        {
            foreach (GameObject g in scene)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            scene.Clear();
            loading.Clear();
            toDestroy.Clear();
            routines.Clear();
            buildingAssets = loadingScene = false;
            Time.timeScale = 1;
            Time.time = Time.deltaTime = 0;
            Input.Clear();
            Social.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
            GoogleMobileAds.Api.BannerView.OnScreen.Clear();
        }

        /// <summary>One frame of the given seconds: physics, Start, Update, LateUpdate, coroutines, then Destroy.</summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // Bodies only coast on their velocity. Unlike Unity, there is no gravity, drag or
            // collision response, and FixedUpdate is never called on scripts.
            foreach (Rigidbody body in Live().SelectMany(g => g.components).OfType<Rigidbody>())
                if (!body.isKinematic) body.transform.position += body.velocity * Time.deltaTime;
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour b in fresh.Where(Running))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            List<MonoBehaviour> live = Behaviours();
            live.Where(Running).ToList().ForEach(b => Call(b, "Update"));
            live.Where(Running).ToList().ForEach(b => Call(b, "LateUpdate"));
            // Waiting coroutines resume here, after LateUpdate. Unity resumes them after Update
            // and before LateUpdate.
            foreach (Routine r in routines.ToList())
            {
                // A routine is dropped as soon as its script is disabled. Unity keeps a coroutine
                // running when only its script is disabled, and stops it only when the object is
                // deactivated or destroyed.
                if (!Running(r.owner)) routines.Remove(r);
                else if (r.frame < frameCount && Time.time >= r.until && !Step(r)) routines.Remove(r);
            }
            Input.Clear();
            Flush();
        }

        internal static IEnumerable<GameObject> Live() => scene.Where(g => !g.held && g.activeInHierarchy).ToList();

        static List<MonoBehaviour> Behaviours() =>
            Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        static bool Running(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Created(GameObject g)
        {
            if (buildingAssets)
            {
                g.asset = true;
                return;
            }
            scene.Add(g);
            if (loadingScene)
            {
                g.held = true;
                loading.Add(g);
            }
        }

        /// <summary>Runs Awake and OnEnable on scripts that have become active, and notes those that no longer are.</summary>
        internal static void Refresh(GameObject g, bool deep)
        {
            if (g.asset || g.held || g.destroyed) return;
            foreach (ParticleSystem ps in g.components.OfType<ParticleSystem>())
            {
                if (g.activeInHierarchy && !ps.awake) ps.Play(false);
                ps.awake = g.activeInHierarchy;
            }
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                // A disabled script on an active object gets no Awake here, while Unity runs Awake
                // for it anyway. A script that goes inactive loses its OnEnable mark without an
                // OnDisable call, which Unity would make.
                if (!g.activeInHierarchy || !b.enabled)
                {
                    b.onEnabled = false;
                    continue;
                }
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (!b.onEnabled)
                {
                    b.onEnabled = true;
                    Call(b, "OnEnable");
                }
            }
            if (deep) g.transform.children.ToList().ForEach(c => Refresh(c.gameObject, true));
        }

        internal static void Destroy(Object o)
        {
            if (o && !toDestroy.Contains(o)) toDestroy.Add(o);
        }

        static void Flush()
        {
            foreach (Object o in toDestroy.ToList())
            {
                if (o is GameObject g)
                {
                    g.transform.parentT?.children.Remove(g.transform);
                    g.Tree().ToList().ForEach(Gone);
                }
                else if (o is Component c)
                {
                    Gone(c);
                    c.gameObject.components.Remove(c);
                }
                else o.destroyed = true;
            }
            toDestroy.Clear();
        }

        static void Gone(GameObject g)
        {
            g.components.ToList().ForEach(Gone);
            g.destroyed = true;
            scene.Remove(g);
        }

        static void Gone(Component c)
        {
            if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Step(Routine r)
        {
            if (!r.steps.MoveNext()) return false;
            r.frame = frameCount;
            r.until = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        static MethodInfo Method(Type type, string name, int parameters)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
                if (m != null) return m;
            }
            return null;
        }

        static object Run(MethodInfo method, object target, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static object Invoke(object target, string name, params object[] args) =>
            Run(Method(target.GetType(), name, args.Length), target, args);

        /// <summary>Calls the named method if the object has one taking these arguments.</summary>
        internal static bool Call(object target, string name, params object[] args)
        {
            MethodInfo method = Method(target.GetType(), name, args.Length);
            if (method != null) Run(method, target, args);
            return method != null;
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        static bool Plain(Type t) =>
            t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);

        /// <summary>Gives each null serialized event, list, array or plain class a new empty one, as Unity's serializer does.</summary>
        internal static void Serialized(object o, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(o);
                if (v == null)
                {
                    if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || Plain(t)) v = Activator.CreateInstance(t, true);
                    f.SetValue(o, v);
                }
                if (v != null && Plain(t)) Serialized(v, depth + 1);
            }
        }

        internal static T Clone<T>(T original, Transform parent, bool placed, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
                Serialized(pair.Value, 0);
            }
            if (parent != null) copy.transform.SetParent(parent, placed);
            if (placed)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            Refresh(copy, true);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform t = CopyTree(child.gameObject, map).transform;
                t.parentT = copy.transform;
                copy.transform.children.Add(t);
            }
            return copy;
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Delegate d)
                return d.Target is Object t && map.TryGetValue(t, out object target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) n.Add(Copy(e, map));
                return n;
            }
            if (!Plain(v.GetType())) return v;
            object p = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, p, map);
            return p;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
        }
    }

    /// <summary>Sets what Unity's inspector sets: serialized fields, private ones included, and event listeners.</summary>
    public static class Inspector
    {
        static FieldInfo Field(object target, string name) =>
            Engine.Fields(target.GetType()).FirstOrDefault(f => f.Name == name) ?? throw new MissingFieldException(target.GetType().Name, name);

        public static void Set(object target, params (string field, object value)[] values)
        {
            foreach (var (field, value) in values) Field(target, field).SetValue(target, value);
        }

        public static void Listen(object target, string eventField, UnityAction call) =>
            ((UnityEvent)Field(target, eventField).GetValue(target)).AddListener(call);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out Object o) ? o as T : null;

        /// <summary>Stand-in only: the host registers what a Resources folder would hold.</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;
    }
}
