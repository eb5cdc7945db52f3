/*
 * Walks a character on the sidewalk for 30 s and checks it moves between several nav mesh points
 * at its walk speed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WalkingOnSideWalkTests : SceneTest
{
    [Fact]
    public void WalksAtWalkSpeedFromOneSidewalkPointToTheNext()
    {
        AICharacter walker = Character("Walker", 30f, 12f);
        walker.ChangeState(AICharacterState.WalkingOnSideWalk);
        var wayPoints = new HashSet<Vector3>();
        for (int second = 0; second < 30; second++)
        {
            Run(1f);
            wayPoints.Add(walker.FollowPoint);
        }

        Assert.True(wayPoints.Count > 1);
        NavMeshHit hit;
        // Mask 1 selects the first area; each point must lie within 0.01 of it.
        Assert.All(wayPoints, wayPoint => Assert.True(NavMesh.SamplePosition(wayPoint, out hit, 0.01f, 1)));
        Assert.Equal(walker.walkSpeed, walker.GetComponent<Rigidbody>().velocity.magnitude, 3);
    }
}
