/*
 * Deals six-card poker hands from ids 1..52, shows them, and pays points for the best hand found.
 * RandomGenerator either builds a rigged hand (straight, flush, full house, four or three of a
 * kind, straight flush or royal flush) when a rising bonus chance hits, or six distinct random
 * ids; SetSixCards turns ids into suit and rank and ShuffleCards mixes the order. OnDraw deals a
 * hand, passes it to BetManager and runs Draw to flip the card sprites one by one. Outside the
 * game scene Awake deals a bonus hand that OnClickCard and OpenCard reveal card by card, after
 * which RewardBonus ranks it and hands the points to RewardPoints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public Sprite[] avatars;
    public GameObject displayAvatar;

    AudioManager audioManager;

    #region Cards Container
    /// <summary>
    /// The current hand; RandomGenerator and Sort replace the whole list, and Draw, OpenCard and
    /// RewardBonus index it 0..5.
    /// </summary>
    List<CardProperty> sixCards;
    /// <summary>
    /// Percent chance that RandomGenerator deals a rigged hand, compared with a roll of 0..99; a
    /// hit resets it to 0 and each miss adds 2.
    /// </summary>
    int bonusChance;
    /// <summary>
    /// Cumulative thresholds for a roll of 0..99: below 25 straight, 25..44 flush, 45..64 full
    /// house, 65..79 four or three of a kind, 80..89 straight flush, 90..99 royal flush.
    /// </summary>
    int[] specialCardWeightage;
    /// <summary>
    /// After Awake, slot id-1 holds the sprite for card id.
    /// </summary>
    public Sprite[] totalCardSpr;
    public SpriteRenderer[] sixCardSpr;
    #endregion

    #region Single Instance
    public static GameManager instance;
    #endregion

    public GameObject exitPanel;
    public bool isSorted;
    /// <summary>
    /// Holds the hand in dealt order so Sort can switch back to it.
    /// </summary>
    List<CardProperty> unSortedCards;
    public bool isDrawing;
    public Image[] sixCardImg;

    /// <summary>
    /// Counts cards revealed through OpenCard; the sixth one triggers RewardBonus.
    /// </summary>
    int cardsOpened;

    void Awake()
    {
        audioManager = GetComponent<AudioManager>();

        #region Cards
        sixCards = new List<CardProperty>();

        //special card weightage
        specialCardWeightage = new int[] {
            25, //StraightSpecial 25
            45, //FlushSpecial 20
            65, //FullHouseSpecial 20
            80, //Four of Kind or Just Three of Kind 15
            90 //StraightFlushSpecial 10
        };

        // Index 0 of the loaded assets is skipped and the rest fill slots 0..51 in load order, so
        // the load order must match the id order that SetSixCards assumes.
        UnityEngine.Object[] cardAssets = Resources.LoadAll("Textures/Laysix_Cards");
        totalCardSpr = new Sprite[52];
        for (int i = 1; i < cardAssets.Length; i++)
        {
            totalCardSpr[i-1] = (Sprite)cardAssets[i];
        }


        #endregion
        instance = this;
        unSortedCards = new List<CardProperty>();

        // In the game scene only the player's avatar is set and hands wait for OnDraw; any other
        // scene deals a bonus hand at once.
        if (SceneManager.GetActiveScene().name.Equals("GameScene"))
        {
            displayAvatar.GetComponent<Image>().sprite = avatars[PlayerPrefs.GetInt("PlayerDp")];
        }
        else
            GenRandSixBonus();

        // Forces the main camera to a 1280:750 width-to-height ratio, about 1.707, whatever the
        // screen.
        Camera.main.aspect = (1280f/750f);
    }

    void GenRandSixBonus()
    {
        // Starting at 50 makes the bonus hand rigged half the time.
        bonusChance = 50;
        RandomGenerator();
        ShuffleCards(sixCards);
    }

    public void OnClickCard(int i)
    {
        Debug.Log(cardsOpened);
        // Disabling the button before the flip keeps the same card from being opened and counted
        // twice.
        sixCardImg[i].gameObject.GetComponent<Button>().interactable = false;
        StartCoroutine(OpenCard(i));
    }

    IEnumerator OpenCard(int i)
    {
        // The Animator runs the flip for half a second and is turned off before the face sprite is
        // set.
        sixCardImg[i].gameObject.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.5f);
        sixCardImg[i].gameObject.GetComponent<Animator>().enabled = false;
        // Ids are 1-based and sprite slots 0-based.
        sixCardImg[i].sprite = totalCardSpr[sixCards[i].id-1];
        cardsOpened++;

        if (cardsOpened == 6)
        {
            RewardBonus();
        }
    }

    void RewardBonus()
    {
        Debug.Log("here");
        String typeOfPlay;
        // Hands are tested from best to worst and the first match wins, so a hand that fits
        // several tests scores only as the highest. Each payout is its base times ten, from
        // 500,000 for a royal flush down to 500 for no hand, and is set on RewardPoints before
        // UpdatePoints gets the hand's name.
        if (IsRoyalFlush(sixCards))
        {
            Debug.Log("RoyalFlush");
            typeOfPlay = "RoyalFlush";
            RewardPoints.instance.rewardPoints = 50000 * 10;
        }
        else if (IsStraightFlush(sixCards))
        {
            Debug.Log("StraightFlush");
            typeOfPlay = "StraightFlush";
            RewardPoints.instance.rewardPoints = 5000 * 10;
        }
        else if (IsFourKind(sixCards))
        {
            Debug.Log("FourKind");
            typeOfPlay = "FourKind";
            RewardPoints.instance.rewardPoints = 2000 * 10;
        }
        else if (IsFullHouse(sixCards))
        {
            Debug.Log("FullHouse");
            typeOfPlay = "FullHouse";
            RewardPoints.instance.rewardPoints = 1000 * 10;
        }
        else if (IsFlush(sixCards))
        {
            Debug.Log("Flush");
            typeOfPlay = "Flush";
            RewardPoints.instance.rewardPoints = 800 * 10;
        }
        else if (IsStraight(sixCards))
        {
            Debug.Log("Straight");
            typeOfPlay = "Straight";
            RewardPoints.instance.rewardPoints = 500 * 10;
        }
        else if (IsThreeKind(sixCards))
        {
            Debug.Log("ThreeKind");
            typeOfPlay = "ThreeKind";
            RewardPoints.instance.rewardPoints = 300 * 10;
        }
        else if (IsPair(sixCards, 2))
        {
            Debug.Log("TwoPair");
            typeOfPlay = "TwoPair";
            RewardPoints.instance.rewardPoints = 200 * 10;
        }
        else if (IsPair(sixCards, 1))
        {
            Debug.Log("OnePair");
            typeOfPlay = "OnePair";
            RewardPoints.instance.rewardPoints = 100 * 10;
        }
        else
        {
            Debug.Log("simple");
            typeOfPlay = "simple";
            RewardPoints.instance.rewardPoints = 50 * 10;
        }

        RewardPoints.instance.UpdatePoints(typeOfPlay);
    }

    private void Update()
    {
        // Escape toggles the exit panel; where the field is null the key is ignored.
        if(Input.GetKeyDown(KeyCode.Escape) && exitPanel!=null)
        {
            if (exitPanel.activeInHierarchy)
            {

                exitPanel.SetActive(false);
            }
            else
            {

                exitPanel.SetActive(true);
            }
        }
    }

    public void OnDraw()
    {
        BetManager.instance.StopWobble();

        isSorted = false;
        BetManager.instance.GetLevelNum();
        sixCards.Clear();
        RandomGenerator();
        ShuffleCards(sixCards);

        // After a repeat the two buzzer numbers are restored from PlayerPrefs and the flag is
        // cleared, so the restore applies to one draw only.
        if(BetManager.instance._RepeatActivate)
        {
            BetManager.instance.buzzerNum = PlayerPrefs.GetInt("BuzzerValue1");
            BetManager.instance.buzzerNum1 = PlayerPrefs.GetInt("BuzzerValue2");
            BetManager.instance._RepeatActivate = false;
        }

        // Both coroutines start in the same frame with the same hand; unSortedCards then keeps a
        // reference to this dealt order for Sort.
        StartCoroutine(Draw());
        StartCoroutine(BetManager.instance.CardDrawn(sixCards));
        unSortedCards = sixCards;
    }

    IEnumerator Draw()
    {
        BetManager.instance.CloseCard();

        // The four BetManager buttons stay disabled and isDrawing stays true until every card has
        // flipped.
        BetManager.instance.resetBut.interactable = false;
        BetManager.instance.sortBut.interactable = false;
        BetManager.instance.repeatBut.interactable = false;
        BetManager.instance.drawBut.interactable = false;
        isDrawing = true;


        // Each card shows the back, flips for 0.6 s with a sound, then gets its face sprite and
        // id, so the six flips take about 3.6 s plus a frame per card.
        for (int i = 0; i < 6; i++)
        {
            sixCardSpr[i].sprite = BetManager.instance.defaultCardSpr;
            sixCardSpr[i].gameObject.GetComponent<Animator>().enabled = true;
            audioManager.Play("CardRotate");
            yield return new WaitForSeconds(0.6f);
            sixCardSpr[i].gameObject.GetComponent<Animator>().enabled = false;
            sixCardSpr[i].sprite = totalCardSpr[sixCards[i].id - 1];
            sixCardSpr[i].gameObject.GetComponent<DisplayCard>().cardId = sixCards[i].id;
            yield return new WaitForEndOfFrame();
        }

        isDrawing = false;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        BetManager.instance.WobbleCard();

        BetManager.instance.repeatBut.interactable = true;
        BetManager.instance.sortBut.interactable = true;
        BetManager.instance.resetBut.interactable = true;
        BetManager.instance.drawBut.interactable = true;
    }


    void RandomGenerator()
    {
        // With bonusChance at 50, rolls 0..49 rig the hand. After a hit the chance is 0, so the
        // next draw is always plain and raises it to 2; after 50 misses in a row it reaches 100
        // and the next hand is always rigged.
        int bonus = UnityEngine.Random.Range(0, 100);
        if (bonus < bonusChance)
        {
            bonusChance = 0;
            // A second roll of 0..99 picks the kind through the cumulative thresholds; 90..99
            // falls through to a royal flush.
            int randomVal = UnityEngine.Random.Range(0, 100);
            if (randomVal < specialCardWeightage[0])
            {
                sixCards = SetSixCards(CreateStraight());
            }
            else if (randomVal < specialCardWeightage[1])
            {
                sixCards = SetSixCards(CreateFlush());
            }
            else if (randomVal < specialCardWeightage[2])
            {
                Debug.Log("Full");
                sixCards = SetSixCards(CreateFullHouse());
            }
            else if (randomVal < specialCardWeightage[3])
            {
                // In the game scene this band always gives four of a kind; elsewhere it is an even
                // split between four and three of a kind.
                if (SceneManager.GetActiveScene().name.Equals("GameScene"))
                {
                    sixCards = SetSixCards(CreateFourKind());
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 100) < 50)
                    {
                        sixCards = SetSixCards(CreateFourKind());
                    }
                    else
                    {
                        sixCards = SetSixCards(CreateThreeKind());
                    }
                }
            }
            else if (randomVal < specialCardWeightage[4])
            {
                sixCards = SetSixCards(CreateStraightFlush());
            }
            else
                sixCards = SetSixCards(CreateRoyalFlush());
        }
        else
        {
            bonusChance += 2;
            sixCards = SetSixCards(RandomSix());
        }
    }

    int[] RandomSix()
    {
        List<int> sixCards = new List<int>();
        int cardId = 0;

        for (int i = 0; i < 6; i++)
        {
            do
            {
                // Range's upper bound is exclusive, so ids are 1..52; redrawing repeats keeps the
                // six ids distinct.
                cardId = UnityEngine.Random.Range(1, 53);
            } while (sixCards.Contains(cardId));
            sixCards.Add(cardId);
        }
        return sixCards.ToArray();
    }

    List<CardProperty> SetSixCards(int[] sixCardVal)
    {
        List<CardProperty> tmpCardProp = new List<CardProperty>();

        for (int i = 0; i < sixCardVal.Length; i++)
        {
            CardProperty newCardPro = new CardProperty();
            newCardPro.id = sixCardVal[i];
            // Ids 1..13, 14..26, 27..39 and 40..52 map to shapes values 0..3, and the rank is the
            // position inside the block. Example: id 27 gives suit value 2 and rank 1, id 52 gives
            // value 3 and rank 13.
            newCardPro.cardShape = (shapes)((newCardPro.id - 1) / 13);
            newCardPro.cardNum = ((newCardPro.id - 1) % 13) + 1;
            tmpCardProp.Add(newCardPro);
        }

        return tmpCardProp;
    }

    /// <summary>
    /// Sorts by rank and counts consecutive steps, skipping duplicate ranks; four steps in a row
    /// mean five ranks in sequence. An ace also counts high, after the king.
    /// </summary>
    public bool IsStraight(List<CardProperty> cards)
    {
        int straightValue = 0;
        List<CardProperty> tmpCardProp = (cards.OrderBy(a => a.cardNum)).ToList();
        // Example: ranks 1,5,10,11,12,13 sort with a 14 added, and 10-11-12-13-14 reaches a count
        // of 4.
        if (tmpCardProp[0].cardNum == 1)
            tmpCardProp.Add(new CardProperty { cardNum = 14 });

        for (int i = 1; i < tmpCardProp.Count; i++)
        {
            // Stopping once a run is found keeps a later gap from resetting the count.
            if (straightValue >= 4)
                break;
            if (tmpCardProp[i].cardNum - tmpCardProp[i - 1].cardNum == 1)
                straightValue++;
            else
            {
                // A repeated rank neither extends nor breaks the run, so 3,4,4,5,6,7 still reaches
                // 4.
                if (tmpCardProp[i].cardNum == tmpCardProp[i - 1].cardNum)
                    continue;
                else
                    straightValue = 0;
            }
        }

        if (straightValue >= 4) {
            return true;
        }
        else {
            return false;
        }
    }

    public bool IsStraightFlush(List<CardProperty> cards)
    {
        int straightValue = 0;

        int heartCount = 0;
        int spadeCount = 0;
        int clubCount = 0;
        int diamondCount = 0;

        shapes cShape;
        for (int i = 0; i < cards.Count; i++)
        {
            switch (cards[i].cardShape)
            {
                case shapes.Heart:
                    heartCount++;
                    break;
                case shapes.Diamond:
                    diamondCount++;
                    break;
                case shapes.Club:
                    clubCount++;
                    break;
                case shapes.Spade:
                    spadeCount++;
                    break;
            }
        }

        // The first suit with five or more cards is chosen; among six cards only one suit can
        // reach five.
        if (heartCount >= 5)
        {
            cShape = shapes.Heart;
        }
        else if (diamondCount >= 5)
        {
            cShape = shapes.Diamond;
        }
        else if (spadeCount >= 5)
        {
            cShape = shapes.Spade;
        }
        else if (clubCount >= 5)
        {
            cShape = shapes.Club;
        }
        else
            return false;

        List<CardProperty> tmpCardProp = new List<CardProperty>();

        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i].cardShape == cShape)
                tmpCardProp.Add(cards[i]);
        }

        List<CardProperty> fiveCards = (tmpCardProp.OrderBy(p => p.cardNum)).ToList();

        // When an ace (rank 1) comes before a 10 within the first three sorted suited ranks, that
        // ace's cardNum is set to 14 on the card object itself and it is moved to the end, so
        // 1,10,11,12,13 becomes 10,11,12,13,14. A list already ending at 14 is left as is.
        if ((fiveCards[0].cardNum == 1 && fiveCards[1].cardNum == 10)||
            (fiveCards[1].cardNum == 1 && fiveCards[2].cardNum == 10)||
            (fiveCards[0].cardNum == 1 && fiveCards[2].cardNum == 10)||
             fiveCards[fiveCards.Count-1].cardNum == 14)
        {
            if (fiveCards[fiveCards.Count - 1].cardNum != 14)
            {
                fiveCards[0].cardNum = 14;
                fiveCards.Add(fiveCards[0]);
                fiveCards.RemoveAt(0);
            }
        }

        // The same run count as IsStraight, over the chosen suit's cards only.
        for (int i = 1; i < fiveCards.Count; i++)
        {
            if (straightValue >= 4)
                break;
            if (fiveCards[i].cardNum - fiveCards[i - 1].cardNum == 1)
                straightValue++;
            else
            {
                if (fiveCards[i].cardNum == fiveCards[i - 1].cardNum)
                    continue;
                else
                    straightValue = 0;

            }
        }

        if (straightValue >= 4) {
            return true;
        }
        else {
            return false;
        }

    }

    public bool IsRoyalFlush(List<CardProperty> cards)
    {
        int straightValue = 0;

        int heartCount = 0;
        int spadeCount = 0;
        int clubCount = 0;
        int diamondCount = 0;

        shapes cShape;
        for (int i = 0; i < cards.Count; i++)
        {
            switch (cards[i].cardShape)
            {
                case shapes.Heart:
                    heartCount++;
                    break;
                case shapes.Diamond:
                    diamondCount++;
                    break;
                case shapes.Club:
                    clubCount++;
                    break;
                case shapes.Spade:
                    spadeCount++;
                    break;
            }
        }

        if (heartCount >= 5)
        {
            cShape = shapes.Heart;
        }
        else if (diamondCount >= 5)
        {
            cShape = shapes.Diamond;
        }
        else if (spadeCount >= 5)
        {
            cShape = shapes.Spade;
        }
        else if (clubCount >= 5)
        {
            cShape = shapes.Club;
        }
        else
            return false;

        List<CardProperty> tmpCardProp = new List<CardProperty>();

        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i].cardShape == cShape)
                tmpCardProp.Add(cards[i]);
        }

        List<CardProperty> fiveCards = (tmpCardProp.OrderBy(p => p.cardNum)).ToList();

        // Goes on only when the sorted suited ranks have an ace before a 10 within the first
        // three, or already end at 14; the ace is set to 14 and moved last as in IsStraightFlush.
        if ((fiveCards[0].cardNum == 1 && fiveCards[1].cardNum == 10) ||
            (fiveCards[1].cardNum == 1 && fiveCards[2].cardNum == 10) ||
            (fiveCards[0].cardNum == 1 && fiveCards[2].cardNum == 10) ||
             fiveCards[fiveCards.Count - 1].cardNum == 14)
        {
            if (fiveCards[fiveCards.Count - 1].cardNum != 14)
            {
                fiveCards[0].cardNum = 14;
                fiveCards.Add(fiveCards[0]);
                fiveCards.RemoveAt(0);
            }

            // Steps are counted with no reset, so four steps are needed among the suited cards,
            // e.g. 10,11,12,13,14.
            for (int i = 1; i < fiveCards.Count; i++)
            {
                if (fiveCards[i].cardNum - fiveCards[i - 1].cardNum == 1)
                    straightValue++;
            }
        }
        else
        {
            return false;
        }

        if (straightValue >= 4) {
            return true;
        }
        else {
            return false;
        }

    }

    public bool IsFourKind(List<CardProperty> cards)
    {
        // Only the first three cards need trying: four of one rank among six cards always has its
        // first one at index 2 or lower, and that card has three later matches.
        for (int i = 0; i < 3; i++)
        {
            int matches = 0;

            for (int j = i + 1; j < cards.Count; j++)
            {
                if (cards[i].cardNum == cards[j].cardNum)
                    matches++;
                if (matches == 3) {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsThreeKind(List<CardProperty> cards)
    {
        // Only the first four cards need trying: a three of a kind among six cards always has its
        // first one at index 3 or lower, with two later matches.
        for (int i = 0; i < 4; i++)
        {
            int matches = 0;

            for (int j = i + 1; j < cards.Count; j++)
            {
                if (cards[i].cardNum == cards[j].cardNum)
                    matches++;
                if (matches == 2) {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsFullHouse(List<CardProperty> cards)
    {
        int matches = 0;

        int threeKindNum = -1;

        // Finds the rank of a three of a kind the same way as IsThreeKind, stopping at the first
        // one.
        for (int i = 0; i < 4 && threeKindNum < 0; i++)
        {
            matches = 0;
            for (int j = i + 1; j < cards.Count; j++)
            {
                if (cards[i].cardNum == cards[j].cardNum)
                {
                    matches++;
                }

                if (matches == 2)
                {
                    threeKindNum = cards[i].cardNum;
                    break;
                }
            }
        }

        if (threeKindNum < 0)
            return false;

        // Then any card of another rank that matches a later card completes the hand. Example:
        // 7,7,3,7,3,9 finds the 7s, then card 2 (a 3) matches card 4.
        for (int i = 0; i < 5; i++)
        {
            matches = 0;
            for (int j = i + 1; j < cards.Count; j++)
            {
                if (threeKindNum != cards[i].cardNum)
                {
                    if (cards[i].cardNum == cards[j].cardNum)
                        matches++;

                    if (matches == 1) {
                        return true;
                    }
                }
            }
        }
        return false;
    }


    public bool IsPair(List<CardProperty> cards, int noOfPair)
    {
        // Works on a copy so the hand keeps its cards. The first remaining card is compared with
        // the rest; a match counts a pair and that card is removed, then the first card is dropped
        // and the pass repeats. Example with two pairs wanted: 5,9,5,2,9,3 counts 5-5, then 9-9,
        // and returns true.
        List<CardProperty> allcards = new List<CardProperty>(cards);
        int pair = 0;
        do
        {
            for (int i = 1; i < allcards.Count; i++)
            {
                if (allcards[0].cardNum == allcards[i].cardNum)
                {
                    pair++;
                    if (pair == noOfPair) {
                        return true;
                    }
                    allcards.RemoveAt(i);
                }
            }
            allcards.RemoveAt(0);

        } while (allcards.Count > 0);
        return false;
    }


    public bool IsFlush(List<CardProperty> cards)
    {
        // True when any one suit holds five or more cards.
        int heartCount = 0;
        int spadeCount = 0;
        int clubCount = 0;
        int diamondCount = 0;

        for (int i = 0; i < cards.Count; i++)
        {
            switch (cards[i].cardShape)
            {
                case shapes.Heart:
                    heartCount++;
                    break;
                case shapes.Diamond:
                    diamondCount++;
                    break;
                case shapes.Club:
                    clubCount++;
                    break;
                case shapes.Spade:
                    spadeCount++;
                    break;
            }
        }

        if (heartCount >= 5) {
            return true;
        }
        if (diamondCount >= 5) {
            return true;
        }
        if (spadeCount >= 5) {
            return true;
        }
        if (clubCount >= 5) {
            return true;
        }
        else {
            return false;
        }
    }


    int[] CreateRoyalFlush()
    {
        // First id of each suit block; the ace's id plus 9..12 gives 10, J, Q and K of the same
        // suit, e.g. 14 gives 14, 23, 24, 25, 26. The sixth card is any other id, redrawn until
        // distinct.
        int[] shapeVal = new int[] { 1, 14, 27, 40 };
        int royalVal = shapeVal[UnityEngine.Random.Range(0, shapeVal.Length)];

        List<int> royalFlushCards = new List<int>();

        int cardId = 0;

        royalFlushCards.Add(royalVal);

        for (int i = 0; i < 4; i++)
        {
            royalFlushCards.Add(royalVal + i + 9);
        }
        do
        {
            cardId = UnityEngine.Random.Range(1, 53);

        } while (royalFlushCards.Contains(cardId));
        royalFlushCards.Add(cardId);

        return royalFlushCards.ToArray();
    }

    int[] CreateStraightFlush()
    {
        int[] shapeVal = new int[] { 1, 14, 27, 40 };
        int flushVal = shapeVal[UnityEngine.Random.Range(0, shapeVal.Length)];

        List<int> flushCards = new List<int>();

        int cardId = 0;

        // A start offset of 0..7 inside the suit gives runs from ace-to-5 up to 8-to-queen; e.g.
        // block 27 with offset 7 gives ids 34..38, ranks 8 to 12.
        int initSVal = UnityEngine.Random.Range(0, 8);

        for (int i = 0; i < 5; i++)
        {
            flushCards.Add(flushVal + initSVal + i);
        }
        do
        {
            cardId = UnityEngine.Random.Range(1, 53);

        } while (flushCards.Contains(cardId));
        flushCards.Add(cardId);

        return flushCards.ToArray();
    }

    int[] CreateFlush()
    {
        int[] shapeVal = new int[] { 1, 14, 27, 40 };
        int flushVal = shapeVal[UnityEngine.Random.Range(0, shapeVal.Length)];

        List<int> flushCards = new List<int>();

        int cardId = 0;


        for (int i = 0; i < 5; i++)
        {
            do
            {
                // Range's upper bound is exclusive, so the five distinct ids come from ranks 1
                // through 12 of the chosen suit.
                cardId = UnityEngine.Random.Range(flushVal, flushVal + 12);
            } while (flushCards.Contains(cardId));

            flushCards.Add(cardId);
        }
        do
        {
            cardId = UnityEngine.Random.Range(1, 53);

        } while (flushCards.Contains(cardId));
        flushCards.Add(cardId);

        return flushCards.ToArray();
    }

    int[] CreateStraight()
    {
        int initSVal = UnityEngine.Random.Range(1, 9);
        List<int> straightCards = new List<int>();
        int cardId = 0;


        for (int i = 0; i < 5; i++)
        {
            // The run starts at rank 1..8; each card independently takes one of the first three
            // suit blocks, so all five may share a suit.
            straightCards.Add(initSVal + i + 13 * UnityEngine.Random.Range(0, 3));
        }
        for (int i = 0; i < 1; i++)
        {
            do
            {
                cardId = UnityEngine.Random.Range(1, 53);
            } while (straightCards.Contains(cardId));
            straightCards.Add(cardId);
        }
        return straightCards.ToArray();
    }

    int[] CreateFourKind()
    {
        int initVal = UnityEngine.Random.Range(1, 13);
        List<int> fourK = new List<int>();
        int cardId = 0;

        for (int i = 0; i < 4; i++)
        {
            // Rank r in all four blocks gives ids r, r+13, r+26 and r+39, with r in 1..12.
            fourK.Add(initVal + 13 * i);
        }
        for (int i = 0; i < 2; i++)
        {
            do
            {
                cardId = UnityEngine.Random.Range(1, 53);
            } while (fourK.Contains(cardId));
            fourK.Add(cardId);
        }
        return fourK.ToArray();
    }

    int[] CreateThreeKind()
    {
        int initVal = UnityEngine.Random.Range(1, 13);
        List<int> threeK = new List<int>();
        int cardId = 0;

        for (int i = 0; i < 3; i++)
        {
            // Three of one rank from the first three blocks plus three distinct random ids, which
            // may add a fourth of that rank or a pair.
            threeK.Add(initVal + 13 * i);
        }
        for (int i = 0; i < 3; i++)
        {
            do
            {
                cardId = UnityEngine.Random.Range(1, 53);
            } while ((threeK.Contains(cardId)));
            threeK.Add(cardId);
        }
        return threeK.ToArray();
    }

    int[] CreateFullHouse()
    {
        int initVal = UnityEngine.Random.Range(1, 13);
        int pairNum;
        int suitOffset = 0;
        do
        {
            // The pair rank is redrawn until it differs from the triple's rank.
            pairNum = UnityEngine.Random.Range(1, 13);
        } while (pairNum == initVal);
        List<int> fullHouse = new List<int>();
        int cardId = 0;

        // Range(0, 1) returns only 0, so the triple takes the first three blocks; the pair starts
        // at block 0 or 1, e.g. rank 4 with offset 1 gives ids 17 and 30.
        suitOffset = (UnityEngine.Random.Range(0, 1));
        for (int i = 0; i < 3; i++)
        {
            cardId = initVal + 13 * (suitOffset + i);
            fullHouse.Add(cardId);
        }
        suitOffset = (UnityEngine.Random.Range(0, 2));
        for (int i = 0; i < 2; i++)
        {
            cardId = pairNum + 13 * (suitOffset + i);
            fullHouse.Add(cardId);
        }
        do
        {
            cardId = UnityEngine.Random.Range(1, 53);
        } while (fullHouse.Contains(cardId));
        fullHouse.Add(cardId);

        return fullHouse.ToArray();
    }

    void ShuffleCards(List<CardProperty> sixCards)
    {
        // Fisher–Yates shuffle in place, walking i down from the last index.
        int i = sixCards.Count;
        while (i > 1)
        {
            i--;
            // j is any index up to i, so every order is equally likely.
            int j = UnityEngine.Random.Range(0, i + 1);
            CardProperty value = sixCards[j];
            sixCards[j] = sixCards[i];
            sixCards[i] = value;
        }
    }

    public void Sort()
    {
        // Each call toggles between a rank-sorted copy and the dealt order in unSortedCards, then
        // replays Draw; OrderBy is stable, so equal ranks keep their dealt order.
        isSorted = !isSorted;
        if (!isSorted)
        {
            sixCards = unSortedCards;
        }
        else
        {
            sixCards = (sixCards.OrderBy(x => x.cardNum)).ToList();
        }
        StartCoroutine(Draw());
    }

    public string intToTextCash(string cashVal)
    {
        int num;
        if (int.TryParse(cashVal, out num))
        {
            // Numeric strings longer than three characters are shown in thousands: "2500" gives
            // "2.5K" and "1000" gives "1K"; shorter or non-numeric strings come back unchanged.
            if (cashVal.Length > 3)
            {
                return ((num * 1.0f) / Mathf.Pow(10, 3)).ToString() + "K";
            }
            else
                return cashVal;
        }
        else
            return cashVal;
    }

    public int CardIdtoNum(int cardId)
    {
        // The same rank formula as SetSixCards: id 40 gives 1.
        return ((cardId - 1) % 13) + 1;
    }

    public void OnChances()
    {
        // At 99 the next RandomGenerator roll rigs the hand unless it lands on exactly 99.
        bonusChance = 99;
    }

    public void IncreaseCash()
    {
        Debug.Log("S");
        // Multiplies the saved total by five and copies it to BetManager.totalCash; an unset key
        // reads as 0 and stays 0.
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") * 5);
        BetManager.totalCash = PlayerPrefs.GetInt("TotalCash");
    }
}
