using UnityEngine;

namespace CharacterAIBehaviour.OnFixedUpdate
{
    /// <summary>
    /// Criminal that walks the sidewalk, goes after the player within 30 units, and every 10 s
    /// either heads for an empty car or attacks the nearest standard NPC.
    /// </summary>
    public class CriminalNeutralStateAIBehaviour : AIBehaviour
    {
        private Transform _carForSit;
        private CarSeatsSystem _carForSitSeatSystem;
        private AIBehaviour _aiForWalking;
        private float _searchTime;
        private float _searchIntervalTime = 10f;
        private const float _radius = 30f;
        private GameObject _player;
        private float _searchPlayerTime;

        private float _searchPlayerIntervalTime = 0.2f;


        public CriminalNeutralStateAIBehaviour(AICharacter character) : base(character)
        {
            _searchTime = Time.time + _searchIntervalTime;
            _aiForWalking = new WalkingOnSideWalkAIBehaviour(_characterAI);
        }

        public override void OnFixedUpdate()
        {
            if (Time.time > _searchPlayerTime)
            {
                _searchPlayerTime = Time.time + _searchPlayerIntervalTime;
                SearchPlayer();
            }

            if (_characterController.SitInCarController != null)
            {
                return;
            }

            if (_carForSit)
            {
                // Gives up the car once someone else is driving it.
                if (_carForSitSeatSystem.HumanDriver)
                {
                    _carForSit = null;
                    return;
                }
                if (Vector3.Distance(_carForSit.position, _transform.position) > 8)
                {
                    _characterAI.FollowPoint = _carForSit.position;
                    _characterAI.CurrentSpeed = _characterAI.runSpeed;
                }
                else
                {
                    _characterController.SitInCar(_carForSit);
                }
            }
            else
            {
                _aiForWalking.OnFixedUpdate();
                if (Time.time > _searchTime)
                {
                    _searchTime = Time.time + _searchIntervalTime;
                    // The car search happens on half of the rolls; when it fails or is skipped,
                    // the criminal looks for someone to attack instead.
                    if (Random.value > 0.5f)
                    {
                        _carForSit = SearchEmptyCar();
                        if (_carForSit)
                        {
                            _carForSitSeatSystem = _carForSit.GetComponentInChildren<CarSeatsSystem>();
                            return;
                        }
                    }
                    SearchTargetForAttack();
                }
            }
        }

        private void SearchPlayer()
        {
            if (_player == null)
            {
                _player = GameObject.FindWithTag("Player");
                return;
            }
            if (Vector3.Distance(_transform.position, _player.transform.position) < _radius)
            {
                _characterAI.Attack(_player.transform);
                // The red map marker is added only once.
                if (_transform.GetComponent<IndicateObjOnMap>() == null)
                {
                    IndicateObjOnMap com = _transform.gameObject.AddComponent<IndicateObjOnMap>();
                    com.Color = Color.red;
                    com.Scale = Vector3.one * 0.3f;
                }
            }
        }

        private void SearchTargetForAttack()
        {
            Transform closerEnemy = null;
            bool _hasRangedWeapon = HasRangedWeapon();
            foreach (GTAThirdPersonCharacter targetController in MonoBehaviour.FindObjectsOfType<GTAThirdPersonCharacter>())
            {
                float _distance;

                _distance = Vector3.Distance(_transform.position, targetController.transform.position);
                if (_distance > _radius || targetController.characterFraction != CharacterFraction.StandartNPC)
                {
                    continue;
                }
                // Targets in cars are skipped unless this criminal has a ranged weapon with
                // bullets.
                if (targetController.SitInCarController != null && !_hasRangedWeapon)
                {
                    continue;
                }
                if (closerEnemy == null)
                {
                    closerEnemy = targetController.transform;
                }
                else
                {
                    if (_distance < Vector3.Distance(_transform.position, closerEnemy.position))
                    {
                        closerEnemy = targetController.transform;
                    }
                }
            }
            if (closerEnemy)
            {
                _characterAI.Attack(closerEnemy);
                if (_transform.GetComponent<IndicateObjOnMap>() == null)
                {
                    IndicateObjOnMap com = _transform.gameObject.AddComponent<IndicateObjOnMap>();
                    com.Color = Color.red;
                    com.Scale = Vector3.one * 0.3f;
                }
            }
        }

        /// <summary>
        /// True when any of automatic, shotgun, pistol or rocketgun is held and has bullets.
        /// </summary>
        private bool HasRangedWeapon()
        {
            Inventory _inventar = _transform.GetComponent<Inventory>();
            Weapon.WeaponID _curWeapon = Weapon.WeaponID.noWeapon;
            if (_curWeapon == Weapon.WeaponID.noWeapon)
                _curWeapon = CheckWeapon(Weapon.WeaponID.automatic, _inventar);
            if (_curWeapon == Weapon.WeaponID.noWeapon)
                _curWeapon = CheckWeapon(Weapon.WeaponID.shotgun, _inventar);
            if (_curWeapon == Weapon.WeaponID.noWeapon)
                _curWeapon = CheckWeapon(Weapon.WeaponID.pistol, _inventar);
            if (_curWeapon == Weapon.WeaponID.noWeapon)
                _curWeapon = CheckWeapon(Weapon.WeaponID.rocketgun, _inventar);
            if (_curWeapon != Weapon.WeaponID.noWeapon)
            {
                return true;
            }
            return false;
        }

        private Weapon.WeaponID CheckWeapon(Weapon.WeaponID weapon, Inventory _inventar)
        {
            if (_inventar.HasWeapon(weapon) && _inventar.BulletsCount(weapon) > 0)
                return weapon;
            else
                return Weapon.WeaponID.noWeapon;
        }

        /// <summary>
        /// Returns the first driverless car within 30 units, not the nearest one.
        /// </summary>
        private Transform SearchEmptyCar()
        {
            CarSeatsSystem[] cars = MonoBehaviour.FindObjectsOfType<CarSeatsSystem>();
            foreach (CarSeatsSystem car in cars)
            {
                if (car.HumanDriver != null)
                {
                    continue;
                }
                if (Vector3.Distance(_transform.position, car.transform.position) < _radius)
                {
                    return car.transform.root;
                }
            }
            return null;
        }
    }
}
