// Plain stand-in for Unity's Object base class: names, the "fake null" of destroyed objects, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // a destroyed object equals null, as in Unity
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // removal happens at the end of the frame, once the delay has passed in game time
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!IsNull(obj))
                Host.destroys.Add((obj, Time.time + t));
        }

        // copies a GameObject (or a component's GameObject) with its children and components
        public static Object Instantiate(Object original)
        {
            // Anything other than a GameObject or a Component fails this cast here, while Unity's
            // Instantiate clones any Object.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, null, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is MonoBehaviour)
                    CopyFields(pair.Key, pair.Value, copies);
            Host.Wake(copy);
            return copies[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            copies[source] = copy;
            foreach (Component c in source.components)
                copies[c] = c is Transform ? copy.transform : copy.Attach(c.Clone());
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (parent != null)
            {
                to.parentTransform = parent;
                parent.children.Add(to);
            }
            foreach (Transform child in from.children)
                CloneTree(child.gameObject, to, copies);
            return copy;
        }

        // Unity copies the serialized (public) fields; references into the copied hierarchy point at the copies
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
        {
            // Only public instance fields are copied, so a private [SerializeField] field keeps
            // its default and a public [NonSerialized] field is copied, unlike Unity.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (!(f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
                        f.SetValue(to, CopyValue(f.GetValue(from), copies));
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o)
                return copies.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    result.SetValue(CopyValue(array.GetValue(i), copies), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    result.Add(CopyValue(item, copies));
                return result;
            }
            return value;
        }
    }
}
