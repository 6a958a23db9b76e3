/// <summary>
/// Kinds of ammunition a weapon config can name in BulletType.
/// </summary>
public class TPSA_BulletType
{
    public enum Type
    {
        Bullet,
        Rocket,
        Grenade
    }
}
