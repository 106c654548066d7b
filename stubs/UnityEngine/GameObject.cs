// A plain stand-in for the Unity engine: scene objects and their components, with only the members
// that the project's scripts and its host call. Written from those callers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Takes the object and its children out of the scene at once, colliders included
        public static void Destroy(Object obj)
        {
            if(obj is GameObject gameObject)
            {
                foreach(Component component in gameObject.components)
                {
                    if(component is BoxCollider box)
                    {
                        Physics.colliders.Remove(box);
                    }
                }
                foreach(Transform child in gameObject.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if(component is BoxCollider box)
            {
                Physics.colliders.Add(box);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach(Component component in components)
            {
                if(component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        // The object itself first, then each parent in turn
        public T GetComponentInParent<T>()
        {
            for(Transform current = transform; current != null; current = current.parent)
            {
                T found = current.gameObject.GetComponent<T>();
                if(found != null)
                {
                    return found;
                }
            }
            return default;
        }

        // The object itself first, then its children, depth first
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach(Transform child in transform.children)
            {
                if(found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        // Calls the named method, private ones too, on each MonoBehaviour of the object
        public void SendMessage(string methodName)
        {
            foreach(Component component in components.ToArray())
            {
                MethodInfo method = component is MonoBehaviour ? component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) : null;
                method?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    // World positions only: a parent does not move its children
    public class Transform : Component
    {
        public Vector3 position;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
