// Stand-in for the Unity engine: objects, components, copies, messages and the scene's look-ups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal Object clone()
        {
            return (Object)MemberwiseClone();
        }

        //Points every field that holds a part of the copied hierarchy at the copy's counterpart
        internal void relink(Dictionary<Object, Object> copies)
        {
            for (Type t = GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(this) is Object o && copies.TryGetValue(o, out Object copy)) f.SetValue(this, copy);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = source.copy(copies);
            GameObject.roots.Add(copy);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object o in copies.Values)
                if (o is Component && !(o is Transform)) o.relink(copies);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject is removed. A Component passed here is ignored, unlike Unity,
            // which removes that component.
            if (obj is GameObject g) engine.destroy(g);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = engine.live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            Array typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }
    }

    public class GameObject : Object
    {
        //The scene: its root objects, each with its children
        internal static List<GameObject> roots = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        private bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            roots.Add(this);
        }

        //For the host: an object outside the scene, to be copied by Instantiate
        public static GameObject prefab(string name)
        {
            GameObject g = new GameObject(name);
            roots.Remove(g);
            return g;
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent on a change, unlike Unity.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is called when the component is added, unlike Unity, which
            // calls them at once on an active object.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public static GameObject Find(string name)
        {
            return engine.live().FirstOrDefault(g => g.name == name);
        }

        public void SendMessage(string methodName)
        {
            send(methodName, new object[0]);
        }

        public void SendMessage(string methodName, object value)
        {
            send(methodName, new[] { value });
        }

        private void send(string method_name, object[] args)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                received |= engine.call(b, method_name, args);
            // A message nobody takes throws here, while Unity's default for SendMessage logs an
            // error instead.
            if (!received) throw new MissingMethodException(name + " has no " + method_name + " taking " + string.Join(", ", args.Select(a => a?.GetType().Name)));
        }

        internal GameObject copy(Dictionary<Object, Object> copies)
        {
            GameObject c = prefab(name);
            c.tag = tag;
            c.layer = layer;
            c.active = active;
            c.transform.localPosition = transform.localPosition;
            c.transform.localRotation = transform.localRotation;
            c.transform.localScale = transform.localScale;
            copies[this] = c;
            copies[transform] = c.transform;
            foreach (Component k in components.Skip(1))
            {
                Component kc = (Component)k.clone();
                if (kc is MonoBehaviour b) b.started = false;
                c.components.Add(kc);
                copies[k] = kc;
            }
            foreach (Transform child in transform.children)
                child.gameObject.copy(copies).transform.attach(c.transform);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            engine.start_coroutine(this, routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            engine.invoke_repeating(this, methodName, Time.time + time, repeatRate);
        }

        public bool IsInvoking(string methodName)
        {
            return engine.invoking(this, methodName);
        }
    }
}
