/// <summary>
/// Firing modes; TPSA_WeaponConfig.FireType holds one of these three values.
/// </summary>
public class TPSA_FireType
{
    public enum Type
    {
        Raycast,
        Physics,
        Trajectory
    }
}
