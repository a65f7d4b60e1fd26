// The host: does the engine's part for the table's scripts outside Unity. It builds the scene, runs
// the frames, turns typed commands into button presses and prints the table.
using System;
using System.Linq;
using UnityEngine;

public static class Table
{
    private static readonly string[] Labels = { "deal", "rebet", "hit", "stand", "double", "split" };

    /// <summary>
    /// The scene: one GameObject with the card pool, CardControl and Buttons, their Start run.
    /// </summary>
    public static GameObject BuildScene()
    {
        GameObject table = new GameObject("Table");
        table.AddComponent<CacheObjects>().Prefab = new GameObject("Card");
        table.AddComponent<CardControl>().TexturePathButtons = "Textures/";
        table.AddComponent<Buttons>();
        table.SendMessage("Start", SendMessageOptions.DontRequireReceiver);
        return table;
    }

    /// <summary>
    /// "bet N" puts a chip on the bet and a button's label presses it; then frames run until
    /// nothing is left running. False for anything else.
    /// </summary>
    public static bool Command(string line)
    {
        string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "bet" && int.TryParse(words[1], out int chip))
        {
            CardControl.Instance.PlaceChip(chip);
        }
        else if (words.Length == 1 && Labels.Contains(words[0]))
        {
            Host.Press(words[0]);
        }
        else
        {
            return false;
        }
        do
        {
            Host.RunFrame();
        }
        while (Host.IsRunning);
        return true;
    }

    public static string Cards(Hand hand)
    {
        return string.Join(" ", hand.Cards.Select(card => card.Card));
    }

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        BuildScene();
        Host.RunFrame();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Command(line))
            {
                Print();
            }
            else
            {
                Console.WriteLine("Commands: bet N, deal, rebet, hit, stand, double, split, quit");
            }
        }
    }

    private static void Print()
    {
        CardControl table = CardControl.Instance;
        Hand dealer = table.DealersHand;
        Console.WriteLine("----");
        if (dealer.Cards.Count > 0)
        {
            Console.WriteLine("Dealer: " + (table.IsHoleCardDown ? dealer.Cards[0].Card + " ??" : Cards(dealer) + " = " + dealer.Total()));
        }
        for (int i = 0; i < table.PlayerHandsCount; i++)
        {
            Hand hand = table.PlayersHands[i];
            string inPlay = table.IsHitButtonEnabled && i == table.HandInPlay - 1 ? "  <- in play" : "";
            Console.WriteLine($"Hand {i + 1}: {Cards(hand)} = {hand.Total()}, stake {hand.Stake}{inPlay}");
        }
        if (table.IsHitButtonEnabled)
        {
            Console.WriteLine("Advice: " + BasicStrategy.GetBasicStrategy(table.PlayersHands[table.HandInPlay - 1].Cards, dealer.Cards));
        }
        Console.WriteLine($"Cash {table.Cash}, Bet {table.Bet}");
        Console.WriteLine(string.Join("  ", Host.DrawnButtons.Select(button => button.Label + (button.Enabled ? " [on]" : " [off]"))));
    }
}
