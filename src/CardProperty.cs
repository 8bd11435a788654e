/*
 * Plain data for one card: its 1..52 id and the suit and 1..13 rank that GameManager.SetSixCards
 * derives from it.
 */
using UnityEngine;

public class CardProperty
{
    public shapes cardShape;
    public int cardNum;
    public int id;
}
