using UnityEngine;

namespace CharacterAIBehaviour.OnFixedUpdate
{
    public class WalkingOnSideWalkAIBehaviour : AIBehaviour
    {
        private Vector3 _wayPoint;

        public WalkingOnSideWalkAIBehaviour(AICharacter character) : base(character)
        {
            _wayPoint = GetRandomWayPoint();
        }

        /// <summary>
        /// Walks to a random point of the sidewalk and picks a new one there.
        /// </summary>
        public override void OnFixedUpdate()
        {
            if (Vector3.Distance(_transform.position, _wayPoint) < 0.5f)
            {
                _wayPoint = GetRandomWayPoint();
            }
            _characterAI.FollowPoint = _wayPoint;
            _characterAI.CurrentSpeed = _characterAI.walkSpeed;
        }
    }
}
