/// <summary>
/// A state of the character's body that holds back its own moves; null while it is free.
/// </summary>
public abstract class TPCState
{
}
