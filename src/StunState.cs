/// <summary>
/// The character is stunned until EndTime.
/// </summary>
public class StunState : TPCState
{
    public readonly float EndTime;

    public StunState(float endTime)
    {
        EndTime = endTime;
    }
}
