using System;
using UnityEngine;

/// <summary>
/// Drives the car's Rigidbody from the axes each step: throttle speeds it up along its forward,
/// brake slows it to a stop, and steering turns it in proportion to its forward speed.
/// </summary>
public class GTAVehicleAdapter : MonoBehaviour
{
    public float Acceleration = 5f;
    public float BrakeDeceleration = 10f;
    public float TurnPerUnitOfSpeed = 30f;

    public float HorizontalAxis;
    public float VerticalAxis;
    public float BrakeAxis;

    private void FixedUpdate()
    {
        Rigidbody body = GetComponent<Rigidbody>();
        float speed = transform.InverseTransformVector(body.velocity).z + VerticalAxis * Acceleration * Time.fixedDeltaTime;
        speed = Math.Sign(speed) * Math.Max(0f, Math.Abs(speed) - BrakeAxis * BrakeDeceleration * Time.fixedDeltaTime);
        transform.Rotate(0f, HorizontalAxis * speed * TurnPerUnitOfSpeed * Time.fixedDeltaTime, 0f);
        body.velocity = transform.forward * speed;
    }
}
