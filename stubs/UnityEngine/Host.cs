// Stand-in for the Unity engine, not Unity itself: the engine's loop and the host's side. The
// host registers scenes and assets, runs frames, clicks, hovers, moves the Player's collider
// into and out of triggers, holds keys, and reads what a player would see or hear.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// The steady step of a frame, in seconds.
        /// </summary>
        public static float frameSeconds = 0.02f;
        public static readonly List<string> reports = new List<string>();
        public static Action<string> reported;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int? pendingScene;
        internal static Scene activeScene;
        internal static bool makingAsset;
        static int building;
        static GameObject hovered;
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();

        public static void Report(string line)
        {
            reports.Add(line);
            reported?.Invoke(line);
        }

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = (name, build);
        }

        public static int SceneIndex(string name)
        {
            return scenes.First(scene => scene.Value.name == name).Key;
        }

        public static void RegisterAsset(string path, Object asset)
        {
            Resources.assets[path] = asset;
        }

        /// <summary>
        /// A prefab: an asset whose objects build is asked to make on each Instantiate.
        /// </summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            makingAsset = true;
            GameObject prefab = new GameObject(name);
            makingAsset = false;
            prefab.builder = build;
            return prefab;
        }

        /// <summary>
        /// Starts a run at a scene: the old scene goes without messages, time runs again.
        /// </summary>
        public static void Start(int buildIndex)
        {
            roots.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            hovered = null;
            Time.timeScale = 1;
            Input.keysHeld.Clear();
            reports.Clear();
            LoadNow(buildIndex);
        }

        /// <summary>
        /// As Unity does on quit, the prefs are written.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
        }

        public static void Frame()
        {
            Frame(null);
        }

        /// <summary>
        /// As in Unity: Start for the scripts new to the frame, then the host's events (triggers,
        /// mouse), then Update, then what was destroyed and the scene asked for.
        /// </summary>
        static void Frame(Action events)
        {
            Time.deltaTime = frameSeconds * Time.timeScale;
            List<MonoBehaviour> scripts = SceneObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started && Running(script))
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            events?.Invoke();
            // Only Start and Update are sent each frame, unlike Unity, which also calls
            // FixedUpdate and LateUpdate.
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && Running(script))
                {
                    Send(script, "Update");
                }
            }
            foreach (Animation animation in Object.FindObjectsOfType<Animation>())
            {
                animation.Tick(Time.deltaTime);
            }
            Input.mouseDown = false;
            foreach (Object obj in destroyQueue.ToList())
            {
                DestroyNow(obj);
            }
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                int next = pendingScene.Value;
                pendingScene = null;
                LoadNow(next);
            }
        }

        public static void Run(float seconds)
        {
            for (float time = 0; time < seconds - 1e-4f; time += frameSeconds)
            {
                Frame();
            }
        }

        public static void Click(GameObject target)
        {
            Input.mouseDown = true;
            Input.mousePosition = target.transform.position;
            Frame(() =>
            {
                if (Touchable(target))
                {
                    // A click sends only OnMouseDown, with no OnMouseUp or OnMouseUpAsButton as
                    // Unity sends on release.
                    SendAll(target, "OnMouseDown");
                }
            });
        }

        /// <summary>
        /// A click on the ground at a point, where no object is.
        /// </summary>
        public static void Point(Vector3 point)
        {
            Input.mouseDown = true;
            Input.mousePosition = point;
            Frame(() => MoveOnto(null));
        }

        /// <summary>
        /// The pointer moves onto target (null: onto nothing), leaving what it was on.
        /// </summary>
        public static void Hover(GameObject target)
        {
            Frame(() => MoveOnto(target));
        }

        /// <summary>
        /// Hovering needs no collider and never sends OnMouseOver, unlike Unity, which sends
        /// OnMouseOver each frame the pointer stays and needs a collider for all these messages.
        /// </summary>
        static void MoveOnto(GameObject target)
        {
            if (hovered != null && hovered != target && hovered.activeInHierarchy)
            {
                SendAll(hovered, "OnMouseExit");
            }
            if (target != null && target != hovered && target.activeInHierarchy)
            {
                SendAll(target, "OnMouseEnter");
            }
            hovered = target;
        }

        public static void Enter(GameObject trigger)
        {
            Touch(trigger, "OnTriggerEnter2D");
        }

        public static void Exit(GameObject trigger)
        {
            Touch(trigger, "OnTriggerExit2D");
        }

        /// <summary>
        /// The Player's collider meets a trigger; a disabled collider on either side meets nothing.
        /// </summary>
        static void Touch(GameObject trigger, string message)
        {
            Frame(() =>
            {
                GameObject player = GameObject.FindGameObjectWithTag("Player");
                Collider2D playerCollider = player == null ? null : player.GetComponent<Collider2D>();
                if (playerCollider != null && playerCollider.enabled && Touchable(trigger))
                {
                    // Only the trigger's scripts hear of the meeting, with the Player's collider;
                    // Unity also sends the message to the Player's scripts, with the trigger's
                    // collider.
                    SendAll(trigger, message, playerCollider);
                }
            });
        }

        /// <summary>
        /// An active object that has no collider, or one enabled, can be clicked or met.
        /// </summary>
        static bool Touchable(GameObject target)
        {
            List<Collider2D> colliders = target.components.OfType<Collider2D>().ToList();
            // An object without any collider still takes clicks and triggers here, unlike Unity,
            // where OnMouseDown and trigger messages need a collider.
            return target.activeInHierarchy && (colliders.Count == 0 || colliders.Any(c => c.enabled));
        }

        public static void HoldKey(KeyCode key, float seconds)
        {
            Input.keysHeld.Add(key);
            Run(seconds);
            Input.keysHeld.Remove(key);
        }

        /// <summary>
        /// Finds an object from the scene's root down: each step a child's name (which may hold
        /// '/') or its index.
        /// </summary>
        public static GameObject Find(string path)
        {
            return Find(null, path.Split('/', StringSplitOptions.RemoveEmptyEntries), 0);
        }

        static GameObject Find(Transform parent, string[] parts, int from)
        {
            List<GameObject> candidates = parent == null ? roots.ToList() : Children(parent.gameObject).ToList();
            for (int end = parts.Length; end > from; end--)
            {
                string name = string.Join("/", parts, from, end - from);
                GameObject match = candidates.FirstOrDefault(go => go.name == name);
                if (match == null && end == from + 1 && int.TryParse(name, out int index) && index >= 0
                    && (index < candidates.Count || (parent != null && parent.gameObject.placeholder)))
                {
                    match = parent == null ? candidates[index] : parent.GetChild(index).gameObject;
                }
                GameObject found = match == null || end == parts.Length ? match : Find(match.transform, parts, end);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The component of that type the object holds, without growing one on a placeholder.
        /// </summary>
        public static Component Existing(GameObject go, Type type)
        {
            return go.components.FirstOrDefault(type.IsInstanceOfType);
        }

        public static List<GameObject> Roots()
        {
            return roots.ToList();
        }

        public static IEnumerable<GameObject> Children(GameObject parent)
        {
            int count = parent.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                yield return parent.transform.GetChild(i).gameObject;
            }
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return roots.ToList().SelectMany(Tree);
        }

        static IEnumerable<GameObject> Tree(GameObject root)
        {
            return new[] { root }.Concat(Children(root).ToList().SelectMany(Tree));
        }

        static bool Running(MonoBehaviour script)
        {
            return script.enabled && !script.destroyed && script.gameObject.activeInHierarchy;
        }

        static void LoadNow(int buildIndex)
        {
            foreach (GameObject root in roots.ToList())
            {
                DestroyNow(root);
            }
            roots.Clear();
            hovered = null;
            (string name, Action build) scene = scenes[buildIndex];
            activeScene = new Scene { name = scene.name };
            building++;
            scene.build();
            building--;
            Report("scene " + buildIndex + " " + scene.name);
            foreach (GameObject root in roots.ToList())
            {
                if (root.activeSelf)
                {
                    Activate(root);
                }
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            building++;
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.placeholder = original.placeholder;
            clone.tag = original.tag;
            clone.transform.SetParent(parent);
            // The clone gets only what the prefab's builder adds, not copies of the original's
            // components and fields as Unity's Instantiate makes.
            original.builder?.Invoke(clone);
            building--;
            if (clone.activeInHierarchy)
            {
                Activate(clone);
            }
            return clone;
        }

        static void DestroyNow(Object obj)
        {
            // No OnDestroy is sent, neither to a destroyed object's scripts nor to a destroyed
            // script, unlike Unity, which calls it on awoken scripts after OnDisable.
            if (obj is GameObject go && !go.destroyed)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                foreach (GameObject part in Tree(go).ToList())
                {
                    part.destroyed = true;
                }
                go.transform.SetParent(null);
                roots.Remove(go);
            }
            else if (obj is Component component && !component.destroyed)
            {
                if (component is MonoBehaviour script && script.enabled && component.gameObject.activeInHierarchy)
                {
                    Send(script, "OnDisable");
                }
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
        }

        /// <summary>
        /// The object came alive: Awake once and OnEnable for its scripts, then for its active
        /// children.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            if (building > 0)
            {
                return;
            }
            foreach (Component component in go.components.ToList())
            {
                if (go.activeInHierarchy)
                {
                    Wake(component);
                }
            }
            foreach (GameObject child in Children(go).ToList())
            {
                if (child.activeSelf && go.activeInHierarchy)
                {
                    Activate(child);
                }
            }
        }

        internal static void Wake(Component component)
        {
            if (building == 0 && component is Animation animation && animation.playAutomatically)
            {
                animation.Play();
            }
            if (building > 0 || !(component is MonoBehaviour script) || script.destroyed)
            {
                return;
            }
            if (!script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            if (script.enabled && script.gameObject.activeInHierarchy)
            {
                Send(script, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (script.awoken && script.enabled)
                {
                    Send(script, "OnDisable");
                }
            }
            foreach (GameObject child in Children(go).ToList())
            {
                if (child.activeSelf)
                {
                    Deactivate(child);
                }
            }
        }

        static void SendAll(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, message, args);
            }
        }

        /// <summary>
        /// Calls a script's message by name, private or not. As in Unity, an exception is
        /// reported and the frame goes on.
        /// </summary>
        internal static void Send(Component component, string message, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Exception error = e.InnerException;
                string where = error.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
                Report("exception " + error.GetType().Name + ": " + error.Message + " " + where);
            }
        }

        /// <summary>
        /// Public arrays start empty, never null; on a placeholder, each array of art holds 256
        /// blank items named by field and index.
        /// </summary>
        internal static void FillArrays(Component component, bool placeholder)
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type element = field.FieldType.GetElementType();
                if (!field.FieldType.IsArray || field.GetValue(component) != null)
                {
                    continue;
                }
                bool art = element == typeof(Sprite) || element == typeof(AudioClip) || element == typeof(Texture2D);
                Array items = Array.CreateInstance(element, placeholder && art ? 256 : 0);
                for (int i = 0; i < items.Length; i++)
                {
                    Object item = (Object)Activator.CreateInstance(element);
                    item.name = field.Name + "/" + i;
                    items.SetValue(item, i);
                }
                field.SetValue(component, items);
            }
        }
    }
}
