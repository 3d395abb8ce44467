/// <summary>
/// Names of the character's animation clips; each name is the clip's name.
/// </summary>
public enum AnimationType
{
    horseRideIdle01,
    beHit,
}
