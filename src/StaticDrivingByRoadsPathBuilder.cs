using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Builds the paths of the cars over the road area of the NavMesh.
/// </summary>
public static class StaticDrivingByRoadsPathBuilder
{
    public const int RoadArea = 3;
    private const float MinTargetDistance = 30f;
    private const float MaxTargetDistance = 80f;

    public static List<Transform> AreasBlockedForSpawn = new List<Transform>();

    /// <summary>
    /// The path from the car's nearest road point to the target; empty when there is none.
    /// </summary>
    public static void CalculatePathByRoads(Transform car, Vector3 target, out Vector3[] path)
    {
        path = new Vector3[0];
        NavMeshHit start;
        NavMeshPath navMeshPath = new NavMeshPath();
        if (NavMesh.SamplePosition(car.position, out start, 20f, 1 << RoadArea)
            && NavMesh.CalculatePath(start.position, target, 1 << RoadArea, navMeshPath))
        {
            path = navMeshPath.corners;
        }
    }

    /// <summary>
    /// A random road point at least MinTargetDistance away, within 45 degrees of the direction.
    /// </summary>
    public static Vector3 GetRandomTargetPosition(Vector3 position, Vector3 direction)
    {
        Vector3 across = new Vector3(direction.z, 0f, -direction.x);
        NavMeshHit hit = new NavMeshHit { position = position };
        for (int attempt = 0; attempt < 20 && Vector3.Distance(hit.position, position) < MinTargetDistance; attempt++)
        {
            Vector3 point = position + (direction + across * Random.Range(-1f, 1f)) * Random.Range(MinTargetDistance, MaxTargetDistance);
            NavMesh.SamplePosition(point, out hit, MaxTargetDistance, 1 << RoadArea);
        }
        return hit.position;
    }
}
