/*
 * Recommends a basic-strategy blackjack move for the player's hand against the dealer's first
 * card. GetBasicStrategy turns the hand into a text key: a two-card ace hand, a two-card pair, or
 * a hard or soft total. It appends the dealer's card and looks the key up in a fixed table of
 * one-letter moves. The letter then becomes one of four words: Hit, Double, Split or Stand.
 * GetHandTotal supplies the total for every hand that is not a two-card ace or pair hand, and a
 * key missing from the table gives Stand.
 */
using System;
using System.Collections.Generic;

public static class BasicStrategy
{
    /// <summary>
    /// Each key is the player part followed directly by the dealer's card, written 2 to 10 or A.
    /// The player part is a hard total from 5 to 17 ("116" is hard 11 against a 6), "A," plus the
    /// other card for soft hands ("A,72"), or "n,n" for pairs ("8,8A"). Every value is H, D, S or
    /// P.
    /// </summary>
    private static Dictionary<string, string> _basicStrategyLookup = new Dictionary<string, string>{
        {"52","H"}, {"53","H"}, {"54","H"}, {"55","H"}, {"56","H"}, {"57","H"}, {"58","H"}, {"59","H"}, {"510","H"}, {"5A","H"},
        {"62","H"}, {"63","H"}, {"64","H"}, {"65","H"}, {"66","H"}, {"67","H"}, {"68","H"}, {"69","H"}, {"610","H"}, {"6A","H"},
        {"72","H"}, {"73","H"}, {"74","H"}, {"75","H"}, {"76","H"}, {"77","H"}, {"78","H"}, {"79","H"}, {"710","H"}, {"7A","H"},
        {"82","H"}, {"83","H"}, {"84","H"}, {"85","H"}, {"86","H"}, {"87","H"}, {"88","H"}, {"89","H"}, {"810","H"}, {"8A","H"},
        {"92","H"}, {"93","D"}, {"94","D"}, {"95","D"}, {"96","D"}, {"97","H"}, {"98","H"}, {"99","H"}, {"910","H"}, {"9A","H"},
        {"102","D"}, {"103","D"}, {"104","D"}, {"105","D"}, {"106","D"}, {"107","D"}, {"108","D"}, {"109","D"}, {"1010","H"}, {"10A","H"},
        {"112","D"}, {"113","D"}, {"114","D"}, {"115","D"}, {"116","D"}, {"117","D"}, {"118","D"}, {"119","D"}, {"1110","D"}, {"11A","H"},
        {"122","H"}, {"123","H"}, {"124","S"}, {"125","S"}, {"126","S"}, {"127","H"}, {"128","H"}, {"129","H"}, {"1210","H"}, {"12A","H"},
        {"132","S"}, {"133","S"}, {"134","S"}, {"135","S"}, {"136","S"}, {"137","H"}, {"138","H"}, {"139","H"}, {"1310","H"}, {"13A","H"},
        {"142","S"}, {"143","S"}, {"144","S"}, {"145","S"}, {"146","S"}, {"147","H"}, {"148","H"}, {"149","H"}, {"1410","H"}, {"14A","H"},
        {"152","S"}, {"153","S"}, {"154","S"}, {"155","S"}, {"156","S"}, {"157","H"}, {"158","H"}, {"159","H"}, {"1510","H"}, {"15A","H"},
        {"162","S"}, {"163","S"}, {"164","S"}, {"165","S"}, {"166","S"}, {"167","H"}, {"168","H"}, {"169","H"}, {"1610","H"}, {"16A","H"},
        {"172","S"}, {"173","S"}, {"174","S"}, {"175","S"}, {"176","S"}, {"177","S"}, {"178","S"}, {"179","S"}, {"1710","S"}, {"17A","S"},
        {"A,22","H"}, {"A,23","H"}, {"A,24","H"}, {"A,25","D"}, {"A,26","D"}, {"A,27","H"}, {"A,28","H"}, {"A,29","H"}, {"A,210","H"}, {"A,2A","H"},
        {"A,32","H"}, {"A,33","H"}, {"A,34","H"}, {"A,35","D"}, {"A,36","D"}, {"A,37","H"}, {"A,38","H"}, {"A,39","H"}, {"A,310","H"},{"A,3A","H"},
        {"A,42","H"}, {"A,43","H"}, {"A,44","D"}, {"A,45","D"}, {"A,46","D"}, {"A,47","H"}, {"A,48","H"}, {"A,49","H"}, {"A,410","H"},{"A,4A","H"},
        {"A,52","H"}, {"A,53","H"}, {"A,54","D"}, {"A,55","D"}, {"A,56","D"}, {"A,57","H"}, {"A,58","H"}, {"A,59","H"}, {"A,510","H"},{"A,5A","H"},
        {"A,62","H"}, {"A,63","D"}, {"A,64","D"}, {"A,65","D"}, {"A,66","D"}, {"A,67","H"}, {"A,68","H"}, {"A,69","H"}, {"A,610","H"},{"A,6A","H"},
        {"A,72","S"}, {"A,73","D"}, {"A,74","D"}, {"A,75","D"}, {"A,76","D"}, {"A,77","S"}, {"A,78","S"}, {"A,79","H"}, {"A,710","H"},{"A,7A","H"},
        {"A,82","S"}, {"A,83","S"}, {"A,84","S"}, {"A,85","S"}, {"A,86","S"}, {"A,87","S"}, {"A,88","S"}, {"A,89","S"}, {"A,810","S"},{"A,8A","S"},
        {"A,92","S"}, {"A,93","S"}, {"A,94","S"}, {"A,95","S"}, {"A,96","S"}, {"A,97","S"}, {"A,98","S"}, {"A,99","S"}, {"A,910","S"},{"A,9A","S"},
        {"2,22","P"}, {"2,23","P"}, {"2,24","P"}, {"2,25","P"}, {"2,26","P"}, {"2,27","P"}, {"2,28","H"}, {"2,29","H"}, {"2,210","H"},{"2,2A","H"},
        {"3,32","P"}, {"3,33","P"}, {"3,34","P"}, {"3,35","P"}, {"3,36","P"}, {"3,37","P"}, {"3,38","H"}, {"3,39","H"}, {"3,310","H"},{"3,3A","H"},
        {"4,42","H"}, {"4,43","H"}, {"4,44","H"}, {"4,45","P"}, {"4,46","P"}, {"4,47","H"}, {"4,48","H"}, {"4,49","H"}, {"4,410","H"},{"4,4A","H"},
        {"5,52","D"}, {"5,53","D"}, {"5,54","D"}, {"5,55","D"}, {"5,56","D"}, {"5,57","D"}, {"5,58","D"}, {"5,59","D"}, {"5,510","H"},{"5,5A","H"},
        {"6,62","P"}, {"6,63","P"}, {"6,64","P"}, {"6,65","P"}, {"6,66","P"}, {"6,67","H"}, {"6,68","H"}, {"6,69","H"}, {"6,610","H"},{"6,6A","H"},
        {"7,72","P"}, {"7,73","P"}, {"7,74","P"}, {"7,75","P"}, {"7,76","P"}, {"7,77","P"}, {"7,78","H"}, {"7,79","H"}, {"7,710","H"},{"7,7A","H"},
        {"8,82","P"}, {"8,83","P"}, {"8,84","P"}, {"8,85","P"}, {"8,86","P"}, {"8,87","P"}, {"8,88","P"}, {"8,89","P"}, {"8,810","P"},{"8,8A","P"},
        {"9,92","P"}, {"9,93","P"}, {"9,94","P"}, {"9,95","P"}, {"9,96","P"}, {"9,97","S"}, {"9,98","P"}, {"9,99","P"}, {"9,910","S"},{"9,9A","S"},
        {"10,102","S"}, {"10,103","S"}, {"10,104","S"}, {"10,105","S"}, {"10,106","S"}, {"10,107","S"}, {"10,108","S"}, {"10,109","S"}, {"10,1010","S"},{"10,10A","S"},
        {"A,A2","P"}, {"A,A3","P"}, {"A,A4","P"}, {"A,A5","P"}, {"A,A6","P"}, {"A,A7","P"}, {"A,A8","P"}, {"A,A9","P"}, {"A,A10","P"},{"A,AA","P"},

    };

    /// <summary>
    /// The hand's total by Hand.Total, which sets each ace's CardValue to 11 or 1; soft is true when
    /// an ace still counts 11.
    /// </summary>
    private static int GetHandTotal(List<TheCards> thisHand, out bool soft)
    {
        // Total must run before the Exists check, because the soft test reads the CardValue that
        // Total assigns to each ace.
        int hand = new Hand { Cards = thisHand }.Total();
        soft = thisHand.Exists(thisCard => thisCard.CardValue == 11);
        return hand;
    }

    /// <summary>
    /// Returns "Hit", "Double", "Split" or "Stand". Only dealersHand[0] is read as the dealer's
    /// card, and an ace there is written as "A" whatever its CardValue, to match the table's A
    /// column.
    /// </summary>
    public static string GetBasicStrategy(List<TheCards> playersHand, List<TheCards> dealersHand)
    {
        string sPlayersHand = "";
        string move = "";
        // Two-card hands holding an ace are keyed by the other card, whichever position the ace is
        // in, and two aces give "A,A". These checks come before the pair test, so a pair of aces
        // never reaches the pair branch.
        if (playersHand[0].Card.StartsWith("A") && playersHand.Count == 2) //players first hand looks for Aces
        {
            sPlayersHand = "A,";
            if (playersHand[1].Card.StartsWith("A"))
            {
                sPlayersHand += "A";
            }
            else
            {
                // A 6 beside the ace against a dealer 5 gives "A,65", which the table maps to D.
                sPlayersHand += playersHand[1].CardValue.ToString();
            }

            if (dealersHand[0].Card.StartsWith("A"))
            {
                sPlayersHand += "A";
            }
            else
            {
                sPlayersHand += dealersHand[0].CardValue.ToString();
            }
        }
        else if (playersHand[1].Card.StartsWith("A") && playersHand.Count == 2) //players second hand looks for Aces
        {
            // This builds the same key as the branch above with the cards swapped, so 6 then A
            // also gives the "A,6" prefix.
            sPlayersHand = "A,";
            if (playersHand[0].Card.StartsWith("A"))
            {
                sPlayersHand += "A";
            }
            else
            {
                sPlayersHand += playersHand[0].CardValue.ToString();
            }

            if (dealersHand[0].Card.StartsWith("A"))
            {
                sPlayersHand += "A";
            }
            else
            {
                sPlayersHand += dealersHand[0].CardValue.ToString();
            }
        }
        else if (playersHand[0].CardValue == playersHand[1].CardValue && playersHand.Count == 2) //players first hand looks for pairs
        {
            // Pairs are matched by CardValue, not by card name, so two different cards of equal
            // value count as a pair. For example, 8 and 8 against a dealer 6 gives "8,86", then P,
            // then Split.
            sPlayersHand = playersHand[0].CardValue.ToString() + "," + playersHand[0].CardValue.ToString();

            if (dealersHand[0].Card.StartsWith("A"))
            {
                sPlayersHand += "A";
            }
            else
            {
                sPlayersHand += dealersHand[0].CardValue.ToString();
            }
        }
        else
        {
            // A soft total uses the soft key, so A,2,4 is "A,6". Hard totals under 5 or over 17, and
            // soft 21, have no key and fall through to "Stand" below.
            int total = GetHandTotal(playersHand, out bool soft);
            // Subtracting 11 removes the ace counted high, so soft 18 gives "A,7"; against a
            // dealer 3 that is "A,73", which maps to D.
            sPlayersHand = soft ? "A," + (total - 11) : total.ToString();

            if (dealersHand[0].Card.StartsWith("A"))
            {
                sPlayersHand += "A";
            }
            else
            {
                sPlayersHand += dealersHand[0].CardValue.ToString();
            }
        }

        // A hand with no table entry is answered with Stand here rather than reaching the indexer
        // below, which would throw for a missing key.
        if (!_basicStrategyLookup.ContainsKey(sPlayersHand))
        {
            return "Stand";
        }

        move = _basicStrategyLookup[sPlayersHand];

        switch (move)
        {
            case "H":
                move = "Hit";
                break;
            case "D":
                // Doubling applies only to a two-card hand, so with more cards a D entry is played
                // as Hit. For example, 3, 3 and 5 against a dealer 6 skips the pair branch because
                // there are three cards. It is hard 11, key "116", entry D, so the answer is Hit.
                if (playersHand.Count == 2)
                {
                    move = "Double";
                }
                else
                {
                    move = "Hit";
                }
                break;
            case "P":
                move = "Split";
                break;
            case "S":
                move = "Stand";
                break;
            // Every value in the table is one of the four letters above, so a lookup never lands
            // here.
            default:
                move = "Stand";
                break;
        }
        return move;
    }
}
