using UnityEngine;

/// <summary>
/// The seats of a car: who drives it, and where the driver sits.
/// </summary>
public class CarSeatsSystem : MonoBehaviour
{
    public GTAThirdPersonCharacter HumanDriver;
    public Transform DriverSeatPlace;
}
