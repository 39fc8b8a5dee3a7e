// A stand-in for the Unity engine: GameObject, Component, Behaviour, MonoBehaviour and the
// transform hierarchy. Every transform is a RectTransform, as on a UI canvas.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool m_ActiveSelf = true;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Attach(new RectTransform());
            if (inScene)
                SceneState.roots.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return m_ActiveSelf && (ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Activating an object runs Awake on the components that were never awake, and OnEnable.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            // Deactivating sends no OnDisable here, unlike Unity, which sends it to each enabled
            // behaviour that leaves the active hierarchy.
            if (value)
                SceneState.AwakeTree(this, !wasActive);
        }

        internal void Attach(Component component)
        {
            component.m_GameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            SceneState.AwakeTree(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found && !component.m_Destroyed)
                    return found;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component) && !component.m_Destroyed)
                    return component;
            }
            return null;
        }

        /// <summary>Finds an active object by name anywhere in the scene.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in SceneState.roots.ToArray())
            {
                GameObject found = FindActive(root, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static GameObject FindActive(GameObject obj, string name)
        {
            if (!obj.m_ActiveSelf)
                return null;
            // A name holding a slash is compared whole here, unlike Unity, which reads it as a
            // path through the hierarchy.
            if (obj.name == name)
                return obj;
            foreach (Transform child in obj.transform.children)
            {
                GameObject found = FindActive(child.gameObject, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject.GetComponent(type);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            // Setting this sends no OnEnable or OnDisable here, unlike Unity, which sends them
            // when the flag changes on an active object.
            set { m_Enabled = value; }
        }
    }

    /// <summary>
    /// Awake, OnEnable, Start, Update and OnDestroy are found by name, private or public, as Unity does.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal int m_AwakeFrame;
        internal bool m_Started;

        public void Invoke(string methodName, float time)
        {
            SceneState.invokes.Add(new SceneState.PendingInvoke
            {
                target = this,
                methodName = methodName,
                due = SceneState.time + time,
                order = SceneState.invokeOrder++
            });
        }
    }

    public class Transform : Component
    {
        [SerializeField] private Vector3 m_LocalPosition;
        [SerializeField] private Vector3 m_LocalScale = new Vector3(1, 1, 1);
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return m_Parent; }
        }

        public Transform root
        {
            get { return ReferenceEquals(m_Parent, null) ? this : m_Parent.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>A direct child by name.</summary>
        public Transform Find(string name)
        {
            foreach (Transform child in children)
            {
                // A slash-separated path matches no child here, unlike Unity's Transform.Find,
                // which follows it down the hierarchy.
                if (child.name == name)
                    return child;
            }
            return null;
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (ReferenceEquals(m_Parent, null))
                SceneState.roots.Remove(gameObject);
            else
                m_Parent.children.Remove(this);
            m_Parent = parent;
            if (ReferenceEquals(parent, null))
                SceneState.roots.Add(gameObject);
            else
                parent.children.Add(this);
            if (worldPositionStays)
                position = world;
            // Only behaviours that were never awoken get Awake and OnEnable here; one already
            // awake whose object becomes active through the move gets no OnEnable, unlike Unity.
            SceneState.AwakeTree(gameObject);
        }

        public void SetAsLastSibling()
        {
            List<Transform> siblings = ReferenceEquals(m_Parent, null) ? null : m_Parent.children;
            // A root object is not reordered here, unlike Unity, which moves it last among the
            // scene's roots.
            if (siblings == null)
                return;
            siblings.Remove(this);
            siblings.Add(this);
        }

        // Positions add up along the hierarchy; there is no rotation and scale does not apply.
        public Vector3 position
        {
            get { return ReferenceEquals(m_Parent, null) ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = ReferenceEquals(m_Parent, null) ? value : value - m_Parent.position; }
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
