/// <summary>
/// One inventory entry, looked up by Id and Type; UseItem adds to its Qtd.
/// </summary>
[System.Serializable]
public class TPSA_InventoryItem
{
    public string Name;
    public int Id;
    public int Qtd;
    public TPSA_Object.Type Type;
}
