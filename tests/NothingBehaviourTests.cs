/*
 * Checks that Idle stops a walking character dead: after half a second of walking, one more second
 * leaves its position exactly the same.
 */
using UnityEngine;
using Xunit;

public class NothingBehaviourTests : SceneTest
{
    [Fact]
    public void StopsAWalkingCharacter()
    {
        AICharacter character = Character("Walker", 30f, 12f);
        character.ChangeState(AICharacterState.WalkingOnSideWalk);
        Run(0.5f);
        Vector3 stopped = character.transform.position;

        character.ChangeState(AICharacterState.Idle);
        Run(1f);

        Assert.Equal(stopped, character.transform.position);
    }
}
