/*
 * Fills a UI entry from an InAppItem's SKU, picture, price and coin count, and keeps this object
 * and every child transform at z = 0. The flattening runs once in Start and again after each data
 * fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppItemPlaceholder : MonoBehaviour {

    public MarketItem marketItem;
    public Image sprite;
    public Text price;
    public Text coins;

    void Start()
	{
        Transform[] allChild = GetComponentsInChildren<Transform>();


        for (int i = 0; i < allChild.Length; i++)
        {
            allChild[i].position = new Vector3(allChild[i].position.x, allChild[i].position.y, 0);
        }
    }

	public void SetInAppData(InAppItem inAppItem)
	{
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        marketItem.transform.name = inAppItem.Sku_item;
        sprite.sprite = Resources.Load<Sprite>(inAppItem.PathToPicture);
        price.text = inAppItem.Price;
        coins.text = inAppItem.Coins.ToString();

        // GetComponentsInChildren includes this object's own transform, so the root is flattened
        // again here along with every descendant.
        Transform[] allChild = GetComponentsInChildren<Transform>();

        foreach (Transform item in allChild)
        {
            item.position = new Vector3(item.position.x, item.position.y, 0);
        }
    }
}
