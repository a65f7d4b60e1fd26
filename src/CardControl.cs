using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the table: the chips on the bet, the deck, the deal, the player's hands, the dealer's play
/// and the settlement of cash. Buttons reads and raises its flags each GUI pass and starts its
/// coroutines.
/// </summary>
public class CardControl : MonoBehaviour
{
    public enum Page
    {
        game
    }

    public static CardControl Instance;

    public Page currentPage;
    public GUIStyle ButtonStyle = new GUIStyle();
    public string TexturePathButtons;
    public Font GeorgiaFont;

    public bool IsDealButtonEnabled;
    public bool IsHitButtonEnabled;
    public bool IsStandButtonEnabled;
    public bool IsDoubleButtonEnabled;
    public bool IsSplitButtonEnabled;
    public string DealButtonText;
    public bool IsRebet;

    public float Cash;
    public float Bet;
    public float LastBet;
    /// <summary>
    /// The value of each chip on the bet, in the order placed.
    /// </summary>
    public List<float> ChipValue = new List<float>();
    public bool ShowChips;

    /// <summary>
    /// HitPos is the player's last card in the hand in play, or where the dealer's next card goes
    /// once Buttons has moved it on from NewPos for a stand.
    /// </summary>
    public float HitPosX;
    public float HitPosY;
    public float HitPosZ;
    public float NewPosX;
    public float NewPosY;
    public float NewPosZ;
    public float HitPosXOffset = 2.5f;

    public bool IsPlayerStand;
    public bool IsPlayerSplit;
    public bool IsPlayerDouble;
    public bool IsSplitHandBust;
    public bool IsDoubleHit;
    public bool IsSplitAces;
    public bool IsSplitAcesHit;
    public bool IsSplitHit;

    /// <summary>
    /// Counts from 1: the hand in play is PlayersHands[HandInPlay - 1].
    /// </summary>
    public int HandInPlay;
    public int SplitCount;
    public List<Hand> PlayersHands = new List<Hand>();
    public Hand DealersHand = new Hand();
    public bool IsHoleCardDown;

    /// <summary>
    /// Cards are dealt from the top, index 0; an empty deck is replaced by a new shuffled one.
    /// </summary>
    public List<TheCards> Deck = new List<TheCards>();

    /// <summary>
    /// The dealer's row lies this far above the player's, as in Buttons' stand offsets.
    /// </summary>
    private const float DealerRowY = 12.3f;
    private const float SplitHandOffsetX = 12f;
    private static readonly Quaternion FaceDown = new Quaternion(0f, 0f, 1f, 0f);

    private CacheObjects _cache;
    private List<GameObject> _betChips = new List<GameObject>();
    private List<float> _lastChips = new List<float>();
    /// <summary>
    /// Set when a split hand is over and Buttons will answer its flag with Hit, which then moves
    /// play on to the next hand.
    /// </summary>
    private bool _handDone;

    public int PlayerHandsCount
    {
        get { return PlayersHands.Count; }
    }

    public bool AllSplitHandsHavePlayed
    {
        get { return HandInPlay >= PlayerHandsCount; }
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _cache = gameObject.GetComponent<CacheObjects>();
        currentPage = Page.game;
        Cash = 1000;
        DealButtonText = "Deal";
        IsDealButtonEnabled = true;
        ShowChips = true;
    }

    /// <summary>
    /// The chip click: puts a chip of that value on the bet while chips are shown and Cash covers
    /// it. The first chip after a round ends the rebet offer and sends the old chips back.
    /// </summary>
    public void PlaceChip(int chip)
    {
        if (!ShowChips || chip > Cash)
        {
            return;
        }
        if (IsRebet)
        {
            IsRebet = false;
            DealButtonText = "Deal";
            foreach (float value in ChipValue)
            {
                SetChipPosition((int)value, false);
            }
            ChipValue.Clear();
        }
        Bet += chip;
        Cash -= chip;
        SetChipPosition(chip, true);
    }

    /// <summary>
    /// Puts a chip GameObject of that value on the bet and adds it to ChipValue, or takes one off
    /// and leaves ChipValue as it is, since Buttons iterates ChipValue while it takes them off.
    /// </summary>
    public void SetChipPosition(int chip, bool onBet)
    {
        if (onBet)
        {
            GameObject chipObject = new GameObject("Chip" + chip);
            chipObject.transform.position = new Vector3(-6f, 0f, -0.1f * _betChips.Count);
            _betChips.Add(chipObject);
            ChipValue.Add(chip);
        }
        else
        {
            GameObject chipObject = _betChips.Find(placed => placed.name == "Chip" + chip);
            _betChips.Remove(chipObject);
            Destroy(chipObject);
        }
    }

    public IEnumerator Deal()
    {
        foreach (Hand hand in PlayersHands)
        {
            Recycle(hand);
        }
        Recycle(DealersHand);
        // A rebet has sent the chips back: the last round's chips go on the bet again.
        if (ChipValue.Count == 0)
        {
            foreach (float chip in _lastChips)
            {
                SetChipPosition((int)chip, true);
            }
        }
        else
        {
            _lastChips = new List<float>(ChipValue);
        }
        LastBet = Bet;
        PlayersHands = new List<Hand> { new Hand { Stake = Bet } };
        DealersHand = new Hand();
        HandInPlay = 1;
        SplitCount = 0;
        IsPlayerSplit = false;
        IsPlayerDouble = false;
        IsSplitAces = false;
        _handDone = false;
        IsDealButtonEnabled = false;

        IsHoleCardDown = true;
        for (int i = 0; i < 2; i++)
        {
            DealCard(PlayersHands[0], new Vector3(i * HitPosXOffset, 0f, 0f), Quaternion.identity);
            yield return null;
            DealCard(DealersHand, new Vector3(i * HitPosXOffset, DealerRowY, 0f), i == 0 ? Quaternion.identity : FaceDown);
            yield return null;
        }
        // Buttons' stand offsets put the dealer's next card beside its last one from here.
        Vector3 last = DealersHand.CardObject[1].transform.position;
        NewPosX = last.x;
        NewPosY = last.y - DealerRowY;
        NewPosZ = last.z + 0.1f;
        HitFrom(PlayersHands[0].CardObject[1]);

        if (PlayersHands[0].Total() == 21)
        {
            IsPlayerStand = true;
        }
        else
        {
            EnableButtons(PlayersHands[0]);
        }
    }

    /// <summary>
    /// One card to the hand in play. Outside a split a double, a bust or 21 goes to the dealer; in
    /// a split each of those ends the hand with the flag that Buttons answers.
    /// </summary>
    public IEnumerator Hit()
    {
        // Cleared before the first yield: in a split Buttons starts Hit on every pass while it is
        // set.
        IsPlayerStand = false;
        if (_handDone)
        {
            // Buttons answers a finished split hand with Hit: play moves on to the next hand, as
            // Buttons' Stand press does.
            _handDone = false;
            HandInPlay += 1;
            HitFrom(PlayersHands[HandInPlay - 1].CardObject[0]);
        }
        Hand hand = PlayersHands[HandInPlay - 1];
        HitPosX += HitPosXOffset;
        DealCard(hand, new Vector3(HitPosX, HitPosY, HitPosZ), Quaternion.identity);
        yield return null;

        int total = hand.Total();
        if (IsPlayerDouble)
        {
            Cash -= LastBet;
            hand.Stake += LastBet;
        }
        if (!IsPlayerSplit)
        {
            if (IsPlayerDouble || total >= 21)
            {
                IsPlayerStand = true;
            }
            else
            {
                EnableButtons(hand);
            }
        }
        else if (total > 21)
        {
            IsSplitHandBust = true;
            _handDone = true;
        }
        else if (IsPlayerDouble || IsSplitAces || total == 21)
        {
            if (AllSplitHandsHavePlayed)
            {
                IsPlayerStand = true;
            }
            else
            {
                _handDone = true;
                IsDoubleHit = IsPlayerDouble;
                IsSplitAcesHit = !IsPlayerDouble && IsSplitAces;
                IsPlayerStand = !IsPlayerDouble && !IsSplitAces;
            }
        }
        else
        {
            EnableButtons(hand);
        }
    }

    /// <summary>
    /// Turns the hole card, draws for the dealer to 17 or more, settles each hand against the
    /// dealer with its own stake and ends the round with a rebet offer.
    /// </summary>
    public IEnumerator Stand()
    {
        IsHoleCardDown = false;
        DealersHand.CardObject[1].transform.rotation = Quaternion.identity;
        yield return null;
        while (DealersHand.Total() < 17)
        {
            DealCard(DealersHand, new Vector3(HitPosX, HitPosY, HitPosZ), Quaternion.identity);
            HitPosX += HitPosXOffset;
            yield return null;
        }

        int dealer = DealersHand.Total();
        bool dealerBlackjack = dealer == 21 && DealersHand.Cards.Count == 2;
        foreach (Hand hand in PlayersHands)
        {
            // Each stake is already off Cash: a bust or a loss gives nothing back.
            int total = hand.Total();
            if (total > 21)
            {
                continue;
            }
            if (total == 21 && hand.Cards.Count == 2 && PlayerHandsCount == 1 && !dealerBlackjack)
            {
                Cash += hand.Stake * 2.5f;
            }
            else if (dealer > 21 || total > dealer)
            {
                Cash += hand.Stake * 2;
            }
            else if (total == dealer)
            {
                Cash += hand.Stake;
            }
        }
        Bet = 0;
        ShowChips = true;
        IsRebet = true;
        DealButtonText = "Rebet";
        IsDealButtonEnabled = true;
    }

    /// <summary>
    /// Splits the hand in play when it is a two-card pair: its second card starts a new hand to the
    /// right with a stake of its own. Any other hand gets its buttons back unchanged.
    /// </summary>
    public IEnumerator Split()
    {
        Hand hand = PlayersHands[HandInPlay - 1];
        if (!IsPair(hand))
        {
            EnableButtons(hand);
            yield break;
        }
        IsSplitAces = hand.Cards[0].Card.StartsWith("A");
        Vector3 right = PlayersHands[PlayerHandsCount - 1].CardObject[0].transform.position;
        Hand newHand = new Hand { Stake = LastBet };
        newHand.Cards.Add(hand.Cards[1]);
        newHand.CardObject.Add(hand.CardObject[1]);
        hand.Cards.RemoveAt(1);
        hand.CardObject.RemoveAt(1);
        newHand.CardObject[0].transform.position = new Vector3(right.x + SplitHandOffsetX, right.y, right.z);
        PlayersHands.Add(newHand);
        Cash -= LastBet;
        Bet += LastBet;
        foreach (float chip in _lastChips)
        {
            SetChipPosition((int)chip, true);
        }
        SplitCount += 1;
        HitFrom(hand.CardObject[0]);
        yield return null;
        IsSplitHit = true;
    }

    /// <summary>
    /// Hit and Stand on; Double on two cards and Split on a pair, while Cash covers them as
    /// Buttons has it and there are fewer than four hands.
    /// </summary>
    private void EnableButtons(Hand hand)
    {
        bool covered = Cash >= LastBet * 2;
        IsHitButtonEnabled = true;
        IsStandButtonEnabled = true;
        IsDoubleButtonEnabled = covered && hand.Cards.Count == 2;
        IsSplitButtonEnabled = covered && IsPair(hand) && PlayerHandsCount < 4;
    }

    private static bool IsPair(Hand hand)
    {
        return hand.Cards.Count == 2 && (hand.Cards[0].CardValue == hand.Cards[1].CardValue || (hand.Cards[0].Card.StartsWith("A") && hand.Cards[1].Card.StartsWith("A")));
    }

    private void DealCard(Hand hand, Vector3 position, Quaternion rotation)
    {
        if (Deck.Count == 0)
        {
            Deck = NewDeck();
        }
        TheCards card = Deck[0];
        Deck.RemoveAt(0);
        GameObject cardObject = _cache.InstantiateObject(position, rotation);
        cardObject.name = card.Card;
        hand.Cards.Add(card);
        hand.CardObject.Add(cardObject);
    }

    /// <summary>
    /// The next player card goes HitPosXOffset right of this one.
    /// </summary>
    private void HitFrom(GameObject cardObject)
    {
        HitPosX = cardObject.transform.position.x;
        HitPosY = cardObject.transform.position.y;
        HitPosZ = cardObject.transform.position.z;
    }

    private void Recycle(Hand hand)
    {
        foreach (GameObject cardObject in hand.CardObject)
        {
            _cache.Recycle(cardObject);
        }
    }

    private static List<TheCards> NewDeck()
    {
        List<TheCards> deck = new List<TheCards>();
        foreach (string suit in new[] { "S", "H", "D", "C" })
        {
            foreach (string rank in new[] { "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" })
            {
                deck.Add(new TheCards(rank + suit));
            }
        }
        for (int i = deck.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            TheCards swap = deck[i];
            deck[i] = deck[j];
            deck[j] = swap;
        }
        return deck;
    }
}
