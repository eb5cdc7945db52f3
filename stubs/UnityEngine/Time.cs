// Stand-in for the Unity engine's Time: the engine can't run here.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Advanced by each physics step of Physics.Simulate.
        /// </summary>
        public static float time { get; internal set; }

        public static float fixedDeltaTime = 0.02f;

        /// <summary>
        /// The stand-in runs one physics step a frame.
        /// </summary>
        public static float unscaledDeltaTime => fixedDeltaTime;
    }
}
