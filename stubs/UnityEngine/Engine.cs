// Stand-in for the Unity engine's runtime: the scene's objects, Awake/Start/Update/LateUpdate in
// Unity's order, coroutines, Destroy at the end of the frame (with OnDestroy), Instantiate by
// cloning, and level loading through the scene builder that the host program sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _toWake = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> _toDestroy = new List<KeyValuePair<Object, float>>();
        private static int _defer;
        private static string _pendingLevel;

        /// <summary>Builds the named scene's objects; set by the host program.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>While set, new GameObjects are assets (prefabs): outside the scene, never woken.</summary>
        public static bool BuildingAsset;
        /// <summary>Exceptions thrown by the scripts' callbacks, logged as Unity logs them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested;

        /// <summary>Clears the scene and all engine state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in Objects.ToList()) go._destroyed = true;
            Objects.Clear();
            _toWake.Clear();
            _coroutines.Clear();
            _toDestroy.Clear();
            _defer = 0;
            _pendingLevel = null;
            Errors.Clear();
            QuitRequested = false;
            Time.time = 0;
            // Time advances by this fixed 0.1 seconds each frame unless something sets deltaTime;
            // in Unity deltaTime is measured from the real frame time.
            Time.deltaTime = 0.1f;
            Time.frameCount = 0;
            Application.loadedLevelName = null;
            Screen.Reset();
            Input.Reset();
            QualitySettings.Reset();
            Resources.Clear();
            PlayerPrefs.Reload();
            Physics.Reset();
        }

        internal static void Register(GameObject go) { Objects.Add(go); }

        /// <summary>The scene's root objects, inactive ones too, in the order they were made.</summary>
        public static IEnumerable<GameObject> Roots { get { return Objects.Where(g => g.transform.parent == null).ToList(); } }

        internal static void Added(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null || c.gameObject._isAsset) return;
            if (_defer > 0) _toWake.Add(b);
            else if (c.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void WakeTree(GameObject go)
        {
            if (_defer > 0 || go._isAsset || !go.activeInHierarchy) return;
            foreach (var b in go.GetComponentsInChildren<MonoBehaviour>()) Wake(b);
        }

        private static void Wake(MonoBehaviour b)
        {
            if (b._awoken || b._destroyed) return;
            b._awoken = true;
            // Only Awake is sent here; Unity follows Awake of an active, enabled behaviour with
            // OnEnable, which is not sent here.
            Safe(b, "Awake", null);
        }

        /// <summary>Runs build with waking held back, then wakes what it made, as a scene load or Instantiate does.</summary>
        public static void Build(Action build)
        {
            _defer++;
            try { build(); }
            finally
            {
                if (--_defer == 0)
                {
                    var list = _toWake.ToList();
                    _toWake.Clear();
                    foreach (var b in list) if (b.gameObject.activeInHierarchy) Wake(b);
                }
            }
        }

        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        private static MethodInfo Method(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!_methods.TryGetValue(type, out byName)) _methods[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (byName.TryGetValue(name, out m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return byName[name] = m;
        }

        private static readonly Dictionary<MethodInfo, Func<MonoBehaviour, object>> _invokers = new Dictionary<MethodInfo, Func<MonoBehaviour, object>>();

        /// <summary>A compiled call of a method that takes nothing, for the frame loop's many calls.</summary>
        private static Func<MonoBehaviour, object> Invoker(MethodInfo m)
        {
            Func<MonoBehaviour, object> f;
            if (_invokers.TryGetValue(m, out f)) return f;
            var b = Expression.Parameter(typeof(MonoBehaviour), "b");
            Expression call = Expression.Call(Expression.Convert(b, m.DeclaringType), m);
            call = m.ReturnType == typeof(void) ? (Expression)Expression.Block(call, Expression.Constant(null)) : Expression.Convert(call, typeof(object));
            return _invokers[m] = Expression.Lambda<Func<MonoBehaviour, object>>(call, b).Compile();
        }

        /// <summary>Calls the named method of the behaviour, with the argument if it takes one; null when it has none.</summary>
        public static object Call(MonoBehaviour b, string name, object arg)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return null;
            var ps = m.GetParameters();
            if (ps.Length == 0) return Invoker(m)(b);
            var p = ps[0].ParameterType;
            if (arg is string && p != typeof(string) && p != typeof(object))
                arg = p.IsEnum ? Enum.Parse(p, (string)arg) : Convert.ChangeType(arg, p, CultureInfo.InvariantCulture);
            else if (arg == null && p.IsValueType) arg = Activator.CreateInstance(p);
            else if (arg != null && !p.IsInstanceOfType(arg) && arg is IConvertible) arg = Convert.ChangeType(arg, p, CultureInfo.InvariantCulture);
            try { return m.Invoke(b, new[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        private static void Safe(MonoBehaviour b, string name, object arg)
        {
            try
            {
                var result = Call(b, name, arg) as IEnumerator;
                // Any callback that returns an IEnumerator, Awake and Update included, is run as a
                // coroutine here; Unity does that only for callbacks such as Start and the
                // collision messages, and an Awake or Update written as a coroutine is not run as
                // one.
                if (result != null) StartCoroutine(b, result);
            }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---- destroy ----

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) _toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed) return;
            var go = obj as GameObject;
            var c = obj as Component;
            if (go == null && c is Transform) go = c.gameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (var comp in go._components) { OnDestroy(comp); comp._destroyed = true; StopCoroutines(comp as MonoBehaviour); }
                if (go.transform.parent != null) go.transform.parent._children.Remove(go.transform);
                Objects.Remove(go);
                go._destroyed = true;
            }
            else if (c != null)
            {
                OnDestroy(c);
                c.gameObject._components.Remove(c);
                c._destroyed = true;
                StopCoroutines(c as MonoBehaviour);
            }
            else obj._destroyed = true;
        }

        private static void OnDestroy(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null && b._awoken) Safe(b, "OnDestroy", null);
        }

        internal static void Keep(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject._keep = true;
        }

        // ---- instantiate ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = null;
            Build(() =>
            {
                clone = CloneTree(sourceGo, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                    RemapFields((Component)pair.Value, map);
                clone.name = sourceGo.name + "(Clone)";
                clone.transform.position = position ?? sourceGo.transform.position;
                clone.transform.rotation = rotation ?? sourceGo.transform.rotation;
            });
            return map[original];
        }

        private static readonly MethodInfo _memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go._activeSelf = source._activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source._components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and any object held in a field that RemapFields does not replace stays shared
                // with the original; Unity's Instantiate copies only serialized fields,
                // deep-copying serializable classes, and leaves the rest at their initial values.
                var copy = (Component)_memberwiseClone.Invoke(c, null);
                copy._gameObject = go;
                var b = copy as MonoBehaviour;
                if (b != null) { b._awoken = false; b._started = false; }
                go._components.Add(copy);
                map[c] = copy;
                Added(copy);
            }
            foreach (Transform child in source.transform)
            {
                var childClone = CloneTree(child.gameObject, map);
                childClone.transform._parentRaw(go.transform);
            }
            return go;
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object);
        }

        private static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); !IsEngineBase(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v == null) continue;
                    var o = v as Object;
                    Object mapped;
                    if (o != null) { if (map.TryGetValue(o, out mapped)) f.SetValue(c, mapped); }
                    else if (v is Array)
                    {
                        var arr = (Array)((Array)v).Clone();
                        for (int i = 0; i < arr.Length; i++)
                        {
                            var e = arr.GetValue(i) as Object;
                            if (e != null && map.TryGetValue(e, out mapped)) arr.SetValue(mapped, i);
                        }
                        f.SetValue(c, arr);
                    }
                    else if (v is IList && v.GetType().IsGenericType)
                    {
                        var list = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in (IList)v)
                        {
                            var eo = e as Object;
                            list.Add(eo != null && map.TryGetValue(eo, out mapped) ? mapped : e);
                        }
                        f.SetValue(c, list);
                    }
                }
        }

        // ---- searches ----

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            var active = Objects.Where(g => g.activeInHierarchy).ToList();
            if (type == typeof(GameObject) || type == typeof(Object)) return active.Cast<Object>();
            return active.SelectMany(g => g._components).Where(type.IsInstanceOfType).Cast<Object>();
        }

        internal static GameObject Find(string path)
        {
            var parts = path.TrimStart('/').Split('/');
            foreach (var go in Objects)
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                var t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && (!path.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { Routine = routine, Owner = owner };
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            if (owner != null) _coroutines.RemoveAll(c => c.Owner == owner);
        }

        private static void Step(Coroutine co)
        {
            try
            {
                if (!co.Routine.MoveNext()) { co.Done = true; return; }
                // Any yielded value other than WaitForSeconds resumes on the next frame; in Unity,
                // yielding a Coroutine waits until that coroutine ends.
                var wait = co.Routine.Current as WaitForSeconds;
                co.WaitUntil = Time.time + (wait != null ? wait.Seconds : 0f);
            }
            catch (Exception e) { co.Done = true; Debug.LogException(e); }
        }

        // ---- the frame ----

        /// <summary>The components of type T on active objects, found by walking down from the roots.</summary>
        internal static List<T> Active<T>() where T : Component
        {
            var found = new List<T>();
            foreach (var go in Objects)
                if (go.transform.parent == null) Collect(go, found);
            return found;
        }

        private static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            if (!go._activeSelf) return;
            foreach (var c in go._components)
            {
                var t = c as T;
                if (t != null) found.Add(t);
            }
            foreach (var child in go.transform._children) Collect(child.gameObject, found);
        }

        private static void Each(List<MonoBehaviour> behaviours, string method, Func<MonoBehaviour, bool> when)
        {
            foreach (var b in behaviours)
                if (!b._destroyed && b.isActiveAndEnabled && when(b)) Safe(b, method, null);
        }

        /// <summary>One frame: Start, Update, coroutines, LateUpdate, physics contacts, destroys, then a pending level load.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            var behaviours = Active<MonoBehaviour>();
            foreach (var b in behaviours)
                if (b._awoken && !b._started && b.isActiveAndEnabled && !b._destroyed) { b._started = true; Safe(b, "Start", null); }
            Each(behaviours, "Update", b => b._started);
            foreach (var co in _coroutines.ToList())
                if (!co.Done && co.WaitUntil <= Time.time + 1e-4f && co.Owner.isActiveAndEnabled) Step(co);
            _coroutines.RemoveAll(c => c.Done);
            Each(behaviours, "LateUpdate", b => b._started);
            // Contacts are handled after LateUpdate here, while Unity runs its physics step and
            // sends the contact messages before Update.
            Physics.Contacts();
            Time.time += Time.deltaTime;
            foreach (var d in _toDestroy.Where(d => d.Value <= Time.time).ToList())
            {
                _toDestroy.Remove(d);
                DestroyNow(d.Key);
            }
            Input.EndFrame();
            if (_pendingLevel != null) LoadNow(_pendingLevel, true);
        }

        internal static void RequestLevel(string name) { _pendingLevel = name; }

        /// <summary>Destroys what DontDestroyOnLoad did not keep, builds the named scene and wakes it.</summary>
        public static void LoadNow(string name, bool sendLoaded)
        {
            _pendingLevel = null;
            foreach (var go in Objects.Where(g => g.transform.parent == null && !g._keep).ToList()) DestroyNow(go);
            Application.loadedLevelName = name;
            Build(() => { if (SceneBuilder != null) SceneBuilder(name); });
            if (sendLoaded)
                foreach (var b in Active<MonoBehaviour>()) Safe(b, "OnLevelWasLoaded", 0);
        }
    }
}
