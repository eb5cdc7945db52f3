/*
 * Seats a driver in a car at (5, 0, 30) moving along +z in DrivingByRoads and reads its controls:
 * after 20 s it has left the start and sits on road, a static box ahead to one side makes it creep
 * and steer away, and a box with a Rigidbody makes it brake.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class DrivingByRoadsTests : SceneTest
{
    private static GTAVehicleAdapter DrivenCar(float speed)
    {
        Transform car = SceneBuilder.AddCar("Car", new Vector3(5f, 0f, 30f));
        car.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, speed);
        AICharacter driver = Character("Driver", 5f, 30f);
        driver.TPC.SitInCar(car);
        driver.ChangeState(AICharacterState.DrivingByRoads);
        return car.GetComponent<GTAVehicleAdapter>();
    }

    [Fact]
    public void DrivesAlongTheRoads()
    {
        GTAVehicleAdapter car = DrivenCar(0f);
        Run(20f);

        NavMeshHit hit;
        Assert.True(Vector3.Distance(new Vector3(5f, 0f, 30f), car.transform.position) > 30f);
        // 1 << RoadArea keeps only the road area's bit, so road must lie within 1 unit.
        Assert.True(NavMesh.SamplePosition(car.transform.position, out hit, 1f, 1 << StaticDrivingByRoadsPathBuilder.RoadArea));
    }

    [Theory]
    [InlineData(6.5f, -1f)]
    [InlineData(3.5f, 1f)]
    public void CreepsAndSteersAwayFromAStaticObstacleToOneSide(float obstacleX, float expectedSteering)
    {
        GTAVehicleAdapter car = DrivenCar(1f);
        // The post stands 1.5 ahead in z and 1.5 to one side of x = 5; steering must point to the
        // other side.
        new GameObject("Post").AddComponent<BoxCollider>().transform.position = new Vector3(obstacleX, 1f, 31.5f);
        Run(0.02f);

        Assert.Equal(expectedSteering, car.HorizontalAxis);
        Assert.Equal(1f, car.VerticalAxis);
        Assert.Equal(0f, car.BrakeAxis);
    }

    [Fact]
    public void BrakesForARigidbodyAhead()
    {
        GTAVehicleAdapter car = DrivenCar(1f);
        GameObject walker = new GameObject("Walker");
        walker.AddComponent<Rigidbody>();
        walker.AddComponent<BoxCollider>().transform.position = new Vector3(5f, 1f, 31.5f);
        Run(0.02f);

        Assert.Equal(0f, car.VerticalAxis);
        Assert.Equal(1f, car.BrakeAxis);
    }
}
