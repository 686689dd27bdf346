// Stand-in for the Unity engine's player loop, for a host program that does Unity's part: it
// keeps the world of objects, runs the frames in Unity's order, the coroutines and Invokes,
// the pending Destroys and the scene and resource loads. Not part of Unity's API: the host
// (the example or a test) calls it. Its state is static, as Unity's is.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The fixed step of one frame, in seconds.</summary>
        public const float FrameTime = 1f / 30f;

        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        internal static List<Object> s_PendingDestroy = new List<Object>();
        internal static int s_SceneId;
        internal static int s_Frame;
        static bool s_Cloning;
        static GameObject s_PrefabHolder;
        static Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static Dictionary<string, Func<GameObject>> s_ResourceBuilders = new Dictionary<string, Func<GameObject>>();
        static Dictionary<string, GameObject> s_Resources = new Dictionary<string, GameObject>();
        static List<KeyValuePair<AsyncOperation, int>> s_Loads = new List<KeyValuePair<AsyncOperation, int>>();
        static readonly Dictionary<string, MethodInfo> s_MethodCache = new Dictionary<string, MethodInfo>();

        internal class PendingInvoke
        {
            public MonoBehaviour m_Target;
            public string m_Method;
            public float m_Time;
        }

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        /// <summary>The name of the scene on screen.</summary>
        public static string SceneName { get; private set; }

        /// <summary>Exceptions thrown by the scripts; each is also written to the error stream.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>A fresh world: no objects, time at 0, time scale 1, no preferences.</summary>
        public static void Reset()
        {
            s_Objects = new List<GameObject>();
            s_Behaviours = new List<MonoBehaviour>();
            s_Coroutines = new List<Coroutine>();
            s_Invokes = new List<PendingInvoke>();
            s_PendingDestroy = new List<Object>();
            s_Loads = new List<KeyValuePair<AsyncOperation, int>>();
            s_Scenes.Clear();
            s_ResourceBuilders.Clear();
            s_Resources.Clear();
            s_PrefabHolder = null;
            s_SceneId = 0;
            s_Frame = 0;
            SceneName = null;
            QuitRequested = false;
            Errors.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.s_Values.Clear();
            Random.s_Random = new System.Random(1);
            Screen.s_Width = 1280;
            Screen.s_Height = 720;
            Social.Active = null;
            Physics.Reset();
        }

        public static void SetScreen(int width, int height)
        {
            Screen.s_Width = width;
            Screen.s_Height = height;
        }

        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        /// <summary>The prefab that Resources.Load gives for the path, built on its first load.</summary>
        public static void RegisterResource(string path, Func<GameObject> build) { s_ResourceBuilders[path] = build; }

        /// <summary>Keeps the object under an inactive holder, so it never runs; its copies do.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            if (s_PrefabHolder == null)
            {
                s_PrefabHolder = new GameObject("Prefabs");
                s_PrefabHolder.SetActive(false);
                s_PrefabHolder.m_Scene = -1;
            }
            go.transform.SetParent(s_PrefabHolder.transform, false);
            SetScene(go, -1);
            return go;
        }

        static void SetScene(GameObject go, int scene)
        {
            go.m_Scene = scene;
            foreach (Transform t in go.transform.m_Children) SetScene(t.gameObject, scene);
        }

        /// <summary>Destroys the objects of the scene on screen and builds the named one.</summary>
        public static bool LoadScene(string name)
        {
            Action build;
            if (!s_Scenes.TryGetValue(name, out build))
            {
                Console.WriteLine("No scene named \"" + name + "\" is registered.");
                return false;
            }
            foreach (GameObject go in new List<GameObject>(s_Objects))
                if (go.m_Scene == s_SceneId && go.transform.m_Parent == null) s_PendingDestroy.Add(go);
            ProcessDestroys();
            s_SceneId++;
            SceneName = name;
            build();
            return true;
        }

        /// <summary>Every live object, in the order they were made.</summary>
        public static IList<GameObject> Objects { get { return s_Objects.AsReadOnly(); } }

        /// <summary>The live scene object with that name (a copy's "(Clone)" may be left out), an active one first.</summary>
        public static GameObject Find(string name)
        {
            GameObject found = null;
            foreach (GameObject go in s_Objects)
            {
                if (go.m_Scene < 0 || (go.name != name && go.name != name + "(Clone)")) continue;
                if (go.activeInHierarchy) return go;
                if (found == null) found = go;
            }
            return found;
        }

        public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.s_Values; } }

        /// <summary>Runs the frames for that many seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>One frame: Start, physics, Update, Invokes, coroutines, end of frame, Destroys, loads.</summary>
        public static void Step()
        {
            s_Frame++;
            Time.Advance(FrameTime);
            Input.BeginFrame();

            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Started || !mb.isActiveAndEnabled || mb.m_Destroyed) continue;
                    mb.m_Started = true;
                    started = true;
                    SendMessage(mb, "Start", null);
                }
            }

            // Unlike Unity, this loop sends no FixedUpdate or LateUpdate message, and physics
            // moves once per frame by the frame's delta rather than at a fixed step.
            Physics.Step(Time.deltaTime);

            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed) SendMessage(mb, "Update", null);

            foreach (PendingInvoke inv in s_Invokes.ToArray())
            {
                if (Time.time < inv.m_Time || !s_Invokes.Contains(inv)) continue;
                s_Invokes.Remove(inv);
                if (inv.m_Target) SendMessage(inv.m_Target, inv.m_Method, null);
            }

            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done || c.m_EndOfFrame || s_Frame < c.m_ResumeFrame) continue;
                if ((c.m_Realtime ? Time.unscaledTime : Time.time) < c.m_ResumeTime) continue;
                Advance(c);
            }

            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done || !c.m_EndOfFrame) continue;
                c.m_EndOfFrame = false;
                Advance(c);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);

            ProcessDestroys();
            Input.EndFrame();

            foreach (KeyValuePair<AsyncOperation, int> load in s_Loads.ToArray())
            {
                if (load.Value > s_Frame) continue;
                s_Loads.Remove(load);
                if (load.Key is ResourceRequest rr) FinishResource(rr);
                else if (LoadScene(load.Key.m_Name)) load.Key.isDone = true;
            }
        }

        /// <summary>A load takes this many frames, as a real one takes a while.</summary>
        const int LoadFrames = 15;

        internal static void RequestLoad(AsyncOperation op) { s_Loads.Add(new KeyValuePair<AsyncOperation, int>(op, s_Frame + LoadFrames)); }

        static void FinishResource(ResourceRequest rr)
        {
            GameObject prefab;
            Func<GameObject> build;
            if (!s_Resources.TryGetValue(rr.m_Name, out prefab) && s_ResourceBuilders.TryGetValue(rr.m_Name, out build))
            {
                prefab = MakePrefab(build());
                s_Resources[rr.m_Name] = prefab;
            }
            if (prefab == null) Console.WriteLine("No resource at \"" + rr.m_Name + "\" is registered.");
            rr.asset = prefab;
            rr.isDone = true;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (s_MethodCache.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && (m == null || mi.GetParameters().Length < m.GetParameters().Length)) m = mi;
            s_MethodCache[key] = m;
            return m;
        }

        /// <summary>Calls the message by name, private or not, as Unity does; a script's exception is logged and the frame goes on.</summary>
        internal static void SendMessage(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
            try
            {
                // The return value is dropped. A message written as an iterator, such as
                // IEnumerator Start, therefore runs none of its body here, whereas Unity runs it
                // as a coroutine.
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { m_Routine = routine, m_Owner = owner, m_MethodName = name };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.m_Done = true;
                return c;
            }
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more || c.m_Done)
            {
                c.m_Done = true;
                return;
            }
            object y = c.m_Routine.Current;
            c.m_ResumeFrame = s_Frame + 1;
            c.m_ResumeTime = float.MinValue;
            c.m_Realtime = false;
            // Only these three yields are told apart. Anything else, such as a nested coroutine or
            // an AsyncOperation, resumes on the next frame, whereas Unity waits for it to finish.
            if (y is WaitForSeconds w)
                c.m_ResumeTime = Time.time + w.m_Seconds;
            else if (y is WaitForSecondsRealtime wr)
            {
                c.m_Realtime = true;
                c.m_ResumeTime = Time.unscaledTime + wr.m_Seconds;
            }
            else if (y is WaitForEndOfFrame)
                c.m_EndOfFrame = true;
        }

        internal static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine c in s_Coroutines)
                if (ReferenceEquals(c.m_Owner.m_GameObject, go)) c.m_Done = true;
        }

        /// <summary>OnEnable for a component that has just become active and enabled.</summary>
        internal static void Enabled(Component c)
        {
            if (s_Cloning) return;
            if (c is MonoBehaviour mb && mb.enabled) SendMessage(mb, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (s_Cloning) return;
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            ForTree(go, g =>
            {
                if (!ReferenceEquals(g, go) && !g.activeSelf) return false;
                // Deactivation here only stops coroutines and sends no OnDisable, unlike Unity,
                // which sends OnDisable when a behaviour's object goes inactive.
                if (now) foreach (Component c in g.m_Components.ToArray()) Enabled(c);
                else StopCoroutines(g);
                return true;
            });
        }

        /// <summary>Visits the object and, while the visit returns true, its children.</summary>
        static void ForTree(GameObject go, Func<GameObject, bool> visit)
        {
            if (!visit(go)) return;
            foreach (Transform t in go.transform.m_Children.ToArray()) ForTree(t.gameObject, visit);
        }

        static void ProcessDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object o = s_PendingDestroy[0];
                s_PendingDestroy.RemoveAt(0);
                if (!o) continue;
                if (o is GameObject go)
                {
                    if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                    List<GameObject> tree = new List<GameObject>();
                    ForTree(go, g => { tree.Add(g); return true; });
                    foreach (GameObject g in tree) StopCoroutines(g);
                    foreach (GameObject g in tree)
                    {
                        // Here OnDestroy goes only to behaviours whose Start has run, and
                        // OnDisable is never sent. Unity sends OnDisable and then OnDestroy to any
                        // behaviour whose object was ever active.
                        foreach (Component c in g.m_Components)
                            if (c is MonoBehaviour mb && mb.m_Started) SendMessage(mb, "OnDestroy", null);
                        foreach (Component c in g.m_Components) c.m_Destroyed = true;
                        g.m_Destroyed = true;
                        s_Objects.Remove(g);
                    }
                }
                else if (o is Component comp)
                {
                    if (comp is MonoBehaviour mb && mb.m_Started) SendMessage(mb, "OnDestroy", null);
                    comp.m_Destroyed = true;
                    comp.gameObject.m_Components.Remove(comp);
                }
                s_Behaviours.RemoveAll(b => b.m_Destroyed);
                s_Invokes.RemoveAll(i => i.m_Target.m_Destroyed);
                s_Coroutines.RemoveAll(c => c.m_Owner.m_Destroyed);
            }
        }

        /// <summary>Copies the hierarchy of the original with every component, and points references into it at the copies.</summary>
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            s_Cloning = true;
            GameObject root;
            try
            {
                root = CloneTree(src, map);
            }
            finally
            {
                s_Cloning = false;
            }
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);

            root.name = src.name + "(Clone)";
            root.transform.m_Parent = null;
            if (parent != null)
            {
                root.transform.m_Parent = parent;
                parent.m_Children.Add(root.transform);
            }
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            if (root.activeInHierarchy) ActiveChanged(root, false);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject copy = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            copy.tag = src.tag;
            copy.layer = src.layer;
            copy.m_Scene = s_SceneId;
            if (!src.activeSelf) copy.SetActive(false);
            Transform st = src.transform, ct = copy.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            if (st is RectTransform srt) ((RectTransform)ct).sizeDelta = srt.sizeDelta;
            map[src] = copy;
            map[st] = ct;
            for (int i = 1; i < src.m_Components.Count; i++)
                map[src.m_Components[i]] = copy.AddComponent(src.m_Components[i].GetType());
            foreach (Transform child in st.m_Children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = ct;
                ct.m_Children.Add(cc.transform);
            }
            return copy;
        }

        static readonly Type[] s_BaseTypes = { typeof(Object), typeof(Component), typeof(MonoBehaviour) };

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            // Every instance field is copied, private and non-serialized ones too. Reference
            // fields other than arrays, Lists, Dictionaries and engine objects stay shared with
            // the original. Unity's Instantiate copies only serialized fields.
            for (Type t = from.GetType(); Array.IndexOf(s_BaseTypes, t) < 0 && t != typeof(Behaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, MapValue(f.GetValue(from), map));
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
                return copy;
            }
            Type vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object e in (IList)v) list.Add(MapValue(e, map));
                return list;
            }
            // A Dictionary is copied shallowly, with its keys and values kept as they are. Unity
            // does not serialize dictionaries, so a copy there gets whatever its field initializer
            // makes.
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                return Activator.CreateInstance(vt, v);
            return v;
        }
    }
}
