// Stand-in only (not in Unity): the host's part of the engine - the frame loop, lifecycle, and the calls a host makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float at, rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly HashSet<Component> awoken = new HashSet<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        internal static string activeScene = "Main";
        static bool building;
        static float fixedAccumulator;

        internal static event Action OnReset, OnFixedStep, OnUpdate, OnLateUpdate;

        // Exceptions thrown by scripts: logged and kept here, and the frame goes on, as in Unity.
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void Reset(string sceneName = "Main")
        {
            foreach (GameObject g in objects)
                g.destroyed = true;
            foreach (Component c in components)
                c.destroyed = true;
            objects.Clear();
            components.Clear();
            awoken.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            pendingLoads.Clear();
            scenes.Clear();
            sceneOrder.Clear();
            Errors.Clear();
            activeScene = sceneName;
            fixedAccumulator = 0f;
            building = false;
            Time.Reset();
            Input.Reset();
            SceneManagement.SceneManager.Reset();
            if (OnReset != null)
                OnReset();
        }

        public static void Step(float dt = 0.02f)
        {
            Input.NextFrame();
            Time.frameCount++;
            Time.unscaledDelta = dt;
            Time.unscaledClock += dt;
            Time.scaledDelta = dt * Time.timeScale;
            Time.scaledTime += Time.scaledDelta;
            RunStarts();
            fixedAccumulator += Time.scaledDelta;
            // No upper bound is placed on the elapsed time. With fixedDeltaTime 0.02, Step(1f)
            // runs about 50 FixedUpdate calls in one frame, whereas Unity first clamps a frame's
            // delta to Time.maximumDeltaTime.
            while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedClock += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                if (OnFixedStep != null)
                    OnFixedStep();
                Time.inFixedStep = false;
            }
            RunStarts();
            Broadcast("Update");
            if (OnUpdate != null)
                OnUpdate();
            RunRoutines(false);
            RunInvokes();
            Broadcast("LateUpdate");
            if (OnLateUpdate != null)
                OnLateUpdate();
            // OnGUI is called once per Step, with no GUI event behind it. Unity calls it at least
            // twice per frame, once for layout and once for repaint, plus once for each input
            // event.
            Broadcast("OnGUI");
            RunRoutines(true);
            RunDestroys();
            RunLoads();
            components.RemoveAll(c => c.destroyed);
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0f; t < seconds - 1e-5f; t += dt)
                Step(dt);
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
                Input.pendingKeys.Add(Input.Normalize(key));
            else
                Input.pendingKeys.Remove(Input.Normalize(key));
        }

        public static void SetButton(string name, bool down)
        {
            if (down)
                Input.pendingButtons.Add(name);
            else
                Input.pendingButtons.Remove(name);
        }

        public static void SetAxis(string name, float value)
        {
            Input.axes[name] = value;
        }

        public static void SetMousePosition(Vector3 position)
        {
            Input.mouse = position;
        }

        public static void SetJoystickNames(params string[] names)
        {
            Input.joysticks = names;
        }

        // A prefab lives outside the running scene: its scripts do not run until it is instantiated.
        public static GameObject Prefab(string name)
        {
            GameObject g = new GameObject(name);
            g.prefab = true;
            return g;
        }

        // Where Resources.Load reads its text files from.
        public static string ResourcesFolder
        {
            get { return Resources.Folder; }
            set { Resources.Folder = value; }
        }

        // Where Application.persistentDataPath points (PlayerPrefs and save files live there).
        public static string DataFolder
        {
            get { return Application.DataFolder; }
            set { Application.DataFolder = value; }
        }

        public static void RegisterScene(string name, Action fill)
        {
            if (!scenes.ContainsKey(name))
                sceneOrder.Add(name);
            scenes[name] = fill;
        }

        internal static int SceneIndex(string name)
        {
            return sceneOrder.IndexOf(name);
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : index.ToString();
        }

        internal static bool Live(GameObject g)
        {
            return !building && !g.destroyed && g.inScene && g.activeInHierarchy;
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(g => !g.destroyed && g.inScene).ToList();
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            if (type == typeof(GameObject))
                return objects.Where(Live).Cast<Object>().ToList();
            return components.Where(c => !c.destroyed && type.IsInstanceOfType(c) && Live(c.gameObject)).Cast<Object>().ToList();
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod && list.All(o => o.GetBaseDefinition() != m.GetBaseDefinition())));
                found = list.ToArray();
                methods[key] = found;
            }
            return found;
        }

        internal static bool Has(Component c, string name)
        {
            return Methods(c.GetType(), name).Length > 0;
        }

        internal static object Call(Component c, string name, object arg = null)
        {
            MethodInfo[] found = Methods(c.GetType(), name);
            MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1)
                && (arg == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) ?? found.FirstOrDefault();
            if (m == null)
                return null;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object value = ps.Length == 0 ? null : arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null);
                return m.Invoke(c, ps.Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        internal static void Added(Component c)
        {
            components.Add(c);
            if (Live(c.gameObject))
                Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed)
                return;
            if (awoken.Add(c))
                Call(c, "Awake");
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !c.destroyed && Live(c.gameObject))
                Call(c, "OnEnable");
        }

        internal static void ActivationChanged(GameObject g, bool was)
        {
            bool now = Live(g);
            if (was == now)
                return;
            foreach (GameObject o in Subtree(g).ToList())
                foreach (Component c in o.components.ToList())
                {
                    if (now)
                        Wake(c);
                    else
                        Sleep(c);
                }
        }

        static void Sleep(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && awoken.Contains(c))
                Call(c, "OnDisable");
            StopRoutines(r => r.owner == c);
        }

        static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (Transform t in g.transform.children.ToList())
                if (t.gameObject.active)
                    foreach (GameObject o in Subtree(t.gameObject))
                        yield return o;
        }

        static void RunStarts()
        {
            foreach (Component c in components.ToList())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.started && !mb.destroyed && mb.enabled && Live(mb.gameObject))
                {
                    mb.started = true;
                    IEnumerator e = Call(mb, "Start") as IEnumerator;
                    if (e != null)
                        StartRoutine(mb, e, "Start");
                }
            }
        }

        static void Broadcast(string name)
        {
            foreach (Component c in components.ToList())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.started && !mb.destroyed && mb.enabled && Live(mb.gameObject) && Has(mb, name))
                    Call(mb, name);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null)
                return null;
            if (!Live(owner.gameObject))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine r = new Coroutine { owner = owner, root = routine, method = method };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r;
        }

        static void Advance(Coroutine r)
        {
            while (!r.done)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    moved = false;
                    r.stack.Clear();
                    r.stack.Push(top);
                }
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0)
                        r.done = true;
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    r.stack.Push(nested);
                    continue;
                }
                WaitForSeconds w = y as WaitForSeconds;
                r.resumeAt = w != null ? Time.time + w.seconds : Time.frameCount;
                r.waitingFor = w != null ? (object)w : y ?? "frame";
                return;
            }
            routines.Remove(r);
        }

        static bool Ready(Coroutine r, bool endOfFrame)
        {
            object w = r.waitingFor;
            if (w is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            if (w is WaitForSeconds)
                return Time.time >= r.resumeAt - 1e-5f;
            Coroutine c = w as Coroutine;
            if (c != null)
                return c.done;
            AsyncOperation op = w as AsyncOperation;
            if (op != null)
                return op.isDone;
            // Every other yield value ends up here, WaitForFixedUpdate included, so it resumes at
            // the RunRoutines after Update on a later frame. Unity resumes WaitForFixedUpdate
            // after the next fixed step instead.
            return Time.frameCount > r.resumeAt;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine r in routines.ToList())
                if (!r.done && routines.Contains(r) && Ready(r, endOfFrame))
                    Advance(r);
        }

        internal static void StopRoutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine r in routines.Where(x => which(x)).ToList())
            {
                r.done = true;
                routines.Remove(r);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToList())
            {
                if (i.owner.destroyed)
                    invokes.Remove(i);
                else if (invokes.Contains(i) && Time.time >= i.at - 1e-5f)
                {
                    if (i.rate < 0f)
                        invokes.Remove(i);
                    else
                        i.at += Math.Max(i.rate, 1e-4f);
                    Call(i.owner, i.method);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToList())
                if (Time.time >= d.Value - 1e-5f)
                {
                    destroys.Remove(d);
                    if (!Object.IsNull(d.Key))
                        DestroyNow(d.Key);
                }
        }

        /// <summary>
        /// A Transform passed here matches none of the branches and is left untouched without a
        /// message. Unity also refuses to destroy a Transform, but it logs an error when asked to.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            GameObject g = obj as GameObject;
            Component comp = obj as Component;
            if (g != null)
            {
                List<GameObject> all = g.SelfAndDescendants(true).ToList();
                if (Live(g))
                    foreach (GameObject o in Subtree(g).ToList())
                        foreach (Component c in o.components.ToList())
                            Sleep(c);
                foreach (GameObject o in all)
                    foreach (Component c in o.components.ToList())
                        Finish(c);
                foreach (GameObject o in all)
                    o.destroyed = true;
                if (g.transform.parent != null)
                    g.transform.parent.children.Remove(g.transform);
                objects.RemoveAll(o => o.destroyed);
            }
            else if (comp != null && !(comp is Transform))
            {
                if (Live(comp.gameObject))
                    Sleep(comp);
                Finish(comp);
                comp.gameObject.components.Remove(comp);
            }
            else if (comp == null)
                obj.destroyed = true;
        }

        static void Finish(Component c)
        {
            if (awoken.Remove(c))
                Call(c, "OnDestroy");
            StopRoutines(r => r.owner == c);
            invokes.RemoveAll(i => i.owner == c);
            c.destroyed = true;
        }

        static void RunLoads()
        {
            foreach (AsyncOperation op in pendingLoads.ToList())
                if (op.allowSceneActivation)
                {
                    pendingLoads.Remove(op);
                    LoadNow(op.scene);
                    op.loaded = true;
                }
        }

        static void LoadNow(string name)
        {
            foreach (GameObject g in LiveObjects().Where(o => o.transform.parent == null && !o.keepOnLoad).ToList())
                if (!g.destroyed)
                    DestroyNow(g);
            activeScene = name;
            Time.levelStart = Time.scaledTime;
            Action fill;
            if (scenes.TryGetValue(name, out fill) && fill != null)
                fill();
            int index = SceneIndex(name);
            foreach (GameObject g in LiveObjects().Where(o => o.keepOnLoad).ToList())
                foreach (GameObject o in g.SelfAndDescendants(false).ToList())
                    o.SendMessage("OnLevelWasLoaded", index, SendMessageOptions.DontRequireReceiver);
            SceneManagement.SceneManager.RaiseLoaded();
        }

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldStays)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (source == null)
            {
                Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
                CopyFields(original, copy, map, true);
                copy.destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            building = true;
            GameObject root;
            try
            {
                root = CloneTree(source, map);
                foreach (KeyValuePair<object, object> pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields(pair.Key, pair.Value, map, pair.Key.GetType().Assembly == typeof(Object).Assembly);
                root.name = source.name + "(Clone)";
                if (parent != null)
                    root.transform.SetParent(parent, worldStays || position.HasValue);
                if (position.HasValue)
                    root.transform.position = position.Value;
                if (rotation.HasValue)
                    root.transform.rotation = rotation.Value;
            }
            finally
            {
                building = false;
            }
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Value is Component && !(pair.Value is Transform))
                    components.Add((Component)pair.Value);
            ActivationChanged(root, false);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.isStatic = source.isStatic;
            copy.active = source.active;
            map[source] = copy;
            if (source.transform is RectTransform)
                copy.UpgradeToRect();
            Transform st = source.transform, ct = copy.transform;
            CopyFields(st, ct, map, true);
            map[st] = ct;
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType());
                    cc.go = copy;
                    copy.components.Add(cc);
                    map[c] = cc;
                }
            foreach (Transform child in st.children)
            {
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform.parentTr = ct;
                ct.children.Add(cg.transform);
            }
            return copy;
        }

        static readonly HashSet<string> engineFields = new HashSet<string> { "destroyed", "objName", "id", "go", "started", "parentTr", "children" };

        static void CopyFields(object from, object to, Dictionary<object, object> map, bool allFields)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = allFields || t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engine ? engineFields.Contains(f.Name) && t.Assembly == typeof(Object).Assembly : !Serialized(f))
                        continue;
                    f.SetValue(to, CloneValue(f.GetValue(from), map));
                }
            }
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                return false;
            if (!f.IsPublic && !f.GetCustomAttributes(false).Any(a => a.GetType().Name == "SerializeField"))
                return false;
            Type ft = f.FieldType;
            // ft.IsSerializable also admits types that Unity does not serialize, such as
            // Dictionary<,>, which .NET marks serializable. Their contents are copied into the
            // clone, where Unity would leave whatever the new instance's constructor set.
            return ft.IsValueType || ft == typeof(string) || ft.IsArray || typeof(Object).IsAssignableFrom(ft)
                || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) || ft.IsSerializable;
        }

        static object CloneValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
                return value;
            object mapped;
            if (map.TryGetValue(value, out mapped))
                return mapped;
            if (value is Object)
                return value;
            Delegate d = value as Delegate;
            if (d != null)
                return Delegate.Combine(d.GetInvocationList().Select(x => x.Target != null && map.ContainsKey(x.Target)
                    ? Delegate.CreateDelegate(x.GetType(), map[x.Target], x.Method) : x).ToArray());
            Type type = value.GetType();
            if (type.IsValueType)
                return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                    copy.Add(CloneValue(item, map));
                return copy;
            }
            IDictionary dict = value as IDictionary;
            if (dict != null && type.IsGenericType)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in dict)
                    copy[e.Key] = CloneValue(e.Value, map);
                return copy;
            }
            if (!type.IsSerializable || typeof(Delegate).IsAssignableFrom(type))
                return value;
            object result = RuntimeHelpers.GetUninitializedObject(type);
            // Recording the copy in map before its fields are filled makes a plain object that
            // several fields share come out as one shared copy, and it stops cycles. Unity's
            // default serialization gives each field its own copy instead.
            map[value] = result;
            CopyFields(value, result, map, true);
            return result;
        }
    }
}
