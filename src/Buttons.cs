/*
 * Draws the blackjack action bar (Deal, Hit, Stand, Double and Split) with Unity's immediate-mode
 * GUI while CardControl is on the game page, and turns presses into coroutines started on this
 * component. All game state lives on CardControl.Instance. Its enable flags decide which buttons
 * take input, and its bet and cash fields are changed directly by the Deal and Double presses.
 * Besides reading clicks, each call also polls flags set outside this file, such as IsPlayerStand,
 * IsSplitHandBust, IsDoubleHit, IsSplitAcesHit and IsSplitHit. It reacts by resetting button
 * flags, moving the HitPos target and starting the next Hit or Stand. Wherever this component
 * enables Double or Split, it requires Cash of at least twice LastBet.
 */
using UnityEngine;

public class Buttons : MonoBehaviour
{
    /// <summary>
    /// Each button is a 275 by 275 square, and the others are laid out leftward from Deal with a
    /// 15-unit gap. So Hit sits at 1175 - 290 = 885, Stand at 595, Double at 305 and Split at 15.
    /// </summary>
    private const int _size = 275;

    private const int _rectDealButtonlLeft = 1175;
    private const int _rectHitButtonlLeft = _rectDealButtonlLeft - (_size + 15);
    private const int _rectStandButtonlLeft = _rectHitButtonlLeft - (_size + 15);
    private const int _rectDoubleButtonlLeft = _rectStandButtonlLeft - (_size + 15);
    private const int _rectSplitButtonlLeft = _rectDoubleButtonlLeft - (_size + 15);
    private const int _rectButtonTop = 790;

    /// <summary>
    /// This is never assigned, so the group box starts at left 0. Static fields are initialised
    /// before the instance field _buttonBox reads them.
    /// </summary>
    private static int GuiButtonGroupLeft;
    private static int GuiButtonGroupTop = 780;
    private static int GuiButtonGroupWidth = 1470;
    private static int GuiButtonGroupHeight = 300;


    private GUISizer.GUIParams _buttonBox = new GUISizer.GUIParams(GuiButtonGroupLeft, GuiButtonGroupTop, GuiButtonGroupWidth, GuiButtonGroupHeight, string.Empty, false);

    private GUISizer.GUIParams _buttonDeal = new GUISizer.GUIParams(_rectDealButtonlLeft, _rectButtonTop, _size, _size, "Deal", false);
    private GUISizer.GUIParams _buttonHit = new GUISizer.GUIParams(_rectHitButtonlLeft, _rectButtonTop, _size, _size, "Hit", false);
    private GUISizer.GUIParams _buttonStand = new GUISizer.GUIParams(_rectStandButtonlLeft, _rectButtonTop, _size, _size, "Stand", false);
    private GUISizer.GUIParams _buttonDouble = new GUISizer.GUIParams(_rectDoubleButtonlLeft, _rectButtonTop, _size, _size, "Double", false);
    private GUISizer.GUIParams _buttonSplit = new GUISizer.GUIParams(_rectSplitButtonlLeft, _rectButtonTop, _size, _size, "Split", false);

    void OnGUI()
    {
        // OnGUI can run several times per frame, once per GUI event, so everything below,
        // including the polled flags, is evaluated on each of those calls.
        if (CardControl.Instance.currentPage == CardControl.Page.game)
        {

            // The shared ButtonStyle is rebuilt on every call, loading the "Button" texture from
            // Resources under TexturePathButtons each time.
            CardControl.Instance.ButtonStyle.normal.background = Resources.Load(CardControl.Instance.TexturePathButtons + "Button", typeof(Texture2D)) as Texture2D;
            CardControl.Instance.ButtonStyle.stretchHeight = true;
            CardControl.Instance.ButtonStyle.stretchWidth = true;
            CardControl.Instance.ButtonStyle.alignment = TextAnchor.MiddleCenter;
            CardControl.Instance.ButtonStyle.font = CardControl.Instance.GeorgiaFont;
            CardControl.Instance.ButtonStyle.fontSize = 58;
            CardControl.Instance.ButtonStyle.fontStyle = FontStyle.Bold;
            CardControl.Instance.ButtonStyle.normal.textColor = Color.white;

            // BeginGUI is paired with the EndGUI call at the end of this block.
            GUISizer.BeginGUI(GUISizer.PositionDef.bottomMiddle);
            GUISizer.MakeBox(_buttonBox, string.Empty);

            // GUI.enabled is global and applies to the controls drawn after it, so it is set just
            // before each button from that button's flag in CardControl.
            GUI.enabled = CardControl.Instance.IsDealButtonEnabled;
            _buttonDeal.text = CardControl.Instance.DealButtonText;
            if (GUISizer.ButtonPressed(_buttonDeal, CardControl.Instance.ButtonStyle))
            {
                // Rebet stakes LastBet again only when Cash covers it. The bet is taken from Cash
                // at once, and each chip recorded in ChipValue is moved with SetChipPosition(...,
                // false) before the list is cleared. If rebet is set but Cash is short, a non-zero
                // Bet already placed is dealt as it is.
                if (CardControl.Instance.IsRebet && CardControl.Instance.Cash >= CardControl.Instance.LastBet)
                {
                    CardControl.Instance.Bet = CardControl.Instance.LastBet;
                    CardControl.Instance.Cash -= CardControl.Instance.Bet;
                    foreach (float chip in CardControl.Instance.ChipValue)
                    {
                        CardControl.Instance.SetChipPosition((int)chip, false);
                    }
                    CardControl.Instance.ChipValue.Clear();
                }
                else if (CardControl.Instance.Bet == 0)
                {
                    // With no stake placed, the press is ignored and this call of OnGUI returns
                    // before the other buttons.
                    return;
                }
                CardControl.Instance.DealButtonText = "Deal";
                CardControl.Instance.ShowChips = false;
                // Deal runs as a coroutine owned by this component, so it stops if this GameObject
                // is deactivated or destroyed.
                StartCoroutine(CardControl.Instance.Deal());
            }

            GUI.enabled = CardControl.Instance.IsHitButtonEnabled;
            if (GUISizer.ButtonPressed(_buttonHit, CardControl.Instance.ButtonStyle))
            {
                StartCoroutine(CardControl.Instance.Hit());
            }

            // Without a split, IsPlayerStand is cleared first so that Stand starts once. HitPos is
            // moved relative to NewPos, and every button is disabled while Stand runs.
            if (CardControl.Instance.IsPlayerStand && !CardControl.Instance.IsPlayerSplit)
            {
                CardControl.Instance.IsPlayerStand = false;
                CardControl.Instance.HitPosX = CardControl.Instance.NewPosX + CardControl.Instance.HitPosXOffset;
                CardControl.Instance.HitPosY = CardControl.Instance.NewPosY + 12.3f;
                CardControl.Instance.HitPosZ = CardControl.Instance.NewPosZ - 0.1f;
                CardControl.Instance.IsDealButtonEnabled = false;
                CardControl.Instance.IsHitButtonEnabled = false;
                CardControl.Instance.IsDoubleButtonEnabled = false;
                CardControl.Instance.IsSplitButtonEnabled = false;
                CardControl.Instance.IsStandButtonEnabled = false;
                StartCoroutine(CardControl.Instance.Stand());
            }

            // With split hands, Stand starts only once AllSplitHandsHavePlayed is true; the steps
            // are the same as in the block above.
            if (CardControl.Instance.IsPlayerStand && CardControl.Instance.IsPlayerSplit && CardControl.Instance.AllSplitHandsHavePlayed)
            {
                CardControl.Instance.IsPlayerStand = false;
                CardControl.Instance.HitPosX = CardControl.Instance.NewPosX + CardControl.Instance.HitPosXOffset;
                CardControl.Instance.HitPosY = CardControl.Instance.NewPosY + 12.3f;
                CardControl.Instance.HitPosZ = CardControl.Instance.NewPosZ - 0.1f;
                CardControl.Instance.IsDealButtonEnabled = false;
                CardControl.Instance.IsHitButtonEnabled = false;
                CardControl.Instance.IsDoubleButtonEnabled = false;
                CardControl.Instance.IsSplitButtonEnabled = false;
                CardControl.Instance.IsStandButtonEnabled = false;
                StartCoroutine(CardControl.Instance.Stand());
            }
            // While split hands remain and the hand was not doubled, a Hit is started for play to
            // continue. This branch leaves IsPlayerStand as it is.
            if (CardControl.Instance.IsPlayerStand && CardControl.Instance.IsPlayerSplit && !CardControl.Instance.IsPlayerDouble && !CardControl.Instance.AllSplitHandsHavePlayed)
            {
                StartCoroutine(CardControl.Instance.Hit());
            }

            // A bust on a split hand starts Stand, as above, when it was the last hand. Otherwise
            // the else branch restores the controls and deals to the next hand.
            if (CardControl.Instance.IsSplitHandBust && CardControl.Instance.AllSplitHandsHavePlayed)
            {
                CardControl.Instance.IsSplitHandBust = false;
                CardControl.Instance.HitPosX = CardControl.Instance.NewPosX + CardControl.Instance.HitPosXOffset;
                CardControl.Instance.HitPosY = CardControl.Instance.NewPosY + 12.3f;
                CardControl.Instance.HitPosZ = CardControl.Instance.NewPosZ - 0.1f;
                CardControl.Instance.IsDealButtonEnabled = false;
                CardControl.Instance.IsHitButtonEnabled = false;
                CardControl.Instance.IsDoubleButtonEnabled = false;
                CardControl.Instance.IsSplitButtonEnabled = false;
                CardControl.Instance.IsStandButtonEnabled = false;
                StartCoroutine(CardControl.Instance.Stand());
            }
            else if (CardControl.Instance.IsSplitHandBust)
            {
                CardControl.Instance.IsSplitHandBust = false;
                CardControl.Instance.IsPlayerDouble = false;
                CardControl.Instance.IsDealButtonEnabled = false;
                CardControl.Instance.IsHitButtonEnabled = true;
                // Double is offered only when Cash is at least twice LastBet: with LastBet 50,
                // Cash 100 enables it and Cash 90 does not.
                CardControl.Instance.IsDoubleButtonEnabled = CardControl.Instance.Cash >= CardControl.Instance.LastBet * 2 ? true : false;
                CardControl.Instance.IsStandButtonEnabled = true;
                // Split is blocked once PlayerHandsCount exceeds 3, that is from four hands on;
                // below that it uses the same cash test as Double.
                if (CardControl.Instance.IsPlayerSplit && CardControl.Instance.PlayerHandsCount > 3)
                {
                    CardControl.Instance.IsSplitButtonEnabled = false;
                }
                else
                {
                    CardControl.Instance.IsSplitButtonEnabled = CardControl.Instance.Cash >= CardControl.Instance.LastBet * 2 ? true : false;
                }
                StartCoroutine(CardControl.Instance.Hit());
            }


            GUI.enabled = CardControl.Instance.IsStandButtonEnabled;
            if (GUISizer.ButtonPressed(_buttonStand, CardControl.Instance.ButtonStyle))
            {
                // When HandInPlay has reached PlayerHandsCount the last hand is finished.
                // IsPlayerSplit is cleared so the branch below ends the turn as for an unsplit
                // hand.
                if (CardControl.Instance.HandInPlay >= CardControl.Instance.PlayerHandsCount)
                {
                    CardControl.Instance.IsPlayerSplit = false;
                }

                if (!CardControl.Instance.IsPlayerSplit)
                {
                    CardControl.Instance.HitPosX = CardControl.Instance.NewPosX + CardControl.Instance.HitPosXOffset;
                    CardControl.Instance.HitPosY = CardControl.Instance.NewPosY + 12.3f;
                    CardControl.Instance.HitPosZ = CardControl.Instance.NewPosZ - 0.1f;
                    CardControl.Instance.IsDealButtonEnabled = false;
                    CardControl.Instance.IsHitButtonEnabled = false;
                    CardControl.Instance.IsDoubleButtonEnabled = false;
                    CardControl.Instance.IsStandButtonEnabled = false;
                    CardControl.Instance.IsSplitButtonEnabled = false;
                    StartCoroutine(CardControl.Instance.Stand());
                }
                else
                {
                    // Otherwise play moves to the next hand. With two hands and HandInPlay 1, it
                    // becomes 2 and HitPos is taken from the first card object of PlayersHands[1].
                    CardControl.Instance.HandInPlay += 1;
                    CardControl.Instance.HitPosX = CardControl.Instance.PlayersHands[CardControl.Instance.HandInPlay - 1].CardObject[0].transform.position.x;
                    CardControl.Instance.HitPosY = CardControl.Instance.PlayersHands[CardControl.Instance.HandInPlay - 1].CardObject[0].transform.position.y;
                    CardControl.Instance.HitPosZ = CardControl.Instance.PlayersHands[CardControl.Instance.HandInPlay - 1].CardObject[0].transform.position.z;
                    // StartCoroutine runs Hit up to its first yield before returning, so the
                    // button flags set after it take effect after that first step.
                    StartCoroutine(CardControl.Instance.Hit());
                    CardControl.Instance.IsDealButtonEnabled = false;
                    CardControl.Instance.IsHitButtonEnabled = true;
                    CardControl.Instance.IsStandButtonEnabled = true;
                    CardControl.Instance.IsDoubleButtonEnabled = CardControl.Instance.Cash >= CardControl.Instance.LastBet * 2 ? true : false;
                    if (CardControl.Instance.IsPlayerSplit && CardControl.Instance.PlayerHandsCount > 3)
                    {
                        CardControl.Instance.IsSplitButtonEnabled = false;
                    }
                    else
                    {
                        CardControl.Instance.IsSplitButtonEnabled = CardControl.Instance.Cash >= CardControl.Instance.LastBet * 2 ? true : false;
                    }
                }
            }

            GUI.enabled = CardControl.Instance.IsDoubleButtonEnabled;
            if (GUISizer.ButtonPressed(_buttonDouble, CardControl.Instance.ButtonStyle))
            {
                // Doubling adds one more LastBet to Bet and moves the most recent chip in
                // ChipValue with SetChipPosition(..., true).
                CardControl.Instance.Bet += CardControl.Instance.LastBet;
                CardControl.Instance.SetChipPosition((int)CardControl.Instance.ChipValue[CardControl.Instance.ChipValue.Count - 1], true);

                // Without a split, or once every split hand has played, the doubled hand gets a
                // single Hit with all buttons disabled. IsPlayerDouble is set before Hit starts so
                // the coroutine can read it.
                if (!CardControl.Instance.IsPlayerSplit || (CardControl.Instance.IsPlayerSplit && CardControl.Instance.AllSplitHandsHavePlayed))
                {
                    CardControl.Instance.IsDealButtonEnabled = false;
                    CardControl.Instance.IsHitButtonEnabled = false;
                    CardControl.Instance.IsDoubleButtonEnabled = false;
                    CardControl.Instance.IsSplitButtonEnabled = false;
                    CardControl.Instance.IsStandButtonEnabled = false;
                    CardControl.Instance.IsPlayerDouble = true;
                    StartCoroutine(CardControl.Instance.Hit());
                }
                else if (CardControl.Instance.IsPlayerSplit && !CardControl.Instance.AllSplitHandsHavePlayed)
                {
                    // With split hands still to play, the controls stay available for the
                    // following hand after this hit.
                    CardControl.Instance.IsDealButtonEnabled = false;
                    CardControl.Instance.IsHitButtonEnabled = true;
                    CardControl.Instance.IsDoubleButtonEnabled = CardControl.Instance.Cash >= CardControl.Instance.LastBet * 2 ? true : false;
                    if (CardControl.Instance.PlayerHandsCount > 3)
                    {
                        CardControl.Instance.IsSplitButtonEnabled = false;
                    }
                    else
                    {
                        CardControl.Instance.IsSplitButtonEnabled = CardControl.Instance.Cash >= CardControl.Instance.LastBet * 2 ? true : false;
                    }
                    CardControl.Instance.IsStandButtonEnabled = true;
                    CardControl.Instance.IsPlayerDouble = true;
                    StartCoroutine(CardControl.Instance.Hit());
                }
            }

            // IsDoubleHit is cleared together with IsPlayerDouble before the Hit, so one raise of
            // the flag starts one Hit. Normal play controls are then restored.
            if (CardControl.Instance.IsDoubleHit)
            {
                CardControl.Instance.IsDoubleHit = false;
                CardControl.Instance.IsPlayerDouble = false;
                StartCoroutine(CardControl.Instance.Hit());
                CardControl.Instance.IsDealButtonEnabled = false;
                CardControl.Instance.IsHitButtonEnabled = true;
                CardControl.Instance.IsStandButtonEnabled = true;
                CardControl.Instance.IsDoubleButtonEnabled = CardControl.Instance.Cash >= CardControl.Instance.LastBet * 2 ? true : false;
                if (CardControl.Instance.IsPlayerSplit && CardControl.Instance.PlayerHandsCount > 3)
                {
                    CardControl.Instance.IsSplitButtonEnabled = false;
                }
                else
                {
                    CardControl.Instance.IsSplitButtonEnabled = CardControl.Instance.Cash >= CardControl.Instance.LastBet * 2 ? true : false;
                }
            }

            // After a hit on split aces, Hit, Stand and Double stay disabled, so these buttons
            // give that hand no further action. Split still follows the hand-count and cash rules.
            if (CardControl.Instance.IsSplitAcesHit)
            {
                CardControl.Instance.IsSplitAcesHit = false;
                StartCoroutine(CardControl.Instance.Hit());
                CardControl.Instance.IsDealButtonEnabled = false;
                CardControl.Instance.IsHitButtonEnabled = false;
                CardControl.Instance.IsStandButtonEnabled = false;
                CardControl.Instance.IsDoubleButtonEnabled = false;
                if (CardControl.Instance.IsPlayerSplit && CardControl.Instance.PlayerHandsCount > 3)
                {
                    CardControl.Instance.IsSplitButtonEnabled = false;
                }
                else
                {
                    CardControl.Instance.IsSplitButtonEnabled = CardControl.Instance.Cash >= CardControl.Instance.LastBet * 2 ? true : false;
                }
            }

            GUI.enabled = CardControl.Instance.IsSplitButtonEnabled;
            if (GUISizer.ButtonPressed(_buttonSplit, CardControl.Instance.ButtonStyle))
            {
                // IsPlayerSplit is set before the Split coroutine starts, and Deal, Hit, Double
                // and Stand are disabled while it runs.
                CardControl.Instance.IsPlayerSplit = true;
                CardControl.Instance.IsDealButtonEnabled = false;
                CardControl.Instance.IsHitButtonEnabled = false;
                CardControl.Instance.IsDoubleButtonEnabled = false;
                if (CardControl.Instance.PlayerHandsCount > 3)
                {
                    CardControl.Instance.IsSplitButtonEnabled = false;
                }
                else
                {
                    CardControl.Instance.IsSplitButtonEnabled = CardControl.Instance.Cash >= CardControl.Instance.LastBet * 2 ? true : false;
                }
                CardControl.Instance.IsStandButtonEnabled = false;
                StartCoroutine(CardControl.Instance.Split());
            }

            // IsSplitHit is handled only while SplitCount is below 4. For a split of non-aces, the
            // new hand gets its card and the full controls come back.
            if (!CardControl.Instance.IsSplitAces && CardControl.Instance.IsSplitHit && CardControl.Instance.SplitCount < 4)
            {
                CardControl.Instance.IsSplitHit = false;
                StartCoroutine(CardControl.Instance.Hit());
                CardControl.Instance.IsDealButtonEnabled = false;
                CardControl.Instance.IsHitButtonEnabled = true;
                CardControl.Instance.IsStandButtonEnabled = true;
                CardControl.Instance.IsDoubleButtonEnabled = CardControl.Instance.Cash >= CardControl.Instance.LastBet * 2 ? true : false;
                if (CardControl.Instance.IsPlayerSplit && CardControl.Instance.PlayerHandsCount > 3)
                {
                    CardControl.Instance.IsSplitButtonEnabled = false;
                }
                else
                {
                    CardControl.Instance.IsSplitButtonEnabled = CardControl.Instance.Cash >= CardControl.Instance.LastBet * 2 ? true : false;
                }
            }

            // For split aces the same Hit is started, but Hit, Stand and Double stay disabled, as
            // in the IsSplitAcesHit case.
            if (CardControl.Instance.IsSplitAces && CardControl.Instance.IsSplitHit && CardControl.Instance.SplitCount < 4)
            {
                CardControl.Instance.IsSplitHit = false;
                StartCoroutine(CardControl.Instance.Hit());
                CardControl.Instance.IsDealButtonEnabled = false;
                CardControl.Instance.IsHitButtonEnabled = false;
                CardControl.Instance.IsStandButtonEnabled = false;
                CardControl.Instance.IsDoubleButtonEnabled = false;
                if (CardControl.Instance.IsPlayerSplit && CardControl.Instance.PlayerHandsCount > 3)
                {
                    CardControl.Instance.IsSplitButtonEnabled = false;
                }
                else
                {
                    CardControl.Instance.IsSplitButtonEnabled = CardControl.Instance.Cash >= CardControl.Instance.LastBet * 2 ? true : false;
                }
            }

            // GUI.enabled is global Unity GUI state, so it is set back to true to keep later GUI
            // drawing by this or other scripts enabled.
            GUI.enabled = true;
            GUISizer.EndGUI();
        }
    }
}
