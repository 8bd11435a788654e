/*
 * Calls GameManager's hand checks, cash text and card-rank methods directly on hand-built six-card
 * lists, with no scene loaded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The hand rules, on a GameManager whose object is inactive, so Awake has not run.</summary>
public class RulesTests
{
	readonly GameManager rules;

	public RulesTests()
	{
		GameObject holder = new GameObject("Rules");
		// Deactivating the holder before AddComponent is what keeps Awake from running; on an
		// active object it would run at once.
		holder.SetActive(false);
		rules = holder.AddComponent<GameManager>();
	}

	// Card ids as the deck numbers them: 1..13 spades, 14..26 hearts, 27..39 diamonds, 40..52 clubs.
	static List<CardProperty> Hand(params int[] ids)
	{
		// For example, id 45 gives suit index 44 / 13 = 3 and rank 44 % 13 + 1 = 6; rank 1 is the
		// ace and rank 13 the king.
		return ids.Select(id => new CardProperty { id = id, cardShape = (shapes)((id - 1) / 13), cardNum = (id - 1) % 13 + 1 }).ToList();
	}

	[Fact]
	public void StraightNeedsFiveRanksInARowAndSkipsRepeats()
	{
		// Ranks 3, 4, 5, 6, 7, 7: the run holds with the extra 7 after it, and the next hand has
		// its repeat inside the run.
		Assert.True(rules.IsStraight(Hand(3, 17, 31, 45, 7, 20)));
		Assert.True(rules.IsStraight(Hand(3, 17, 4, 31, 45, 7)));
		// 10, J, Q, K plus the ace (rank 1) counts as ace high; the last hand, 1, 2, 3, 4, 6, 8,
		// has no five ranks in a row.
		Assert.True(rules.IsStraight(Hand(10, 24, 38, 52, 1, 3)));
		Assert.False(rules.IsStraight(Hand(1, 2, 3, 4, 6, 8)));
	}

	[Fact]
	public void FlushNeedsFiveOfOneSuit()
	{
		Assert.True(rules.IsFlush(Hand(14, 16, 18, 20, 22, 1)));
		Assert.False(rules.IsFlush(Hand(14, 16, 18, 20, 1, 3)));
	}

	[Fact]
	public void StraightFlushNeedsTheRunInOneSuitAndTakesTheAceHigh()
	{
		Assert.True(rules.IsStraightFlush(Hand(29, 30, 31, 32, 33, 1)));
		// Ids 40 and 49 to 52 are clubs of rank 1 and 10 to 13, an ace-high run in one suit.
		Assert.True(rules.IsStraightFlush(Hand(40, 49, 50, 51, 52, 2)));
		Assert.True(rules.IsStraightFlush(Hand(2, 3, 4, 5, 6, 9)));
		// Diamonds 3 to 6 with a heart 7 is a run in mixed suits; the next hand has five diamonds,
		// 3 to 6 and 9, a flush without a run.
		Assert.False(rules.IsStraightFlush(Hand(29, 30, 31, 32, 20, 8)));
		Assert.False(rules.IsStraightFlush(Hand(29, 30, 31, 32, 35, 1)));
	}

	[Fact]
	public void RoyalFlushIsTenToAceOfOneSuit()
	{
		Assert.True(rules.IsRoyalFlush(Hand(1, 10, 11, 12, 13, 20)));
		// 9 to K of spades is a straight flush but not royal; id 26 is the king of hearts, which
		// breaks the suit.
		Assert.False(rules.IsRoyalFlush(Hand(9, 10, 11, 12, 13, 20)));
		Assert.False(rules.IsRoyalFlush(Hand(1, 10, 11, 12, 26, 20)));
	}

	[Fact]
	public void KindsCountCardsOfOneRank()
	{
		List<CardProperty> fourSevens = Hand(7, 20, 33, 46, 1, 2);
		List<CardProperty> threeSevens = Hand(1, 7, 20, 33, 2, 3);
		Assert.True(rules.IsFourKind(fourSevens));
		Assert.False(rules.IsFourKind(threeSevens));
		Assert.True(rules.IsThreeKind(threeSevens));
		// Two sevens and two aces make two pairs, not three of a kind.
		Assert.False(rules.IsThreeKind(Hand(7, 20, 1, 14, 2, 3)));
	}

	[Fact]
	public void FullHouseIsThreeOfOneRankAndAPairOfAnother()
	{
		Assert.True(rules.IsFullHouse(Hand(7, 20, 33, 2, 15, 4)));
		Assert.False(rules.IsFullHouse(Hand(7, 20, 33, 2, 5, 4)));
		// Two pairs fail, as does the three sevens with no pair just above.
		Assert.False(rules.IsFullHouse(Hand(7, 20, 2, 15, 5, 4)));
	}

	[Fact]
	public void PairsAreCountedWithoutTouchingTheHand()
	{
		List<CardProperty> twoPairs = Hand(7, 20, 2, 15, 5, 4);
		Assert.True(rules.IsPair(twoPairs, 2));
		// The list still holds six cards after the check, so IsPair leaves the hand as it was.
		Assert.Equal(6, twoPairs.Count);
		Assert.True(rules.IsPair(Hand(7, 20, 2, 3, 5, 4), 1));
		// The second argument is how many pairs are asked for; a one-pair hand passes for 1 and
		// fails for 2.
		Assert.False(rules.IsPair(Hand(7, 20, 2, 3, 5, 4), 2));
		Assert.False(rules.IsPair(Hand(7, 8, 2, 3, 5, 4), 1));
	}

	[Fact]
	public void CashOfFourDigitsOrMoreIsShownInThousands()
	{
		Assert.Equal("500", rules.intToTextCash("500"));
		// At 1000 and above the text is in thousands: 2500 gives 2.5K and 10000 gives 10K, with no
		// decimal; smaller numbers are unchanged and "Play" passes through.
		Assert.Equal("2.5K", rules.intToTextCash("2500"));
		Assert.Equal("10K", rules.intToTextCash("10000"));
		Assert.Equal("Play", rules.intToTextCash("Play"));
	}

	[Fact]
	public void CardIdGivesItsRank()
	{
		Assert.Equal(1, rules.CardIdtoNum(1));
		Assert.Equal(13, rules.CardIdtoNum(13));
		// Id 14, the ace of hearts, gives 1, by the same formula as Hand.
		Assert.Equal(1, rules.CardIdtoNum(14));
		Assert.Equal(13, rules.CardIdtoNum(52));
	}
}
