// Plain stand-in for Unity's GameObject: name, tag, layer, active state, components and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        // activating an object wakes the components that never woke
        public void SetActive(bool value)
        {
            // Deactivating sends no OnDisable and activating sends no OnEnable here, while Unity
            // sends both to the object's scripts.
            activeSelf = value;
            if (value)
                Host.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Attach((T)Activator.CreateInstance(typeof(T)));
            Host.Wake(this);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return null;
        }

        // self, children, grandchildren... in hierarchy order
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
                child.gameObject.Collect(found, includeInactive);
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                    if (Host.Method(b.GetType(), methodName, 0) != null)
                    {
                        received = true;
                        Host.Call(b, methodName);
                    }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Host.Print("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object carries gives an empty array here, while Unity throws when the
            // tag is not defined in its tag manager.
            return Host.objects.Where(g => g.tag == tag && !g.asset && g.activeInHierarchy).ToArray();
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
                Host.behaviours.Add(b);
            if (c is Collider collider)
                Physics.all.Add(collider);
            return c;
        }
    }
}
