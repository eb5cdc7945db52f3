// Stand-in for the Unity engine's NavMesh: the engine can't run here. No mesh is baked, so it
// holds axis-aligned rectangles on the ground (y = 0), each with an area number, which a scene
// adds. As in the engine, area 0 is walkable and area n is bit n of an area mask.
using System;
using System.Collections.Generic;
using System.Linq;
using Rectangle = (float minX, float minZ, float maxX, float maxZ, int area);

namespace UnityEngine.AI
{
    public static class NavMesh
    {
        private static readonly List<Rectangle> _rectangles = new List<Rectangle>();

        public static void AddRectangle(float minX, float minZ, float maxX, float maxZ, int area)
        {
            _rectangles.Add((minX, minZ, maxX, maxZ, area));
        }

        public static void RemoveAllNavMeshData() => _rectangles.Clear();

        /// <summary>
        /// The nearest point within maxDistance on a rectangle of the mask.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { distance = float.PositiveInfinity };
            foreach (var rectangle in InMask(areaMask))
            {
                Vector3 point = new Vector3(Math.Clamp(sourcePosition.x, rectangle.minX, rectangle.maxX), 0f, Math.Clamp(sourcePosition.z, rectangle.minZ, rectangle.maxZ));
                float distance = Vector3.Distance(point, sourcePosition);
                if (distance < hit.distance)
                {
                    hit = new NavMeshHit { position = point, distance = distance };
                }
            }
            return hit.distance <= maxDistance;
        }

        /// <summary>
        /// Corners from the source, through the middle of the overlap of each pair of neighbouring
        /// rectangles on the way with the fewest rectangles, to the target; false where the two
        /// aren't on connected rectangles of the mask.
        /// </summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            var rectangles = InMask(areaMask).ToList();
            // Searches breadth first from every rectangle that holds the source.
            int[] previous = Enumerable.Range(0, rectangles.Count).Select(i => Holds(rectangles[i], sourcePosition) ? i : -1).ToArray();
            var queue = new Queue<int>(Enumerable.Range(0, rectangles.Count).Where(i => previous[i] == i));
            int end = -1;
            while (end < 0 && queue.Count > 0)
            {
                int current = queue.Dequeue();
                if (Holds(rectangles[current], targetPosition))
                {
                    end = current;
                }
                for (int next = 0; next < rectangles.Count; next++)
                {
                    Rectangle overlap = Overlap(rectangles[current], rectangles[next]);
                    if (previous[next] < 0 && overlap.minX <= overlap.maxX && overlap.minZ <= overlap.maxZ)
                    {
                        previous[next] = current;
                        queue.Enqueue(next);
                    }
                }
            }
            if (end < 0)
            {
                return false;
            }
            var corners = new List<Vector3> { targetPosition };
            for (int i = end; previous[i] != i; i = previous[i])
            {
                Rectangle overlap = Overlap(rectangles[i], rectangles[previous[i]]);
                corners.Add(new Vector3((overlap.minX + overlap.maxX) / 2f, 0f, (overlap.minZ + overlap.maxZ) / 2f));
            }
            corners.Add(sourcePosition);
            corners.Reverse();
            path.corners = corners.ToArray();
            return true;
        }

        /// <summary>
        /// The nearest side of the rectangle that holds the point, with the normal pointing inside.
        /// </summary>
        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit();
            foreach (var rectangle in InMask(areaMask).Where(rectangle => Holds(rectangle, sourcePosition)))
            {
                float x = sourcePosition.x;
                float z = sourcePosition.z;
                hit = new[]
                {
                    new NavMeshHit { distance = x - rectangle.minX, position = new Vector3(rectangle.minX, 0f, z), normal = new Vector3(1f, 0f, 0f) },
                    new NavMeshHit { distance = rectangle.maxX - x, position = new Vector3(rectangle.maxX, 0f, z), normal = new Vector3(-1f, 0f, 0f) },
                    new NavMeshHit { distance = z - rectangle.minZ, position = new Vector3(x, 0f, rectangle.minZ), normal = new Vector3(0f, 0f, 1f) },
                    new NavMeshHit { distance = rectangle.maxZ - z, position = new Vector3(x, 0f, rectangle.maxZ), normal = new Vector3(0f, 0f, -1f) },
                }.OrderBy(side => side.distance).First();
                return true;
            }
            return false;
        }

        private static IEnumerable<Rectangle> InMask(int areaMask)
        {
            return _rectangles.Where(rectangle => (areaMask & (1 << rectangle.area)) != 0);
        }

        private static bool Holds(Rectangle rectangle, Vector3 point)
        {
            return point.x >= rectangle.minX && point.x <= rectangle.maxX && point.z >= rectangle.minZ && point.z <= rectangle.maxZ;
        }

        /// <summary>
        /// The overlap of two rectangles; it is empty (a min above its max) where they don't meet.
        /// </summary>
        private static Rectangle Overlap(Rectangle a, Rectangle b)
        {
            return (Math.Max(a.minX, b.minX), Math.Max(a.minZ, b.minZ), Math.Min(a.maxX, b.maxX), Math.Min(a.maxZ, b.maxZ), a.area);
        }
    }
}
