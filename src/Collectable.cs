/*
 * Defines two item records. Collectable is a component holding an item's type, ID and name.
 * ItemOnChar is a plain class with the same data plus an icon path and an armor rating.
 */
using UnityEngine;

public class Collectable : MonoBehaviour {

    /// <summary>
    /// Ova klasa je za player
    /// </summary>
    
    public ItemType itemType;
    public int id;
    /// <summary>
    /// This field and Name hide UnityEngine.Object.name, so they hold a string separate from the
    /// GameObject's name.
    /// </summary>
    public string name;

    public ItemType TypeOfItem
    {
        get { return itemType; }
        set { itemType = value; }
    }
    public int ID
    {
        get { return id; }
        set { id = value; }
    }
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
}

public class ItemOnChar
{
    /// <summary>
    /// ovo ide zajedno sa charData klasom koja se inicijalizuje
    /// </summary>

    public ItemType itemType;
    public int id;
    public string name;
    public string iconPath;
    public int armorRating;

    public ItemType TypeOfItem
    {
        get { return itemType; }
        set { itemType = value; }
    }
    public int ID
    {
        get { return id; }
        set { id = value; }
    }
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    public string IconPath
    {
        get { return iconPath; }
        set { iconPath = value; }
    }
    public int ArmorRating
    {
        get { return armorRating; }
        set { armorRating = value; }
    }
}
