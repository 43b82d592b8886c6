// Stand-in for the Unity engine (UnityEngine): not Unity, a plain host that lets the game's scripts
// run outside it. It keeps the objects of the loaded scenes and prefabs, calls Awake, Start, Update,
// Invoke and coroutines, clones with Instantiate, destroys at the end of a frame and sends messages.
// Host is the engine's own side, which Unity keeps to itself: frames, scenes, input, pause and quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override string ToString() { return name; }

        /// <summary>
        /// Only a GameObject can be cloned here: a component passed as original turns into null
        /// before Host.Clone. Unity would clone the component's GameObject and return the copied
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            GameObject copy = Host.Clone(original as GameObject);
            Vector3 local = copy.transform.localPosition;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = local;
            copy.scene = Host.loadingScene;
            return Host.Wake(copy) as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            GameObject copy = Host.Clone(original as GameObject);
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.scene = Host.loadingScene;
            return Host.Wake(copy) as T;
        }

        /// <summary>
        /// Only a GameObject can be passed, since a component fails the cast. Unity would remove
        /// just that component.
        /// </summary>
        public static void Destroy(Object obj) { Host.doomed.Add((GameObject)obj); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.objects.Where(o => o.live).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
    }

    public sealed class GameObject : Object
    {
        internal string scene = Host.loadingScene;
        internal List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }
        internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        // In a loaded scene (not a prefab) and active.
        internal bool live { get { return !destroyed && root.scene != null && activeInHierarchy; } }

        /// <summary>
        /// Unlike Unity, no OnEnable or OnDisable is sent. Activating only runs Awake on behaviours
        /// that had not yet awoken.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Wake(this);
        }

        public T AddComponent<T>() where T : Component { return (T)Host.Add(this, typeof(T)); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // A name, or a path of names such as "Game/telephonAnim"; active objects only.
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            return Host.objects.FirstOrDefault(o =>
            {
                Transform t = o.transform;
                for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.gameObject.name != names[i]) return false;
                return o.live;
            });
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.Where(o => o.live && o.tag == tag).ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            MonoBehaviour[] receivers = components.OfType<MonoBehaviour>().Where(c => Host.Method(c.GetType(), methodName, args.Length) != null).ToArray();
            if (receivers.Length == 0) Debug.LogError("SendMessage " + methodName + " has no receiver!");
            foreach (MonoBehaviour receiver in receivers) Host.Call(receiver, methodName, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Timer { target = this, method = methodName, time = time }); }

        public void StartCoroutine(IEnumerator routine) { Host.Resume(this, routine); }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        /// <summary>
        /// This is a plain field and is not combined with the parent's rotation, as Unity's world
        /// rotation is.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return parentTransform; } }

        /// <summary>
        /// Parent rotation and scale play no part here: the world position is the parent's plus the
        /// local one. Unity transforms the point through the whole chain of parents.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform GetChild(int index) { return children[index]; }

        // Keeps the world position, as Unity does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class AsyncOperation
    {
        internal string scene;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }

    /// <summary>Host-side: the engine's part, which Unity does not expose to scripts.</summary>
    public static class Host
    {
        internal class Timer { public MonoBehaviour target; public string method; public float time, elapsed; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static List<Timer> invokes = new List<Timer>();
        internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static HashSet<string> loaded = new HashSet<string> { "Main" };
        internal static string loadingScene = "Main";
        private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>The mouse button (a finger) held down.</summary>
        public static bool mouseDown;

        /// <summary>Registers the content of a scene that can be loaded by name.</summary>
        public static void RegisterScene(string sceneName, Action build) { scenes[sceneName] = build; }

        /// <summary>A prefab: an asset outside the scene, which frames, Find and tags skip.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name) { scene = null }; }

        /// <summary>A new start of the player: no objects, settings read again from their file.</summary>
        public static void Reset()
        {
            foreach (Component c in objects.SelectMany(o => o.components)) c.destroyed = true;
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear(); doomed.Clear(); invokes.Clear(); routines.Clear(); loads.Clear(); scenes.Clear();
            loaded = new HashSet<string> { "Main" };
            mouseDown = false;
            Time.timeScale = 1;
            Resources.cache.Clear();
            PlayerPrefs.prefs = null;
            DG.Tweening.Tweener.all.Clear();
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            GoogleMobileAds.Api.RewardBasedVideoAd.offline = false;
            AppLovin.Reset();
            NendUnityPlugin.AD.Video.NendAdVideo.Reset();
            Firebase.Messaging.FirebaseMessaging.Reset();
        }

        /// <summary>Runs one frame of the given length in real seconds.</summary>
        public static void Frame(float seconds = 1 / 30f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours)
                if (!b.started && b.gameObject.live) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in behaviours)
                if (b.gameObject.live) Call(b, "Update");
            foreach (Timer t in invokes.ToArray())
                if (t.target == null || (t.elapsed += Time.deltaTime) >= t.time) { invokes.Remove(t); if (t.target != null) Call(t.target, t.method); }
            foreach (AsyncOperation op in loads.Where(l => l.allowSceneActivation).ToArray())
            {
                loads.Remove(op);
                loadingScene = op.scene;
                try { scenes[op.scene](); } finally { loadingScene = "Main"; }
                loaded.Add(op.scene);
                op.isDone = true;
            }
            // A coroutine waits only on an unfinished AsyncOperation, and any other yielded value
            // resumes it at the next frame. Unity honours waits such as WaitForSeconds.
            foreach (var r in routines.ToArray())
            {
                if (r.Key != null && r.Value.Current is AsyncOperation op && !op.isDone) continue;
                routines.Remove(r);
                if (r.Key != null) Resume(r.Key, r.Value);
            }
            DG.Tweening.Tweener.Step(Time.deltaTime);
            foreach (GameObject o in doomed.ToArray()) Kill(o);
            doomed.Clear();
        }

        /// <summary>The player goes to the background (true) or comes back (false).</summary>
        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

        /// <summary>The player is closed.</summary>
        public static void Quit() { Broadcast("OnApplicationQuit"); }

        internal static void UnloadScene(string sceneName)
        {
            loaded.Remove(sceneName);
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && o.scene == sceneName).ToArray()) Kill(o);
        }

        private static void Broadcast(string method, params object[] args)
        {
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) Call(b, method, args);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try { if (routine.MoveNext()) routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine)); }
            catch (Exception e) { Debug.LogError(e); }
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            string key = type.FullName + "." + name + "/" + parameters;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[key] = found;
        }

        // An exception in a script is logged and the frame goes on.
        internal static void Call(object target, string method, params object[] args)
        {
            try { Method(target.GetType(), method, args.Length)?.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static Component Add(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = go;
            // Unity never leaves a public field of a serializable class (a UnityEvent, a list) null.
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(c) == null && f.FieldType.IsClass && f.FieldType != typeof(string) && !f.FieldType.IsAbstract
                    && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            go.components.Add(c);
            Wake(go);
            return c;
        }

        // Awake for each component that has become live and not yet awoken, down the hierarchy.
        internal static GameObject Wake(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken && go.live) { b.awoken = true; Call(b, "Awake"); }
            if (go.live) foreach (Transform t in go.transform.children.ToArray()) Wake(t.gameObject);
            return go;
        }

        // Copies the hierarchy with its components; references inside it point at the copies and
        // UnityEvents are new. The copy stays outside the scene until Instantiate places it.
        internal static GameObject Clone(GameObject original)
        {
            // Every field of a component is copied, private ones too, and lists are shared by
            // reference. Unity copies only serialized fields and gives the clone its own lists.
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(original.name) { scene = null, tag = original.tag, activeSelf = original.activeSelf };
            go.transform.SetParent(parent);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.rotation = original.transform.rotation;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (value is UnityEventBase) return Activator.CreateInstance(value.GetType());
            if (value is Object[] list)
            {
                Array array = Array.CreateInstance(list.GetType().GetElementType(), list.Length);
                for (int i = 0; i < list.Length; i++) array.SetValue(Remap(list[i], map), i);
                return array;
            }
            return value;
        }

        /// <summary>
        /// No OnDestroy is sent to the dying components, unlike Unity.
        /// </summary>
        private static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            go.transform.SetParent(null);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }
    }
}
