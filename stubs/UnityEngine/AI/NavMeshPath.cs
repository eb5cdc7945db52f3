// Stand-in for the Unity engine's NavMeshPath: the engine can't run here.
namespace UnityEngine.AI
{
    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }
}
