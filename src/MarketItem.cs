/*
 * Each enabled button starts a non-consumable purchase through Prime31.IAP, using its GameObject
 * name as the product ID. On success, it credits the reward on the scene's Shop, adding coins when
 * isCoins is set and otherwise activating the weapon mapped to that product.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarketItem : MonoBehaviour
{
    public bool isCoins;

    private string productId;
    void OnEnable()
    {
        productId = transform.name;

        Button button = GetComponent<Button>();

        // Clearing listeners first keeps repeated enables from stacking handlers; without it, one
        // click would start one purchase per past enable.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            OnClickMe();
        });
    }

    void OnClickMe()
    {
        Shop s = FindObjectOfType<Shop>();

        if (s == null)
        {
            Debug.LogError("Shop is null");
        }
        Debug.LogError("Called IAP");
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.LogError("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                if (s != null)
                {
                    if (isCoins)
                    {
                        s.AddCoins(Helpers.DataCont.GetInAppRewardForName(productId));
                    }
                    else
                    {
                        s.ActivatedGun(Helpers.DataCont.GetWeaponInAppReward(productId));
                    }
                    Debug.LogError("Succsess");
                }

            }
            else
            {
                Debug.LogError("purchase error: " + error);
            }
        });
    }
}
