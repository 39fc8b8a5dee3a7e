// A stand-in for the Unity engine: the scene, the lifecycle messages and the frame loop.
// PlayerLoop.RunFrame is the one member beyond Unity's API: the host calls it to play a frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.LowLevel
{
    public static class PlayerLoop
    {
        /// <summary>
        /// One frame: Start where due, Update, the Invokes that are due, then the frame's destroys.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            SceneState.frameCount++;
            SceneState.deltaTime = deltaTime;
            SceneState.time += deltaTime;

            foreach (MonoBehaviour behaviour in SceneState.Behaviours())
            {
                if (behaviour.m_Awoken && !behaviour.m_Started && behaviour.m_AwakeFrame < SceneState.frameCount && SceneState.Runs(behaviour))
                {
                    behaviour.m_Started = true;
                    SceneState.Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in SceneState.Behaviours())
            {
                if (behaviour.m_Started && SceneState.Runs(behaviour))
                    SceneState.Send(behaviour, "Update");
            }
            SceneState.RunDueInvokes();
            SceneState.DestroyQueued();
            Input.EndFrame();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects()
        {
            return SceneState.roots.ToArray();
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene();
        }
    }
}

namespace UnityEngine
{
    internal static class SceneState
    {
        internal struct PendingInvoke
        {
            public MonoBehaviour target;
            public string methodName;
            public double due;
            public long order;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static long invokeOrder;
        internal static int frameCount;
        internal static float deltaTime;
        internal static double time;

        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static bool Runs(MonoBehaviour behaviour)
        {
            return !behaviour.m_Destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>Every behaviour in the scene, depth first in hierarchy order.</summary>
        internal static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
                Collect(root, result);
            return result;
        }

        private static void Collect(GameObject obj, List<MonoBehaviour> result)
        {
            foreach (Component component in obj.components)
            {
                if (component is MonoBehaviour behaviour)
                    result.Add(behaviour);
            }
            foreach (Transform child in obj.transform.children.ToArray())
                Collect(child.gameObject, result);
        }

        /// <summary>
        /// Awake on each never-awoken behaviour of an object now active in the hierarchy, then
        /// OnEnable on it, or on every enabled behaviour where the tree was just activated.
        /// </summary>
        internal static void AwakeTree(GameObject obj, bool activated = false)
        {
            if (!obj.activeInHierarchy)
                return;
            foreach (Component component in obj.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && (!behaviour.m_Awoken || activated))
                {
                    if (!behaviour.m_Awoken)
                    {
                        behaviour.m_Awoken = true;
                        behaviour.m_AwakeFrame = frameCount;
                        Send(behaviour, "Awake");
                    }
                    if (behaviour.enabled)
                        Send(behaviour, "OnEnable");
                }
            }
            foreach (Transform child in obj.transform.children.ToArray())
                AwakeTree(child.gameObject, activated);
        }

        /// <summary>Calls a parameterless method by name; an exception is logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour target, string methodName)
        {
            MethodInfo method = FindMessage(target.GetType(), methodName);
            if (method == null)
                return;
            try
            {
                // A Start declared as an IEnumerator runs none of its body here, because the
                // returned iterator is dropped, unlike Unity, which runs it as a coroutine.
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static MethodInfo FindMessage(Type type, string methodName)
        {
            if (messages.TryGetValue((type, methodName), out MethodInfo cached))
                return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
            }
            messages[(type, methodName)] = found;
            return found;
        }

        internal static void RunDueInvokes()
        {
            while (true)
            {
                int next = -1;
                for (int i = 0; i < invokes.Count; i++)
                {
                    if (invokes[i].due <= time + 1e-5 && (next < 0 || invokes[i].due < invokes[next].due ||
                        (invokes[i].due == invokes[next].due && invokes[i].order < invokes[next].order)))
                        next = i;
                }
                if (next < 0)
                    return;
                PendingInvoke call = invokes[next];
                invokes.RemoveAt(next);
                if (!call.target.m_Destroyed)
                    Send(call.target, call.methodName);
            }
        }

        internal static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (!obj.m_Destroyed)
                    DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            // OnDestroy runs while the tree can still be reached; it counts as destroyed after.
            List<Object> destroyed = new List<Object>();
            if (obj is GameObject gameObject)
            {
                Transform parent = gameObject.transform.parent;
                if (ReferenceEquals(parent, null))
                    roots.Remove(gameObject);
                else
                    parent.children.Remove(gameObject.transform);
                CollectTree(gameObject, destroyed);
            }
            else
            {
                // Destroying a Transform removes it from the object here, unlike Unity, which
                // refuses and logs an error.
                if (obj is Component component)
                    component.gameObject.components.Remove(component);
                destroyed.Add(obj);
            }
            foreach (Object dying in destroyed)
            {
                // No OnDisable is sent before OnDestroy here, unlike Unity, which sends it to each
                // enabled behaviour in the active hierarchy.
                if (dying is MonoBehaviour behaviour && behaviour.m_Awoken)
                    Send(behaviour, "OnDestroy");
            }
            foreach (Object dying in destroyed)
                dying.m_Destroyed = true;
            invokes.RemoveAll(call => call.target.m_Destroyed);
        }

        private static void CollectTree(GameObject obj, List<Object> destroyed)
        {
            destroyed.Add(obj);
            destroyed.AddRange(obj.components);
            foreach (Transform child in obj.transform.children)
                CollectTree(child.gameObject, destroyed);
        }
    }
}
