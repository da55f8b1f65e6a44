// Stand-in for the Unity engine, not Unity itself: a game object with its components, its
// active flag and Unity's messages when it wakes, is enabled or is disabled.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// An asset (a prefab or a placeholder from Resources) lives outside the scene.
        /// </summary>
        internal bool asset;
        /// <summary>
        /// A placeholder stands for a prefab that is not here: it grows blank children and
        /// components on demand.
        /// </summary>
        internal bool placeholder;
        /// <summary>
        /// What a host-made prefab holds, built again on every Instantiate.
        /// </summary>
        internal Action<GameObject> builder;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            asset = Host.makingAsset;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (!asset)
            {
                Host.roots.Add(this);
            }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return !destroyed && activeSelf && (parent != null ? parent.gameObject.activeInHierarchy : !asset);
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed)
            {
                throw new MissingReferenceException("The object " + name + " has been destroyed.");
            }
            if (activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                Host.Activate(this);
            }
            else if (wasActive && !activeInHierarchy)
            {
                Host.Deactivate(this);
            }
        }

        public T GetComponent<T>()
        {
            T found = components.OfType<T>().FirstOrDefault();
            if (found == null && placeholder && typeof(Component).IsAssignableFrom(typeof(T)))
            {
                return (T)(object)AddComponent(typeof(T));
            }
            return found;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// setup (the host's) sets the fields a prefab would hold, before the component wakes.
        /// </summary>
        public Component AddComponent(Type type, Action<Component> setup = null)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Host.FillArrays(component, placeholder);
            setup?.Invoke(component);
            components.Add(component);
            if (activeInHierarchy)
            {
                Host.Wake(component);
            }
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.SceneObjects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    /// <summary>
    /// As in Unity, a destroyed object can't be used.
    /// </summary>
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
