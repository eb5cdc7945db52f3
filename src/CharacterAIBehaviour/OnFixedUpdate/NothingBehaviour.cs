/*
 * Idle behaviour: the constructor halts the character once with a zero move, and OnFixedUpdate
 * does nothing.
 */
using UnityEngine;

namespace CharacterAIBehaviour.OnFixedUpdate
{
    public class NothingBehaviour : AIBehaviour
    {
        public NothingBehaviour(AICharacter character) : base(character)
        {
            character.TPC.Move(Vector3.zero);
        }
    }
}
