// Stand-in for the Unity engine's MonoBehaviour: the engine can't run here.
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        private bool _enabled = true;

        internal bool Started;

        /// <summary>
        /// Sends OnEnable or OnDisable when it changes, as the engine does.
        /// </summary>
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    Call(value ? "OnEnable" : "OnDisable");
                }
            }
        }

        /// <summary>
        /// Calls the engine's message by name on the script, private or not, when it has one.
        /// </summary>
        internal void Call(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
