/*
 * Holds one bet's card number, money placed, card id and buzz number.
 */
using UnityEngine;

public class BetCard
{
    public int cardNum, moneyPlaced, cardId, buzzNum;

    public BetCard(int cardNum,int moneyPlaced,int cardId,int BuzzNum)
    {
        this.cardNum = cardNum;
        this.moneyPlaced = moneyPlaced;
        this.cardId = cardId;
        this.buzzNum = BuzzNum;
    }
}
