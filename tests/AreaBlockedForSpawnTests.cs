/*
 * Checks that AreaBlockedForSpawn lists its transform in
 * StaticDrivingByRoadsPathBuilder.AreasBlockedForSpawn right after AddComponent, loses its
 * Renderer within one step, and leaves the list when disabled.
 */
using UnityEngine;
using Xunit;

public class AreaBlockedForSpawnTests : SceneTest
{
    [Fact]
    public void IsListedWhileEnabledAndLosesItsRendererAtStart()
    {
        GameObject marker = new GameObject("NoSpawnArea");
        marker.AddComponent<Renderer>();
        AreaBlockedForSpawn area = marker.AddComponent<AreaBlockedForSpawn>();
        Assert.Contains(marker.transform, StaticDrivingByRoadsPathBuilder.AreasBlockedForSpawn);

        // 0.02 s is one step, the first to send Start; a destroyed Renderer then tests false.
        Run(0.02f);
        Assert.False(marker.GetComponent<Renderer>());

        area.enabled = false;
        Assert.DoesNotContain(marker.transform, StaticDrivingByRoadsPathBuilder.AreasBlockedForSpawn);
    }
}
