// Stand-in for the Unity engine's Physics and its frame: the engine can't run here.
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>
        /// Every box collider that the ray meets within maxDistance.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Ray ray = new Ray(origin, direction);
            return Object.FindObjectsOfType<BoxCollider>()
                .Where(box => box.Meets(ray, maxDistance))
                .Select(box => new RaycastHit { transform = box.transform })
                .ToArray();
        }

        /// <summary>
        /// The engine's physics step: Start for scripts not started yet, FixedUpdate for every
        /// enabled one, each Rigidbody moved by its velocity, then Time.time advanced by step.
        /// </summary>
        public static void Simulate(float step)
        {
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where(behaviour => behaviour.enabled).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.Started))
            {
                behaviour.Started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.Call("FixedUpdate");
            }
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.transform.position += body.velocity * step;
            }
            Time.time += step;
        }
    }
}
