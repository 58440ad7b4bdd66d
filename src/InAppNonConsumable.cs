/*
 * A serializable record for a one-time purchase, holding price text, numeric id, purchase type,
 * store SKU and an active flag behind plain get/set properties. The full constructor sets active
 * to true, while the parameterless one leaves it false.
 */
using System;
using UnityEngine;

/// <summary>
/// In app no consumable.
/// </summary>
[Serializable]
public class InAppNonConsumable {
    [SerializeField]
    private string price;
    [SerializeField]
    private int id;
    /// <summary>
    /// Unlike the other fields this one is public, so it can be written directly as well as through
    /// Type.
    /// </summary>
    [SerializeField]
    public InAppType type;
    [SerializeField]
    private string sku_item;
    [SerializeField]
    private bool active;
    public InAppNonConsumable(){}

    public InAppNonConsumable(string tPrice,  int tid, InAppType ttype, string tSku){
        price = tPrice;
        id = tid;
        type = ttype;
        sku_item = tSku;
        active = true;
    }


    public string Price
    {
        get{ return price;}
        set{price = value;}
    }
    public int Id
    {
        get{ return id;}
        set{id = value;}
    }
    public InAppType Type
    {
        get{ return type;}
        set{type = value;}
    }
    public string Sku_item
    {
        get{ return sku_item;}
        set{sku_item = value;}
    }
    public bool Active
    {
        get{ return active;}
        set{active = value;}
    }


}
