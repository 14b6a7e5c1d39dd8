// Stand-in for the part of the Unity engine that runs the game: the frame loop (Start, FixedUpdate,
// physics, Update, coroutines, Invoke, deferred Destroy), Instantiate, scene loading and the
// printed lines that stand for screen and speakers. The host-side calls (Reset, LoadScene, Run,
// Press, Release, Click, Lines) are for the example program and the tests only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Pending> destroys = new List<Pending>();
        internal static double time;
        internal static int frameCount;

        internal class Pending
        {
            internal MonoBehaviour owner;
            internal string method;
            internal Object target;
            internal double due;
        }

        // The lines printed for the screen and speakers; Echo, when set, also receives each one.
        public static readonly List<string> Lines = new List<string>();
        public static TextWriter Echo;

        // Gives the builder of a scene by name, or null when there is none.
        public static Func<string, Action> SceneBuilder = name => null;
        public static string SceneName { get; private set; }
        internal static AsyncOperation loading;

        public static void Print(string line)
        {
            Lines.Add(line);
            Echo?.WriteLine(line);
        }

        // Ends every object, the kept ones too, and starts time again; PlayerPrefs stay.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                DestroyNow(go);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            time = 0;
            frameCount = 0;
            Time.timeScale = 1;
            loading = null;
            SceneName = null;
            Input.Clear();
            Physics2D.contacts.Clear();
            Lines.Clear();
        }

        // The builder of the scene, or null after logging Unity's error for a scene not in the build.
        internal static Action Builder(string name)
        {
            Action build = SceneBuilder(name);
            if (build == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            }
            return build;
        }

        public static bool LoadScene(string name)
        {
            Action build = Builder(name);
            if (build == null)
            {
                return false;
            }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList())
            {
                DestroyNow(go);
            }
            Physics2D.contacts.RemoveAll(c => c.a.destroyed || c.b.destroyed);
            SceneName = name;
            build();
            return true;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            if (loading != null && loading.allowSceneActivation)
            {
                AsyncOperation op = loading;
                loading = null;
                LoadScene(op.sceneName);
                op.isDone = true;
            }
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            Input.NextFrame();
            StartPending();
            if (Time.timeScale > 0)
            {
                // FixedUpdate and the physics step run exactly once per frame while time runs.
                // Unity instead runs them on their own fixed timestep, zero or more times a frame.
                Send("FixedUpdate");
                Physics2D.Step();
            }
            // Only Update follows. LateUpdate, OnEnable and OnDisable are never sent here, though
            // Unity sends them.
            Send("Update");
            RunCoroutines();
            RunInvokes();
            RunDestroys();
        }

        public static void Press(KeyCode key) => Input.Press(key);
        public static void Release(KeyCode key) => Input.Release(key);

        // Clicks the Button on the active object of that name when it is interactable.
        public static bool Click(string name)
        {
            GameObject go = objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<UI.Button>() != null);
            UI.Button button = go?.GetComponent<UI.Button>();
            if (button == null || !button.interactable)
            {
                return false;
            }
            button.onClick.Invoke();
            return true;
        }

        public static IEnumerable<GameObject> ActiveObjects => objects.Where(o => o.activeInHierarchy).ToList();

        // Marks a built object as an asset (a prefab): outside the scene until it is instantiated.
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            return go;
        }

        static void StartPending()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (!b.started && b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Call(b, message);
                }
            }
        }

        internal static void Call(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = b.Message(message);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static List<MonoBehaviour> ActiveBehaviours(GameObject go)
        {
            var list = new List<MonoBehaviour>();
            if (go.activeInHierarchy)
            {
                Collect(go.transform, list);
            }
            return list;
        }

        static void Collect(Transform t, List<MonoBehaviour> list)
        {
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            list.AddRange(t.gameObject.components.OfType<MonoBehaviour>());
            foreach (Transform child in t.children)
            {
                Collect(child, list);
            }
        }

        internal static void StopCoroutinesOf(List<MonoBehaviour> owners)
        {
            coroutines.RemoveAll(c => owners.Contains(c.owner));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            // On an inactive object the coroutine is dropped without a word and a Coroutine is
            // still returned, where Unity logs an error.
            if (owner.gameObject.activeInHierarchy)
            {
                coroutines.Add(co);
                Advance(co);
            }
            return co;
        }

        static void Advance(Coroutine co)
        {
            if (!co.routine.MoveNext())
            {
                coroutines.Remove(co);
                return;
            }
            co.resumeFrame = frameCount + 1;
            // Only WaitForSeconds delays. Any other yielded value, including a Coroutine or a
            // nested IEnumerator, resumes on the next frame, whereas Unity waits for a yielded
            // coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!coroutines.Contains(co))
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(co);
                }
                else if (frameCount >= co.resumeFrame && time >= co.resumeAt - 1e-6)
                {
                    Advance(co);
                }
            }
        }

        static void RunInvokes()
        {
            foreach (Pending p in invokes.Where(p => time >= p.due - 1e-6).ToList())
            {
                invokes.Remove(p);
                if (!p.owner.destroyed)
                {
                    Call(p.owner, p.method);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj is null)
            {
                return;
            }
            destroys.Add(new Pending { target = obj, due = time + t });
        }

        static void RunDestroys()
        {
            foreach (Pending p in destroys.Where(p => time >= p.due - 1e-6).ToList())
            {
                destroys.Remove(p);
                DestroyNow(p.target);
            }
        }

        static void DestroyNow(Object obj)
        {
            // Neither branch sends OnDestroy, which Unity calls on each destroyed script.
            if (obj.destroyed)
            {
                return;
            }
            if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                behaviours.Remove(c as MonoBehaviour);
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                foreach (Component component in go.components)
                {
                    component.destroyed = true;
                    behaviours.Remove(component as MonoBehaviour);
                }
                objects.Remove(go);
                coroutines.RemoveAll(co => co.owner.gameObject == go);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // Instantiate: copies the object with its children; references inside the copy point into it.
        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original.Owner;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            // Only Awake runs on the copy here; Unity also sends OnEnable at this point.
            foreach (MonoBehaviour b in ActiveBehaviours(copy))
            {
                Awake(b);
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            map[source] = copy;
            Transform t = copy.transform;
            map[source.transform] = t;
            if (parent != null)
            {
                t.SetParent(parent);
            }
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType());
                clone.gameObject = copy;
                copy.components.Add(clone);
                if (clone is MonoBehaviour b)
                {
                    behaviours.Add(b);
                }
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, t, map);
            }
            return copy;
        }

        // Scripts keep their public fields (what Unity serializes); engine components keep all.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                if (type == typeof(MonoBehaviour) || type == typeof(Behaviour))
                {
                    continue;
                }
                bool script = from is MonoBehaviour && type.Assembly != typeof(Host).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields marked SerializeField are skipped too, though Unity
                    // serializes them and so copies them on Instantiate.
                    if (script && !field.IsPublic)
                    {
                        continue;
                    }
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
            {
                return mapped;
            }
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            return value;
        }
    }
}
