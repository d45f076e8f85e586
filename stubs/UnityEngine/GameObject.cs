// Stand-in for the Unity engine: written from its callers, with only the members they use.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An object of the scene: a transform, components, a tag and an active state.
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Active only while every parent is active too.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            var wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                Enable();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the named method, private too, on each MonoBehaviour of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }

        internal void Enable()
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray())
            {
                Engine.Call(behaviour, "OnEnable");
            }
            foreach (var child in transform.children.Where(c => c.gameObject.activeSelf).ToArray())
            {
                child.gameObject.Enable();
            }
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (var component in components.Where(c => !(c is Transform)))
            {
                var clone = component.Clone();
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Copy(copies).transform.parent = copy.transform;
            }
            return copy;
        }
    }
}
