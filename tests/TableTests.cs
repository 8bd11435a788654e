/*
 * Loads the table at a chosen level and cash and plays it through taps, slides, buttons and the
 * Escape key. Peek and Draw are called with the same seed, so a test knows the hand before it
 * bets. Assertions follow the stake out of BetManager.totalCash and back. They cover the chip
 * values, limits and special stakes of each level, the higher buzzer track, payouts with hand
 * bonuses, and the card pulses and prize effects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The betting table, played by taps, slides, buttons and keys.</summary>
public class TableTests : GameTest
{
	/// <summary>
	/// GameManager.instance is read fresh, because each LoadTable brings in a new GameManager.
	/// </summary>
	static GameManager Game { get { return GameManager.instance; } }

	static int Missing(int[] hand)
	{
		// Finds the lowest rank absent from the hand, so a face bet on it always loses; six cards
		// hold at most six ranks, so First always finds one.
		return Enumerable.Range(1, 13).First(n => hand.All(id => Game.CardIdtoNum(id) != n));
	}

	/// <summary>Presses on a field, slides down by distance and releases; gives the chip's alpha just before the release.</summary>
	static float Slide(Transform field, float distance)
	{
		Vector3 at = field.position;
		// Moves down 20 first and then the full distance, taking the alpha before the release
		// because the release decides whether the chip stays.
		Input.SetState(at, true);
		Scenes.Frames(1);
		Input.SetState(at - new Vector3(0, 20, 0), true);
		Scenes.Frames(1);
		Input.SetState(at - new Vector3(0, distance, 0), true);
		Scenes.Frames(1);
		float alpha = field.GetChild(0).GetComponent<SpriteRenderer>().color.a;
		Input.SetState(at - new Vector3(0, distance, 0), false);
		Scenes.Frames(1);
		return alpha;
	}

	[Fact]
	public void TableStartsFromTheSavedCashWithTheLevelsChipsLimitAndSpecialStake()
	{
		BetManager bets = LoadTable(2, 20000);
		Assert.Equal("20000 $", bets.totalCashTxt.text);
		Assert.Equal("2", bets.leveltxt.text);
		Assert.Equal(new[] { "50", "100", "500", "1K", "5K", "10K" }, bets.chipTrans.Select(c => c.transform.GetChild(0).GetComponent<Text>().text));
		Tap(Face(3), 4);
		// At level 2 chip index 4 is 5K: 20000 − 5000 = 15000.
		Assert.Equal(15000, BetManager.totalCash);
		Tap(Face(3), 4);
		Tap(Face(3), 0);
		// A face bet stops at 10K at level 2: the 50 from the third tap is neither added nor
		// charged.
		Assert.Equal("10K", Amount(Face(3).GetChild(0)));
		Assert.Equal(10000, BetManager.totalCash);
		// A special bet takes a stake of its own, 500 at level 2, whatever chip is chosen.
		Tap(Special(2), 0);
		Assert.Equal("500", Amount(Special(2).GetChild(0)));
		Assert.Equal(9500, BetManager.totalCash);
	}

	[Fact]
	public void TapsPlaceAndStackBetsWhileTheCashLasts()
	{
		LoadTable(1, 5000);
		Transform chip = Face(7).GetChild(0);
		Tap(Face(7), 3);
		Tap(Face(7), 1);
		Assert.True(chip.gameObject.activeSelf);
		Assert.Equal("550", Amount(chip));
		Assert.Equal("Chip3", chip.GetComponent<SpriteRenderer>().sprite.name);
		Tap(Suit(18), 1);
		Assert.Equal("50", Amount(Suit(18).GetChild(0)));
		Tap(Special(3), 0);
		Tap(Special(3), 0);
		Assert.Equal("100", Amount(Special(3).GetChild(0)));
		// At level 1 a special stake is 100 and a second tap adds nothing, so 550 + 50 + 100 = 700
		// leaves 4300.
		Assert.Equal(4300, BetManager.totalCash);
		Tap(Face(9), 5);
		// A 5K chip exceeds the 4300 left, so nothing is placed or charged.
		Assert.False(Face(9).GetChild(0).gameObject.activeSelf);
		Assert.Equal(4300, BetManager.totalCash);
	}

	[Fact]
	public void SlidingAChipFarEnoughDownRemovesItAndReturnsTheStake()
	{
		BetManager bets = LoadTable(1, 5000);
		GameObject chip = Face(4).GetChild(0).gameObject;
		Tap(Face(4), 2);
		// A 40-unit slide only fades the chip to 0.6; it comes back to full alpha, and the stake
		// stays taken.
		Assert.Equal(0.6f, Slide(Face(4), 40), 3);
		Assert.True(chip.activeSelf);
		Assert.Equal(1f, chip.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(4900, BetManager.totalCash);
		// A 70-unit slide fades the chip to 0, removes it and refunds the 100.
		Assert.Equal(0f, Slide(Face(4), 70));
		Assert.False(chip.activeSelf);
		Assert.Equal(5000, BetManager.totalCash);
		Assert.Equal("RemoveBet", Find<AudioSource>("Table").clip.name);

		// A winning chip slid away after the draw gives its stake back once, not again on collect.
		int[] hand = Peek(4);
		Transform won = Face(Game.CardIdtoNum(hand[0]));
		Tap(won, 2);
		Draw(4);
		Assert.Equal(0f, Slide(won, 70));
		Assert.Equal(5000, BetManager.totalCash);
		bets.resetBut.Click();
		// The stake of 100 came back with the slide, so the extra 100 on collect is the winnings,
		// not a second refund.
		Assert.Equal(5100, BetManager.totalCash);
	}

	[Fact]
	public void TheHigherBuzzerTakesBetsOnItsOwnTrackFromLevelTwo()
	{
		BetManager bets = LoadTable(2, 20000);
		// From level 2 a second buzzer box is shown; its label is 4 here, 3 at level 3 and 1 at
		// level 4.
		Assert.True(bets.buzzerBoxes[1].activeSelf);
		Assert.Equal("4", bets.buzzerLabels[1].text);
		bets.buzzers[1].isOn = true;
		bets.buzzers[0].isOn = false;
		Assert.Equal(4, bets.buzzerNum1);
		Assert.Equal("BuzzerOn", bets.buzzerSpr[1].sprite.name);
		Tap(Face(5), 3);
		// Each face holds two chips: child 0 for the six-card track and child 1 for the higher
		// track.
		Transform six = Face(5).GetChild(0), higher = Face(5).GetChild(1);
		Assert.False(six.gameObject.activeSelf);
		Assert.True(higher.gameObject.activeSelf);
		Assert.Equal("1K", Amount(higher));
		Assert.Equal("Chip3", higher.GetComponent<SpriteRenderer>().sprite.name);
		// The six-card chip keeps its default Chip0 sprite while only the higher-track chip is
		// set.
		Assert.Equal("Chip0", six.GetComponent<SpriteRenderer>().sprite.name);
		bets.buzzers[0].isOn = true;
		bets.buzzers[1].isOn = false;
		Tap(Face(5), 0);
		Assert.True(six.gameObject.activeSelf);

		// A cash of 0 is enough here, since only the labels are read.
		Assert.Equal("3", LoadTable(3, 0).buzzerLabels[1].text);
		Assert.Equal("1", LoadTable(4, 0).buzzerLabels[1].text);
		Assert.False(LoadTable(1, 0).buzzerBoxes[1].activeSelf);
	}

	[Fact]
	public void ADrawShowsTheCardsPaysTheWinnersAndPulsesTheirCards()
	{
		BetManager bets = LoadTable(1, 5000);
		// Seed 4 deals six ranks with no pair, run or flush, so no hand bonus is added.
		int[] hand = Peek(4);
		int face = Game.CardIdtoNum(hand[0]), missing = Missing(hand);
		Tap(Face(face), 0);
		Tap(Suit(hand[1]), 0);
		Tap(Face(missing), 0);
		// Draw gives back the same ids that Peek showed for the same seed.
		Assert.Equal(hand, Draw(4));
		Assert.Equal(hand.Select(id => Game.totalCardSpr[id - 1]), Game.sixCardSpr.Select(c => c.sprite));
		Assert.Equal("80", bets.wonCashText.text);
		// The chip on the winning face wobbles, the card bet's chip stays, and the losing face's
		// chip is cleared.
		Assert.True(Face(face).GetChild(0).GetComponent<Wobble>().enabled);
		Assert.True(Suit(hand[1]).GetChild(0).gameObject.activeSelf);
		Assert.False(Face(missing).GetChild(0).gameObject.activeSelf);
		Scenes.Frames(10);
		// Only the dealt card that matched a winning bet pulses; the third card keeps full scale.
		Assert.True(Game.sixCardSpr[0].transform.localScale.x < 1);
		Assert.Equal(1f, Game.sixCardSpr[2].transform.localScale.x);
		Scenes.Frames(90);
		// The score text counts up to the win over the frames that follow.
		Assert.Equal("80", bets._CashWonTextScore.text);
		Assert.Contains(Enumerable.Range(0, 6), i => GameObject.Find("PrizeEffect" + i + "(Clone)") != null);
	}

	[Fact]
	public void HigherTrackBetsPayOnlyOnTheFirstCardsAndAtHigherRates()
	{
		BetManager bets = LoadTable(2, 20000);
		int[] hand = Peek(4);
		bets.buzzers[1].isOn = true;
		bets.buzzers[0].isOn = false;
		Tap(Face(Game.CardIdtoNum(hand[0])), 0);
		Tap(Suit(hand[2]), 0);
		Tap(Face(Game.CardIdtoNum(hand[5])), 0);
		Draw(4);
		// 50 on a face among the first four cards pays 2 to 1, 50 on a card among them pays 11 to 1.
		Assert.Equal("650", bets.wonCashText.text);
		// Seed 4 has six different ranks, so the sixth card's rank is not among the first four,
		// and that higher-track chip is cleared.
		Assert.False(Face(Game.CardIdtoNum(hand[5])).GetChild(1).gameObject.activeSelf);
	}

	[Fact]
	public void RepeatedRanksPayMoreAndTheHandBonusMultipliesTheWin()
	{
		BetManager bets = LoadTable(1, 5000);
		// Seed 2 deals two pairs and nothing higher.
		int[] hand = Peek(2);
		// Picks the paired rank, so a single 10 bet sees that rank twice.
		int paired = hand.GroupBy(id => Game.CardIdtoNum(id)).First(g => g.Count() == 2).Key;
		Tap(Face(paired), 0);
		Draw(2);
		Assert.Equal("90", bets.wonCashText.text);
		Assert.Equal("Won Two Pair", bets._BonusNameText.text);
		Scenes.Frames(70);
		Assert.Equal("60", bets._BonusWonTextScore.text);
	}

	[Fact]
	public void ChancesRigTheNextDealAndSpecialBetsPayTheirHand()
	{
		BetManager bets = LoadTable(1, 5000);
		// With the rig on, seed 6 deals a full house.
		Game.OnChances();
		int[] hand = Peek(6);
		for (int i = 1; i <= 6; i++)
			Tap(Special(i), 0);
		Game.OnChances();
		Draw(6);
		// Six special stakes of 100 take 600 from 5000; winnings wait for the collect.
		Assert.Equal(4400, BetManager.totalCash);
		// Only the fifth special bet, the one that pays on this hand, keeps its chip.
		Assert.Equal(new[] { false, false, false, false, true, false }, Enumerable.Range(1, 6).Select(i => Special(i).GetChild(0).gameObject.activeSelf));
		// 100 times the stake of 100, and eight times that again for the full house bonus.
		Assert.Equal("90K", bets.wonCashText.text);
	}

	[Fact]
	public void SortShowsTheCardsByRankAndBack()
	{
		BetManager bets = LoadTable(1, 5000);
		Tap(Face(1), 0);
		int[] hand = Draw(4);
		bets.sortBut.Click();
		// Sorting orders the dealt cards by rank alone, and a second press restores the deal
		// order.
		Assert.Equal(hand.OrderBy(id => Game.CardIdtoNum(id)), Drawn());
		bets.sortBut.Click();
		Assert.Equal(hand, Drawn());
	}

	[Fact]
	public void CollectGivesBackStakesBeforeADrawAndCreditsWinnersAfterIt()
	{
		BetManager bets = LoadTable(1, 5000);
		Tap(Face(2), 2);
		Tap(Special(1), 0);
		bets.resetBut.Click();
		// Before a draw, collect returns every stake and clears the chips.
		Assert.Equal(5000, BetManager.totalCash);
		Assert.False(Face(2).GetChild(0).gameObject.activeSelf);

		int[] hand = Peek(4);
		Tap(Face(Game.CardIdtoNum(hand[0])), 2);
		Tap(Face(Missing(hand)), 2);
		Draw(4);
		// Both stakes of 100 are out: 5000 − 200 = 4800.
		Assert.Equal(4800, BetManager.totalCash);
		bets.resetBut.Click();
		// Collect returns the winner's 100 stake and pays 100 for its single match; the losing 100
		// is kept, and the total is saved as well.
		Assert.Equal(5000, BetManager.totalCash);
		Assert.Equal(5000, PlayerPrefs.GetInt("TotalCash"));
		Assert.False(Face(Game.CardIdtoNum(hand[0])).GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void RepeatPutsTheLastRoundsBetsBackAndChargesThem()
	{
		BetManager bets = LoadTable(1, 5000);
		// Collect before any draw enables repeat, with no last round to put back.
		Tap(Face(1), 1);
		bets.resetBut.Click();
		bets.repeatBut.Click();
		Assert.Equal(5000, BetManager.totalCash);
		Assert.False(Face(1).GetChild(0).gameObject.activeSelf);

		int[] hand = Peek(4);
		Transform face = Face(Missing(hand));
		Tap(face, 1);
		Tap(Special(1), 0);
		Draw(4);
		Assert.False(face.GetChild(0).gameObject.activeSelf);
		// 5000 − 50 − 100 = 4850, and the losing face chip is already cleared.
		Assert.Equal(4850, BetManager.totalCash);
		bets.repeatBut.Click();
		Assert.Equal("50", Amount(face.GetChild(0)));
		Assert.True(Special(1).GetChild(0).gameObject.activeSelf);
		// The repeat places the same 50 and 100 again and charges them: 4850 − 150 = 4700.
		Assert.Equal(4700, BetManager.totalCash);

		// With the cash spent, a repeat places and charges nothing.
		bets = LoadTable(1, 150);
		face = Face(Missing(Peek(4)));
		Tap(face, 1);
		Tap(Special(1), 0);
		Draw(4);
		bets.repeatBut.Click();
		// The round takes all 150, so the repeat has nothing to charge and places no chip.
		Assert.Equal(0, BetManager.totalCash);
		Assert.False(face.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void EscapeOpensAndClosesTheExitPanel()
	{
		LoadTable(1, 5000);
		// Escape is sent with no press; one frame is enough to toggle the exit panel, and a second
		// Escape closes it again.
		Input.SetState(Vector3.zero, false, KeyCode.Escape);
		Scenes.Frames(1);
		Assert.True(Game.exitPanel.activeSelf);
		Input.SetState(Vector3.zero, false, KeyCode.Escape);
		Scenes.Frames(1);
		Assert.False(Game.exitPanel.activeSelf);
	}
}
