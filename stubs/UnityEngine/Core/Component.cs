// Stand-in for UnityEngine.Component (Unity engine, not available here): a part of a GameObject; Unity's messages found by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal GameObject Owner;
        internal bool Deferred;        // built in loading mode: no messages until the load ends
        internal bool Awoken;
        internal bool OnEnableCalled;  // OnEnable ran and OnDisable has not since
        internal bool StartCalled;

        public GameObject gameObject { get { return Owner; } }
        public Transform transform { get { return (object)Owner != null ? Owner.transform : null; } }

        // Behaviour narrows this to its enabled flag; other components always receive messages.
        internal virtual bool ReceivesMessages { get { return true; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

        // Awake on the first activation, then OnEnable/OnDisable to follow enabled && activeInHierarchy.
        internal void SyncLifecycle()
        {
            if (Destroyed || Deferred || (object)Owner == null || !Owner.IsInWorld)
            {
                return;
            }
            bool active = Owner.activeInHierarchy;
            if (active && !Awoken)
            {
                Awoken = true;
                SendEngineMessage("Awake");
                if (Destroyed)
                {
                    return;
                }
                active = Owner.activeInHierarchy;
            }
            bool on = active && Awoken && ReceivesMessages;
            if (on && !OnEnableCalled)
            {
                OnEnableCalled = true;
                SendEngineMessage("OnEnable");
            }
            else if (!on && OnEnableCalled)
            {
                OnEnableCalled = false;
                SendEngineMessage("OnDisable");
            }
            if (!active)
            {
                Coroutine.StopAll(this);
            }
        }

        internal void StopForDestroy()
        {
            if (OnEnableCalled)
            {
                OnEnableCalled = false;
                SendEngineMessage("OnDisable");
            }
            Coroutine.StopAll(this);
        }

        internal void CompleteDestroy()
        {
            if (Awoken)
            {
                SendEngineMessage("OnDestroy");
            }
            MarkDestroyed();
        }

        internal override void DestroyNow()
        {
            // Destroying a Transform does nothing in this stub, unlike Unity, which logs an error
            // and keeps the Transform.
            if (Destroyed || this is Transform)
            {
                return;
            }
            StopForDestroy();
            CompleteDestroy();
            Owner.Components.Remove(this);
        }

        // Invokes the message if this component's class declares it (any visibility, inherited); exceptions are reported, not thrown.
        internal bool SendEngineMessage(string message, params object[] args)
        {
            var method = FindMethod(GetType(), message, args.Length);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Player.Report(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Player.Report(e);
            }
            return true;
        }

        private static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            Dictionary<string, MethodInfo> cache;
            if (!Methods.TryGetValue(type, out cache))
            {
                Methods[type] = cache = new Dictionary<string, MethodInfo>();
            }
            string key = name + "/" + parameterCount;
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var method in t.GetMethods(flags))
                {
                    if (method.Name == name && !method.IsGenericMethodDefinition && method.GetParameters().Length == parameterCount)
                    {
                        found = method;
                        break;
                    }
                }
            }
            cache[key] = found;
            return found;
        }
    }
}
