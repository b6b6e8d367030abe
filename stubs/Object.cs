// Stand-in for the Unity engine: objects, game objects and their components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;

        /// <summary>
        /// False for null and for what Destroy has removed, as in Unity.
        /// </summary>
        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

        public static void Destroy(Object o) { Engine.destroyQueue.Add(o); }

        public static void DontDestroyOnLoad(Object target)
        {
            Engine.kept.Add(target is Component ? ((Component)target).gameObject : (GameObject)target);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Copies the object, its components and children into the scene. References to the
        /// original's own parts point at the copy's, collections are copied, and the copy wakes at once.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            CopyTree((GameObject)original, copies);
            foreach (Object copy in copies.Values)
                for (Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(copy, CopyValue(field.GetValue(copy), copies));
            GameObject root = (GameObject)copies[original];
            root.transform.parentTransform = null;
            root.name += "(Clone)";
            Engine.Wake(root);
            return root;
        }

        static void CopyTree(GameObject original, Dictionary<Object, Object> copies)
        {
            copies[original] = original.Copy();
            Engine.objects.Add((GameObject)copies[original]);
            foreach (Component component in original.components)
                copies[component] = component.Copy();
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, copies);
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            Object copy;
            if (value is Object && copies.TryGetValue((Object)value, out copy))
                return copy;
            if (value is IDictionary)
                return Activator.CreateInstance(value.GetType(), value);
            if (value is IList && !(value is Array))
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                    list.Add(CopyValue(item, copies));
                return list;
            }
            return value;
        }

        Object Copy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();
        Transform ownTransform;

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return ownTransform; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T)
                    return (T)component;
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
        }

        public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
    }

    /// <summary>
    /// Position with a parent: a child keeps its offset, scaled by the parent's scale, and follows it.
    /// Rotation is only kept as angles.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                    return localPosition;
                Vector3 scale = parentTransform.localScale;
                return parentTransform.position + new Vector3(localPosition.x * scale.x, localPosition.y * scale.y, localPosition.z);
            }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 offset = value - parentTransform.position;
                Vector3 scale = parentTransform.localScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z);
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 keep = position;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = keep;
            }
        }

        public void Rotate(Vector3 axis, float angle) { eulerAngles = eulerAngles + axis * angle; }
    }
}
