// Stand-in for the Unity engine's UnityEngine.Object: names, "destroyed == null", Instantiate, Destroy, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name;
        internal bool m_Destroyed;
        internal bool m_DestroyPending;
        internal int m_Generation = Engine.s_Generation;

        /// <summary>False once destroyed (end of the frame of Destroy) or after Engine.Reset for scene objects.</summary>
        internal bool IsAlive
        {
            get { return !m_Destroyed && m_Generation == Engine.s_Generation; }
        }

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string ToString()
        {
            return IsAlive ? name + " (" + GetType().FullName + ")" : "null";
        }

        private static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = (object)lhs == null;
            bool rhsNull = (object)rhs == null;
            if (lhsNull && rhsNull)
            {
                return true;
            }
            if (rhsNull)
            {
                return !lhs.IsAlive;
            }
            if (lhsNull)
            {
                return !rhs.IsAlive;
            }
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return !CompareBaseObjects(exists, null);
        }

        public override bool Equals(object other)
        {
            Object otherAsObject = other as Object;
            if (otherAsObject == null && other != null && !(other is Object))
            {
                return false;
            }
            return CompareBaseObjects(this, otherAsObject);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        // ---------------------------------------------------------------- Destroy

        /// <summary>Removes the object at the end of the current frame (a GameObject with its children and components).</summary>
        public static void Destroy(Object obj)
        {
            if (obj == null || obj.m_DestroyPending)
            {
                return;
            }
            obj.m_DestroyPending = true;
            Engine.s_PendingDestroy.Add(obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        // ---------------------------------------------------------------- Find

        public static T FindObjectOfType<T>() where T : Object
        {
            // Only components are searched in this stub, so FindObjectOfType<GameObject>() gives
            // null and FindObjectsOfType<GameObject>() an empty array, unlike Unity, where the
            // GameObject lookup returns the active GameObjects.
            foreach (GameObject go in Engine.ActiveObjects())
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is T t && c.IsAlive)
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (GameObject go in Engine.ActiveObjects())
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is T t && c.IsAlive)
                    {
                        result.Add(t);
                    }
                }
            }
            return result.ToArray();
        }

        // ---------------------------------------------------------------- Instantiate

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return CloneObject(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        private static Object CloneObject(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceGo = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null)
            {
                sourceGo = sourceComponent.gameObject;
            }
            if (sourceGo == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.m_Destroyed = false;
                copy.m_DestroyPending = false;
                copy.m_Generation = Engine.s_Generation;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneHierarchy(sourceGo, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopySerializedFields(pair.Key, pair.Value, map, 0);
                if (pair.Key is Behaviour sb)
                {
                    ((Behaviour)pair.Value).m_Enabled = sb.m_Enabled;
                }
            }
            clone.name = sourceGo.name + "(Clone)";

            Transform t = clone.transform;
            Transform st = sourceGo.transform;
            if (parent != null)
            {
                t.AttachTo(parent);
            }
            else
            {
                Engine.AddRoot(clone);
                if (placed)
                {
                    t.localPosition = position;
                    t.localRotation = rotation;
                }
                else
                {
                    t.localPosition = st.position;
                    t.localRotation = st.rotation;
                }
                t.localScale = st.lossyScale;
            }
            clone.m_ActiveSelf = sourceGo.m_ActiveSelf;
            Engine.RefreshActivation(clone);

            if (sourceComponent != null)
            {
                return map[sourceComponent];
            }
            return clone;
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(source.name, source.transform.GetType(), false);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            Transform st = source.transform;
            Transform t = go.transform;
            map[st] = t;
            pairs.Add(new KeyValuePair<Component, Component>(st, t));
            t.CopyLocalFrom(st);
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || !c.IsAlive)
                {
                    continue;
                }
                Component copy = Component.Create(c.GetType(), go);
                go.m_Components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            for (int i = 0; i < st.childCount; i++)
            {
                Transform child = st.GetChild(i);
                if (!child.gameObject.IsAlive)
                {
                    continue;
                }
                GameObject childClone = CloneHierarchy(child.gameObject, map, pairs);
                childClone.transform.AttachTo(t);
            }
            // The clone is not in the scene until the caller attaches it: no messages yet.
            return go;
        }

        // ---------------------------------------------------------------- serialized field copy (Unity's rule)

        private static readonly Dictionary<Type, List<FieldInfo>> s_SerializedFields = new Dictionary<Type, List<FieldInfo>>();

        private static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> list;
            if (s_SerializedFields.TryGetValue(type, out list))
            {
                return list;
            }
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0)
                    {
                        continue;
                    }
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    if (!IsSerializableType(f.FieldType))
                    {
                        continue;
                    }
                    list.Add(f);
                }
            }
            s_SerializedFields[type] = list;
            return list;
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer)
            {
                return false;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                // A jagged array or a List of Lists passes here through the recursive check,
                // whereas Unity's serializer does not serialize nested containers such as jagged
                // arrays or lists of lists, so such fields are copied by Instantiate in this stub
                // but not in Unity.
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0]);
            }
            if (t.IsValueType)
            {
                return t.Namespace == "UnityEngine" || (t.Attributes & TypeAttributes.Serializable) != 0;
            }
            return t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsGenericType && t != typeof(object)
                && (t.Namespace == null || !t.Namespace.StartsWith("System", StringComparison.Ordinal));
        }

        private static void CopySerializedFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the clone here; Unity's serializer gives a null field of
            // a serializable class type a new default instance instead.
            if (value == null)
            {
                return null;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string)
            {
                return value;
            }
            if (value is Object uo)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            if (depth > 10)
            {
                return null;
            }
            if (t.IsArray)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    dst.SetValue(CopyValue(src.GetValue(i), map, depth + 1), i);
                }
                return dst;
            }
            if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList dst = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    dst.Add(CopyValue(item, map, depth + 1));
                }
                return dst;
            }
            if (t.IsValueType)
            {
                if (t.Namespace == "UnityEngine")
                {
                    return value;
                }
                // value is already a fresh box; deep-copy its serialized fields in place.
                CopySerializedFields(value, value, map, depth + 1);
                return value;
            }
            object copy = CreatePlain(t);
            CopySerializedFields(value, copy, map, depth + 1);
            return copy;
        }

        private static object CreatePlain(Type t)
        {
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}
