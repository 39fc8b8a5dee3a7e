// A stand-in for the Unity engine: Instantiate, copying a hierarchy the way Unity's serializer
// does. Public and [SerializeField] fields are copied; arrays, lists and [Serializable] values
// deeply; references into the copied hierarchy point at the copies, others stay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static GameObject GameObjectOf(Object obj)
        {
            return obj is Component component ? component.gameObject : (GameObject)obj;
        }

        internal static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            GameObject source = GameObjectOf(original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, worldPositionStays);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            if (!source.activeSelf)
                copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (component is Transform)
                    continue;
                Component made = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(made);
                map[component] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = CopyTree(child.gameObject, map).transform;
                childCopy.m_Parent = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        private static bool Serialized(FieldInfo field)
        {
            // A public field marked [NonSerialized] still counts as serialized here, unlike Unity,
            // which skips it when copying.
            return (field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsInitOnly;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (source.GetType().IsValueType || Serialized(field))
                    {
                        if (TryCopy(field.GetValue(source), map, out object value))
                            field.SetValue(target, value);
                    }
                }
            }
        }

        private static bool TryCopy(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
                return true;
            if (value is Object obj)
            {
                if (map.TryGetValue(obj, out Object mapped))
                    copy = mapped;
                return true;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array made = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    if (TryCopy(array.GetValue(i), map, out object item))
                        made.SetValue(item, i);
                }
                copy = made;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList made = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    TryCopy(element, map, out object item);
                    made.Add(item);
                }
                copy = made;
                return true;
            }
            // Any struct is copied here, private fields included, whether or not it is marked
            // [Serializable]; Unity copies only the public or [SerializeField] fields of a
            // [Serializable] struct and leaves other custom structs out.
            if (type.IsValueType || type.IsDefined(typeof(SerializableAttribute), false))
            {
                copy = type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return true;
            }
            return false;
        }
    }
}
