// Stand-in for the Unity engine's Object: the engine can't run here.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Tests false and compares equal to null once destroyed, as in the engine.
    /// </summary>
    public class Object
    {
        private bool _destroyed;

        public string name;

        public static implicit operator bool(Object obj) => !IsNull(obj);

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object obj && this == obj;

        public override int GetHashCode() => base.GetHashCode();

        private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj._destroyed;

        /// <summary>
        /// Destroys a component, or a game object with all its components, at once; scripts get
        /// OnDisable when enabled, then OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                foreach (Component component in gameObject.Components.ToArray())
                {
                    Destroy(component);
                }
                GameObject.All.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour behaviour)
                {
                    if (behaviour.enabled)
                    {
                        behaviour.Call("OnDisable");
                    }
                    behaviour.Call("OnDestroy");
                }
                component.gameObject.Components.Remove(component);
            }
            obj._destroyed = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.All.SelectMany(gameObject => gameObject.Components).OfType<T>().ToArray();
        }
    }
}
