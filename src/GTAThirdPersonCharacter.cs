using UnityEngine;

/// <summary>
/// The character's body: it moves on foot, turns, strikes, takes stuns and sits in cars.
/// </summary>
public class GTAThirdPersonCharacter : MonoBehaviour
{
    private const float StrikeTime = 0.5f;
    private const float StunTime = 2f;
    private const float ResivingDamageTime = 0.3f;
    private const float BaseDamage = 10f;
    private const float TurnSpeed = 180f;

    public CharacterFraction characterFraction = CharacterFraction.StandartNPC;
    public SitInCarController SitInCarController;
    public TPCState TPCState;
    public bool melleAttackInProgress;

    private float _strikeEndTime;

    /// <summary>
    /// Sets the velocity to move, in units per second, and faces that way; on foot only, and not
    /// while stunned.
    /// </summary>
    public void Move(Vector3 move, bool crouch = false, bool jump = false)
    {
        if (SitInCarController != null || TPCState is StunState)
        {
            return;
        }
        GetComponent<Rigidbody>().velocity = move;
        if (move.magnitude > 0f)
        {
            transform.forward = move;
        }
    }

    /// <summary>
    /// Turns about the vertical axis, at TurnSpeed degrees a second for a turn of 1.
    /// </summary>
    public void Rotate(float turn)
    {
        transform.Rotate(0f, turn * TurnSpeed * Time.fixedDeltaTime, 0f);
    }

    public void MeleeAttack(float damageMultiplier, Transform target, bool superAttack = false)
    {
        melleAttackInProgress = true;
        _strikeEndTime = Time.time + StrikeTime;
        GTAThirdPersonCharacter targetCharacter = target.GetComponent<GTAThirdPersonCharacter>();
        if (superAttack && targetCharacter)
        {
            targetCharacter.GetComponent<Rigidbody>().velocity = Vector3.zero;
            targetCharacter.TPCState = new StunState(Time.time + StunTime);
        }
        CharLife targetLife = target.GetComponent<CharLife>();
        if (targetLife)
        {
            targetLife.TakeDamage(BaseDamage * damageMultiplier, gameObject);
        }
    }

    public bool IsResivingDamage()
    {
        return Time.time < GetComponent<CharLife>().LastDamageTime + ResivingDamageTime;
    }

    /// <summary>
    /// Takes the driver's seat when it is free and rides there as a child of the seat.
    /// </summary>
    public void SitInCar(Transform car)
    {
        CarSeatsSystem seats = car.GetComponentInChildren<CarSeatsSystem>();
        if (seats.HumanDriver)
        {
            return;
        }
        seats.HumanDriver = this;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        transform.SetParent(seats.DriverSeatPlace);
        transform.localPosition = Vector3.zero;
        SitInCarController = new SitInCarController(car.GetComponent<GTAVehicleAdapter>(), seats);
    }

    private void FixedUpdate()
    {
        if (melleAttackInProgress && Time.time >= _strikeEndTime)
        {
            melleAttackInProgress = false;
        }
        if (TPCState is StunState stun && Time.time >= stun.EndTime)
        {
            TPCState = null;
        }
    }
}
