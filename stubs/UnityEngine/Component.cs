// Stand-in for the Unity engine, not Unity itself: components, scripts and the transform
// (position without rotation or scale for the world, as the scripts only move and spin).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal override bool destroyed
        {
            get { return base.destroyed || gameObject.destroyed; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (this is MonoBehaviour script && script.awoken && gameObject.activeInHierarchy)
                {
                    Host.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public static void print(object message)
        {
            Host.Report("print " + message);
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                Host.roots.Remove(gameObject);
            }
            // The local position is kept, so the world position shifts, unlike Unity, whose
            // SetParent and parent setter keep the world position.
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            else if (!gameObject.asset)
            {
                Host.roots.Add(gameObject);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// A placeholder grows blank children named "0", "1", ... up to the one asked for.
        /// </summary>
        public Transform GetChild(int index)
        {
            while (gameObject.placeholder && children.Count <= index)
            {
                GameObject child = new GameObject(children.Count.ToString());
                child.placeholder = true;
                child.asset = gameObject.asset;
                child.transform.SetParent(this);
            }
            // On a non-placeholder, an index past the last child makes the list indexer throw
            // ArgumentOutOfRangeException, where Unity throws a UnityException.
            return children[index];
        }

        public Vector3 position
        {
            // World position only adds local positions up the chain, without the parents' rotation
            // and scale that Unity applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles = localEulerAngles + eulers;
        }
    }
}
