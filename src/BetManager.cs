/*
 * Runs the betting table of a six-card draw game. The player taps colliders to stake chips on a
 * rank, on one exact card, or on a special hand, and slides a chip downward to take it back. After
 * a draw, the coroutine CardDrawn pays each matching bet. Bets sit on two tracks chosen by
 * buzzerNum1 when a chip is placed: the six-card track (faceCards, suitCards, child 0 of each
 * collider) and the higher-buzzer track (faceCards1, suitCards1, child 1), which counts only the
 * first higherBuzzeVal drawn cards. The balance is the static totalCash, saved to PlayerPrefs by
 * GetLevelNum and OnReset. Winnings wait in wonMoney and placedBetWon until OnReset collects them,
 * and OnRepeat rebuilds the last round from the snapshot CardDrawn takes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class BetManager : MonoBehaviour
{

	/// <summary>
	/// Spawned by WonVFX and BonusVFX. Each coroutine spawns a new effect only while its field
	/// tests false, that is, unset or destroyed.
	/// </summary>
	GameObject _PrizeWonEffect, _BonusWonEffect;
	/// <summary>
	/// WonVFX picks indices 0 to 5 and BonusVFX picks 6 to 8, so this array needs at least nine
	/// prefabs.
	/// </summary>
	public GameObject[] _PrizeWonEffects;
	public Text _CashWonTextTitle, _CashWonTextScore, _BonusWonTextScore, _BonusNameText;
	/// <summary>
	/// How many leading drawn cards count for the higher-buzzer track. OnBuzzerChanged sets it to 4
	/// at level 2, 3 at level 3 and 1 from level 4 up; below level 2 it keeps its current value.
	/// </summary>
	public int higherBuzzeVal;
	/// <summary>
	/// Payout total that WonVFX counts up to. CardDrawn adds each base win to it (bonus excluded),
	/// and WonVFX sets it back to zero once its count and pause are over.
	/// </summary>
	int _CashWon;
	/// <summary>
	/// pWonFBXShowText is set at the end of CardDrawn and cleared by OnBuzzerChanged. pGotBonus is
	/// set when the drawn hand earns a bonus and cleared by BonusVFX.
	/// </summary>
	bool pWonFBXShowText, pGotBonus;
	int pTotalBonusPoints;
	public bool _RepeatActivate;
	public AudioManager audioManager;
	public Text leveltxt;
	/// <summary>
	/// BetCard lists are looked up by cardNum (rank 1 to 13) for face bets and by cardId (1 to 52)
	/// for suit bets. The lists ending in 1 belong to the higher-buzzer track.
	/// </summary>
	List<BetCard> faceCards, faceCards1, suitCards, suitCards1;
	/// <summary>
	/// Special-hand ids 1 to 6. Each one costs the flat speciaCardBetVal, whatever chip is
	/// selected.
	/// </summary>
	List<int> specialCards, specialCards1;

	public Button[] chipTrans;
	public GameObject selectedRectObj;
	/// <summary>
	/// selectedAmt is the value of the current chip. maxBetVal caps the total stake on one card and
	/// equals the level's largest chip, column 5 of betContainer.
	/// </summary>
	int selectedAmt, maxBetVal;
	public static int totalCash;
	public static BetManager instance;
	/// <summary>
	/// speciaCardBetVal is the flat special-hand stake for the level, from
	/// specialCardBetValueForEachLevel.
	/// </summary>
	int levelNum, wonMoney, speciaCardBetVal;
	/// <summary>
	/// One entry per level. Levels above 4 reuse the last entry.
	/// </summary>
	int[] specialCardBetValueForEachLevel;
	/// <summary>
	/// Rows are levels 1 to 4 and columns are the six chip buttons. For example, level 2 with chip
	/// 3 gives 1000.
	/// </summary>
	int[,] betContainer;
	public int buzzerNum;
	public int buzzerNum1;
	/// <summary>
	/// Indexed by rank - 1, cardId - 1 and special id - 1. The arrays ending in 1 hold the same
	/// collider objects as their partners; the track is told apart only by child index 0 or 1.
	/// </summary>
	GameObject[] faceCardObj, faceCardObj1, suitCardObj, suitCardObj1, specialCardObj;
	/// <summary>
	/// True from the start of CardDrawn until OnReset. It decides whether OnReset pays out winnings
	/// or reloads the saved balance.
	/// </summary>
	public bool isCollect;
	/// <summary>
	/// Snapshot of the full bet layout taken at draw time. OnRepeat restores the table from it
	/// after the live lists have been cut down to winners.
	/// </summary>
	List<BetCard> storedFaceList = new List<BetCard>(), storedFaceList1 = new List<BetCard>(), storedSuitList = new List<BetCard>(), storedSuitList1 = new List<BetCard>();
	List<int> storedspecialCards = new List<int>();
	public Image[] buzzerSpr;
	public Toggle[] buzzers;
	public Sprite[] buzzerOnOff;
	public Text[] buzzerLabels;

	public Text wonCashText;
	public Button drawBut, repeatBut, sortBut, resetBut;
	public Text totalCashTxt;
	public Sprite defaultCardSpr;

	int selectedID;
	public Sprite[] pokerChipSpr;
	/// <summary>
	/// The chip objects under the pointer when a press starts: child 0 and child 1 of the touched
	/// collider.
	/// </summary>
	GameObject selectedChipObj, selectedChipObj1;
	bool isSelected;
	Vector2 touchStartPos;
	/// <summary>
	/// Captured when a slide starts.
	/// </summary>
	Vector3 originalScalVal, originalScalVal1;

	BetCard selectedCard, selectedCard1;
	/// <summary>
	/// Tag of the collider under the last press. It decides which list a slide removes from.
	/// </summary>
	string selectedCardType;
	/// <summary>
	/// Winners collected during CardDrawn. They become the new bet lists, then are cleared.
	/// </summary>
	List<BetCard> wonFaces, wonFaces1, wonSuit, wonSuit1;
	List<int> wonSpecial;

	/// <summary>
	/// touchDownPos is the screen position of the last press. thresHoldVal is the downward slide in
	/// pixels that fades a chip to zero alpha.
	/// </summary>
	Vector2 touchDownPos;
	float thresHoldVal;
	public GameObject[] buzzerBoxes;
	/// <summary>
	/// Sum of the stakes of winning bets. OnReset returns it together with wonMoney.
	/// </summary>
	int placedBetWon;
	bool isDragging;
	/// <summary>
	/// Number of drawn cards CardDrawn scans, also used by WobbleCard for six-track face bets.
	/// </summary>
	int calculatedCardLimit;
	bool BetForFirstTimeInNotLevelSix;


	/// <summary>
	/// betContainer and specialCardBetValueForEachLevel must be assigned before GetLevelNum runs,
	/// because GetLevelNum calls SetTextCash and reads the per-level stake. totalCash is read first
	/// because GetLevelNum writes it back to PlayerPrefs.
	/// </summary>
	void Awake()
	{
		thresHoldVal = 50f;
		faceCards = new List<BetCard>();
		suitCards = new List<BetCard>();
		faceCards1 = new List<BetCard>();
		suitCards1 = new List<BetCard>();
		specialCards = new List<int>();
		specialCards1 = new List<int>();
		wonFaces = new List<BetCard>();
		wonFaces1 = new List<BetCard>();
		wonSuit = new List<BetCard>();
		wonSuit1 = new List<BetCard>();
		wonSpecial = new List<int>();
		repeatBut.interactable = false;
		sortBut.interactable = false;
		totalCash = PlayerPrefs.GetInt("TotalCash");
		instance = this;
		specialCardBetValueForEachLevel = new int[] { 100, 500, 1000, 4000 };
		betContainer = new int[,] { { 10, 50, 100, 500, 1000, 5000 }, { 50, 100, 500, 1000, 5000, 10000 }, { 50, 100, 500, 1000, 5000, 10000 }, { 100, 500, 1000, 5000, 10000, 50000 } };
		levelNum = GetLevelNum();
		leveltxt.text = levelNum.ToString();
		faceCardObj = new GameObject[13];
		for (int i = 0; i < faceCardObj.Length; i++)
		{
			// Child i of GeneralColliders is later reached as rank i + 1, through cardNum - 1.
			faceCardObj[i] = GameObject.Find("GeneralColliders").transform.GetChild(i).gameObject;
		}
		faceCardObj1 = new GameObject[13];
		for (int i = 0; i < faceCardObj1.Length; i++)
		{
			faceCardObj1[i] = GameObject.Find("GeneralColliders").transform.GetChild(i).gameObject;
		}
		// SuitColliders holds 4 groups of 13. The flat index 13*i + j matches the cardId - 1 that
		// Update computes, when the groups are named 1 to 4 and the cards 1 to 13.
		suitCardObj = new GameObject[52];
		int count = 0;
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 13; j++)
			{
				suitCardObj[count] = GameObject.Find("SuitColliders").transform.GetChild(i).GetChild(j).gameObject;
				count++;
			}
		}
		suitCardObj1 = new GameObject[52];
		count = 0;
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 13; j++)
			{
				suitCardObj1[count] = GameObject.Find("SuitColliders").transform.GetChild(i).GetChild(j).gameObject;
				count++;
			}
		}
		// Six special-hand colliders, reached later as special id - 1.
		specialCardObj = new GameObject[6];
		for (int i = 0; i < specialCardObj.Length; i++)
		{
			specialCardObj[i] = GameObject.Find("SpecialColliders").transform.GetChild(i).gameObject;
		}
	}

	void Start()
	{
		// Selects the first chip, so selectedAmt and the selection marker are set before the first
		// tap.
		OnChipClicked(0);
	}




	void Update()
	{
		// Once CardDrawn raises pWonFBXShowText, the win and bonus counters are started here. They
		// end when WonVFX zeroes _CashWon and BonusVFX clears pGotBonus.
		if (pWonFBXShowText)
		{
			if (_CashWon > 0)
				StartCoroutine("WonVFX");

			if (pGotBonus)
				StartCoroutine("BonusVFX");
		}
		// Slides and the Draw button are handled only between draws. Draw is enabled only while at
		// least one bet list is non-empty.
		if (!GameManager.instance.isDrawing)
		{
			CheckSlide();


			if (faceCards.Count == 0 && faceCards1.Count == 0 && suitCards.Count == 0 && suitCards1.Count == 0 && specialCards.Count == 0 && specialCards1.Count == 0)
			{
				drawBut.interactable = false;
			}
			else
			{
				drawBut.interactable = true;
			}

		}
		totalCashTxt.text = totalCash.ToString() + " $";

		// CheckSlide runs earlier in the same frame and has already cleared isSelected on release,
		// so isDragging is what keeps a finished slide from also being read as a tap.
		if (Input.GetMouseButtonUp(0))
		{
			if (!isSelected)
			{
				// A release counts as a tap only if the pointer moved less than 15 px and no slide
				// started. This keeps a slide-to-remove from also placing a chip.
				if (Vector2.Distance(touchDownPos, Input.mousePosition) < 15f && !isDragging)
				{
					Collider2D cardCol = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));

					// The balance is checked against the chip value here. Special hands check
					// their own flat cost further down.
					if (cardCol && !GameManager.instance.isDrawing && totalCash >= selectedAmt)
					{
						if (cardCol.tag == "FaceCards")
						{
							// A buzzer value of 6 sends the chip to child 0 and the six-card
							// lists; any other value uses child 1 and the lists ending in 1.
							if (buzzerNum1 == 6)
							{
								// The face collider's name is the rank.
								int tempCardNum = int.Parse(cardCol.gameObject.name);
								BetCard prevCard = faceCards.Find(x => x.cardNum == tempCardNum);
								if (prevCard != null)
								{
									// The new chip must fit under the per-card cap. At level 1 the
									// cap is 5000: with 4500 already placed, a 1000 chip is
									// refused (500 < 1000), but a 500 chip brings the stake to
									// exactly 5000.
									if ((maxBetVal - prevCard.moneyPlaced >= selectedAmt))
									{
										print("alreadyplaced");
										audioManager.Play("PlaceBet");
										prevCard.moneyPlaced += selectedAmt;
										cardCol.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(prevCard.moneyPlaced.ToString());
										totalCash -= selectedAmt;

										// Upgrades the chip sprite only when this chip ranks
										// higher than the one shown.
										SetPokerColor(cardCol.transform.GetChild(0).gameObject, selectedID);
									}
								}
								else
								{
									print("placebet");
									audioManager.Play("PlaceBet");
									BetCard tempFaceObj = new BetCard(tempCardNum, selectedAmt, tempCardNum, buzzerNum);
									cardCol.transform.GetChild(0).gameObject.SetActive(true);
									cardCol.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(selectedAmt.ToString());
									faceCards.Add(tempFaceObj);
									totalCash -= selectedAmt;

									SetPokerColor(cardCol.transform.GetChild(0).gameObject, selectedID);
								}
							}
							else if (buzzerNum1 != 6)
							{

								int tempCardNum = int.Parse(cardCol.gameObject.name);
								BetCard prevCard = faceCards1.Find(x => x.cardNum == tempCardNum);
								if (prevCard != null)
								{
									if ((maxBetVal - prevCard.moneyPlaced >= selectedAmt))
									{
										audioManager.Play("PlaceBet");
										prevCard.moneyPlaced += selectedAmt;

										cardCol.transform.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(prevCard.moneyPlaced.ToString());
										totalCash -= selectedAmt;

										SetPokerColor(cardCol.transform.GetChild(1).gameObject, selectedID);
									}
								}
								else
								{
									audioManager.Play("PlaceBet");
									BetCard tempFaceObj = new BetCard(tempCardNum, selectedAmt, tempCardNum, buzzerNum);
									cardCol.transform.GetChild(1).gameObject.SetActive(true);
									cardCol.transform.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(selectedAmt.ToString());
									faceCards1.Add(tempFaceObj);
									totalCash -= selectedAmt;

									SetPokerColor(cardCol.transform.GetChild(1).gameObject, selectedID);
								}
							}

						}
						if (cardCol.tag == "SuitCards")
						{
							if (buzzerNum1 == 6)
							{
								// cardId = 13 * (suit - 1) + rank. For example, suit group 3 and
								// rank 12 give 26 + 12 = 38.
								int tempCardId = 13 * (int.Parse(cardCol.transform.parent.name) - 1) + int.Parse(cardCol.gameObject.name);
								BetCard prevCard = suitCards.Find(x => x.cardId == tempCardId);
								if (prevCard != null)
								{
									if ((maxBetVal - prevCard.moneyPlaced >= selectedAmt))
									{
										print("add" + prevCard.cardId);
										audioManager.Play("PlaceBet");
										prevCard.moneyPlaced += selectedAmt;

										cardCol.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(prevCard.moneyPlaced.ToString());
										totalCash -= selectedAmt;
										SetPokerColor(cardCol.transform.GetChild(0).gameObject, selectedID);
									}
								}
								else
								{
									print("place");
									audioManager.Play("PlaceBet");


									// (cardId - 1) % 13 + 1 recovers the rank. For 38, 37 % 13 =
									// 11, plus 1 gives 12. Rank 13 works too: for 26, 25 % 13 + 1
									// = 13.
									BetCard tempSuitObj = new BetCard((tempCardId - 1) % 13 + 1, selectedAmt, tempCardId, buzzerNum);
									cardCol.transform.GetChild(0).gameObject.SetActive(true);
									cardCol.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(selectedAmt.ToString());
									suitCards.Add(tempSuitObj);
									totalCash -= selectedAmt;
									SetPokerColor(cardCol.transform.GetChild(0).gameObject, selectedID);
								}
							}
							else if (buzzerNum1 != 6)
							{
								int tempCardId = 13 * (int.Parse(cardCol.transform.parent.name) - 1) + int.Parse(cardCol.gameObject.name);
								BetCard prevCard = suitCards1.Find(x => x.cardId == tempCardId);
								if (prevCard != null)
								{
									if ((maxBetVal - prevCard.moneyPlaced >= selectedAmt))
									{
										audioManager.Play("PlaceBet");
										prevCard.moneyPlaced += selectedAmt;
										cardCol.transform.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(prevCard.moneyPlaced.ToString());
										totalCash -= selectedAmt;
										SetPokerColor(cardCol.transform.GetChild(1).gameObject, selectedID);
									}
								}
								else
								{
									audioManager.Play("PlaceBet");


									BetCard tempSuitObj = new BetCard((tempCardId - 1) % 13 + 1, selectedAmt, tempCardId, buzzerNum);
									cardCol.transform.GetChild(1).gameObject.SetActive(true);
									cardCol.transform.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(selectedAmt.ToString());
									suitCards1.Add(tempSuitObj);
									totalCash -= selectedAmt;
									SetPokerColor(cardCol.transform.GetChild(1).gameObject, selectedID);
								}
							}

						}
						else
						{
							Debug.Log("InsufficientFunds");
						}

						// A special hand takes a flat stake and can be placed only once per id.
						// The sound still plays on a repeat tap, but nothing is charged.
						if (cardCol.tag == "SpecialCards")
						{
							selectedCardType = "SpecialCards";
							if (totalCash >= speciaCardBetVal)
							{
								audioManager.Play("PlaceBet");
								int cardId = int.Parse(cardCol.gameObject.name);
								if (!specialCards.Contains(cardId))
								{
									cardCol.transform.GetChild(0).gameObject.SetActive(true);
									cardCol.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(speciaCardBetVal.ToString());
									specialCards.Add(cardId);
									totalCash -= speciaCardBetVal;
								}
							}
							else
							{
								Debug.Log("InsufficientFunds");
							}
						}
					}

				}


			}


		}
	}

	/// <summary>
	/// Reads the last character of the current sprite name as a chip id 0 to 9. A name not ending
	/// in a digit makes int.Parse throw a FormatException.
	/// </summary>
	void SetPokerColor(GameObject pokerChip, int id)
	{
		string spriteName = pokerChip.GetComponent<SpriteRenderer>().sprite.name;
		int curSpriteId = int.Parse(spriteName[spriteName.Length - 1].ToString());
		// Only a higher id replaces the sprite, so a pile shows the largest chip used on it. For
		// example, chips 2 then 1 leave sprite 2.
		if (id > curSpriteId)
			pokerChip.GetComponent<SpriteRenderer>().sprite = pokerChipSpr[id];
	}

	public void OnExtraCard()
	{

	}

	/// <summary>
	/// From level 2 up, this shows the two-buzzer box. Toggle 0 picks 6 and the other picks
	/// higherBuzzeVal; both buzzerNum fields follow the choice. It also hides the win texts and
	/// clears pWonFBXShowText, so GetLevelNum, and through it OnReset, ends the on-screen win
	/// display.
	/// </summary>
	public void OnBuzzerChanged()
	{
		if (levelNum >= 2)
		{
			buzzerBoxes[0].SetActive(false);
			buzzerBoxes[1].SetActive(true);
			if (levelNum == 2)
				higherBuzzeVal = 4;
			else if (levelNum == 3)
				higherBuzzeVal = 3;
			else
				higherBuzzeVal = 1;
			buzzerLabels[0].text = "6";
			buzzerLabels[1].text = higherBuzzeVal.ToString();

			if (buzzers[0].isOn)
			{
				buzzerSpr[0].sprite = buzzerOnOff[0];
				buzzerSpr[1].sprite = buzzerOnOff[1];
				buzzerLabels[0].color = Color.white;
				buzzerLabels[1].color = Color.black;
				buzzerNum = 6;
				buzzerNum1 = 6;
			}
			else
			{
				buzzerSpr[1].sprite = buzzerOnOff[0];
				buzzerSpr[0].sprite = buzzerOnOff[1];
				buzzerLabels[1].color = Color.white;
				buzzerLabels[0].color = Color.black;
				buzzerNum = higherBuzzeVal;
				buzzerNum1 = higherBuzzeVal;
			}
		}
		else
		{
			// Below level 2 only the six-card buzzer exists, so both fields are fixed at 6.
			buzzerLabels[0].color = Color.white;
			buzzerNum = 6; buzzerNum1 = 6;
			buzzerBoxes[0].SetActive(true);
			buzzerBoxes[1].SetActive(false);
		}

		pWonFBXShowText = false;
		_CashWonTextTitle.enabled = false;
		_CashWonTextScore.enabled = false;
		_BonusWonTextScore.enabled = false;
		_BonusWonTextScore.enabled = false;
		_BonusNameText.enabled = false;

		_BonusWonTextScore.text = "0";
		_CashWonTextScore.text = "0";

	}

	/// <summary>
	/// The snapshot for OnRepeat and calculatedCardLimit are taken before the wait, using the bets
	/// as they stand when the draw starts. Scoring waits, one end-of-frame at a time, until
	/// GameManager clears isDrawing. sixCards must hold at least calculatedCardLimit cards.
	/// </summary>
	public IEnumerator CardDrawn(List<CardProperty> sixCards)
	{

		Debug.Log(buzzerNum);


		isCollect = true;
		int[] faceCardPay = null;

		int suitedCardPay = 0;

		storedFaceList = new List<BetCard>(faceCards);
		storedFaceList1 = new List<BetCard>(faceCards1);
		storedSuitList = new List<BetCard>(suitCards);
		storedSuitList1 = new List<BetCard>(suitCards1);
		storedspecialCards = new List<int>(specialCards);

		wonMoney = 0; placedBetWon = 0;



		// Six-card-track bets need all six cards scanned. Otherwise only the first buzzerNum1
		// cards matter.
		if ((faceCards.Count > 0) || (suitCards.Count > 0))
		{ calculatedCardLimit = 6; }
		else
		{ calculatedCardLimit = buzzerNum1; }
		List<int> visitedFaces = new List<int>();
		do
		{
			yield return new WaitForEndOfFrame();

		} while (GameManager.instance.isDrawing);

		// Hides every chip. Only the winners are shown again below, with their Wobble turned on.
		DisableChips();


		for (int i = 0; i < calculatedCardLimit; i++)
		{
			// faceCount counts how many later cards in range share card i's rank. Ranks [5, 9, 5,
			// 2, 5, 7] give 2 at i = 0.
			int faceCount = 0;
			for (int j = i + 1; j < calculatedCardLimit; j++)
			{
				if (sixCards[i].cardNum == sixCards[j].cardNum)
				{
					faceCount++;
				}
			}

			// An exact-card bet on the six-card track pays 7 times the stake. The stake itself
			// goes to placedBetWon, to be returned on collect.
			BetCard tempSuitObj = suitCards.Find(x => x.cardId == sixCards[i].id);
			if (tempSuitObj != null)
			{
				suitedCardPay = 7;
				wonSuit.Add(tempSuitObj);
				_CashWon += tempSuitObj.moneyPlaced * suitedCardPay;
				wonMoney += tempSuitObj.moneyPlaced * suitedCardPay;
				placedBetWon += tempSuitObj.moneyPlaced;

				suitCardObj[tempSuitObj.cardId - 1].transform.GetChild(0).gameObject.SetActive(true);
				suitCardObj[tempSuitObj.cardId - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = true;
			}


			// The higher-buzzer track scores only cards at positions below higherBuzzeVal. An
			// exact card pays 11 for buzzer 4, 15 for buzzer 3 and 47 otherwise.
			if (i <= (higherBuzzeVal - 1))
			{
				BetCard tempSuitObj1 = suitCards1.Find(x => x.cardId == sixCards[i].id);
				if (tempSuitObj1 != null)
				{



					if (tempSuitObj1.buzzNum == 4)
					{
						suitedCardPay = 11;

					}
					else if (tempSuitObj1.buzzNum == 3)
					{

						suitedCardPay = 15;

					}
					else
					{

						suitedCardPay = 47;

					}

					wonSuit1.Add(tempSuitObj1);
					_CashWon += tempSuitObj1.moneyPlaced * suitedCardPay;
					wonMoney += tempSuitObj1.moneyPlaced * suitedCardPay;
					placedBetWon += tempSuitObj1.moneyPlaced;

					suitCardObj1[tempSuitObj1.cardId - 1].transform.GetChild(1).gameObject.SetActive(true);
					suitCardObj1[tempSuitObj1.cardId - 1].transform.GetChild(1).gameObject.GetComponent<Wobble>().enabled = true;
				}
			}

			// A rank is paid once, at its first occurrence, and faceCount picks the multiplier. In
			// the example above, a six-track bet on rank 5 uses index 2 of {1, 3, 5, 7}, so it
			// pays 5 times the stake.
			if (!visitedFaces.Contains(sixCards[i].cardNum))
			{
				visitedFaces.Add(sixCards[i].cardNum);
				BetCard tempFaceObj = faceCards.Find(x => x.cardNum == sixCards[i].cardNum);
				if (tempFaceObj != null)
				{
					if (tempFaceObj.buzzNum == 6)
					{

						faceCardPay = new int[] { 1, 3, 5, 7 };
					}

					wonFaces.Add(tempFaceObj);

					faceCardObj[tempFaceObj.cardNum - 1].transform.GetChild(0).gameObject.SetActive(true);
					faceCardObj[tempFaceObj.cardNum - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = true;

					wonMoney += tempFaceObj.moneyPlaced * faceCardPay[faceCount];

					_CashWon += tempFaceObj.moneyPlaced * faceCardPay[faceCount];
					placedBetWon += tempFaceObj.moneyPlaced;
				}




				if (i <= (higherBuzzeVal - 1))
				{
					BetCard tempFaceObj1 = faceCards1.Find(x => x.cardNum == sixCards[i].cardNum);
					int faceCount1 = 0;
					// faceCount1 counts duplicates only inside the first higherBuzzeVal cards.
					// With buzzer 3 and ranks [8, 8, 4], a bet on 8 gets index 1 of {3, 7, 11},
					// which is 7 times the stake.
					for (int j = i + 1; j < higherBuzzeVal; j++)
					{
						if (sixCards[i].cardNum == sixCards[j].cardNum)
						{
							faceCount1++;
						}
					}
					if (tempFaceObj1 != null)
					{
						if (tempFaceObj1.buzzNum == 4)
						{

							faceCardPay = new int[] { 2, 5, 8, 11 };
						}
						else
						if (tempFaceObj1.buzzNum == 3)
						{

							faceCardPay = new int[] { 3, 7, 11 };
						}
						else
						{
							faceCardPay = new int[] { 11 };
						}

						wonFaces1.Add(tempFaceObj1);

						faceCardObj1[tempFaceObj1.cardNum - 1].transform.GetChild(1).gameObject.SetActive(true);
						faceCardObj1[tempFaceObj1.cardNum - 1].transform.GetChild(1).gameObject.GetComponent<Wobble>().enabled = true;


						wonMoney += tempFaceObj1.moneyPlaced * faceCardPay[faceCount1];

						_CashWon += tempFaceObj1.moneyPlaced * faceCardPay[faceCount1];
						placedBetWon += tempFaceObj1.moneyPlaced;
					}

				}


			}


		}


		// Each special hand pays a fixed multiple of speciaCardBetVal: straight 25, flush 50,
		// straight flush 1000, royal flush 2000, full house 100, four of a kind 500.
		for (int i = 0; i < specialCards.Count; i++)
		{
			switch (specialCards[i])
			{

				case 1 ://Ordered Sequence
					if (GameManager.instance.IsStraight(sixCards))
					{
						wonMoney += (25 * speciaCardBetVal);
						_CashWon += (25 * speciaCardBetVal);
						wonSpecial.Add(specialCards[i]);
						specialCardObj[specialCards[i] - 1].transform.GetChild(0).gameObject.SetActive(true);
						specialCardObj[specialCards[i] - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = true;
						placedBetWon += speciaCardBetVal;
					}
					break;
				case 2: //Fixed Color
					if (GameManager.instance.IsFlush(sixCards))
					{
						wonMoney += (50 * speciaCardBetVal);
						_CashWon += (50 * speciaCardBetVal);
						wonSpecial.Add(specialCards[i]);
						specialCardObj[specialCards[i] - 1].transform.GetChild(0).gameObject.SetActive(true);
						specialCardObj[specialCards[i] - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = true;
						placedBetWon += speciaCardBetVal;
					}
					break;
				case 3: //Ordered sequence and Fixed Color
					if (GameManager.instance.IsStraightFlush(sixCards))
					{
						wonMoney += (1000 * speciaCardBetVal);
						_CashWon += (1000 * speciaCardBetVal);
						wonSpecial.Add(specialCards[i]);
						specialCardObj[specialCards[i] - 1].transform.GetChild(0).gameObject.SetActive(true);
						specialCardObj[specialCards[i] - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = true;
						placedBetWon += speciaCardBetVal;
					}
					break;
				case 4: //Ordered sequence and Fixed Color and high value cards or higher
					if (GameManager.instance.IsRoyalFlush(sixCards))
					{
						wonMoney += (2000 * speciaCardBetVal);
						_CashWon += (2000 * speciaCardBetVal);
						wonSpecial.Add(specialCards[i]);
						specialCardObj[specialCards[i] - 1].transform.GetChild(0).gameObject.SetActive(true);
						specialCardObj[specialCards[i] - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = true;
						placedBetWon += speciaCardBetVal;
					}
					break;
				case 5: //Full house
					if (GameManager.instance.IsFullHouse(sixCards))
					{
						wonMoney += (100 * speciaCardBetVal);
						_CashWon += (100 * speciaCardBetVal);
						wonSpecial.Add(specialCards[i]);
						specialCardObj[specialCards[i] - 1].transform.GetChild(0).gameObject.SetActive(true);
						specialCardObj[specialCards[i] - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = true;
						placedBetWon += speciaCardBetVal;
					}
					break;
				case 6: //Set of four same cards
					if (GameManager.instance.IsFourKind(sixCards))
					{
						wonMoney += (500 * speciaCardBetVal);
						_CashWon += (500 * speciaCardBetVal);
						wonSpecial.Add(specialCards[i]);
						specialCardObj[specialCards[i] - 1].transform.GetChild(0).gameObject.SetActive(true);
						specialCardObj[specialCards[i] - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = true;
						placedBetWon += speciaCardBetVal;
					}
					break;
			}
		}
		// From here on the live lists hold only winning bets, so the chips left on the table are
		// the winners. The full layout survives only in the stored snapshot.
		faceCards.Clear(); faceCards = new List<BetCard>(wonFaces);
		faceCards1.Clear(); faceCards1 = new List<BetCard>(wonFaces1);
		suitCards.Clear(); suitCards = new List<BetCard>(wonSuit);
		suitCards1.Clear(); suitCards1 = new List<BetCard>(wonSuit1);

		wonFaces.Clear(); wonFaces1.Clear(); wonSuit.Clear(); wonSuit1.Clear();

		//bonus
		if (GameManager.instance.IsRoyalFlush(sixCards))
		{
			Debug.Log("Bonus RoyalFlush");
			_BonusNameText.text = "Won Royal Flush";
			pGotBonus = true;
			pTotalBonusPoints = wonMoney * 50;
			wonMoney += (wonMoney * 50);
			print("WonMOney" + wonMoney);
		}
		else
		if (GameManager.instance.IsStraightFlush(sixCards))
		{
			pGotBonus = true;
			Debug.Log("Bonus StraightFlush");
			_BonusNameText.text = "Won Straight Flush";
			pTotalBonusPoints = wonMoney * 20;
			wonMoney += (wonMoney * 20);
			print("WonMOney" + wonMoney);
		}
		else
		if (GameManager.instance.IsFourKind(sixCards))
		{
			Debug.Log("Bonus FourKind");
			_BonusNameText.text = "Won Four of a Kind";
			pGotBonus = true;
			pTotalBonusPoints = wonMoney * 10;
			wonMoney += (wonMoney * 10);
			print("WonMOney" + wonMoney);
		}
		else
		if (GameManager.instance.IsFullHouse(sixCards))
		{
			Debug.Log("Bonus FullHouse");
			_BonusNameText.text = "Won Full House";
			pGotBonus = true;
			pTotalBonusPoints = wonMoney * 8;
			wonMoney += (wonMoney * 8);
			print("WonMOney" + wonMoney);
		}
		else
		if (GameManager.instance.IsFlush(sixCards))
		{
			Debug.Log("Bonus Flush");
			_BonusNameText.text = "Won Flush";
			pGotBonus = true;
			pTotalBonusPoints = wonMoney * 5;
			wonMoney += (wonMoney * 5);
			print("WonMOney" + wonMoney);
		}
		else
		if (GameManager.instance.IsStraight(sixCards))
		{
			Debug.Log("Bonus Straight");
			_BonusNameText.text = "Won Straight";
			pGotBonus = true;
			pTotalBonusPoints = wonMoney * 4;
			wonMoney += (wonMoney * 4);
			print("WonMOney" + wonMoney);
		}
		else
		if (GameManager.instance.IsThreeKind(sixCards))
		{
			Debug.Log("Bonus ThreeKind");
			_BonusNameText.text = "Won Three Of a Kind";
			pGotBonus = true;
			pTotalBonusPoints = wonMoney * 3;
			wonMoney += (wonMoney * 3);
		}
		else
		if (GameManager.instance.IsPair(sixCards, 2))
		{
			Debug.Log("Bonus TwoPair");
			_BonusNameText.text = "Won Two Pair";
			pGotBonus = true;
			pTotalBonusPoints = wonMoney * 2;
			wonMoney += (wonMoney * 2);
			print("WonMOney" + wonMoney);
		}


		wonCashText.text = GameManager.instance.intToTextCash(wonMoney.ToString());

		specialCards.Clear();
		// Special bets that did not win are dropped, as with the other lists.
		specialCards = new List<int>(wonSpecial);
		wonSpecial.Clear();

		// Hands the display over to Update, which starts the counters.
		pWonFBXShowText = true;






	}


	/// <summary>
	/// Counts the shown score up by 1 per wait. A wait of 0.001 s resumes at the next frame at the
	/// earliest, so it is about one step per frame. Above 150 the count starts 100 below the
	/// target, so at most 100 steps run: for 1400 it counts from 1300.
	/// </summary>
	IEnumerator WonVFX()
	{
		int lScoreCounting = 0;
		_CashWonTextTitle.enabled = true;
		_CashWonTextScore.enabled = true;
		if (_CashWon > 150)
		{
			lScoreCounting = (_CashWon - 100);
		}
		while (true)
		{
			if (lScoreCounting < _CashWon)
			{
				lScoreCounting++;
				_CashWonTextScore.text = string.Empty + lScoreCounting;
				yield return new WaitForSeconds(0.001f);
			}
			else
			{
				if (pWonFBXShowText)
					if (!_PrizeWonEffect)
					{
						// Range(0, 6) on integers excludes 6, so one of the prefabs 0 to 5 is
						// chosen.
						_PrizeWonEffect = Instantiate(_PrizeWonEffects[UnityEngine.Random.Range(0, 6)], new Vector3(0, 0, 0), Quaternion.identity);
					}
				yield return new WaitForSeconds(2f);
				_CashWon = 0;

				break;
			}
		}




	}


	/// <summary>
	/// Same count-up as WonVFX, applied to the bonus. Range(6, 9) picks prefab 6, 7 or 8, and the
	/// prefab's own rotation is kept.
	/// </summary>
	IEnumerator BonusVFX()
	{
		int lScoreCounting = 0;
		_BonusWonTextScore.enabled = true;
		_BonusNameText.enabled = true;
		if (pTotalBonusPoints > 150)
		{
			lScoreCounting = (pTotalBonusPoints - 100);
		}
		print(pTotalBonusPoints + "bonus points");

		while (true)
		{
			if (lScoreCounting < pTotalBonusPoints)
			{
				lScoreCounting++;
				_BonusWonTextScore.text = string.Empty + lScoreCounting;
				yield return new WaitForSeconds(0.001f);
			}
			else
			{
				if (!_BonusWonEffect)
				{
					int effectIndex = UnityEngine.Random.Range(6, 9);
					_BonusWonEffect = Instantiate(_PrizeWonEffects[effectIndex], new Vector3(0, 0, 0), _PrizeWonEffects[effectIndex].transform.rotation);
				}

				yield return new WaitForSeconds(2f);
				pGotBonus = false;
				pTotalBonusPoints = 0;
				break;
			}
		}




	}

	/// <summary>
	/// id is the chip column in betContainer, and the level picks the row, capped at row 3.
	/// levelNum must be at least 1, because 0 would index row -1 and throw.
	/// </summary>
	public void OnChipClicked(int id)
	{
		selectedID = id;
		if (levelNum <= 4)
		{
			selectedAmt = betContainer[levelNum - 1, id];
		}
		else
		{
			selectedAmt = betContainer[3, id];
		}

		selectedRectObj.GetComponent<RectTransform>().anchoredPosition = chipTrans[id].GetComponent<RectTransform>().anchoredPosition;
	}

	/// <summary>
	/// Labels each chip button with its value for the current level and sets the per-card cap. For
	/// example, level 2 gives labels 50 to 10000 and a cap of 10000.
	/// </summary>
	void SetTextCash()
	{
		for (int i = 0; i < chipTrans.Length; i++)
		{
			if (levelNum <= 4)
			{
				chipTrans[i].transform.GetChild(0).GetComponent<Text>().text = GameManager.instance.intToTextCash(betContainer[levelNum - 1, i].ToString());
			}
			else
			{
				chipTrans[i].transform.GetChild(0).GetComponent<Text>().text = GameManager.instance.intToTextCash(betContainer[3, i].ToString());
			}
		}
		if (levelNum <= 4)
		{
			maxBetVal = betContainer[levelNum - 1, 5];
		}
		else
		{
			maxBetVal = betContainer[3, 5];
		}
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so "LevelNum" must hold 1 or more before
	/// this runs. Writing totalCash here saves the balance on every call, including from Awake and
	/// OnReset. Level 1 sets the special stake to 100, and level 4 and above to 4000.
	/// </summary>
	public int GetLevelNum()
	{
		levelNum = PlayerPrefs.GetInt("LevelNum");
		PlayerPrefs.SetInt("TotalCash", totalCash);
		if (levelNum <= 4)
		{
			speciaCardBetVal = specialCardBetValueForEachLevel[levelNum - 1];
		}
		else
		{
			speciaCardBetVal = specialCardBetValueForEachLevel[3];
		}
		OnBuzzerChanged();
		SetTextCash();
		return levelNum;
	}

	/// <summary>
	/// Hides the chip objects of all current bets on both tracks, using the same index rules as
	/// Awake.
	/// </summary>
	void DisableChips()
	{
		if (faceCards.Count != 0)
		{
			for (int j = 0; j < (faceCards.Count); j++)
			{
				faceCardObj[faceCards[j].cardNum - 1].transform.GetChild(0).gameObject.SetActive(false);
			}
		}
		if (faceCards1.Count != 0)
		{
			for (int j = 0; j < (faceCards1.Count); j++)
			{
				faceCardObj1[faceCards1[j].cardNum - 1].transform.GetChild(1).gameObject.SetActive(false);
			}
		}
		if (suitCards.Count != 0)
		{
			for (int j = 0; j < (suitCards.Count); j++)
			{
				suitCardObj[suitCards[j].cardId - 1].transform.GetChild(0).gameObject.SetActive(false);
			}
		}

		if (suitCards1.Count != 0)
		{
			for (int j = 0; j < (suitCards1.Count); j++)
			{
				suitCardObj1[suitCards1[j].cardId - 1].transform.GetChild(1).gameObject.SetActive(false);
			}
		}
		if (specialCards.Count != 0)
		{
			for (int j = 0; j < (specialCards.Count); j++)
			{
				specialCardObj[specialCards[j] - 1].transform.GetChild(0).gameObject.SetActive(false);
			}
		}

	}

	/// <summary>
	/// Stops the drawn-card animations and turns every displayed card face down.
	/// </summary>
	public void CloseCard()
	{
		StopWobbleCard();
		for (int i = 0; i < GameManager.instance.sixCardSpr.Length; i++)
			GameManager.instance.sixCardSpr[i].sprite = defaultCardSpr;
	}
	public void OnReset()
	{

		CloseCard();


		// Before a draw, stakes were taken only from the in-memory balance, so reloading the saved
		// value hands every placed chip back.
		if (!isCollect)
		{
			totalCash = PlayerPrefs.GetInt("TotalCash");
			repeatBut.interactable = true;
		}
		else
		{
			// After a draw, winnings and returned stakes are added and saved. For example, a 9000
			// balance with a 500 rank bet paid 3 times gets 1500 + 500 and becomes 11000.
			totalCash += wonMoney + placedBetWon;
			PlayerPrefs.SetInt("TotalCash", totalCash);
			drawBut.interactable = true;
			repeatBut.interactable = true;
			sortBut.interactable = false;
		}
		wonMoney = 0; placedBetWon = 0;
		wonCashText.text = wonMoney.ToString();
		isCollect = false;

		// Clearing the bets must come after the payout, which depends on isCollect. GetLevelNum
		// then saves the balance again and resets the buzzer display.
		DeactivateCards();
		GetLevelNum();
		audioManager.Play("CollectBets");
	}

	/// <summary>
	/// Turns off Wobble and hides the chip for every current bet, then empties the live lists. The
	/// stored snapshot is left as it is.
	/// </summary>
	void DeactivateCards()
	{
		if (faceCards.Count != 0)
		{
			for (int j = 0; j < (faceCards.Count); j++)
			{
				faceCardObj[faceCards[j].cardNum - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = false;
				faceCardObj[faceCards[j].cardNum - 1].transform.GetChild(0).gameObject.SetActive(false);
			}
			faceCards.Clear();
		}
		if (faceCards1.Count != 0)
		{
			for (int j = 0; j < (faceCards1.Count); j++)
			{
				faceCardObj1[faceCards1[j].cardNum - 1].transform.GetChild(1).gameObject.GetComponent<Wobble>().enabled = false;
				faceCardObj1[faceCards1[j].cardNum - 1].transform.GetChild(1).gameObject.SetActive(false);
			}
			faceCards1.Clear();
		}
		if (suitCards.Count != 0)
		{
			for (int j = 0; j < (suitCards.Count); j++)
			{
				suitCardObj[suitCards[j].cardId - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = false;
				suitCardObj[suitCards[j].cardId - 1].transform.GetChild(0).gameObject.SetActive(false);
			}
			suitCards.Clear();
		}

		if (suitCards1.Count != 0)
		{
			for (int j = 0; j < (suitCards1.Count); j++)
			{
				suitCardObj1[suitCards1[j].cardId - 1].transform.GetChild(1).gameObject.GetComponent<Wobble>().enabled = false;
				suitCardObj1[suitCards1[j].cardId - 1].transform.GetChild(1).gameObject.SetActive(false);
			}
			suitCards1.Clear();
		}
		if (specialCards.Count != 0)
		{
			for (int j = 0; j < (specialCards.Count); j++)
			{
				specialCardObj[specialCards[j] - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = false;
				specialCardObj[specialCards[j] - 1].transform.GetChild(0).gameObject.SetActive(false);
			}
			specialCards.Clear();
		}
	}

	public void OnRepeat()
	{

		// OnReset first collects or refunds the round and empties the live lists.
		OnReset();
		isCollect = false;
		// Like a tap, the repeat places nothing when the balance is short of the stored stakes.
		if (storedFaceList.Concat(storedFaceList1).Concat(storedSuitList).Concat(storedSuitList1).Sum(x => x.moneyPlaced) + storedspecialCards.Count * speciaCardBetVal > totalCash)
			return;
		// These copies are taken after OnReset has cleared the lists, so they are empty and each
		// restored bet is charged below.
		List<BetCard> oldfaceCards = new List<BetCard>(faceCards);
		List<BetCard> oldfaceCards1 = new List<BetCard>(faceCards1);
		List<BetCard> oldsuitCards = new List<BetCard>(suitCards);
		List<BetCard> oldsuitCards1 = new List<BetCard>(suitCards1);
		List<int> oldspecialCards = new List<int>(specialCards);

		// List copies are shallow, so the restored bets share BetCard objects with the snapshot.
		// Adding chips to a restored bet also changes the snapshot's moneyPlaced.
		faceCards = new List<BetCard>(storedFaceList);
		faceCards1 = new List<BetCard>(storedFaceList1);
		suitCards = new List<BetCard>(storedSuitList);
		suitCards1 = new List<BetCard>(storedSuitList1);
		specialCards = new List<int>(storedspecialCards);

		if (faceCards.Count != 0)
		{
			for (int j = 0; j < (faceCards.Count); j++)
			{
				faceCardObj[faceCards[j].cardNum - 1].transform.GetChild(0).gameObject.SetActive(true);
				faceCardObj[faceCards[j].cardNum - 1].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(faceCards[j].moneyPlaced.ToString());

				if (!oldfaceCards.Exists(x => x.cardId == faceCards[j].cardId))
				{
					totalCash -= faceCards[j].moneyPlaced;
				}
			}

		}

		if (faceCards1.Count != 0)
		{
			for (int j = 0; j < (faceCards1.Count); j++)
			{
				faceCardObj1[faceCards1[j].cardNum - 1].transform.GetChild(1).gameObject.SetActive(true);
				faceCardObj1[faceCards1[j].cardNum - 1].transform.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(faceCards1[j].moneyPlaced.ToString());

				if (!oldfaceCards1.Exists(x => x.cardId == faceCards1[j].cardId))
				{
					totalCash -= faceCards1[j].moneyPlaced;
				}
			}

		}
		if (suitCards.Count != 0)
		{
			for (int j = 0; j < (suitCards.Count); j++)
			{
				suitCardObj[suitCards[j].cardId - 1].transform.GetChild(0).gameObject.SetActive(true);
				suitCardObj[suitCards[j].cardId - 1].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(suitCards[j].moneyPlaced.ToString());

				if (!oldsuitCards.Exists(x => x.cardId == suitCards[j].cardId))
				{
					totalCash -= suitCards[j].moneyPlaced;
				}
			}

		}
		if (suitCards1.Count != 0)
		{
			for (int j = 0; j < (suitCards1.Count); j++)
			{
				suitCardObj1[suitCards1[j].cardId - 1].transform.GetChild(1).gameObject.SetActive(true);
				suitCardObj1[suitCards1[j].cardId - 1].transform.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(suitCards1[j].moneyPlaced.ToString());

				if (!oldsuitCards1.Exists(x => x.cardId == suitCards1[j].cardId))
				{
					totalCash -= suitCards1[j].moneyPlaced;
				}
			}

		}
		if (specialCards.Count != 0)
		{
			for (int j = 0; j < (specialCards.Count); j++)
			{
				specialCardObj[specialCards[j] - 1].transform.GetChild(0).gameObject.SetActive(true);
				specialCardObj[specialCards[j] - 1].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = GameManager.instance.intToTextCash(speciaCardBetVal.ToString());

				if (!oldspecialCards.Contains(specialCards[j]))
				{
					totalCash -= (speciaCardBetVal);
				}
			}

		}

		// Repeat stays disabled until the next OnReset enables it again.
		repeatBut.interactable = false;


	}

	/// <summary>
	/// Handles take-back by slide. A press records the chip under the pointer, checking child 0
	/// first, so when both tracks have a chip only the child 0 chip can be slid. A drag starts once
	/// the pointer moves down more than 15 px. The chip then fades, and on release it is removed
	/// and refunded if it has nearly vanished.
	/// </summary>
	void CheckSlide()
	{

		if (Input.GetMouseButtonDown(0))
		{
			isDragging = false;
			touchDownPos = Input.mousePosition;
			selectedChipObj = null; selectedChipObj1 = null;
			Collider2D cardCol = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
			if (cardCol)
			{
				// A collider with no active chip sets neither chip object, so a later slide over
				// it does nothing.
				if (cardCol.transform.GetChild(0).gameObject.activeSelf)
				{
					selectedChipObj = cardCol.transform.GetChild(0).gameObject;
					if (cardCol.tag == "FaceCards")
					{
						int cardNum = int.Parse(cardCol.gameObject.name);
						selectedCard = faceCards.Find(x => (x.cardNum == cardNum));
						selectedCardType = "FaceCards";
					}
					else if (cardCol.tag == "SuitCards")
					{
						int cardId = 13 * (int.Parse(cardCol.transform.parent.name) - 1) + int.Parse(cardCol.gameObject.name);
						selectedCard = suitCards.Find(x => (x.cardId == cardId));
						selectedCardType = "SuitCards";
					}
					else if (cardCol.tag == "SpecialCards")
					{
						selectedCardType = "SpecialCards";
					}
				}
				else if (cardCol.transform.GetChild(1).gameObject.activeSelf)
				{
					selectedChipObj1 = cardCol.transform.GetChild(1).gameObject;
					if (cardCol.tag == "FaceCards")
					{
						print(selectedChipObj1.name);
						int cardNum = int.Parse(cardCol.gameObject.name);
						selectedCard1 = faceCards1.Find(x => (x.cardNum == cardNum));
						selectedCardType = "FaceCards";
					}
					else if (cardCol.tag == "SuitCards")
					{
						int cardId = 13 * (int.Parse(cardCol.transform.parent.name) - 1) + int.Parse(cardCol.gameObject.name);
						selectedCardType = "SuitCards";
						selectedCard1 = suitCards1.Find(x => (x.cardId == cardId));
					}
					else if (cardCol.tag == "SpecialCards")
					{
						selectedCardType = "SpecialCards";
					}
				}
			}



		}

		if (Input.GetMouseButton(0))
		{

			// Screen y grows upward, so a positive difference means the pointer moved down.
			if (touchDownPos.y - Input.mousePosition.y > 15)
			{
				isDragging = true;
				print("slide1");
			}
			if (isDragging)
				if ((selectedChipObj != null) || (selectedChipObj1 != null))
				{

					if (!isSelected)
					{
						// Wobble is stopped for the length of the slide so the fade is not fought.
						// The scale is kept at that moment.
						if (selectedChipObj && selectedChipObj.GetComponent<Wobble>().enabled)
						{
							selectedChipObj.GetComponent<Wobble>().enabled = false;
							originalScalVal = selectedChipObj.transform.localScale;

						}
						if (selectedChipObj1 && selectedChipObj1.GetComponent<Wobble>().enabled)
						{
							selectedChipObj1.GetComponent<Wobble>().enabled = false;
							originalScalVal1 = selectedChipObj1.transform.localScale;
						}
						touchStartPos = Input.mousePosition;
						isSelected = true;
					}
				}

			if (isSelected)
			{

				if (selectedChipObj)
				{

					// Alpha = 1 - drop / 50, clamped. A 25 px drop gives 0.5, and 50 px or more
					// gives 0.
					selectedChipObj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, Mathf.Clamp01(1 - (touchStartPos.y - Input.mousePosition.y) / thresHoldVal));
					selectedChipObj.transform.GetChild(0).GetComponent<TextMesh>().color = new Color(0, 0, 0, Mathf.Clamp01(1 - (touchStartPos.y - Input.mousePosition.y) / thresHoldVal));
				}
				if (selectedChipObj1)
				{

					selectedChipObj1.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, Mathf.Clamp01(1 - (touchStartPos.y - Input.mousePosition.y) / thresHoldVal));
					selectedChipObj1.transform.GetChild(0).GetComponent<TextMesh>().color = new Color(0, 0, 0, Mathf.Clamp01(1 - (touchStartPos.y - Input.mousePosition.y) / thresHoldVal));
				}
			}

		}


		if (Input.GetMouseButtonUp(0))
		{
			if (isSelected)
			{
				print("slide");
				isSelected = false;
				if (selectedChipObj != null)
				{
					// Alpha under 0.1 means a drop of more than 45 px, which counts as a removal.
					// A shorter slide restores full opacity below and keeps the bet.
					if (selectedChipObj.GetComponent<SpriteRenderer>().color.a < 0.1f)
					{
						audioManager.Play("RemoveBet");
						if (selectedCardType == "SpecialCards")
						{
							print("remove2---" + selectedChipObj.transform.parent.gameObject.name);
							totalCash += speciaCardBetVal;
							// After a draw every chip left has won and its stake is in placedBetWon, so
							// the stake comes back here and no longer on collect.
							placedBetWon -= isCollect ? speciaCardBetVal : 0;
							specialCards.Remove(int.Parse(selectedChipObj.transform.parent.gameObject.name));
						}
						else if (selectedCardType == "FaceCards")
						{
							print("remove1---" + selectedCard.cardId);
							totalCash += selectedCard.moneyPlaced;
							placedBetWon -= isCollect ? selectedCard.moneyPlaced : 0;
							faceCards.Remove(selectedCard);
						}
						else if (selectedCardType == "SuitCards")
						{
							print("remove" + selectedCard.cardId);
							totalCash += selectedCard.moneyPlaced;
							placedBetWon -= isCollect ? selectedCard.moneyPlaced : 0;
							suitCards.Remove(selectedCard);
						}
						selectedChipObj.SetActive(false);

					}
					// The colour is reset even after a removal, so a chip placed there later shows
					// fully opaque.
					selectedChipObj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
					selectedChipObj.transform.GetChild(0).GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
					selectedChipObj = null;
				}
				if (selectedChipObj1 != null)
				{
					if (selectedChipObj1.GetComponent<SpriteRenderer>().color.a < 0.1f)
					{
						audioManager.Play("RemoveBet");
						if (selectedCardType == "SpecialCards")
						{
							totalCash += speciaCardBetVal;
							specialCards.Remove(int.Parse(selectedChipObj.transform.parent.gameObject.name));
						}
						else if (selectedCardType == "FaceCards")
						{
							totalCash += selectedCard1.moneyPlaced;
							placedBetWon -= isCollect ? selectedCard1.moneyPlaced : 0;
							faceCards1.Remove(selectedCard1);
						}
						else if (selectedCardType == "SuitCards")
						{
							totalCash += selectedCard1.moneyPlaced;
							placedBetWon -= isCollect ? selectedCard1.moneyPlaced : 0;
							suitCards1.Remove(selectedCard1);
						}
						selectedChipObj1.SetActive(false);


					}
					selectedChipObj1.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
					selectedChipObj1.transform.GetChild(0).GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
					selectedChipObj1 = null;
				}
			}

		}


	}

	/// <summary>
	/// Turns off Wobble on the chip object of every current bet, on both tracks.
	/// </summary>
	public void StopWobble()
	{
		for (int j = 0; j < (suitCards.Count); j++)
		{
			suitCardObj[suitCards[j].cardId - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = false;
		}

		for (int j = 0; j < (suitCards1.Count); j++)
		{
			suitCardObj1[suitCards1[j].cardId - 1].transform.GetChild(1).gameObject.GetComponent<Wobble>().enabled = false;
		}

		for (int j = 0; j < (specialCards.Count); j++)
		{
			specialCardObj[specialCards[j] - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = false;
		}

		for (int j = 0; j < (faceCards.Count); j++)
		{
			faceCardObj[faceCards[j].cardNum - 1].transform.GetChild(0).gameObject.GetComponent<Wobble>().enabled = false;
		}

		for (int j = 0; j < (faceCards1.Count); j++)
		{
			faceCardObj1[faceCards1[j].cardNum - 1].transform.GetChild(1).gameObject.GetComponent<Wobble>().enabled = false;
		}

	}

	/// <summary>
	/// Animates the drawn cards that match the remaining bets, unless the cards are sorted. Face
	/// bets on the six-card track are animated when one or more such bets remain.
	/// </summary>
	public void WobbleCard()
	{
		Debug.Log("Play");
		if (!GameManager.instance.isSorted)
		{
			if (faceCards.Count > 0)
			{

				for (int j = 0; j < (faceCards.Count); j++)
				{
					// A six-track face bet animates every drawn card of that rank within the first
					// calculatedCardLimit cards.
					for (int i = 0; i < calculatedCardLimit; i++)
					{


						if (GameManager.instance.CardIdtoNum(GameManager.instance.sixCardSpr[i].GetComponent<DisplayCard>().cardId) == faceCards[j].cardNum)
						{
							GameManager.instance.sixCardSpr[i].GetComponent<DisplayCard>().Play();
						}

					}

				}
			}
			if (faceCards1.Count > 0)
			{

				for (int j = 0; j < (faceCards1.Count); j++)
				{
					// Higher-buzzer face bets look only at the first buzzerNum1 drawn cards.
					for (int i = 0; i < buzzerNum1; i++)
					{

						if (GameManager.instance.CardIdtoNum(GameManager.instance.sixCardSpr[i].GetComponent<DisplayCard>().cardId) == faceCards1[j].cardNum)
						{
							GameManager.instance.sixCardSpr[i].GetComponent<DisplayCard>().Play();
						}

					}

				}
			}
			// Exact-card bets match on cardId, and the search stops at the first drawn card that
			// matches.
			for (int j = 0; j < (suitCards.Count); j++)
			{
				for (int i = 0; i < GameManager.instance.sixCardSpr.Length; i++)
				{
					if (GameManager.instance.sixCardSpr[i].GetComponent<DisplayCard>().cardId == suitCards[j].cardId)
					{
						GameManager.instance.sixCardSpr[i].GetComponent<DisplayCard>().Play();
						break;
					}
				}

			}

			for (int j = 0; j < (suitCards1.Count); j++)
			{
				for (int i = 0; i < GameManager.instance.sixCardSpr.Length; i++)
				{
					if (GameManager.instance.sixCardSpr[i].GetComponent<DisplayCard>().cardId == suitCards1[j].cardId)
					{
						GameManager.instance.sixCardSpr[i].GetComponent<DisplayCard>().Play();
						break;
					}
				}

			}
		}
	}

	/// <summary>
	/// Stops the animation on every displayed drawn card, whatever bets are on the table.
	/// </summary>
	public void StopWobbleCard()
	{
		Debug.Log("Stop");
		for (int i = 0; i < GameManager.instance.sixCardSpr.Length; i++)
		{
			GameManager.instance.sixCardSpr[i].GetComponent<DisplayCard>().Stop();
		}
	}

}
