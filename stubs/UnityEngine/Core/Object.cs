// Stand-in for UnityEngine.Object (Unity engine, not available here): names, null once destroyed, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    public class Object
    {
        // Every object not destroyed yet (Player.Quit destroys them all).
        internal static readonly HashSet<Object> Live = new HashSet<Object>();
        private static int _nextId;
        private readonly int _id;
        private string _name = string.Empty;

        public Object()
        {
            _id = ++_nextId;
            Live.Add(this);
        }

        internal bool Destroyed { get; private set; }

        // A component's name is its GameObject's.
        public string name
        {
            get { return NameHolder._name; }
            set { NameHolder._name = value; }
        }

        private Object NameHolder
        {
            get
            {
                var component = this as Component;
                return (object)component != null && (object)component.gameObject != null ? component.gameObject : this;
            }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private bool IsAlive
        {
            get { return !Destroyed; }
        }

        private static bool AreEqual(Object a, Object b)
        {
            bool aNull = (object)a == null || !a.IsAlive;
            bool bNull = (object)b == null || !b.IsAlive;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object a, Object b) { return AreEqual(a, b); }
        public static bool operator !=(Object a, Object b) { return !AreEqual(a, b); }
        public static implicit operator bool(Object o) { return !AreEqual(o, null); }

        public override bool Equals(object other)
        {
            var o = other as Object;
            return (other == null || (object)o != null) && AreEqual(this, o);
        }

        public override int GetHashCode()
        {
            return _id;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        // Takes effect at the end of the frame (GameObject: with its whole hierarchy).
        public static void Destroy(Object obj)
        {
            if ((object)obj != null && !obj.Destroyed)
            {
                Player.QueueDestroy(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if ((object)go != null)
            {
                go.transform.root.gameObject.SceneHandle = SceneManagement.SceneManager.PersistentHandle;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindAll(type).FirstOrDefault();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindAll(typeof(T)).Cast<T>().ToArray();
        }

        // Components (or GameObjects) on active GameObjects of the loaded scenes and the persistent set; never prefabs.
        private static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var go in GameObject.All.ToArray())
            {
                if (!go.Destroyed && go.IsInWorld && go.activeInHierarchy)
                {
                    foreach (var found in new Object[] { go }.Concat(go.Components).Where(type.IsInstanceOfType))
                    {
                        yield return found;
                    }
                }
            }
        }

        // Destroys at once; GameObject and Component add their messages and bookkeeping.
        internal virtual void DestroyNow()
        {
            MarkDestroyed();
        }

        internal void MarkDestroyed()
        {
            Destroyed = true;
            Live.Remove(this);
        }

        // Copies serialized state the way Unity's Instantiate does.
        private static class Cloner
        {
            private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            private static readonly Assembly Engine = typeof(Object).Assembly;

            internal static Object Clone(Object original, Action<Transform> place)
            {
                if ((object)original == null || original.Destroyed)
                {
                    throw new ArgumentException("The Object you want to instantiate is null.");
                }
                if (original is ScriptableObject)
                {
                    var asset = ScriptableObject.CreateInstance(original.GetType());
                    CopyFields(original, asset, null, 0);
                    asset.name = original.name + "(Clone)";
                    return asset;
                }
                var component = original as Component;
                var source = (object)component != null ? component.gameObject : original as GameObject;
                if ((object)source == null)
                {
                    // Any other kind of object throws here, unlike Unity, whose Instantiate also
                    // copies assets such as a Material or a Mesh.
                    throw new ArgumentException("Cannot instantiate a " + original.GetType().Name);
                }
                var map = new Dictionary<Object, Object>();
                GameObject clone = null;
                // Built in loading mode (into the active scene, or the scene/prefab being built): Awake/OnEnable run once the copy is complete.
                Player.Load(SceneManagement.SceneManager.CreationHandle, () =>
                {
                    clone = CloneHierarchy(source, null, map);
                    clone.name = source.name + "(Clone)";
                    clone.transform.position = source.transform.position;
                    clone.transform.rotation = source.transform.rotation;
                    if (place != null)
                    {
                        place(clone.transform);
                    }
                    foreach (var pair in map)
                    {
                        if (pair.Key is Component)
                        {
                            CopyFields(pair.Key, pair.Value, map, 0);
                        }
                    }
                });
                return (object)component != null ? map[component] : clone;
            }

            private static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
            {
                var go = new GameObject(source.name);
                go.layer = source.layer;
                go.SetActive(source.activeSelf);
                if (source.transform.GetType() != typeof(Transform))
                {
                    go.AddComponent(source.transform.GetType());
                }
                map[source] = go;
                map[source.transform] = go.transform;
                if ((object)parent != null)
                {
                    go.transform.SetParent(parent, false);
                }
                go.transform.localPosition = source.transform.localPosition;
                go.transform.localRotation = source.transform.localRotation;
                go.transform.localScale = source.transform.localScale;
                foreach (var component in source.Components)
                {
                    if (!(component is Transform))
                    {
                        var copy = go.AttachComponent(component.GetType());
                        if (copy is Behaviour)
                        {
                            ((Behaviour)copy).EnabledField = ((Behaviour)component).EnabledField;
                        }
                        map[component] = copy;
                    }
                }
                foreach (Transform child in source.transform)
                {
                    CloneHierarchy(child.gameObject, go.transform, map);
                }
                return go;
            }

            // Scripts: public or [SerializeField] fields, not [NonSerialized], readonly or delegates; engine types: all their fields.
            private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
            {
                for (var type = source.GetType(); type != null && type != typeof(object) && !IsCoreBase(type); type = type.BaseType)
                {
                    bool engine = type.Assembly == Engine;
                    foreach (var field in type.GetFields(Fields))
                    {
                        bool serialized = engine || (!field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)));
                        object value;
                        if (serialized && !field.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(field.FieldType)
                            && TryCopy(field.GetValue(source), map, depth, out value))
                        {
                            field.SetValue(target, value);
                        }
                    }
                }
            }

            private static bool IsCoreBase(Type type)
            {
                return type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)
                    || type == typeof(Transform) || type == typeof(ScriptableObject);
            }

            // False when Unity would not serialize the value (the clone keeps its own initial value).
            private static bool TryCopy(object value, Dictionary<Object, Object> map, int depth, out object result)
            {
                result = value;
                var obj = value as Object;
                // Every value-type field is copied as it is, whether it is a struct or not. Unity
                // serializes a custom struct only when it is marked [Serializable], so for any
                // other struct the clone here gets the source's value, where Unity's clone would
                // keep its own initial value.
                if (value == null || value is string || value.GetType().IsValueType)
                {
                    return true;
                }
                if ((object)obj != null)
                {
                    Object mapped;
                    if (map != null && map.TryGetValue(obj, out mapped))
                    {
                        result = mapped;
                    }
                    return true;
                }
                var type = value.GetType();
                if (value is Delegate || depth > 10)
                {
                    return false;
                }
                if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    var items = new List<object>();
                    foreach (var element in (IList)value)
                    {
                        object item;
                        if (!TryCopy(element, map, depth + 1, out item))
                        {
                            return false;
                        }
                        items.Add(item);
                    }
                    var copy = type.IsArray ? Array.CreateInstance(type.GetElementType(), items.Count) : (IList)Activator.CreateInstance(type);
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (type.IsArray)
                        {
                            copy[i] = items[i];
                        }
                        else
                        {
                            copy.Add(items[i]);
                        }
                    }
                    result = copy;
                    return true;
                }
                if (type.IsGenericType || !(type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == Engine))
                {
                    return false;
                }
                // A [Serializable] class is copied by value.
                var plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : FormatterServices.GetUninitializedObject(type);
                CopyFields(value, plain, map, depth + 1);
                result = plain;
                return true;
            }
        }
    }
}
