/// <summary>
/// Kinds of inventory item; BulletBox is the only one.
/// </summary>
public class TPSA_Object
{
    public enum Type
    {
        BulletBox
    }
}
