// Stand-in for the namespace of the engine's Standard Assets that two scripts import; they call
// nothing in it. A namespace is seen from another assembly only through a type in it, so it
// holds one that nothing uses.
namespace UnityStandardAssets.Characters.ThirdPerson
{
    internal static class StandardAssets
    {
    }
}
