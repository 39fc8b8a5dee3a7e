// A stand-in for the Unity engine: UnityEvent with runtime listeners and the persistent ones
// that the editor's inspector wires (a target, a method, at most one int argument). Instantiate
// copies the persistent ones with their targets pointed at the copies, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public bool hasIntArgument;
        public int intArgument;

        internal void Invoke()
        {
            if (!target)
                return;
            MethodInfo method = target.GetType().GetMethod(methodName, hasIntArgument ? new[] { typeof(int) } : Type.EmptyTypes);
            method.Invoke(target, hasIntArgument ? new object[] { intArgument } : null);
        }
    }

    [Serializable]
    public class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        /// <summary>The inspector's listeners first, then those added at run time.</summary>
        public void Invoke()
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
                call.Invoke();
            foreach (UnityAction call in m_Calls.ToArray())
                call();
        }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    /// <summary>What the inspector does when a method is wired to an event.</summary>
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call)
        {
            unityEvent.m_PersistentCalls.Add(new PersistentCall { target = (UnityEngine.Object)call.Target, methodName = call.Method.Name });
        }

        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument)
        {
            unityEvent.m_PersistentCalls.Add(new PersistentCall
            {
                target = (UnityEngine.Object)call.Target,
                methodName = call.Method.Name,
                hasIntArgument = true,
                intArgument = argument
            });
        }
    }
}
