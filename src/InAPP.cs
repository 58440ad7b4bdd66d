/*
 * Loads the shared data container if still unset, initialises the purchase plugin, requests
 * product data for every SKU the container lists, and survives scene loads via DontDestroyOnLoad.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;

public class InAPP : MonoBehaviour {



    void Awake()
    {
        if (Helpers.DataCont == null)
        {
            Helpers.DataCont = Resources.Load<DataContainer>("dataContainer");
        }
        IAP.init("YOUR_STORE_PUBLIC_KEY");


      
        IAP.requestProductData(Helpers.DataCont.GetAllSKUs(), Helpers.DataCont.GetAllSKUs(), (List<IAPProduct> productList) =>
        {
            Debug.LogError("Product list received");
            Utils.logObject(productList);
        });


        DontDestroyOnLoad(this);

    }
}
