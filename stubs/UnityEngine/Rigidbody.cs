// Stand-in for the Unity engine's Rigidbody: the engine can't run here.
namespace UnityEngine
{
    /// <summary>
    /// Each physics step of Physics.Simulate moves its transform by its velocity.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }
}
