/*
 * Plays whole blackjack rounds on decks stacked in dealing order, driving CardControl through
 * Table.Command and checking hands, buttons, stakes and cash. Cash starts at 1000 and each stake
 * is taken when placed, so a win returns twice the stake.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the stand-in's one scene and frame loop, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Rounds played as the console table plays them: Buttons.OnGUI presses into CardControl, on a
/// stacked deck.
/// </summary>
public class TableTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test builds its own scene and Dispose
    /// destroys it.
    /// </summary>
    private readonly GameObject _scene = Table.BuildScene();

    public void Dispose()
    {
        UnityEngine.Object.Destroy(_scene);
    }

    /// <summary>
    /// A given deck replaces the remaining cards, so a later call with an empty deck keeps drawing
    /// from the earlier list; every command must be accepted.
    /// </summary>
    private static CardControl Play(string deck, params string[] commands)
    {
        CardControl table = CardControl.Instance;
        if (deck.Length > 0)
        {
            table.Deck = deck.Split(' ').Select(card => new TheCards(card)).ToList();
        }
        foreach (string command in commands)
        {
            Assert.True(Table.Command(command));
        }
        return table;
    }

    private static string[] Hands(CardControl table)
    {
        return table.PlayersHands.Select(Table.Cards).ToArray();
    }

    [Fact]
    public void PlainRoundHitsStandsAndPaysTheWin()
    {
        // Cards go player, dealer, player, dealer: the player holds 12, and the dealer shows 9S
        // with 7C face down for 16.
        CardControl table = Play("10H 9S 2D 7C", "bet 10", "deal");
        Assert.True(table.IsHitButtonEnabled && table.IsDoubleButtonEnabled);
        Assert.False(table.IsSplitButtonEnabled);
        Assert.True(table.IsHoleCardDown);

        // The player hits 8S to 20, and the dealer draws 2H to 18, so the win returns 20 on the 10
        // stake.
        Play("8S 2H", "hit", "stand");
        Assert.Equal(new[] { "10H 2D 8S" }, Hands(table));
        Assert.Equal("9S 7C 2H", Table.Cards(table.DealersHand));
        Assert.Equal(1010, table.Cash);
        Assert.Equal(0, table.Bet);
        Assert.True(table.IsRebet && table.IsDealButtonEnabled);
        Assert.Equal("Rebet", table.DealButtonText);
    }

    [Fact]
    public void DealWithNoBetDealsNothing()
    {
        CardControl table = Play("10H 9S 2D 7C", "deal");
        Assert.Empty(table.PlayersHands);
        Assert.Empty(table.DealersHand.Cards);
        Assert.Equal(1000, table.Cash);
        Assert.True(table.IsDealButtonEnabled);
    }

    [Fact]
    public void RebetStakesTheLastChipsAgainAndReusesTheCards()
    {
        CardControl table = Play("10H 9S 7D 8C", "bet 10", "bet 5", "deal", "stand");
        Assert.Equal(1000, table.Cash);
        GameObject firstCard = table.PlayersHands[0].CardObject[0];

        // A blackjack after the rebet pays 3 to 2, even against the dealer's three-card 21.
        Play("AS 9H KD 7S 5C", "rebet");
        // Both chips from the first round, 10 and 5, are staked again, and a 3 to 2 win on 15 adds
        // 22.5.
        Assert.Equal(new float[] { 10, 5 }, table.ChipValue);
        Assert.Equal(new[] { "AS KD" }, Hands(table));
        Assert.Equal("9H 7S 5C", Table.Cards(table.DealersHand));
        Assert.Same(firstCard, table.PlayersHands[0].CardObject[0]);
        Assert.Equal("AS", firstCard.name);
        Assert.Equal(1022.5f, table.Cash);
    }

    [Fact]
    public void DoubleOnElevenTakesOneCardForTwiceTheStake()
    {
        // The double on 11 draws 10S for 21, and the dealer draws 4H to 20.
        CardControl table = Play("6H 9S 5D 7C 10S 4H", "bet 10", "deal", "double");
        Assert.Equal(new[] { "6H 5D 10S" }, Hands(table));
        Assert.Equal(20, table.PlayersHands[0].Stake);
        Assert.Equal("9S 7C 4H", Table.Cards(table.DealersHand));
        Assert.Equal(1020, table.Cash);
    }

    [Fact]
    public void SplitEightsPlaysTwoHandsWithADoubleOnTheFirst()
    {
        // 8H gets 3C and doubles on 9S for 20, then play moves to 8D; the bet, the split and the
        // double take 10 each, leaving 970.
        CardControl table = Play("8H 6S 8D 10C 3C 9S 10H 7D", "bet 10", "deal", "split", "double");
        Assert.Equal(2, table.HandInPlay);
        Assert.Equal(970, table.Cash);

        Play("", "stand");
        Assert.Equal(new[] { "8H 3C 9S", "8D 10H" }, Hands(table));
        Assert.Equal(new float[] { 20, 10 }, table.PlayersHands.Select(hand => hand.Stake));
        Assert.Equal("6S 10C 7D", Table.Cards(table.DealersHand));
        // The dealer busts on 7D, so the stakes of 20 and 10 return 40 and 20.
        Assert.Equal(1030, table.Cash);
    }

    [Fact]
    public void SplitAcesGetOneCardEachAndTwentyOneIsNoBlackjack()
    {
        CardControl table = Play("AS 9H AD 7C KS 5D 2C", "bet 10", "deal", "split");
        // Each ace gets one card and the round ends; the 21 wins even money, returning 20 for the
        // 20 staked.
        Assert.Equal(new[] { "AS KS", "AD 5D" }, Hands(table));
        Assert.Equal("9H 7C 2C", Table.Cards(table.DealersHand));
        Assert.Equal(1000, table.Cash);
    }

    [Fact]
    public void BustOnTheFirstSplitHandMovesPlayToTheSecond()
    {
        CardControl table = Play("8H 10S 8D 7C 5C KH 9D", "bet 10", "deal", "split", "hit");
        Assert.Equal(2, table.HandInPlay);
        // 8H, 5C and KH bust at 23, so play moves to 8D, which draws 9D and later pushes against
        // the dealer's 17.
        Assert.Equal(new[] { "8H 5C KH", "8D 9D" }, Hands(table));
        Assert.True(table.IsStandButtonEnabled);

        Play("", "stand");
        Assert.Equal(990, table.Cash);
    }

    [Fact]
    public void ResplitPlaysThreeHands()
    {
        // The first hand draws 8S and splits again; hands of 10, 18 and 11 against 17 return 20 of
        // the 30 staked.
        CardControl table = Play("8H 10S 8D 7C 8S 2C 10D 3H", "bet 10", "deal", "split", "split", "stand", "stand", "stand");
        Assert.Equal(new[] { "8H 2C", "8D 10D", "8S 3H" }, Hands(table));
        Assert.Equal(2, table.SplitCount);
        Assert.Equal(990, table.Cash);
    }
}
