// A plain stand-in for the Unity engine (UnityEngine): the object tree, components and their lookup.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal bool destroyed;

        /// <summary>
        /// Destroys the object at the end of the frame, or t seconds later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            PlayerLoop.destroyLater(obj, t);
        }

        /// <summary>
        /// Copies an object with its components and children under parent, as a prefab is made.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.transform.SetParent(parent);
            copy.SetActive(original.activeSelf);
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copy.attach(component.copy());
            }
            foreach (Transform child in original.transform.children.ToArray())
            {
                Instantiate(child.gameObject, copy.transform);
            }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform();
            attach(transform);
            SceneManager.roots.Add(this);
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the component; a MonoBehaviour gets Awake at once and Start before its first Update.
        /// </summary>
        public Component AddComponent(Type type)
        {
            return attach((Component)Activator.CreateInstance(type));
        }

        /// <summary>
        /// T may be a class or an interface.
        /// </summary>
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Finds an active object by a path from a root ("Canvas/MainContainer"), or by name alone.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject root in SceneManager.roots.ToArray())
            {
                if (parts.Length == 1)
                {
                    GameObject found = findByName(root.transform, name);
                    if (found != null)
                    {
                        return found;
                    }
                }
                else if (root.name == parts[0] && root.activeSelf)
                {
                    Transform child = root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (child != null && child.gameObject.activeInHierarchy)
                    {
                        return child.gameObject;
                    }
                }
            }
            return null;
        }

        private static GameObject findByName(Transform transform, string name)
        {
            if (!transform.gameObject.activeSelf)
            {
                return null;
            }
            if (transform.name == name)
            {
                return transform.gameObject;
            }
            foreach (Transform child in transform.children)
            {
                GameObject found = findByName(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal Component attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.added(behaviour);
            }
            return component;
        }

        internal void destroy()
        {
            destroyed = true;
            foreach (Component component in components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.destroy();
            }
            transform.detach();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public new string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = null;
            return copy;
        }
    }

    public class Transform : Component
    {
        private Transform m_parent;

        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// The position a ScrollRect moves its content by (a RectTransform's anchoredPosition).
        /// </summary>
        public Vector2 anchoredPosition;

        internal Transform() { }

        public Transform parent
        {
            get { return m_parent; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform parent)
        {
            detach();
            m_parent = parent;
            if (parent == null)
            {
                SceneManager.roots.Add(gameObject);
            }
            else
            {
                parent.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Finds a child by name or path, active or not.
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(child => child.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        internal void detach()
        {
            if (m_parent == null)
            {
                SceneManager.roots.Remove(gameObject);
            }
            else
            {
                m_parent.children.Remove(this);
            }
            m_parent = null;
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Calls the named method of this script time seconds later.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokeLater(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
