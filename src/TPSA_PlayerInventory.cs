/*
 * Keeps a list of items and finds one by Id and Type together, ignoring Name.
 */
using System.Collections.Generic;

[System.Serializable]
public class TPSA_PlayerInventory
{
    public List<TPSA_InventoryItem> Items = new List<TPSA_InventoryItem>();

    public TPSA_InventoryItem GetItem(int id, TPSA_Object.Type type)
    {
        return Items.Find(item => item.Id == id && item.Type == type);
    }

    /// <summary>
    /// name is not used; a missing item changes nothing, and amount is added as given, so a
    /// negative amount lowers Qtd.
    /// </summary>
    public void UseItem(string name, int id, TPSA_Object.Type type, int amount)
    {
        TPSA_InventoryItem item = GetItem(id, type);
        if (item != null)
        {
            item.Qtd += amount;
        }
    }
}
