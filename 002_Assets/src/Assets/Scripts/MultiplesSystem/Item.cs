using LitJson;

/// <summary>
/// 物品类型
/// </summary>
public abstract class Item
{
    public int ID;

    /// <summary>
    /// Fills this item from one JSON entry; ItemManager calls it right after constructing the item.
    /// </summary>
    public abstract void Init(JsonData _data);
}
