/*
 * Base for the scene tests: the constructor destroys the game object of every transform, clears
 * nav mesh data, seeds Random with 1 and rebuilds streets and managers, so each test starts alike;
 * Run advances time in fixed steps. Parallel runs are off because all tests share one static
 * scene.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a new scene with the example's streets and managers.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        foreach (Transform transform in Object.FindObjectsOfType<Transform>())
        {
            Object.Destroy(transform.gameObject);
        }
        NavMesh.RemoveAllNavMeshData();
        Random.InitState(1);
        SceneBuilder.AddStreets();
        SceneBuilder.AddManagers();
    }

    protected static AICharacter Character(string name, float x, float z, CharacterFraction fraction = CharacterFraction.StandartNPC)
    {
        return SceneBuilder.AddCharacter(name, new Vector3(x, 0f, z), fraction);
    }

    protected static void Run(float seconds)
    {
        // Rounds to the nearest count: 1 s gives 50 steps, 0.02 s gives one.
        for (int step = 0; step < (int)(seconds / Time.fixedDeltaTime + 0.5f); step++)
        {
            Physics.Simulate(Time.fixedDeltaTime);
        }
    }
}
