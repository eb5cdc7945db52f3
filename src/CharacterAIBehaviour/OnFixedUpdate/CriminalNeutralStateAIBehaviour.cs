/*
 * Drives a criminal NPC outside of fights. Every 0.2 s it checks whether the player is within 30
 * units and, if so, attacks them; otherwise it walks the sidewalk through a
 * WalkingOnSideWalkAIBehaviour. Every 10 s, with a 50% chance, it picks a nearby car without a
 * human driver, then runs to it and gets in. When no car is picked, it attacks the nearest
 * StandartNPC within 30 units. Any attack adds a red map marker to the NPC once. While the NPC
 * sits in a car, only the player check runs.
 */
using UnityEngine;

namespace CharacterAIBehaviour.OnFixedUpdate
{
    public class CriminalNeutralStateAIBehaviour : AIBehaviour
    {
        /// <summary>
        /// Root transform of the car chosen to enter; null while walking.
        /// </summary>
        private Transform _carForSit;
        private CarSeatsSystem _carForSitSeatSystem;
        private AIBehaviour _aiForWalking;
        /// <summary>
        /// Time.time at which the next car or target search may run; the constructor sets it 10 s
        /// after creation.
        /// </summary>
        private float _searchTime;
        private float _searchIntervalTime = 10f;
        private const float _radius = 30f;
        private GameObject _player;
        /// <summary>
        /// Starts at 0, so the first fixed update runs SearchPlayer at once.
        /// </summary>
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

            // Once seated in a car nothing below runs; only the player check above keeps going.
            if (_characterController.SitInCarController != null)
            {
                return;
            }

            if (_carForSit)
            {
                // Gives up on the car if a human has taken the driver seat meanwhile; the next
                // update falls back to walking.
                if (_carForSitSeatSystem.HumanDriver)
                {
                    _carForSit = null;
                    return;
                }
                // Farther than 8 units, it runs toward the car's current position. Within 8 units,
                // SitInCar is called on each update until SitInCarController is set.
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
                    // Half of the searches try a car first. A successful pick returns early, so no
                    // attack target is sought that time.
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
            // The first call only looks the player up by tag; the distance check happens on the
            // next call, 0.2 s later.
            if (_player == null)
            {
                _player = GameObject.FindWithTag("Player");
                return;
            }
            if (Vector3.Distance(_transform.position, _player.transform.position) < _radius)
            {
                _characterAI.Attack(_player.transform);
                // The red marker is added only once; later attacks find the existing component.
                if (_transform.GetComponent<IndicateObjOnMap>() == null)
                {
                    IndicateObjOnMap com = _transform.gameObject.AddComponent<IndicateObjOnMap>();
                    com.Color = Color.red;
                    com.Scale = Vector3.one * 0.3f;
                }
            }
        }

        /// <summary>
        /// Scans every GTAThirdPersonCharacter in the scene. Only StandartNPC characters within 30
        /// units count, and those seated in a car count only when this NPC has a ranged weapon with
        /// bullets. The nearest one wins, and on a tie the first one found is kept.
        /// </summary>
        private void SearchTargetForAttack()
        {
            Transform closerEnemy = null;
            bool hasRangedWeapon = HasRangedWeapon();
            foreach (GTAThirdPersonCharacter targetController in MonoBehaviour.FindObjectsOfType<GTAThirdPersonCharacter>())
            {
                float distance = Vector3.Distance(_transform.position, targetController.transform.position);
                if (distance > _radius || targetController.characterFraction != CharacterFraction.StandartNPC)
                {
                    continue;
                }
                if (targetController.SitInCarController != null && !hasRangedWeapon)
                {
                    continue;
                }
                if (closerEnemy == null)
                {
                    closerEnemy = targetController.transform;
                }
                else
                {
                    if (distance < Vector3.Distance(_transform.position, closerEnemy.position))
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
        /// Checks automatic, shotgun, pistol and rocketgun in that order and skips the rest once
        /// one is both held and loaded; returns true if any was found.
        /// </summary>
        private bool HasRangedWeapon()
        {
            Inventory inventory = _transform.GetComponent<Inventory>();
            Weapon.WeaponID currentWeapon = Weapon.WeaponID.noWeapon;
            if (currentWeapon == Weapon.WeaponID.noWeapon)
                currentWeapon = CheckWeapon(Weapon.WeaponID.automatic, inventory);
            if (currentWeapon == Weapon.WeaponID.noWeapon)
                currentWeapon = CheckWeapon(Weapon.WeaponID.shotgun, inventory);
            if (currentWeapon == Weapon.WeaponID.noWeapon)
                currentWeapon = CheckWeapon(Weapon.WeaponID.pistol, inventory);
            if (currentWeapon == Weapon.WeaponID.noWeapon)
                currentWeapon = CheckWeapon(Weapon.WeaponID.rocketgun, inventory);
            if (currentWeapon != Weapon.WeaponID.noWeapon)
            {
                return true;
            }
            return false;
        }

        private Weapon.WeaponID CheckWeapon(Weapon.WeaponID weapon, Inventory inventory)
        {
            if (inventory.HasWeapon(weapon) && inventory.BulletsCount(weapon) > 0)
                return weapon;
            else
                return Weapon.WeaponID.noWeapon;
        }

        /// <summary>
        /// Returns the root of the first car, in FindObjectsOfType order, that has no human driver
        /// and lies within 30 units. This is not necessarily the nearest car. Returns null if none
        /// qualifies.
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
                    // The root is returned so the caller's GetComponentInChildren finds the
                    // CarSeatsSystem from the top of the car's hierarchy.
                    return car.transform.root;
                }
            }
            return null;
        }
    }
}
