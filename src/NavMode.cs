/// <summary>
/// Names three navigation modes: third-person, cockpit, or none.
/// </summary>
public enum NavMode
{
    Third,
    Cockpit,
    None
}
