/*
 * Sets a follower 10 units from its target in each follow state, checks one second covers walk or
 * run speed toward it, and that clearing the target gives Idle within one step.
 */
using UnityEngine;
using Xunit;

public class FollowTargetTests : SceneTest
{
    [Theory]
    [InlineData(AICharacterState.Follow, false)]
    [InlineData(AICharacterState.FollowRun, true)]
    [InlineData(AICharacterState.FollowRunning, true)]
    public void FollowsTheTargetThenGoesBackToThePreviousState(AICharacterState state, bool running)
    {
        AICharacter target = Character("Target", 50f, 12f);
        AICharacter follower = Character("Follower", 60f, 12f);
        follower.FollowTarget = target.transform;
        follower.ChangeState(state);
        Run(1f);

        float speed = running ? follower.runSpeed : follower.walkSpeed;
        // Precision 1 compares both values rounded to one decimal.
        Assert.Equal(60f - speed, follower.transform.position.x, 1);

        follower.FollowTarget = null;
        Run(0.02f);
        Assert.Equal(AICharacterState.Idle, follower.CurrentState);
    }
}
