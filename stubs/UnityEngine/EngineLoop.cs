// Stand-in for Unity's player loop (engine not rebuilt): frames, lifecycle messages, coroutines, Invoke, triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Runs the scene in fixed 0.02 s frames and calls the scripts' messages by reflection as Unity does.</summary>
    public static class EngineLoop
    {
        /// <summary>
        /// Every frame lasts exactly this long, unlike Unity, where frame length varies from frame
        /// to frame and only the fixed physics step defaults to 0.02 s.
        /// </summary>
        public const float FrameTime = 0.02f;
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        private static readonly List<(Object obj, double at)> pendingDestroy = new List<(Object, double)>();
        private static readonly List<(Collider2D a, Collider2D b)> touching = new List<(Collider2D, Collider2D)>();
        private static readonly List<MonoBehaviour> loadQueue = new List<MonoBehaviour>();
        private static readonly HashSet<Type> filling = new HashSet<Type>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static double now;
        private static double fixedAccum;
        private static int loading;
        private static int busy;

        /// <summary>Raised once per frame after Update and coroutines.</summary>
        public static event Action Frame;

        /// <summary>Exceptions thrown by game code during engine calls (Unity logs and goes on).</summary>
        public static List<Exception> Errors { get; } = new List<Exception>();

        internal static bool InFrame { get; private set; }

        internal static bool Deferring => InFrame || busy > 0;

        public static void Advance(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
            }
        }

        public static void RunFrame()
        {
            InFrame = true;
            try
            {
                Time.frameCount++;
                Time.unscaledDeltaTime = FrameTime;
                Time.deltaTime = FrameTime * Time.timeScale;
                now += Time.deltaTime;
                Time.time = (float)now;
                foreach (MonoBehaviour m in behaviours.ToArray())
                {
                    if (m.awoken && !m.started && m.enabled && !m.destroyed && Running(m.gameObject))
                    {
                        m.started = true;
                        if (Call(m, "Start", null) is IEnumerator routine)
                        {
                            StartCoroutine(m, routine);
                        }
                    }
                }
                fixedAccum += Time.deltaTime;
                while (fixedAccum >= FrameTime - 1e-6)
                {
                    fixedAccum -= FrameTime;
                    float dt = Time.deltaTime;
                    Time.deltaTime = FrameTime;
                    // Each fixed step only moves Rigidbody2D bodies and checks triggers. No
                    // FixedUpdate message is sent, unlike Unity, which calls FixedUpdate on
                    // scripts at each fixed step.
                    Physics();
                    Time.deltaTime = dt;
                }
                // Only Update is broadcast. LateUpdate is never sent, unlike Unity, which calls it
                // on enabled scripts after Update each frame.
                Broadcast("Update");
                RunInvokes();
                ResumeCoroutines(false);
                Visibility();
                foreach (Action handler in Frame?.GetInvocationList() ?? Array.Empty<Delegate>())
                {
                    try
                    {
                        handler();
                    }
                    catch (Exception e)
                    {
                        Report(e);
                    }
                }
                ResumeCoroutines(true);
                // Destruction requested during the frame is carried out here, after the
                // end-of-frame coroutines have run. Unity carries it out after the Update loop and
                // before rendering, so before those coroutines.
                foreach (var (obj, at) in pendingDestroy.ToArray())
                {
                    if (at <= now + 1e-5)
                    {
                        pendingDestroy.Remove((obj, at));
                        DestroyNow(obj);
                    }
                }
            }
            finally
            {
                InFrame = false;
            }
            SceneManager.ApplyPending();
        }

        /// <summary>A fresh app start: every object goes (no messages), clocks and caches are cleared; scenes stay registered.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.ForEach(c => c.done = true);
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            touching.Clear();
            loadQueue.Clear();
            filling.Clear();
            Errors.Clear();
            InFrame = false;
            loading = busy = 0;
            now = fixedAccum = 0;
            Time.timeScale = 1f;
            Time.deltaTime = Time.unscaledDeltaTime = Time.time = 0f;
            Time.frameCount = 0;
            Resources.Clear();
            SceneManager.Clear();
            PlayerPrefs.ResetCache();
        }

        /// <summary>Live scene root objects, DontDestroyOnLoad ones included, prefabs excluded.</summary>
        public static List<GameObject> RootObjects() => Live().FindAll(g => g.transform.parent == null);

        /// <summary>Runs build with Awake/OnEnable held back; then fills references of the new scripts and wakes them, as a scene load does.</summary>
        public static void Build(Action build)
        {
            busy++;
            loading++;
            int first = loadQueue.Count;
            try
            {
                build();
                for (int i = first; i < loadQueue.Count; i++)
                {
                    if (!loadQueue[i].destroyed && loadQueue[i].needsFill)
                    {
                        Fill(loadQueue[i]);
                    }
                }
            }
            finally
            {
                loading--;
            }
            try
            {
                if (loading == 0)
                {
                    MonoBehaviour[] queued = loadQueue.ToArray();
                    loadQueue.Clear();
                    foreach (MonoBehaviour m in queued)
                    {
                        if (!m.destroyed && Running(m.gameObject))
                        {
                            Wake(m);
                        }
                    }
                }
            }
            finally
            {
                busy--;
            }
        }

        /// <summary>Marks a root object as a prefab: kept out of the scene (no messages, not found, survives scene loads).</summary>
        public static GameObject MakePrefab(GameObject prefab)
        {
            MakeAsset(prefab);
            return prefab;
        }

        /// <summary>Sends OnApplicationPause(paused) to every running script.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour m in behaviours.ToArray())
            {
                if (!m.destroyed && Running(m.gameObject))
                {
                    Call(m, "OnApplicationPause", new object[] { paused });
                }
            }
        }

        internal static void MakeAsset(GameObject go)
        {
            bool before = Running(go);
            go.transform.root.gameObject.asset = true;
            ActiveChanged(go, before);
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static bool Running(GameObject go) => go != null && !go.destroyed && go.activeInHierarchy && !go.transform.root.gameObject.asset;

        internal static List<GameObject> Live() => objects.FindAll(g => !g.destroyed && !g.transform.root.gameObject.asset);

        internal static List<Object> FindAll(Type type, bool includeInactive)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject g in Live())
            {
                if (!includeInactive && !g.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(g))
                {
                    found.Add(g);
                }
                found.AddRange(g.components.FindAll(c => !c.destroyed && type.IsInstanceOfType(c)));
            }
            return found;
        }

        internal static List<Collider2D> LiveColliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject g in objects.ToArray())
            {
                if (Running(g))
                {
                    foreach (Component c in g.components)
                    {
                        if (c is Collider2D col && col.enabled && !col.destroyed)
                        {
                            list.Add(col);
                        }
                    }
                }
            }
            return list;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return go.transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (c is MonoBehaviour m)
            {
                behaviours.Add(m);
                m.needsFill = type.Assembly != typeof(EngineLoop).Assembly;
                if (loading > 0)
                {
                    loadQueue.Add(m);
                    return c;
                }
                if (m.needsFill)
                {
                    Fill(m);
                }
                if (!m.destroyed && Running(go))
                {
                    Wake(m);
                }
            }
            return c;
        }

        private static void Fill(MonoBehaviour m)
        {
            m.needsFill = false;
            if (!filling.Add(m.GetType()))
            {
                return;
            }
            try
            {
                for (Type t = m.GetType(); t != null && t.Assembly != typeof(EngineLoop).Assembly; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(AnyInstance))
                    {
                        // Unlike Unity, which leaves an unassigned serialized reference null, each
                        // null public or [SerializeField] field whose type is GameObject or a
                        // concrete component type is filled. A component type from outside the
                        // stubs takes the first existing scene component of that type that is not
                        // under a DontDestroyOnLoad root. Any other case gets a new child object
                        // named after the field.
                        if (Serialized(f) && f.GetValue(m) == null)
                        {
                            object value = Fresh(m, f);
                            if (value != null)
                            {
                                f.SetValue(m, value);
                            }
                        }
                    }
                }
            }
            finally
            {
                filling.Remove(m.GetType());
            }
        }

        private static object Fresh(MonoBehaviour m, FieldInfo f)
        {
            Type ft = f.FieldType;
            bool component = typeof(Component).IsAssignableFrom(ft) && ft != typeof(Component) && ft != typeof(Behaviour) && ft != typeof(MonoBehaviour);
            if (ft != typeof(GameObject) && (!component || ft.IsAbstract || filling.Contains(ft)))
            {
                return null;
            }
            if (component && ft.Assembly != typeof(EngineLoop).Assembly)
            {
                List<Object> existing = FindAll(ft, true).FindAll(o => !((Component)o).transform.root.gameObject.dontDestroy);
                if (existing.Count > 0)
                {
                    return existing[0];
                }
            }
            GameObject child = new GameObject(f.Name);
            child.transform.SetParent(m.transform, false);
            if (ft == typeof(GameObject))
            {
                return child;
            }
            return child.AddComponent(ft);
        }

        private static bool Serialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeFieldAttribute), true));
        }

        private static void Wake(MonoBehaviour m)
        {
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake", null);
            }
            if (m.enabled && !m.destroyed && Running(m.gameObject))
            {
                SetOnEnabled(m, true);
            }
        }

        private static void SetOnEnabled(MonoBehaviour m, bool on)
        {
            if (m.onEnabled != on)
            {
                m.onEnabled = on;
                Call(m, on ? "OnEnable" : "OnDisable", null);
            }
        }

        internal static void ActiveChanged(GameObject go, bool before)
        {
            bool after = Running(go);
            if (!before && after && loading == 0)
            {
                Activate(go, true);
            }
            else if (before && !after)
            {
                Deactivate(go, true);
            }
        }

        private static void Activate(GameObject go, bool top)
        {
            if (!top && !go.activeSelf)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour m && !m.destroyed && Running(go))
                {
                    if (m.needsFill)
                    {
                        Fill(m);
                    }
                    Wake(m);
                }
            }
            foreach (Transform child in go.transform)
            {
                Activate(child.gameObject, false);
            }
        }

        private static void Deactivate(GameObject go, bool top)
        {
            if (!top && !go.activeSelf)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour m)
                {
                    StopCoroutines(m, null);
                    SetOnEnabled(m, false);
                }
            }
            foreach (Transform child in go.transform)
            {
                Deactivate(child.gameObject, false);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour m && m.awoken && !m.destroyed && Running(m.gameObject))
            {
                SetOnEnabled(m, m.enabled);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            // Outside a frame, a Destroy with no delay acts at once, unlike Unity, which always
            // holds destruction until after the current Update loop.
            if (delay > 0f || InFrame)
            {
                pendingDestroy.Add((obj, now + Math.Max(delay, 0f)));
            }
            else
            {
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            // Destroying a Transform is silently ignored here, while Unity refuses it with an
            // error message.
            if (obj is null || obj.destroyed || obj is Transform)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (Running(go))
                {
                    Deactivate(go, true);
                }
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour m && m.awoken && !m.destroyed)
                        {
                            Call(m, "OnDestroy", null);
                        }
                    }
                }
                go.transform.SetParentSilently(null);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components)
                    {
                        Forget(c);
                    }
                    g.destroyed = true;
                    objects.RemoveAll(x => ReferenceEquals(x, g));
                }
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour m)
                {
                    SetOnEnabled(m, false);
                    if (m.awoken)
                    {
                        Call(m, "OnDestroy", null);
                    }
                }
                Forget(comp);
                comp.gameObject.components.Remove(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform)
            {
                Collect(child.gameObject, tree);
            }
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour m)
            {
                StopCoroutines(m, null);
                CancelInvoke(m, null);
                behaviours.RemoveAll(x => ReferenceEquals(x, m));
            }
        }

        internal static void UnloadScene()
        {
            foreach (GameObject root in RootObjects())
            {
                if (!root.dontDestroy)
                {
                    DestroyNow(root);
                }
            }
        }

        internal static object Call(MonoBehaviour m, string name, object[] args)
        {
            MethodInfo method = Find(m.GetType(), name, args?.Length ?? 0);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        private static MethodInfo Find(Type type, string name, int argc)
        {
            if (!methods.TryGetValue((type, name, argc), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo mi in t.GetMethods(AnyInstance))
                    {
                        if (mi.Name == name && mi.GetParameters().Length == argc)
                        {
                            found = mi;
                            break;
                        }
                    }
                }
                methods[(type, name, argc)] = found;
            }
            return found;
        }

        private static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour m in behaviours.ToArray())
            {
                if (m.started && m.enabled && !m.destroyed && Running(m.gameObject) && Find(m.GetType(), message, 0) != null)
                {
                    Call(m, message, null);
                }
            }
        }

        private static void Physics()
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (Running(g) && g.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                {
                    body.Step(FrameTime);
                }
            }
            List<Collider2D> cols = LiveColliders();
            List<(Collider2D, Collider2D)> current = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    // Trigger pairs need no Rigidbody2D here, unlike Unity, where trigger messages
                    // are sent only if at least one of the two colliders has a Rigidbody2D.
                    // Colliders on the same GameObject never pair.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
                    {
                        current.Add((a, b));
                    }
                }
            }
            foreach (var pair in touching.ToArray())
            {
                if (!current.Contains(pair))
                {
                    touching.Remove(pair);
                    Trigger(pair.a, pair.b, "OnTriggerExit2D");
                }
            }
            // Only enter and exit messages are sent. Unity also sends OnTriggerStay2D at each
            // physics step while a pair keeps overlapping.
            foreach (var pair in current)
            {
                if (!touching.Contains(pair))
                {
                    touching.Add(pair);
                    Trigger(pair.Item1, pair.Item2, "OnTriggerEnter2D");
                }
            }
        }

        private static void Trigger(Collider2D a, Collider2D b, string message)
        {
            Send(a.gameObject, message, b);
            Send(b.gameObject, message, a);
        }

        private static void Send(GameObject go, string message, Collider2D other)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour m && !m.destroyed)
                {
                    Call(m, message, new object[] { other });
                }
            }
        }

        private static void Visibility()
        {
            foreach (GameObject go in objects.ToArray())
            {
                // Any running object counts as shown, with or without a renderer, so
                // OnBecameVisible is sent each time the object starts running. Unity sends it only
                // when a renderer comes into a camera's view, and this loop never sends
                // OnBecameInvisible.
                bool shown = Running(go);
                if (shown && !go.visible)
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c is MonoBehaviour m && !m.destroyed)
                        {
                            Call(m, "OnBecameVisible", null);
                        }
                    }
                }
                go.visible = shown;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null || !Running(owner.gameObject))
            {
                Debug.LogWarning("Coroutine couldn't be started on " + owner.name);
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    Finish(co);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                // Only WaitForSeconds, WaitForEndOfFrame, nested enumerators and Coroutines get
                // waits of their own. Any other yielded value, null included, resumes on the next
                // frame, while Unity gives types such as WaitForFixedUpdate or AsyncOperation
                // their own waits.
                object y = top.Current;
                co.waitingOn = y;
                co.readyFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w)
                {
                    co.resumeAt = now + w.seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    co.readyFrame = Time.frameCount;
                }
                else if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                else if (y is Coroutine c && c.done)
                {
                    continue;
                }
                return;
            }
        }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            foreach (Coroutine waiting in coroutines.ToArray())
            {
                if (waiting.waitingOn == co && !waiting.done)
                {
                    Step(waiting);
                }
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || (co.waitingOn is WaitForEndOfFrame) != endOfFrame || Time.frameCount < co.readyFrame)
                {
                    continue;
                }
                bool ready = co.waitingOn switch
                {
                    WaitForSeconds _ => now >= co.resumeAt - 1e-5,
                    Coroutine c => c.done,
                    _ => true
                };
                if (ready)
                {
                    Step(co);
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, object which)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner == owner && (which == null || which == co.root))
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add((owner, method, now + time));
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        private static void RunInvokes()
        {
            foreach (var call in invokes.ToArray())
            {
                if (now >= call.at - 1e-5 && invokes.Remove(call))
                {
                    Call(call.owner, call.method, null);
                }
            }
        }

        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            loading++;
            GameObject root;
            try
            {
                root = CopyTree(source, map);
                root.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component from && !(from is Transform))
                    {
                        CopyFields(from, (Component)pair.Value, map);
                    }
                }
            }
            finally
            {
                loading--;
            }
            root.asset = false;
            root.transform.SetParentSilently(parent);
            if (place)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            if (loading > 0)
            {
                return map[original];
            }
            List<GameObject> tree = new List<GameObject>();
            Collect(root, tree);
            loadQueue.RemoveAll(m => tree.Contains(m.gameObject));
            if (Running(root))
            {
                Activate(root, true);
            }
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, asset = true };
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            ((RectTransform)to).sizeDelta = ((RectTransform)from).sizeDelta;
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component n = AddComponent(copy, c.GetType());
                    map[c] = n;
                    if (c is Behaviour b)
                    {
                        ((Behaviour)n).SetEnabledSilently(b.enabled);
                    }
                    if (n is MonoBehaviour nm)
                    {
                        nm.needsFill = ((MonoBehaviour)c).needsFill;
                    }
                }
            }
            foreach (Transform child in from)
            {
                CopyTree(child.gameObject, map).asset = false;
                ((GameObject)map[child.gameObject]).transform.SetParentSilently(to);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool stub = from.GetType().Assembly == typeof(EngineLoop).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                {
                    Type ft = f.FieldType;
                    object value = f.GetValue(from);
                    bool plain = ft.IsValueType || ft == typeof(string) || value is Object || value is IList;
                    if ((stub ? f.IsInitOnly || !plain : !Serialized(f)) || typeof(Delegate).IsAssignableFrom(ft))
                    {
                        continue;
                    }
                    f.SetValue(to, Remap(value, map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Any other reference, such as an instance of a plain serializable class, is shared
            // with the original here. Unity instead copies serialized class instances by value
            // into the clone.
            return value;
        }

    }
}
