// Stand-in for the Unity engine's Component: the engine can't run here.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>
        /// Looks on this game object first, then down its children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.Children)
            {
                found = found ?? child.GetComponentInChildren<T>();
            }
            return found;
        }

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }
}
