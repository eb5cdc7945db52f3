/// <summary>
/// Holds only the WeaponID enum, which Inventory uses as the keys of its bullet counts.
/// </summary>
public class Weapon
{
    public enum WeaponID
    {
        noWeapon,
        automatic,
        shotgun,
        pistol,
        rocketgun,
    }
}
