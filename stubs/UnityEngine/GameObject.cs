// Stand-in for the Unity engine's GameObject: the engine can't run here.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            All.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }

        /// <summary>
        /// Adds the component and sends it Awake and OnEnable, as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { name = name, gameObject = this };
            Components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                behaviour.Call("Awake");
                behaviour.Call("OnEnable");
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => Components.OfType<T>().FirstOrDefault();

        public static GameObject FindWithTag(string tag) => All.FirstOrDefault(gameObject => gameObject.tag == tag);
    }
}
