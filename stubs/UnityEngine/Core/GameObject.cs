// Stand-in for UnityEngine.GameObject (Unity engine, not available here): hierarchy, components, activation, messages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Every GameObject not destroyed yet, in creation order (prefabs too; IsInWorld tells them apart).
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        private bool _activeSelf = true;
        private bool _destroying;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            SceneHandle = SceneManager.CreationHandle;
            All.Add(this);
            AttachComponent(typeof(Transform));
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        // Meaningful on a root: the scene handle, PersistentHandle or HiddenHandle (a prefab).
        internal int SceneHandle { get; set; }

        internal bool IsInWorld
        {
            get { return transform.root.gameObject.SceneHandle != SceneManager.HiddenHandle; }
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept as the layer in this stub, unlike Unity, which accepts only 0 to 31 and
        /// logs an error otherwise.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            RefreshHierarchy();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: " + componentType + " is not a component type that can be added");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return transform.GetType() == componentType ? transform : AttachComponent(componentType);
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var type in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (type != null && !type.IsAbstract && GetComponent(type) == null)
                    {
                        AddComponent(type);
                    }
                }
            }
            // A second component of a type marked DisallowMultipleComponent is still added in this
            // stub, unlike Unity, which refuses it and returns null.
            var component = AttachComponent(componentType);
            component.SyncLifecycle();
            return component;
        }

        // Creates and attaches without messages; a Transform subclass (RectTransform) replaces the Transform.
        internal Component AttachComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.Owner = this;
            var newTransform = component as Transform;
            if ((object)newTransform != null)
            {
                if ((object)transform != null)
                {
                    newTransform.TakeOver(transform);
                    Components.Remove(transform);
                    transform.MarkDestroyed();
                }
                transform = newTransform;
                Components.Insert(0, newTransform);
            }
            else
            {
                Components.Add(component);
            }
            Player.Created(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return Components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return Components.OfType<T>().ToArray();
        }

        // Self first, then the children depth first; active objects only unless asked.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Hierarchy(includeInactive).SelectMany(go => go.Components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; (object)t != null; t = t.parent)
            {
                var component = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
                if (component != null)
                {
                    return component;
                }
            }
            return default(T);
        }

        // Calls the method of that name (any visibility, inherited too) on every component of this object.
        public void SendMessage(string methodName, object value = null)
        {
            // When no component has the method, nothing is reported in this stub, unlike Unity,
            // whose default SendMessage logs an error for a missing receiver.
            foreach (var component in Components.ToArray())
            {
                if (!component.Destroyed && !component.SendEngineMessage(methodName, value == null ? new object[0] : new[] { value }))
                {
                    component.SendEngineMessage(methodName, value == null ? new object[] { null } : new object[0]);
                }
            }
        }

        // The first active GameObject of that name in the loaded scenes.
        public static GameObject Find(string name)
        {
            // The name is matched whole in this stub, unlike Unity, where a name containing '/' is
            // followed as a path through the hierarchy.
            return All.FirstOrDefault(go => !go.Destroyed && go.name == name && go.IsInWorld && go.activeInHierarchy);
        }

        // This object and its descendants, depth first, self first; inactive branches left out unless asked for.
        internal IEnumerable<GameObject> Hierarchy(bool includeInactive = true)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return Enumerable.Empty<GameObject>();
            }
            return new[] { this }.Concat(transform.Cast<Transform>().SelectMany(child => child.gameObject.Hierarchy(includeInactive)));
        }

        // Brings every component below here in line with its active/enabled state (Awake, OnEnable, OnDisable).
        internal void RefreshHierarchy()
        {
            foreach (var component in Hierarchy().SelectMany(go => go.Components).ToArray())
            {
                component.SyncLifecycle();
            }
        }

        internal override void DestroyNow()
        {
            if (Destroyed || _destroying)
            {
                return;
            }
            var objects = Hierarchy().ToList();
            var components = objects.SelectMany(go => go.Components).ToList();
            objects.ForEach(go => go._destroying = true);
            components.ForEach(component => component.StopForDestroy());
            components.ForEach(component => component.CompleteDestroy());
            transform.Detach();
            foreach (var go in objects)
            {
                go.Components.Clear();
                go.MarkDestroyed();
            }
            All.RemoveAll(go => go.Destroyed);
        }
    }
}
