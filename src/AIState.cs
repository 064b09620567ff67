/// <summary>
/// Enumerates four AI states: idle, patrol, attacking and turn position.
/// </summary>
public enum AIState
{
    Idle,
    Patrol,
    Attacking,
    TurnPosition
}
