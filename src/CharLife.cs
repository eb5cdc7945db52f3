/*
 * Holds a character's health and the time of its last hit, and reports each hit through
 * NPCEventMaster.Instance, which must already exist.
 */
using UnityEngine;

/// <summary>
/// The character's health.
/// </summary>
public class CharLife : MonoBehaviour
{
    public float Health = 100f;
    public float LastDamageTime = float.NegativeInfinity;

    public void TakeDamage(float damage, GameObject attacker)
    {
        Health -= damage;
        LastDamageTime = Time.time;
        NPCEventMaster.Instance.NPCDamaged(this, attacker, damage);
    }
}
