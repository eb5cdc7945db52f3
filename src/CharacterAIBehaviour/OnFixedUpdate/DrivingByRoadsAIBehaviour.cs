/*
 * Steers the car an NPC sits in along road paths from StaticDrivingByRoadsPathBuilder, by writing
 * the vehicle's horizontal, vertical and brake axes on each fixed update. When no path is active,
 * it requests one toward a random target ahead of the car, and retries toward a target behind if
 * that path ends within 30 units. It then follows the path's points in turn. Throttle and braking
 * depend on how long the car needs to reach the next point at its current speed. A raycast scan in
 * front of the car, rerun at most every 0.5 s, makes the car swerve, slow or stop for obstacles.
 * With no path, it only brings the car to rest.
 */
using UnityEngine;
using UnityEngine.AI;

namespace CharacterAIBehaviour.OnFixedUpdate
{
    public class DrivingByRoadsAIBehaviour : AIBehaviour
    {
        private Transform _carTransform;
        private Rigidbody _carRigidbody;
        private GTAVehicleAdapter _vehicle;
        private Transform _currentWayPoint;
        /// <summary>
        /// Local z of the driver seat; obstacle rays start this far along the car's forward axis.
        /// </summary>
        private float _driverSitPlaceOffsetByZ;

        private float _nextDetectOstacleTime;
        private const float _obstacleDetectInterval = 0.5f;

        /// <summary>
        /// currentPathProgress is the index of the point being driven to, or -1 when a new path
        /// must be built.
        /// </summary>
        private Vector3[] currentPath = new Vector3[0];
        private int currentPathProgress = -1;

        /// <summary>
        /// Last result of DynamicDetectObstacle, kept between scans; NegativeInfinity means the
        /// lanes ahead are clear.
        /// </summary>
        private float _ostacleDetected = float.NegativeInfinity;

        public DrivingByRoadsAIBehaviour(AICharacter character) : base(character)
        {
        }

        public override void OnFixedUpdate()
        {
            if (_characterController.SitInCarController == null)
            {
                return;
            }
            if (_characterController.SitInCarController.Vehicle == null)
            {
                return;
            }
            // Switching to a different vehicle refreshes the cached car data, but currentPath and
            // currentPathProgress are kept.
            if (_characterController.SitInCarController.Vehicle != _vehicle)
            {
                _vehicle = _characterController.SitInCarController.Vehicle;
                _carTransform = _vehicle.transform;
                _carRigidbody = _vehicle.GetComponent<Rigidbody>();
                _currentWayPoint = null;
                _driverSitPlaceOffsetByZ = _characterController.SitInCarController.CurrentCar.DriverSeatPlace.localPosition.z;
            }

            if (currentPathProgress < 0)
            {
                StaticDrivingByRoadsPathBuilder.CalculatePathByRoads(_carTransform, StaticDrivingByRoadsPathBuilder.GetRandomTargetPosition(_carTransform.position, _carTransform.forward), out currentPath);
                // A path toward the forward target that ends less than 30 units away is replaced
                // by one toward a target behind the car.
                if (currentPath.Length > 0 && Vector3.Distance(currentPath[currentPath.Length - 1], _carTransform.position) < 30)
                {
                    StaticDrivingByRoadsPathBuilder.CalculatePathByRoads(_carTransform, StaticDrivingByRoadsPathBuilder.GetRandomTargetPosition(_carTransform.position, -_carTransform.forward), out currentPath);
                }
                // An empty path leaves progress at -1, so this update only brakes and the next
                // update tries to plan again.
                if (currentPath.Length > 0)
                {
                    currentPathProgress = 0;
                }
            }

            // At most one point is passed per update. Passing the last point sets progress back to
            // -1, and the next update plans a new route.
            if (currentPathProgress >= 0 && Vector3.Distance(_carTransform.position, currentPath[currentPathProgress]) < 4f)
            {
                currentPathProgress++;
                if (currentPathProgress >= currentPath.Length)
                {
                    currentPathProgress = -1;
                }
            }

            Vector3 localVelocity = _carTransform.InverseTransformVector(_carRigidbody.velocity);
            Vector3 targetPosition;

            // No path: wheels straight, throttle if rolling backward faster than 0.5, brake if
            // moving forward faster than 0.5, so the car settles near standstill.
            if (currentPathProgress < 0)
            {
                targetPosition = _carTransform.position;
                _vehicle.HorizontalAxis = 0f;
                if (localVelocity.z < -0.5f)
                {
                    _vehicle.VerticalAxis = 1f;
                }
                else
                {
                    _vehicle.VerticalAxis = 0f;
                }
                if (localVelocity.z > 0.5f)
                {
                    _vehicle.BrakeAxis = 1f;
                }
                else
                {
                    _vehicle.BrakeAxis = 0f;
                }
                return;
            }

            targetPosition = currentPath[currentPathProgress];

            Vector3 targetDir = _carTransform.InverseTransformPoint(targetPosition);
            // Steering is the sideways part of the unit direction to the point, between -1 and 1;
            // it grows the further the point lies to the side.
            float newHorizontalAxis = targetDir.normalized.x;

            float newVerticalAxis = 0f;
            float newBrakeAxis = 0f;

            if (targetDir.z > 0f)
            {
                // distanseQualifier approximates the seconds needed to reach the point. For
                // example, 20 units ahead at 10 units/s gives 2, so there is neither throttle nor
                // brake. Above 5 it accelerates, and below 1 it brakes. When the car is standing
                // or reversing, the value stays 100, which means full throttle.
                float distanseQualifier = 100;
                if (localVelocity.z > 0f)
                {
                    distanseQualifier = targetDir.z / localVelocity.z;
                }
                if (distanseQualifier > 5)
                {
                    newVerticalAxis = 1f;
                }
                if (distanseQualifier < 1)
                {
                    newBrakeAxis = 1;
                }

                // Looks twice the forward speed ahead; DynamicDetectObstacle clamps this to
                // between 2.5 and 100 units.
                DynamicDetectObstacle(localVelocity.z * 2);

                if (_ostacleDetected > float.NegativeInfinity)
                {
                    // A finite value means a static hit in one lane. Below 2 units/s the car
                    // creeps on, otherwise it brakes. Below 4 units/s it steers fully to -1 when
                    // the value is positive and to +1 otherwise; at higher speeds it holds the
                    // wheel straight.
                    if (_ostacleDetected >= -1 && _ostacleDetected <= 1)
                    {
                        if (localVelocity.z > 2)
                        {
                            newBrakeAxis = 1;
                            newVerticalAxis = 0;
                        }
                        else
                        {
                            newVerticalAxis = 1;
                            newBrakeAxis = 0;
                        }
                        if (localVelocity.z < 4)
                        {
                            if (_ostacleDetected > 0)
                            {
                                newHorizontalAxis = -1f;
                            }
                            else
                            {
                                newHorizontalAxis = 1f;
                            }
                        }
                        else
                        {
                            newHorizontalAxis = 0;
                        }

                    }
                    else
                    {
                        // PositiveInfinity, meaning a hit on something whose root has a Rigidbody:
                        // release the throttle and brake until forward speed drops to 0.5.
                        newVerticalAxis = 0;
                        if (localVelocity.z > 0.5f)
                        {
                            newBrakeAxis = 1;
                        }
                        else
                        {
                            newBrakeAxis = 0;
                        }
                    }
                }
            }
            else
            {
                // The point lies behind the car, so the car brakes without throttle; the steering
                // value still applies.
                newVerticalAxis = 0f;
                newBrakeAxis = 1f;
            }
            // Steering is inverted while rolling backward, because a reversing car turns the
            // opposite way for the same wheel input.
            if (localVelocity.z < 0)
            {
                newHorizontalAxis *= -1;
            }

            _vehicle.HorizontalAxis = newHorizontalAxis;
            _vehicle.VerticalAxis = newVerticalAxis;
            _vehicle.BrakeAxis = newBrakeAxis;
        }

        /// <summary>
        /// Casts six rays at lane offsets 1.25 to -1.25, 0.5 apart, from the driver seat.
        /// Result: negative infinity means nothing was hit; positive infinity means a rigidbody was
        /// hit; otherwise it is the previous lane's offset divided by 1.25, and 1 if the very first
        /// ray hits something static. Scans run at most every 0.5 s.
        /// </summary>
        private float DynamicDetectObstacle(float distanse)
        {
            // Between scans, the cached result is returned unchanged.
            if (Time.time < _nextDetectOstacleTime)
            {
                return _ostacleDetected;
            }
            distanse = Mathf.Clamp(distanse, 2.5f, 100f);
            // Starts at 1, which is the value returned when the very first ray, at offset 1.25,
            // hits something static.
            _ostacleDetected = 1;

            _nextDetectOstacleTime = Time.time + _obstacleDetectInterval;
            for (float i = 1.25f; i >= -1.25; i -= 0.5f)
            {
                Vector3 origin = _carTransform.position + _carTransform.up + _carTransform.forward * _driverSitPlaceOffsetByZ + _carTransform.right * i;
                Debug.DrawLine(origin, origin + _carTransform.forward * distanse, Color.white, _obstacleDetectInterval);
                RaycastHit[] hits = Physics.RaycastAll(origin, _carTransform.forward, distanse);
                foreach (RaycastHit hit in hits)
                {
                    // Hits on the car's own colliders are skipped. The first hit on anything else
                    // ends the scan.
                    if (hit.transform.root != _carTransform)
                    {
                        if (hit.transform.root.GetComponent<Rigidbody>())
                        {
                            _ostacleDetected = float.PositiveInfinity;
                        }
                        return _ostacleDetected;
                    }
                }
                // The lane is clear, so its offset is stored scaled, for example 0.75 becomes 0.6.
                // The next lane returns this value if it is blocked.
                _ostacleDetected = i / 1.25f;
            }
            _ostacleDetected = float.NegativeInfinity;
            return _ostacleDetected;
        }

    }
}
