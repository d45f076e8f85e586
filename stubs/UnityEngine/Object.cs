// Stand-in for the Unity engine: written from its callers, with only the members they use.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything in the scene: copying, destroying and finding objects.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// False for null and for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        /// <summary>
        /// Copies a GameObject with its children and components; a field that points inside the
        /// copied hierarchy points at the copy's part.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            var copy = (original as GameObject).Copy(copies);
            foreach (var component in copies.Values.OfType<Component>())
            {
                for (var type = component.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var target))
                        {
                            field.SetValue(component, target);
                        }
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy)
            {
                copy.Enable();
            }
            return copy as T;
        }

        /// <summary>
        /// Destroys an object; a GameObject goes with its components and children.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (var component in gameObject.components)
                {
                    component.destroyed = true;
                }
                foreach (var child in gameObject.transform.children)
                {
                    Destroy(child.gameObject);
                }
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var obj in Engine.objects)
            {
                var found = obj.activeInHierarchy ? obj.GetComponent<T>() : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
