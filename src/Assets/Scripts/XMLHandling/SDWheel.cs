/// <summary>
/// Holds a wheel's suspension distance and spring, its mass, and forward and sideways friction
/// curve values.
/// </summary>
public class SDWheel
{
    public float suspensionDistance;
    public float suspensionSpring;
    public float mass;
    public float forwardFrictionExtremumValue;
    public float forwardFrictionAsymptoteValue;
    public float sidewaysFrictionExtremumValue;
    public float sidewaysFrictionAsymptoteValue;
}
