// Stand-in for the Unity engine's NavMeshHit: the engine can't run here.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
        public Vector3 normal;
        public float distance;
    }
}
