using System;
using CharacterAIBehaviour.OnFixedUpdate;
using UnityEngine;

/// <summary>
/// Owns the behaviour of the character's current state and runs it each physics step, then moves
/// the character toward FollowPoint at CurrentSpeed.
/// </summary>
public class AICharacter : MonoBehaviour
{
    public float walkSpeed = 1.5f;
    public float runSpeed = 4f;
    public float FightIdleTime = 1f;
    public float PreperingMeleeAttackTime = 0.6f;
    public float SuperAttackProbability = 0.2f;
    public float DamageMultiplier = 1f;

    public AICharacterState CurrentState;
    public AICharacterState PreviousState;
    public Transform FollowTarget;
    public Vector3 FollowPoint;
    public float CurrentSpeed;
    public Transform AttackTarget;
    public float stateProgress;
    public bool PreperingMeleeAttackNow;

    private AIBehaviour _behaviour;

    public GTAThirdPersonCharacter TPC => GetComponent<GTAThirdPersonCharacter>();

    /// <summary>
    /// Keeps the old state as PreviousState and stops the character, so a state that sets no
    /// follow point stands.
    /// </summary>
    public void ChangeState(AICharacterState state)
    {
        PreviousState = CurrentState;
        CurrentState = state;
        FollowPoint = transform.position;
        CurrentSpeed = 0f;
        (_behaviour as IDisposable)?.Dispose();
        _behaviour = CreateBehaviour(state);
    }

    public void Attack(Transform target)
    {
        AttackTarget = target;
        ChangeState(AICharacterState.Fight);
    }

    private AIBehaviour CreateBehaviour(AICharacterState state)
    {
        switch (state)
        {
            case AICharacterState.WalkingOnSideWalk:
                return new WalkingOnSideWalkAIBehaviour(this);
            case AICharacterState.Follow:
            case AICharacterState.FollowRun:
                return new FollowTargetAIBehaviour(this);
            case AICharacterState.FollowRunning:
                return new FollowTargetAIBehaviourRunning(this);
            case AICharacterState.CriminalNeutral:
                return new CriminalNeutralStateAIBehaviour(this);
            case AICharacterState.Fight:
                return new TacticFightStateAIBehaviour(this);
            case AICharacterState.DrivingByRoads:
                return new DrivingByRoadsAIBehaviour(this);
            default:
                return new NothingBehaviour(this);
        }
    }

    private void OnDestroy()
    {
        (_behaviour as IDisposable)?.Dispose();
    }

    private void FixedUpdate()
    {
        _behaviour?.OnFixedUpdate();
        Vector3 toFollowPoint = FollowPoint - transform.position;
        toFollowPoint.y = 0f;
        // Stands once the next step would reach the point, so it never steps past it.
        if (toFollowPoint.magnitude > CurrentSpeed * Time.fixedDeltaTime)
        {
            TPC.Move(toFollowPoint.normalized * CurrentSpeed);
        }
        else
        {
            TPC.Move(Vector3.zero);
        }
    }
}
