/*
 * Like the walking follow behaviour, but always at run speed. The follow point tracks FollowTarget
 * on each fixed update, and a missing or destroyed target sends the AI back to its previous state.
 */
using UnityEngine;

namespace CharacterAIBehaviour.OnFixedUpdate
{
    public class FollowTargetAIBehaviourRunning : AIBehaviour
    {
        public FollowTargetAIBehaviourRunning(AICharacter character) : base(character)
        { }

        public override void OnFixedUpdate()
        {
            if (_characterAI.FollowTarget == null)
            {
                _characterAI.ChangeState(_characterAI.PreviousState);
            }
            else
            {
                _characterAI.FollowPoint = _characterAI.FollowTarget.position;
                _characterAI.CurrentSpeed = _characterAI.runSpeed;
            }
        }
    }
}
