using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Builds the parts of the example's scene in code, as the engine would load them from a scene.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// A square loop of road 10 wide around the area 0..100, with a sidewalk 4 wide inside it.
    /// </summary>
    public static void AddStreets()
    {
        NavMesh.AddRectangle(0f, 0f, 100f, 10f, StaticDrivingByRoadsPathBuilder.RoadArea);
        NavMesh.AddRectangle(90f, 0f, 100f, 100f, StaticDrivingByRoadsPathBuilder.RoadArea);
        NavMesh.AddRectangle(0f, 90f, 100f, 100f, StaticDrivingByRoadsPathBuilder.RoadArea);
        NavMesh.AddRectangle(0f, 0f, 10f, 100f, StaticDrivingByRoadsPathBuilder.RoadArea);
        NavMesh.AddRectangle(10f, 10f, 90f, 14f, 0);
        NavMesh.AddRectangle(86f, 10f, 90f, 90f, 0);
        NavMesh.AddRectangle(10f, 86f, 90f, 90f, 0);
        NavMesh.AddRectangle(10f, 10f, 14f, 90f, 0);
    }

    public static void AddManagers()
    {
        GameObject managers = new GameObject("Managers");
        managers.AddComponent<NPCEventMaster>();
        managers.AddComponent<FightningController>();
    }

    public static AICharacter AddCharacter(string name, Vector3 position, CharacterFraction fraction)
    {
        GameObject character = new GameObject(name);
        character.transform.position = position;
        character.AddComponent<GTAThirdPersonCharacter>().characterFraction = fraction;
        character.AddComponent<CharLife>();
        character.AddComponent<Rigidbody>();
        BoxCollider body = character.AddComponent<BoxCollider>();
        body.center = new Vector3(0f, 1f, 0f);
        body.size = new Vector3(0.6f, 2f, 0.6f);
        character.AddComponent<Animator>();
        return character.AddComponent<AICharacter>();
    }

    /// <summary>
    /// A car facing along +z, with its seats on a child and the driver's seat below them.
    /// </summary>
    public static Transform AddCar(string name, Vector3 position)
    {
        GameObject car = new GameObject(name);
        car.AddComponent<Rigidbody>();
        BoxCollider body = car.AddComponent<BoxCollider>();
        body.center = new Vector3(0f, 0.75f, 0f);
        body.size = new Vector3(2f, 1.5f, 4f);
        car.AddComponent<GTAVehicleAdapter>();
        GameObject seats = new GameObject(name + " seats");
        seats.transform.SetParent(car.transform);
        GameObject driverSeat = new GameObject(name + " driver seat");
        driverSeat.transform.SetParent(seats.transform);
        driverSeat.transform.localPosition = new Vector3(-0.4f, 0.3f, 0.2f);
        seats.AddComponent<CarSeatsSystem>().DriverSeatPlace = driverSeat.transform;
        car.transform.position = position;
        return car.transform;
    }
}
