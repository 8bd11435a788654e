/*
 * Parses a price from a Text label as a float and logs it; float.Parse throws on non-numeric text.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppPurchase : MonoBehaviour
{
    private float cost;

    public void PurchaseItem(Text phrase)
    {
        cost = float.Parse(phrase.text);
        Debug.Log(cost);
    }
}
