/// <summary>
/// A playing card: its name, rank then suit ("AS", "10H", "KD"), and the value it counts in a hand.
/// </summary>
public class TheCards
{
    public string Card { get; set; }

    /// <summary>
    /// 2 to 10 by rank, 10 for a face card and 11 for an ace, or 1 where Hand.Total counts the ace
    /// so.
    /// </summary>
    public int CardValue { get; set; }

    public TheCards(string card)
    {
        Card = card;
        string rank = card.Substring(0, card.Length - 1);
        CardValue = rank == "A" ? 11 : int.TryParse(rank, out int value) ? value : 10;
    }
}
