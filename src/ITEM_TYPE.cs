/// <summary>
/// Item table itemType. Types 0 to 2 are the three equip slots (equipItemInfos_[itemType]) and
/// their names are GlobalScript.TEXT_ITEM_WEAPON + itemType. Used as an item list filter too,
/// where ITEM_TYPE_NABILITY lists the set items (setId above 0) instead of a type.
/// </summary>
public enum ITEM_TYPE
{
    ITEM_TYPE_WEAPON = 0,
    ITEM_TYPE_ARMOR = 1,
    ITEM_TYPE_VEHICLE = 2,
    ITEM_TYPE_NABILITY = 3,
}
