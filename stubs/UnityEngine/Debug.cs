// Stand-in for the Unity engine's Debug: the engine can't run here, and there is no renderer,
// so nothing is drawn.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }
}
