/*
 * A serializable record for a purchasable item, holding a coin amount, price text, store SKU and a
 * sprite path, each exposed through a plain get/set property. SerializeField lets Unity serialize
 * the private fields. The four-argument constructor marks the item active, while the parameterless
 * one leaves active false.
 */
using System;
using UnityEngine;

/// <summary>
/// In app item.
/// </summary>
[Serializable]
public class InAppItem {
    [SerializeField]
    private int coins;
    [SerializeField]
    private string price;
    [SerializeField]
    private string sku_item;
    [SerializeField]
    private string pictureSprite;
    [SerializeField]
    private bool active;

    public InAppItem(){}

    public InAppItem(int tCoins, string tPrice, string tSku, string tPictureSprite){
        coins = tCoins;
        price = tPrice;
        sku_item = tSku;
        pictureSprite = tPictureSprite;
        active = true;
    }
        
    public int Coins
    {
        get{ return coins;}
        set{coins = value;}
    }
    public string Price
    {
        get{ return price;}
        set{price = value;}
    }
    public string Sku_item
    {
        get{ return sku_item;}
        set{sku_item = value;}
    }
    public string PathToPicture
    {
        get{ return pictureSprite;}
        set{pictureSprite = value;}
    }
    public bool Active
    {
        get{ return active;}
        set{active = value;}
    }




}
