/// <summary>
/// The states of an AICharacter, one for each behaviour that it runs.
/// </summary>
public enum AICharacterState
{
    Idle,
    WalkingOnSideWalk,
    Follow,
    FollowRun,
    FollowRunning,
    CriminalNeutral,
    Fight,
    DrivingByRoads,
}
