// Stand-in for the Unity engine: written from its callers, with only the members they use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// A script: the frame loop calls its Start, Update and OnEnable and runs its coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Position, rotation and place in the hierarchy; a child keeps its offset from its parent.
    /// </summary>
    public class Transform : Component
    {
        public Quaternion rotation;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        Transform parentTransform;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Setting it keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var worldPosition = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = worldPosition;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    /// <summary>
    /// Marks a trigger volume; the host delivers OnTriggerEnter with it.
    /// </summary>
    public class Collider : Component
    {
    }

    /// <summary>
    /// Plays sounds: the sound device's part is to write the clip's name to the console.
    /// </summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    /// <summary>
    /// A sound, known by its name.
    /// </summary>
    public class AudioClip : Object
    {
    }
}
