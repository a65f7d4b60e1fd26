using System.Collections.Generic;
using System.Linq;
using Xunit;

public class BasicStrategyTests
{
    [Theory]
    [InlineData("10H 6D", "7S", "Hit")]          // hard 16 against 7
    [InlineData("AS 7D", "3C", "Double")]        // soft A,7 against 3
    [InlineData("8H 8D", "10S", "Split")]        // pair of eights against 10
    [InlineData("5H 3D 2C", "6S", "Hit")]        // 10 against 6 doubles on two cards only
    [InlineData("AS KD", "6H", "Stand")]         // A,10 has no entry
    [InlineData("AS 5D 9C", "7S", "Hit")]        // hard 15: the ace counts 1
    [InlineData("4S AS AD", "3C", "Hit")]        // soft 16 against 3 takes the soft key, A,5
    public void GivesTheMoveForTheHand(string player, string dealer, string move)
    {
        Assert.Equal(move, BasicStrategy.GetBasicStrategy(Cards(player), Cards(dealer)));
    }

    private static List<TheCards> Cards(string names)
    {
        return names.Split(' ').Select(name => new TheCards(name)).ToList();
    }
}
