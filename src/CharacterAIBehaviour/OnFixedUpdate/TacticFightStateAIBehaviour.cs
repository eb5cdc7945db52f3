/*
 * Runs an NPC's melee fight as a state machine stepped on each fixed update. FightningController
 * supplies each enemy's fighting point and decides whose turn it is. The NPC runs to its point
 * (Reposition), then waits there facing the target (Idle). When the controller allows, it winds up
 * (PrepareToAttack), strikes, and waits in Attack until the strike ends, then repositions. A stun
 * sends the NPC back to Reposition, and damage to it drops it to Idle. The constructor subscribes
 * to NPCEventMaster's damage event, so Dispose is needed to unsubscribe and to leave the
 * controller.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

namespace CharacterAIBehaviour.OnFixedUpdate
{
    public class TacticFightStateAIBehaviour : AIBehaviour, System.IDisposable
    {
        public enum TacticFightAIState
        {
            Reposition,
            Idle,
            PrepareToAttack,
            GoToTarget,
            Attack,
        }

		/// <summary>
		/// Refreshed from FightningController on every fixed update before the current state runs.
		/// </summary>
		private Vector3 _fightingPoint;

        private Animator _animator;
        private TacticFightAIState _state;
        private float _attackTime = 1.0f;
        private float _preparingAttackTimer;
        private float _idleTimer;
        private float _attackTimer;

		/// <summary>
		/// Counts unscaled time up to 0.5 s. While it is below that, Reposition returns early and
		/// keeps the previous FollowPoint. It starts at 0 and is reset after each dodge, so a dodge
		/// target holds for about 0.5 s.
		/// </summary>
		private float _obstacleDetectTimer;
        private const float _obstacleDetectInterval = 0.5f;

		/// <summary>
		/// Chooses the dodge direction: 0 is right, 1 is left, 2 is back. It is rerolled after each
		/// second of unscaled time spent checking.
		/// </summary>
		int directionRandom;
		private float _directionTimer;
		private const float _directionChangeInterval = 1f;

		public TacticFightStateAIBehaviour(AICharacter character) : base(character)
        {
            _animator = character.GetComponent<Animator>();
            // stateProgress is reset here; PrepareToAttack later fills it from 0 toward 1.
            _characterAI.stateProgress = 0;
            NPCEventMaster.Instance.OnNPCDamaged += OnNpcDamaged;
        }

        public TacticFightAIState State { get { return _state; } }

        private float IdleTime { get { return _characterAI.FightIdleTime; } }
        private bool IsStunned
        {
            get
            {
                return _characterController.TPCState is StunState;
            }
        }
        private float PreparingMeleeAttackTime
        {
            get
            {
                return _characterAI.PreperingMeleeAttackTime;
            }
        }

        /// <summary>
        /// Removes the handler and leaves the FightningController; the owner calls it when it
        /// replaces this behaviour or is destroyed.
        /// </summary>
        public void Dispose()
        {
            if (NPCEventMaster.Instance)
            {
                NPCEventMaster.Instance.OnNPCDamaged -= OnNpcDamaged;
            }
            if (FightningController.Instance)
            {
                FightningController.Instance.RemoveEnemy(_characterController);
            }
        }

        private void OnNpcDamaged(CharLife charLife, GameObject gameObject, float damage)
        {
            // Unity null checks skip the handler once the character or its CharLife is gone. Only
            // damage to this NPC's own CharLife interrupts it.
            if (!_characterController)
                return;
            if (!_characterController.GetComponent<CharLife>())
                return;
            if (charLife == _characterController.GetComponent<CharLife>())
            {
                ChangeState(TacticFightAIState.Idle);
                _animator.SetBool("Attack", false);
            }
        }

        public override void OnFixedUpdate()
        {
            _fightingPoint = GetFightingPoint();
            // A stunned NPC is forced back to Reposition on every update, so it starts the cycle
            // over once the stun ends.
            if (!IsStunned)
            {
                UpdateState(_state);
            }
            else
            {
                ResetState();
            }
			// Draws a one-unit ray from chest height along the facing direction; it is visible
			// only in the Scene view.
			Ray ray = new Ray (_transform.position + Vector3.up, _transform.forward); //check front
			Debug.DrawRay (ray.origin, ray.direction, Color.red);
        }

        private void UpdateState(TacticFightAIState state)
        {
            switch (state)
            {
                case TacticFightAIState.Reposition:
					_animator.SetBool("SwitchToFight", false);
                    // Coming within 0.5 of the point switches to Idle, and Idle returns to
                    // Reposition only beyond 1.5. The 1-unit band keeps the NPC from flickering
                    // between the two states.
                    if (Vector3.Distance(_characterAI.transform.position, _fightingPoint) > 0.5f)
                    {
						if (_obstacleDetectTimer < _obstacleDetectInterval) {
						_obstacleDetectTimer += Time.unscaledDeltaTime;
							return;
						}
						if (_directionTimer < _directionChangeInterval) {
							_directionTimer += Time.unscaledDeltaTime;
						} else {
							directionRandom = Random.Range (0, 3);
							_directionTimer = 0f;
						}

						// An obstacle is any hit within 0.5 units ahead on another object whose
						// root has a Rigidbody, excluding colliders tagged Player.
						RaycastHit[] hits = Physics.RaycastAll (_transform.position + Vector3.up, _transform.forward, 0.5f); //check front
						bool isObstacle = false;
						foreach (RaycastHit hit in hits)
						if (hit.transform.root != _transform
						    && !hit.transform.CompareTag ("Player") 
						    && null != hit.transform.root.GetComponent<Rigidbody>()) 
						{
							isObstacle = true;
						}
						
						if (isObstacle) {
							Vector3 direction;
							switch (directionRandom) {
							case 0:
								direction = _transform.right;
								break;
							case 1:
								direction = -_transform.right;
								break;
							default:
								direction = -_transform.forward;
								break;
							}
							// Instead of pushing into the obstacle, the NPC aims 10 units to the
							// side or back; resetting the timer keeps this target for 0.5 s before
							// the next check.
							_characterAI.FollowPoint = _transform.position + direction * 10f;
							_obstacleDetectTimer = 0;
						} else {
							_characterAI.FollowPoint = _fightingPoint;
						}

                        _characterAI.CurrentSpeed = _characterAI.runSpeed;
                    }
                    else
                    {
                        ChangeState(TacticFightAIState.Idle);
                    }
                    break;

                case TacticFightAIState.Idle:
                    if (Vector3.Distance(_characterAI.transform.position, _fightingPoint) > 1.5f)
                    {
                        ChangeState(TacticFightAIState.Reposition);
                        break;
                    }
                    _characterController.Rotate(TurnToFightingTarget(_characterAI.AttackTarget));
                    _characterController.Move(Vector3.zero, false, false);
					_animator.SetBool("SwitchToFight", true);

					// After FightIdleTime of waiting, the NPC asks for a turn. If refused,
					// ChangeState(Idle) restarts the idle timer, so the next request comes a full
					// FightIdleTime later.
					if (_idleTimer < IdleTime)
                    {
                        _idleTimer += Time.fixedDeltaTime;
                    }
                    else if (CanAttackByFightingController())
                    {
                        ChangeState(TacticFightAIState.PrepareToAttack);
                    }
                    else
                    {
                        ChangeState(TacticFightAIState.Idle);
                    }
                    break;

                case TacticFightAIState.PrepareToAttack:
                    _characterController.Rotate(TurnToFightingTarget(_characterAI.AttackTarget));
                    _characterController.Move(Vector3.zero, false, false);

                    // For example, 0.25 s into a 1 s wind-up gives stateProgress 0.25. Taking
                    // damage restarts the wind-up and clears PreperingMeleeAttackNow, while the
                    // state stays PrepareToAttack.
                    if (_preparingAttackTimer < PreparingMeleeAttackTime) // waiting to attack target
                    {
                        _preparingAttackTimer += Time.fixedDeltaTime;
                        _characterAI.stateProgress = (_preparingAttackTimer / PreparingMeleeAttackTime);
                        if (_characterAI.TPC.IsResivingDamage())
                        {
                            _preparingAttackTimer = 0;
                            _characterAI.PreperingMeleeAttackNow = false;
                        }
                    }
                    else
                    {
                        // With a SuperAttackProbability of 0.2, about one attack in five is a
                        // super attack.
                        if (Random.Range(0.0f, 1.0f) < _characterAI.SuperAttackProbability)
                        {
                            //superAttack
                            _characterController.MeleeAttack(_characterAI.DamageMultiplier, _characterAI.AttackTarget, true);
                        }
                        else
                        {
                            //normalAttack
                            _characterController.MeleeAttack(_characterAI.DamageMultiplier, _characterAI.AttackTarget);
                        }
                        ChangeState(TacticFightAIState.Attack);
                        break;
                    }
                    break;

                case TacticFightAIState.GoToTarget:
					_animator.SetBool("SwitchToFight", false);
                    _characterController.Rotate(TurnToFightingTarget(_characterAI.AttackTarget));
                    // Runs at AttackTarget and switches to Attack within 1.5 units.
                    if (Vector3.Distance(_characterAI.transform.position, _characterAI.AttackTarget.position) > 1.5f)
                    {
						RaycastHit[] hits = Physics.RaycastAll (_transform.position + Vector3.up, _transform.forward, 0.5f); //check front
						bool isObstacle = false;
						foreach (RaycastHit hit in hits)
						if (hit.transform.root != _transform
						    && !hit.transform.CompareTag ("Player") 
						    && null != hit.transform.root.GetComponent<Rigidbody>()) 
						{
							isObstacle = true;
						}

						if (isObstacle) {
							_characterAI.FollowPoint = _transform.position - new Vector3(_fightingPoint.y * 2 , 0.5f, _fightingPoint.x * 2);
							
						} else {
							_characterAI.FollowPoint = _characterAI.AttackTarget.position;
						}

                        _characterAI.CurrentSpeed = _characterAI.runSpeed;
                    }
                    else
                    {
                        ChangeState(TacticFightAIState.Attack);
                    }
                    break;

                case TacticFightAIState.Attack:
                    // Attack lasts until the controller's melee flag clears, then the cycle
                    // restarts at Reposition.
                    if (!_characterController.melleAttackInProgress)
                    {
                        ResetState();
                    }
                    break;
            }
        }

        public void ResetState()
        {
            ChangeState(TacticFightAIState.Reposition);
        }

        /// <summary>
        /// Grants a turn only when CountAttackingEnemies is zero, and only if this NPC is the
        /// controller's CurrentEnemy or the CurrentEnemy is currently receiving damage.
        /// </summary>
        private bool CanAttackByFightingController()
        {
            if (FightningController.Instance.CurrentEnemy == _characterController)
            {
                if (FightningController.Instance.CountAttackingEnemies() == 0)
                {
                    return true;
                }
            }
            else
            {
                if (FightningController.Instance.CurrentEnemy.IsResivingDamage())
                {
                    if (FightningController.Instance.CountAttackingEnemies() == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Entering a state resets that state's timers and the AI's PreperingMeleeAttackNow and
        /// stateProgress values. Re-entering Idle from Idle also restarts the idle wait.
        /// </summary>
        private void ChangeState(TacticFightAIState state)
        {
            _state = state;
            switch (state)
            {
                case TacticFightAIState.Reposition:
                    _characterAI.PreperingMeleeAttackNow = false;
                    _characterAI.stateProgress = 0;
                    break;

                case TacticFightAIState.Idle:
                    _characterAI.PreperingMeleeAttackNow = false;
                    _idleTimer = 0;
                    break;
                case TacticFightAIState.PrepareToAttack:
                    _preparingAttackTimer = 0;
                    _characterAI.stateProgress = 0;
                    _characterAI.PreperingMeleeAttackNow = true;
                    break;
                case TacticFightAIState.GoToTarget:
                    break;
                case TacticFightAIState.Attack:
                    _attackTimer = 0;
                    break;
            }
        }

        /// <summary>
        /// Returns a turn amount for Rotate. When the target is ahead, it is the normalized
        /// sideways offset; for example, a target 45° to the right gives about 0.71. A target
        /// behind gives +5 or -5 to turn hard toward its side.
        /// </summary>
        private float TurnToFightingTarget(Transform target)
        {
            Vector3 targetDir = _transform.InverseTransformPoint(target.position).normalized;
            if (targetDir.z > 0.0f)
                return targetDir.x;
            if (targetDir.x > 0.0f)
                return 5.0f;
            return -5.0f;
        }

		/// <summary>
		/// Asks FightningController for the point assigned to this character; OnFixedUpdate calls
		/// it on every update.
		/// </summary>
		public Vector3 GetFightingPoint()
		{
			return FightningController.Instance.GetEnemyPoint(_characterController);
		}
    }
}
