/*
 * Exposes purchase and restore entry points; buying only logs a message and restoring does
 * nothing.
 */
using UnityEngine;

public class InAppPurchase : MonoBehaviour {

    public bool testMode = false;
    // Use this for initialization
    void Start () {

    }

    public void buyProduct(string prod_name)
    {
        Debug.Log("purchase");
    }

    public void restorePurchase()
    {
    }
}
