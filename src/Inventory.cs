using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weapons a character holds, each with its bullets.
/// </summary>
public class Inventory : MonoBehaviour
{
    public Dictionary<Weapon.WeaponID, int> Bullets = new Dictionary<Weapon.WeaponID, int>();

    public bool HasWeapon(Weapon.WeaponID weapon) => Bullets.ContainsKey(weapon);

    public int BulletsCount(Weapon.WeaponID weapon) => HasWeapon(weapon) ? Bullets[weapon] : 0;
}
