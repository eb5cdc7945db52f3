using System;
using UnityEngine;

/// <summary>
/// Raises the events of the characters.
/// </summary>
public class NPCEventMaster : MonoBehaviour
{
    public static NPCEventMaster Instance;

    /// <summary>
    /// The CharLife that took damage, the attacker, and the damage.
    /// </summary>
    public event Action<CharLife, GameObject, float> OnNPCDamaged;

    private void Awake()
    {
        Instance = this;
    }

    public void NPCDamaged(CharLife charLife, GameObject attacker, float damage)
    {
        OnNPCDamaged?.Invoke(charLife, attacker, damage);
    }
}
