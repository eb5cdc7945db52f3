/// <summary>
/// The side a character is on.
/// </summary>
public enum CharacterFraction
{
    StandartNPC,
    Player,
    Criminal,
}
