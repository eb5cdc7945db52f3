/*
 * Keeps the AI's follow point on its FollowTarget on each fixed update, at walk speed in state
 * Follow and at run speed in state FollowRun. Once the target is gone, the AI returns to its
 * previous state.
 */
using UnityEngine;

namespace CharacterAIBehaviour.OnFixedUpdate
{
    public class FollowTargetAIBehaviour : AIBehaviour
    {
        public FollowTargetAIBehaviour(AICharacter character) : base(character)
        { }

        public override void OnFixedUpdate()
        {
            if (_characterAI.FollowTarget == null)
            {
                // Unity's overloaded null check means a destroyed target also ends following.
                _characterAI.ChangeState(_characterAI.PreviousState);
            }
            else
            {
                _characterAI.FollowPoint = _characterAI.FollowTarget.position;
                if (_characterAI.CurrentState == AICharacterState.Follow)
                {
                    _characterAI.CurrentSpeed = _characterAI.walkSpeed;
                }
                if (_characterAI.CurrentState == AICharacterState.FollowRun)
                {
                    _characterAI.CurrentSpeed = _characterAI.runSpeed;
                }
            }
        }
    }
}
