using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A hand on the table: its cards and their GameObjects, one a card in the order dealt, and the
/// stake on it.
/// </summary>
public class Hand
{
    public List<TheCards> Cards = new List<TheCards>();
    public List<GameObject> CardObject = new List<GameObject>();
    public float Stake;

    /// <summary>
    /// Counts each ace as 11, or as 1 while the total would be over 21, and sets its CardValue to
    /// match.
    /// </summary>
    public int Total()
    {
        int total = 0;
        foreach (TheCards card in Cards)
        {
            if (card.Card.StartsWith("A"))
            {
                card.CardValue = 11;
            }
            total += card.CardValue;
        }
        foreach (TheCards card in Cards)
        {
            if (total > 21 && card.CardValue == 11)
            {
                card.CardValue = 1;
                total -= 10;
            }
        }
        return total;
    }
}
