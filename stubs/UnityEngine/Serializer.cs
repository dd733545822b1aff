// Stand-in for Unity's runtime (UnityEngine): the part of Unity's serializer that the scripts
// rely on. Instantiate copies a hierarchy and points every reference that led inside the original
// at the copy's own object; a component that is added or copied gets a new instance in each null
// serialized field of a [Serializable] class, a list, an array or a UnityEvent. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneObject(source, map, pairs);
            foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
            foreach (var pair in pairs) FillNew(pair.Value);
            return clone;
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var clone = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            clone.m_activeSelf = source.m_activeSelf;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.m_components)
            {
                if (c is Transform || !c.Alive) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Engine.Attach(clone, copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.transform.m_children)
            {
                GameObject childClone = CloneObject(child.gameObject, map, pairs);
                childClone.transform.m_parent = clone.transform;
                clone.transform.m_children.Add(childClone.transform);
            }
            return clone;
        }

        static bool UserSerializable(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t);
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static bool Serialized(FieldInfo f, bool engine)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!Serialized(f, engine)) continue;
                    if (Copy(f.GetValue(source), f.FieldType, map, out object value)) f.SetValue(target, value);
                }
            }
        }

        static bool Copy(object value, Type type, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (value == null || value is string || type.IsValueType && value.GetType().IsPrimitive) return true;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out Object mapped)) result = mapped;
                return true;
            }
            if (value is UnityEventBase)
            {
                // The copy is a new empty event, so persistent listeners on the original are not
                // carried over, as Unity's Instantiate would carry them.
                result = Activator.CreateInstance(value.GetType(), true);
                return true;
            }
            if (value is Array array)
            {
                Type element = array.GetType().GetElementType();
                Array copy = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                    if (Copy(array.GetValue(i), element, map, out object item)) copy.SetValue(item, i);
                result = copy;
                return true;
            }
            Type vt = value.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = vt.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                {
                    Copy(item, element, map, out object mappedItem);
                    copy.Add(mappedItem);
                }
                result = copy;
                return true;
            }
            // Any struct is kept whole here, [Serializable] or not, and Object references inside
            // it keep pointing at the original, while Unity copies only serializable structs and
            // remaps the references in them to the copy.
            if (vt.IsValueType) return true;
            if (!UserSerializable(vt)) return false;
            object clone = Activator.CreateInstance(vt, true);
            CopyFields(value, clone, map);
            result = clone;
            return true;
        }

        /// <summary>New instances in the null serialized fields that Unity's serializer fills.</summary>
        internal static void FillNew(object component)
        {
            for (Type t = component.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                if (IsEngineType(t)) continue;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!Serialized(f, false) || f.GetValue(component) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(component, string.Empty);
                    else if (ft.IsArray) f.SetValue(component, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (typeof(UnityEventBase).IsAssignableFrom(ft) && !ft.IsAbstract
                        || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)
                        || ft.IsClass && !ft.IsAbstract && UserSerializable(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(component, Activator.CreateInstance(ft));
                }
            }
        }
    }
}
