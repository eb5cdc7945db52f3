// Stand-in for the Unity engine's Renderer: there is no renderer here, so it draws nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
    }
}
