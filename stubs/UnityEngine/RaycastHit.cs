// Stand-in for the Unity engine's RaycastHit: the engine can't run here.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Transform transform;
    }
}
