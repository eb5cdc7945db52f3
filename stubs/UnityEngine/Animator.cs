// Stand-in for the Unity engine's Animator: there is no animation here.
namespace UnityEngine
{
    public class Animator : Component
    {
        public void SetBool(string name, bool value) { }
    }
}
