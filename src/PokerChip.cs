/*
 * Restores defaultSpr whenever the object is disabled, so it shows on re-enable.
 */
using UnityEngine;

public class PokerChip : MonoBehaviour
{
    public Sprite defaultSpr;
    private void OnDisable()
    {
        GetComponent<SpriteRenderer>().sprite = defaultSpr;
    }
}
