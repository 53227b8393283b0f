/*
 * Runs the card game's turn loop. It builds the deck from the static card list, deals a hand,
 * applies card outcomes to the player's stat array, and drives the popups and the ending screen.
 * Awake finds the scene objects and sets the starting stats. sortDeck_drawHand then splits the
 * cards of allCards that pass their requirements into priorityCards and availableCards, shuffles
 * the second list, and loads cards into the hand's slots, dealing priority cards first.
 * pWrinkleNums is the shared state: it is indexed by WrinkleNum, changed by processOutcome, and
 * read by card validity, the stat text, the clergy and manual checks, and the ending text. A turn
 * ends through the submit or popup button, which returns cards to the hand, redeals and clears the
 * three rooms' submitted flags; the serializable types and enums at the end describe requirements,
 * costs and outcomes as indexes into that array.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class CardLibrary : MonoBehaviour
{
    //list of all cards in the game
    public static List<Card> allCards = new List<Card>();
    /// <summary>
    /// Rebuilt on every deal from allCards. It holds the valid non-priority cards, shuffled, minus
    /// the ones dealt into the hand. It is static, so every CardLibrary instance shares it, as it
    /// does allCards and priorityCards.
    /// </summary>
    public static List<Card> availableCards = new List<Card>();
    /// <summary>
    /// Valid cards marked PRIORITY. They stay in allCards order and are never shuffled, so
    /// drawPriorityCard always deals the earliest remaining one.
    /// </summary>
    public static List<Card> priorityCards = new List<Card>();

    /// <summary>
    /// Set to true here and never changed.
    /// </summary>
    private bool loadAllCardsSuccess = true;
    /// <summary>
    /// Starts with a z of -1, which a mouse position never has, so the first Update never counts
    /// the mouse as resting.
    /// </summary>
    private Vector3 lastMousePos = new Vector3(-1, -1, -1);
    /// <summary>
    /// Time.time when the mouse started resting over a hoverable object, or -1 while it is moving
    /// or off target; Update compares it against mouseTextWaitTime.
    /// </summary>
    public float mouseoverDelta = -1;
    /// <summary>
    /// Seconds the mouse must rest before the hover text is shown. At 0.1, a mouse that stops at
    /// time 5.00 shows its text from the first frame at or after 5.10.
    /// </summary>
    public float mouseTextWaitTime = 0.1f;

    /// <summary>
    /// Number of full Fisher–Yates passes in sortAvailableCards; at zero, availableCards stays in
    /// allCards order.
    /// </summary>
    public int timesShuffled = 17;
    /// <summary>
    /// Only controls the "[index]" prefix in pWrinklesString.
    /// </summary>
    private bool DebugMode = true;

    //---- not public ----
    //creates card and puts at back of list
    private void addCardToLibrary(string title_, string handDescription_, List<WrinkleReq> wReqs_, List<WrinkleCost> wCosts_,
                                  List<Outcome> outc_,
                                  PriorityNum priorityNum_ = PriorityNum.NOT_PRIORITY)
    {
        // The card number is the list count before the add, so each card's number equals its index
        // in allCards. cardWReqCount and the duplicate checks rely on these numbers being unique.
        allCards.Add(new Card(allCards.Count, title_, handDescription_, wReqs_, wCosts_, outc_, priorityNum_));
    }

    //at awake, create library of every card, find the card hand
    private void Awake()
    {
        // Must exist before the deal below, because sortAvailableCards shuffles with it.
        rnd = new System.Random();

        cardHandViz = GameObject.Find("CardHand").GetComponent<CardHandViz>();
        // Catches a CardHand object without the component; every deal below needs the hand.
        if (cardHandViz == null)
        {
            Debug.Log("BUG:cardHand == null");
        }
        // A failed load is only logged; the deal below still runs with whatever allCards holds.
        if (!loadAllCards())
        {
            Debug.Log("BUG: loadAllCards() fail");
        }

        // Twenty slots, one for each WrinkleNum member, read and written through (int)WrinkleNum.
        pWrinkleNums = new int[20];//total number of wrinkles
        for (int i=0; i < 20; i++)
        {
            pWrinkleNums[i] = 0;//num[i] = number of wrinkle of type i upon start of game
        }
        // The ending checks compare Luck against 100, so the game starts exactly at that threshold.
        pWrinkleNums[(int)WrinkleNum.Luck] = 100;//Start the game with 100 luck

        // The three rooms must be found before unPopupMode and the submit logic, which switch them
        // on and read their submitted flags.
        FrontEnd = GameObject.Find("Frontend").GetComponent<_FrontendViz>();
        BackEnd = GameObject.Find("Backend").GetComponent<BackendViz>();
        Hardware = GameObject.Find("Hardware").GetComponent<HardwareViz>();

        //Listeners for button click
        quitButton.onClick.AddListener(onClickQuitButton);
        continueButton.onClick.AddListener(onClickContinueButton);

        // Stats, hand and rooms are in place before the first deal, because card validity reads
        // pWrinkleNums and the deal fills cardHandViz.
        initButtons();
        sortDeck_drawHand();

        // Runs after the deal so the clergy pieces and stat text match the starting stats.
        clergyHideCheck();
        printWrinklesToTextBox();

        // Closes the popup and turns the hand, rooms, clergy pieces and hideOnPopup objects on.
        unPopupMode();

        // The blackout screen is switched on last, over the freshly dealt table.
        blackoutScreen.gameObject.SetActive(true);
    }
    //---- /not public ----

    //====== public to other classes or to debug ======

    public void restart()
    {
        // Resets the stats the same way Awake does, but reuses the scene references and listeners
        // from Awake. It must therefore run after Awake, and it adds no second listener.
        pWrinkleNums = new int[20];//total number of wrinkles
        for (int i=0; i < 20; i++)
        {
            pWrinkleNums[i] = 0;//num[i] = number of wrinkle of type i upon start of game
        }
        pWrinkleNums[(int)WrinkleNum.Luck] = 100;//Start the game with 100 luck

        // The deal follows the reset so validity is judged against the fresh stats.
        sortDeck_drawHand();

        clergyHideCheck();
        printWrinklesToTextBox();

        unPopupMode();
    }

    //logs a bug if number of available cards is less than the number of cardVizs in CardHand
    public void sortAvailableCards()
    {
        // Both lists are rebuilt from scratch. A card in the current hand therefore counts again
        // if it is still valid.
        availableCards.Clear();
        priorityCards.Clear();
        for (int i=0; i < allCards.Count; i++)
        {
            // isValid only reads pWrinkleNums; an array is never copied, with or without ref, so
            // it always sees the live stats.
            if (allCards[i].isValid(ref pWrinkleNums))
            {
                // A valid card goes into exactly one of the two lists;
                // checkForDuplicatePriorityAndAvailable later logs any card found in both.
                if (allCards[i].getPriorityNum() == PriorityNum.PRIORITY)
                {
                    priorityCards.Add(allCards[i]);
                }
                else
                {
                    availableCards.Add(allCards[i]);
                }
            }
        }
        //this shuffles the available cards. The higher the timesShuffled, the more random. If it's too high the device may lag (but probably not noticeably)
        for (int j=0; j < timesShuffled; j++)
        {
            // One Fisher–Yates pass: n walks down from the end, and each slot n swaps with a
            // random slot in 0..n. With three cards, the first swap places a random card in slot
            // 2, the second places one of the other two in slot 1, and the loop stops at n = 1.
            int n = availableCards.Count;
            while (n > 1)
            {
                n--;
                int rndNum = rnd.Next(n + 1);
                Card value = availableCards[rndNum];
                availableCards[rndNum] = availableCards[n];
                availableCards[n] = value;
            }
        }
        // Only logs; nothing is removed.
        checkForDuplicateDeckCards();

        // Only logged; the deal goes ahead with fewer cards than slots.
        if (availableCards.Count < cardHandViz.getHandSize())
        {
            Debug.Log("BUG in card library (sortAvailableCards()): available cards < hand size");
        }
    }

    //clear cardHand, fill cardHand with available cards
    public void sortDeck_drawHand()
    {
        // The deck is rebuilt and shuffled before any slot is filled, so the hand-size warnings
        // below see the fresh counts.
        sortAvailableCards();

        if (availableCards.Count < cardHandViz.getHandSize())
        {
            Debug.Log("BUG in card library (drawHand()): available cards < hand size");
        }
        // Equal counts mean that dealing with no priority cards empties the deck; this case is
        // logged too.
        if (availableCards.Count == cardHandViz.getHandSize())
        {
            Debug.Log("CARD LIBRARY BUG in drawHand(): availableCards.Count == hand size");
        }

        // Each slot takes the front priority card while any remain, and otherwise a card from the
        // deck. With two priority cards and three slots, slots 0 and 1 get the priority cards in
        // allCards order and slot 2 gets a deck card.
        for (int i=0; i < cardHandViz.getHandSize(); i++)
        {
            if (priorityCards.Count > 0)
            {
                drawPriorityCard(i);
            }
            else
            {
                drawRandCardAvail(i);
            }
        }

        // These four checks only log; the result of repeatingCardInHandAndDeck is not used here.
        repeatingCardInHandAndDeck();
        checkForDuplicateHandCards();
        checkForDuplicateDeckCards();
        checkForDuplicatePriorityAndAvailable();
    }

    /// <summary>
    /// Compares each pair of hand slots once by card number. Every slot must hold a card, since
    /// getCard() is dereferenced.
    /// </summary>
    public void checkForDuplicateHandCards()
    {
        for (int i=0; i < cardHandViz.getHandSize(); i++)
        {
            for (int j = 0; j < i; j++)
            {
                if (cardHandViz.cardVizs[i].getCard().getCardNum() == cardHandViz.cardVizs[j].getCard().getCardNum())
                {
                    Debug.Log("BUG: DUPLICATE CARDS IN HAND!");
                }
            }
        }
    }

    /// <summary>
    /// Scans pairs by card number and logs once for each duplicate pair, without removing anything.
    /// </summary>
    public void checkForDuplicateDeckCards()
    {
        for (int i=0; i < availableCards.Count; i++)
        {
            for (int j=0; j < i; j++)
            {
                if (availableCards[i].getCardNum() == availableCards[j].getCardNum())
                {
                    Debug.Log("BUG: DUPLICATE CARDS IN DECK!");
                }
            }
        }
    }

    /// <summary>
    /// Compares every deck card with every priority card by card number; only logs.
    /// </summary>
    public void checkForDuplicatePriorityAndAvailable()
    {
        for (int i=0; i < availableCards.Count; i++)
        {
            for (int j=0; j < priorityCards.Count; j++)
            {
                if (availableCards[i].getCardNum() == priorityCards[j].getCardNum())
                {
                    Debug.Log("BUG: DUPLICATE CARDS BETWEEN PRIORITY AND DECK!");
                }
            }
        }
    }

    //take random card from availableCards, add to cardHand
    public void drawRandCardAvail(int handElem_)
    {
        // Bad input here is only logged and execution continues, unlike in drawPriorityCard.
        if (availableCards.Count <= 0)
        {
            Debug.Log("CARD LIBRARY BUG in drawCard(): available cards <= 0");
        }
        if (handElem_ < 0)
        {
            Debug.Log("BUG in CardLibrary.drawCard(): handElem_ <= 0");
        }
        if (handElem_ >= cardHandViz.cardVizs.Length)
        {
            Debug.Log("BUG in CardLibrary.drawCard(): handElem_ >= cardHand.cardVizs.Length");
        }

        int rndElem = 0;
        while (rndElem >= availableCards.Count || rndElem < 0)//This is to make sure it popped an elem that's actually in the list.
        {
            rndElem = (rnd.Next() + UnityEngine.Random.Range(0, 9999999)) % availableCards.Count;
        }

        // The card is removed through the slot's current card, so a dealt card leaves the deck and
        // cannot go to another slot in the same deal. Remove returns false if the card is not in
        // the list, which is logged.
        cardHandViz.cardVizs[handElem_].LoadCard(availableCards[rndElem]);
        if (!availableCards.Remove(cardHandViz.cardVizs[handElem_].getCard()))
        {
            Debug.Log("BUG: failed to remove " + cardHandViz.cardVizs[handElem_].getCard().title);
        }
    }

    public void drawPriorityCard(int handElem_)
    {
        // Each bad input returns before the hand is touched.
        if (priorityCards.Count <= 0)
        {
            Debug.Log("BUG: priorityCards.Count <= 0");
            return;
        }
        if (handElem_ < 0)
        {
            Debug.Log("BUG: handElem_ <= 0");
            return;
        }
        if (handElem_ >= cardHandViz.cardVizs.Length)
        {
            Debug.Log("BUG: handElem_ >= cardHand.cardVizs.Length");
            return;
        }
        // Always takes the head of the list; the Remove below moves the next priority card to the
        // front for the following slot.
        cardHandViz.cardVizs[handElem_].LoadCard(priorityCards[0]);
        if (!priorityCards.Remove(cardHandViz.cardVizs[handElem_].getCard()))
        {
            Debug.Log("BUG: failed to remove " + cardHandViz.cardVizs[handElem_].getCard().title);
        }
    }

    //a card in the cardHand is the same as a card in availableCards
    public bool repeatingCardInHandAndDeck()
    {
        // Returns at the first match, so at most one bug line is logged per call.
        for (int i=0; i < cardHandViz.cardVizs.Length; i++)
        {
            for (int j=0; j < availableCards.Count; j++)
            {
                if (cardHandViz.cardVizs[i].getCard().getCardNum() == availableCards[j].getCardNum())
                {
                    Debug.Log("BUG: CARD IN HAND IS SAME AS AVAILABLE CARD!");
                    return true;
                }
            }
        }
        return false;
    }

    //print all available cards
    public void printAvailableCards()
    {
        // Builds one log line of the form "AVAILABLE CARDS IN DECK:(0, title)(1, title)".
        string str = "AVAILABLE CARDS IN DECK:";
        for (int i=0; i < availableCards.Count; i++)
        {
            str += "(";
            str += i.ToString();
            str += ", ";
            str += availableCards[i].title;
            str += ")";
        }
        Debug.Log(str);
    }

    public void printPriorityCards()
    {
        string str = "PRIORITY CARDS:";
        for (int i=0; i < priorityCards.Count; i++)
        {
            str += "(";
            str += i.ToString();
            str += ", ";
            str += priorityCards[i].title;
            str += ")";
        }
        Debug.Log(str);
    }

    //print all cards in library
    public void printAllCards()
    {
        // Logs one line per card: its index, its title, then the name of each stat it requires.
        Debug.Log("ALL CARDS IN LIBRARY:");
        string str = "";
        for (int i=0; i < allCards.Count; i++)
        {
            str = i.ToString();
            str += ", ";
            str += allCards[i].title;

            //list all wrinklereqs
            for (int j=0; j < allCards[i].wrinkleReqs.Count; j++)
            {
                str += ", ";
                str += allCards[i].wrinkleReqs[j].name();
            }

            Debug.Log(str);
            str = "";
        }
        Debug.Log("");
    }

    //returns string of pWrinkleNums for gui display
    public string AllpWrinkleNumsToString()
    {
        // Always lists 20 entries, one line each, such as "[14/Luck]=100".
        string str = "";
        for (int i=0; i < 20; i++)
        {
            str += "[";
            str += i;
            str += "/";
            str += ((WrinkleNum)i).ToString();
            str += "]";
            str += "=";
            str += pWrinkleNums[i];
            str += "\n";
        }

        return str;
    }

    /// <summary>
    /// Ids 0 and 1 map to fixed names; any other id gets the fallback string.
    /// </summary>
    private string getCardNameFromId(int id_)
    {
        if (id_==0)
        {
            return "beelzebub";//0
        }
        else if (id_==1)
        {
            return "lilith";//1
        }
        return "DEmonFAULT";
    }

    //The number of wrinkles a card gets
    public int cardWReqCount(int elem)
    {
        // Returns -1 for an index past the end and -2 for a negative one, so callers can tell an
        // error from a count by its sign.
        if (elem >= allCards.Count)
        {
            Debug.Log("ERROR: elem >= allCards.Count");
            return -1;
        }
        else if (elem < 0)
        {
            Debug.Log("ERROR: elem < 0");
            return -2;
        }

        return allCards[elem].wrinkleReqs.Count;
    }

    //====== /public to other classes or to debug ======

    //=========================== on clicks ===========================

    //hooks up the submit and popup button listeners
    private void initButtons()
    {
        // Called once, from Awake; calling it again would register each listener a second time.
        submitAllButton.onClick.AddListener(onClickSubmitAllButton);
        popupButton.onClick.AddListener(onClickPopupButton);
    }
    private void onClickSubmitAllButton()
    {
        squidbot.gameObject.SetActive(true);
        spongenun.gameObject.SetActive(true);
        // Every room is checked and every failure logged before returning, so one click reports
        // all rooms that are not ready.
        bool isReady = true;

        //card in frontEnd and submitted
        if (!FrontEnd.cardIsInside())
        {
            Debug.Log("Draw Cards button failed: FrontEnd does not have card inside");
            isReady = false;
        }
        else if (!FrontEnd.isSubmitted())
        {
            Debug.Log("Draw Cards button failed: card inside FrontEnd not submitted");
            isReady = false;
        }

        //card in backend and submitted
        if (!BackEnd.cardIsInside())
        {
            Debug.Log("Draw Cards button failed: BackEnd does not have card inside");
            isReady = false;
        }
        else if (!BackEnd.isSubmitted())
        {
            Debug.Log("Draw Cards button failed: card inside BackEnd not submitted");
            isReady = false;
        }

        //card in hardware and submitted
        if (!Hardware.cardIsInside())
        {
            Debug.Log("Draw Cards button failed: Hardware does not have card inside");
            isReady = false;
        }
        else if (!Hardware.isSubmitted())
        {
            Debug.Log("Draw Cards button failed: card inside Hardware not submitted");
            isReady = false;
        }

        if (!isReady)
        {
            Debug.Log("Draw Cards button not ready");
            return;
        }

        //returns all card in card table (backend,frontend,hardware) back to hand
        cardHandViz.returnCardsToHand();
        //redraws cards
        sortDeck_drawHand();
        // The flags are cleared after the deal; Update hides the submit button on the next frame.
        FrontEnd.setSubmitted(false);
        BackEnd.setSubmitted(false);
        Hardware.setSubmitted(false);

        // Clergy visibility and the stat text are refreshed after the deal, because outcomes may
        // have changed the stats.
        clergyHideCheck();
        printWrinklesToTextBox();
        checkManual();
    }

    private void checkManual()
    {
        // A positive Manual count shows the manual sprite; zero or less shows the fish sprite.
        if (pWrinkleNums[(int)WrinkleNum.Manual] > 0)
        {
            manualImage.sprite = manualSprite;
        }
        else
        {
            manualImage.sprite = fishSprite;
        }
    }

    /// <summary>
    /// Each clergy piece is sent home when its count is positive and hidden otherwise. The section
    /// heading shows if either count is positive, and Update recomputes the heading every frame as
    /// well.
    /// </summary>
    protected void clergyHideCheck()
    {
        //Spongenun
        if (pWrinkleNums[(int)WrinkleNum.Spongenun] > 0)
        {
            spongenun.GetComponent<SpongeDragDrop>().returnHome();
        }
        else
        { 
            spongenun.GetComponent<SpongeDragDrop>().hide();
        }

        //Squidbot
        if (pWrinkleNums[(int)WrinkleNum.Squidbot] > 0)
        {
            squidbot.GetComponent<SquidDragDrop>().returnHome();
        }
        else
        {
            squidbot.GetComponent<SquidDragDrop>().hide();
        }

        if (pWrinkleNums[(int)WrinkleNum.Spongenun] > 0 || pWrinkleNums[(int)WrinkleNum.Squidbot] > 0)
        {
            clergySectionText.gameObject.SetActive(true);
        }
        else
        {
            clergySectionText.gameObject.SetActive(false);
        }
    }

    public void printWrinklesToTextBox()
    {
        string str = "";
        for (int i = 0; i < pWrinkleNums.Length; i++)
        {
            // Assumes Spongenun and every stat after it are clergy and other hidden stats; all of
            // them are skipped.
            if (i >= (int)WrinkleNum.Spongenun)//dont print clergy
                break;
            // Halio to Dymocode appear only once they reach at least 1; the rest always appear, even
            // at zero.
            if (i == (int)WrinkleNum.Halio && pWrinkleNums[i] < 1)//dont print starfish
                continue;
            if (i == (int)WrinkleNum.Jelly && pWrinkleNums[i] < 1)//dont print jellyfish
                continue;
            if (i == (int)WrinkleNum.Crab && pWrinkleNums[i] < 1)//dont print crabulon
                continue;
            if (i == (int)WrinkleNum.Vliegende && pWrinkleNums[i] < 1)//dont print VLIEGENDE
                continue;
            if (i == (int)WrinkleNum.Dymocode && pWrinkleNums[i] < 1)//dont print dymocode
                continue;

            // Each shown stat adds one line, such as "POWER: 0".
            str += ((WrinkleNum)i).ToString();
            str += ": ";
            str += pWrinkleNums[i];
            str += "\n";
        }
        wrinkleText.text = str;
    }

    public string pWrinklesString()
    {
        string str = "";
        for (int i = 0; i < pWrinkleNums.Length; i++)
        {
            // With DebugMode set, lines read "[14]Luck: 100"; without it, "Luck: 100". Unlike
            // printWrinklesToTextBox, this lists every stat.
            if (DebugMode)
            {
                str += "[";
                str += i.ToString();
                str += "]";
            }
            str += ((WrinkleNum)i).ToString();
            str += ": ";
            str += pWrinkleNums[i];
            str += "\n";
        }

        return str;
    }

    public bool canProcessOutcome(Outcome outc_)
    {
        // Guard for processOutcome: an outcome with a null or empty array is logged and rejected.
        if (outc_.wrinkleOutcomes == null)
        {
            Debug.Log("BUG: wrinkleOutcomes == null");
            return false;
        }
        else if (outc_.wrinkleOutcomes.Length == 0)
        {
            Debug.Log("BUG: no wrinkle outcomes to process");
            return false;
        }

        return true;
    }

    //wrinkleOutcome validity should have been checked already
    public void processOutcome(Outcome outc_)
    {
        // Each entry adds its val to its stat, and a result below zero is clamped to 0. With a
        // stat at 2 and val -5, the stat becomes -3 and then 0.
        for (int i = 0; i < outc_.wrinkleOutcomes.Length; i++)
        {
            pWrinkleNums[outc_.wrinkleOutcomes[i].getWrinkleNumElem()] += outc_.wrinkleOutcomes[i].val;
            if (pWrinkleNums[outc_.wrinkleOutcomes[i].getWrinkleNumElem()]<0)
            {
                pWrinkleNums[outc_.wrinkleOutcomes[i].getWrinkleNumElem()] = 0;
            }
        }
    }

    private void rebutton()//just here in case it breaks again. It doesn't break
    {
        // Moves the submit button to a fixed position in its parent's local space.
        submitAllButton.transform.localPosition = new Vector3(443, -573, 0);
    }

    /// <summary>
    /// A positive Dymocode count ends the game and sends the blackout screen the deity screen and
    /// two epilogue texts. Epilogue one depends on whether Luck reaches 100 and whether Vliegende
    /// is at least 1, giving four texts; for example, Luck 100 with Vliegende 0 gives the
    /// network-temple text. Otherwise the popup closes and the turn ends the same way as with the
    /// submit button.
    /// </summary>
    private void onClickPopupButton()
    {
        //If the deity is in play:
        if (pWrinkleNums[(int)WrinkleNum.Dymocode] > 0)//print the deity-relevant story
        {
            // Screen type and epilogue texts are set before the blackout object is switched on at
            // the end of this branch.
            blackoutScreen.GetComponent<BlackoutScreen>().screen = screenNum.DEITY;
            blackoutScreen.GetComponent<BlackoutScreen>().ep2 = getEpil2String();

            if (pWrinkleNums[(int)WrinkleNum.Luck] >= 100)//lucky abbess
            {
                if (pWrinkleNums[(int)WrinkleNum.Vliegende] >= 1)//fish-minded deity (lucky)
                {
                    blackoutScreen.GetComponent<BlackoutScreen>().ep1 = "\n\n\n\n* * *\n\nSomewhere beyond the horizon, the Abbess AM3L1A Mach-3 Model clasps her spatulas in prayer. Around her head, a sunset radiates. NaNette the NanoNun® kneels at her feet, gilded by the pious light. Their ship is sailing where no stocks and bonds can be exchanged, where every corporation would founder upon the rocks, and where there is no difference between a Mach-3, a Mach-5, or even a Mach-17.\n \nLook to the sea, and leave the land behind.\n\n* * *\n\n";
                }
                else//tech-minded deity (hardware approach, lucky)
                {
                    blackoutScreen.GetComponent<BlackoutScreen>().ep1 = "* * *\n\nThese days, the Section B-2 Temple is a major destination for religious tourism. Not every holy site can claim to house a deity. (At least, not claim it truthfully.) From her throne behind the pulpit, surrounded by flickering screens, the Abbess AM3L1A Mach-3 Model manages the temple's new network. Occasionally she has to push a button or issue a voice command, which NaNette the NanoNun®, being the temple's new network, faithfully obeys. Like this command to open the blast doors. More pilgrims are waiting outside. The Abbess AM3L1A swivels in her throne, clicks a retractable pen, and starts writing a sermon about salmon always swimming back upstream.\n \nWith belief, all things can be programmed.\n\n* * *\n\n";
                }
            }
            else//unlucky/energy/no luck at all
            {
                if (pWrinkleNums[(int)WrinkleNum.Vliegende] >= 1)//fish-minded deity (unlucky)
                {
                    blackoutScreen.GetComponent<BlackoutScreen>().ep1 = "\n\n\n\n* * *\n\nSomewhere beyond the horizon, NaNette the NanoNun® leans from a crow's nest, peering through a telescope toward a horizon even more distant. The Abbess AM3L1A Mach-3 Model clings to the rigging below, squinting against the sunrise. Their ship is sailing where no compass points, and no map illustrates. It's a beautiful day, with another adventure just waiting to break with the dawn.\n \nLook to the sea, and leave the land behind.\n\n* * *\n\n";
                }
                else//tech-minded deity (unlucky)
                {
                    blackoutScreen.GetComponent<BlackoutScreen>().ep1 = "* * *\n\nBusiness is booming nowadays. Everyone wants to cut a deal with a divinity. Who would've thought? NaNette the NanoNun® closes the cash register with a cha-ching, the cash register being, naturally, none other than the Abbess AM3L1A Mach-3 Model. It's amazing how technology can be applied. NaNette proceeds through the temple's new cubicle farm, with the cash register rolling behind, checking on every accounting android as she makes her way to the chapel. It's time for the Meditative Matins programming block, and she has a state-of-the-art recipe for Cybernetic Scampi that she's eager to share with the congregation.\n \nTo browse is human, but to consume is divine. \n\n* * *\n\n";
                }
            }
            
            blackoutScreen.SetActive(true);
        }
        else//if the deity is not in play: continue, unpopupmode
        {
            // The popup closes first so the hand and rooms are active again before cards return
            // and are redealt.
            unPopupMode();
            //returns all card in card table (backend,frontend,hardware) back to hand
            cardHandViz.returnCardsToHand();
            //redraws cards
            sortDeck_drawHand();

            FrontEnd.setSubmitted(false);
            BackEnd.setSubmitted(false);
            Hardware.setSubmitted(false);

            clergyHideCheck();
            printWrinklesToTextBox();
        }
    }

    public string getEpil2String()
    {
        // Checked first, so any Vliegende count takes priority over the seafood classes. The
        // remaining cases test exact counts of Halio, Jelly and Crab in order, and the first match
        // wins. Halio 2, Jelly 1 and Crab 1 give the ASTEROIDEA text with jellyfish, because that
        // case comes before the crab one.
        if (pWrinkleNums[(int)WrinkleNum.Vliegende] > 0)
        {
            return "\nDuring this game, your approach to temple management has resulted in a VLIEGENDE HOLLANDER runtime error. Sometimes, if you want to repair a system, the best method is to break it.";
        }
        else if (pWrinkleNums[(int)WrinkleNum.Halio] == 1 && pWrinkleNums[(int)WrinkleNum.Jelly] == 1 && pWrinkleNums[(int)WrinkleNum.Crab] == 1)
        {
            return "During this game, your dominant approach to temple management has led your divinity to manifest under the class HALIOTOIDEA. As the scriptures say: Any sufficiently advanced technology is indistinguishable from seafood.";
        }
        else if (pWrinkleNums[(int)WrinkleNum.Halio] == 3)
        {
            return "During this game, your dominant approach to temple management has led your divinity to manifest under the class ASTEROIDEA. As the scriptures say: Any sufficiently advanced technology is indistinguishable from seafood.";
        }
        else if (pWrinkleNums[(int)WrinkleNum.Halio] == 2 && pWrinkleNums[(int)WrinkleNum.Jelly] == 1)
        {
            return "During this game, your dominant approach to temple management has led your divinity to manifest under the class ASTEROIDEA, with some pickled jellyfish as a side order. As the scriptures say: Any sufficiently advanced technology is indistinguishable from seafood.";
        }
        else if (pWrinkleNums[(int)WrinkleNum.Halio] == 2 && pWrinkleNums[(int)WrinkleNum.Crab] == 1)
        {
            return "During this game, your dominant approach to temple management has led your divinity to manifest under the class ASTEROIDEA, with some pickled crab legs as a side order. As the scriptures say: Any sufficiently advanced technology is indistinguishable from seafood.";
        }
        else if (pWrinkleNums[(int)WrinkleNum.Jelly] == 3)
        {
            return "During this game, your dominant approach to temple management has led your divinity to manifest under the class MEDUSOZOA. As the scriptures say: Any sufficiently advanced technology is indistinguishable from seafood.";
        }
        else if (pWrinkleNums[(int)WrinkleNum.Jelly] == 2 && pWrinkleNums[(int)WrinkleNum.Halio] == 1)
        {
            return "During this game, your dominant approach to temple management has led your divinity to manifest under the class MEDUSOZOA, with some pickled starfish as a side order. As the scriptures say: Any sufficiently advanced technology is indistinguishable from seafood.";
        }
        else if (pWrinkleNums[(int)WrinkleNum.Jelly] == 2 && pWrinkleNums[(int)WrinkleNum.Crab] == 1)
        {
            return "During this game, your dominant approach to temple management has led your divinity to manifest under the class MEDUSOZOA, with some pickled crab legs as a side order. As the scriptures say: Any sufficiently advanced technology is indistinguishable from seafood.";
        }
        else if (pWrinkleNums[(int)WrinkleNum.Crab] == 3)
        {
            return "During this game, your dominant approach to temple management has led your divinity to manifest under the class BRACHYURA. As the scriptures say: Any sufficiently advanced technology is indistinguishable from seafood.";
        }
        else if (pWrinkleNums[(int)WrinkleNum.Crab] == 2 && pWrinkleNums[(int)WrinkleNum.Halio] == 1)
        {
            return "During this game, your dominant approach to temple management has led your divinity to manifest under the class BRACHYURA, with some pickled starfish as a side order. As the scriptures say: Any sufficiently advanced technology is indistinguishable from seafood.";
        }
        else if (pWrinkleNums[(int)WrinkleNum.Crab] == 2 && pWrinkleNums[(int)WrinkleNum.Jelly] == 1)
        {
            return "During this game, your dominant approach to temple management has led your divinity to manifest under the class BRACHYURA, with some pickled jellyfish as a side order. As the scriptures say: Any sufficiently advanced technology is indistinguishable from seafood.";
        }

        // Reached when no case matches, such as Halio 4; the returned text is then shown as the
        // second epilogue.
        Debug.Log("BUG: invalid deity wrinkle outcomes");
        return "BUG: invalid deity wrinkle outcomes";
    }

    public void popupMode(string outcText_)
    {
        popupText.text = outcText_;

        // Shows the popup and hides the hand, all three rooms, both clergy pieces and every object
        // in hideOnPopup. unPopupMode reverses each of these.
        popupWindow.SetActive(true);
        cardHandViz.gameObject.SetActive(false);
        FrontEnd.gameObject.SetActive(false);
        BackEnd.gameObject.SetActive(false);
        Hardware.gameObject.SetActive(false);
        spongenun.gameObject.SetActive(false);
        squidbot.gameObject.SetActive(false);

        for (int i = 0; i < hideOnPopup.Count; i++)
        {
            hideOnPopup[i].SetActive(false);
        }
    }

    public void unPopupMode()
    {
        // Turns everything back on, including both clergy pieces, regardless of their counts.
        popupWindow.SetActive(false);
        cardHandViz.gameObject.SetActive(true);
        FrontEnd.gameObject.SetActive(true);
        BackEnd.gameObject.SetActive(true);
        Hardware.gameObject.SetActive(true);
        spongenun.gameObject.SetActive(true);
        squidbot.gameObject.SetActive(true);

        for (int i = 0; i < hideOnPopup.Count; i++)
        {
            hideOnPopup[i].SetActive(true);
        }
    }

    private void Update()
    {
        //EscapeMenu
        if (Input.GetKeyDown("escape"))
        {
            // Escape toggles the menu by inverting its current hierarchy state.
            EscapeMenu.SetActive(!EscapeMenu.activeInHierarchy);
        }

        // The mouse counts as resting when it has not moved since the last frame, no button is
        // held, and it is over a card, room or clergy piece. Hovering the manual counts by itself,
        // even while the mouse moves.
        if ((Input.mousePosition == lastMousePos && !Input.GetMouseButton(0) && !Input.GetMouseButton(1) && !Input.GetMouseButton(2) &&
            (mouseoverCard || mouseoverRoom || mouseoverSponge || mouseoverSquid)) || mouseoverManual)
        {
            // -1 means no rest has started, so the start time is taken on the first resting frame
            // and the text waits mouseTextWaitTime from then.
            if (mouseoverDelta == -1)
            {
                mouseoverDelta = Time.time;
            }
            else if (Time.time - mouseoverDelta >= mouseTextWaitTime && mouseText.gameObject.GetComponentInChildren<Text>().text  != "" && popupWindow.activeInHierarchy == false)
            {
                // Shown only if the text is non-empty and no popup is open.
                mouseText.visible();
            }
        }
        else
        {
            // Any movement, click or leaving the target restarts the wait.
            mouseoverDelta = -1;
        }
        // Stored after the comparison, so the next frame compares against this frame's position.
        lastMousePos = Input.mousePosition;

        // Recomputed every frame, so the button appears once all three rooms are submitted and
        // disappears while a popup is open.
        if (FrontEnd.isSubmitted() && BackEnd.isSubmitted() && Hardware.isSubmitted() && popupWindow.activeInHierarchy==false)//All win conditions met: highlight draws cards button
        {
            submitAllButton.gameObject.SetActive(true);
        }
        else
        {
            submitAllButton.gameObject.SetActive(false);
        }

        // Same rule as clergyHideCheck, plus hiding while the popup is open. Because it runs every
        // frame, it overrides the one-off setting made there.
        if ((pWrinkleNums[(int)WrinkleNum.Spongenun] > 0 || pWrinkleNums[(int)WrinkleNum.Squidbot] > 0) && popupWindow.activeInHierarchy == false)
        {
            clergySectionText.gameObject.SetActive(true);
        }
        else
        {
            clergySectionText.gameObject.SetActive(false);
        }
    }

    private void onClickQuitButton()
    {
        Debug.Log("quit");
        // Application.Quit does nothing in the Unity editor, so only the log line appears there.
        Application.Quit();

    }

    private void onClickContinueButton()
    {
        // Only closes the menu; no game state changes.
        EscapeMenu.SetActive(false);
    }
}

//where wrinkles are just for determing card validity
[System.Serializable]
public class Wrinkle
{
    /// <summary>
    /// Set only by subclass constructors; wrinkleElem turns it into the pWrinkleNums index.
    /// </summary>
    protected WrinkleNum w;

    public int wrinkleElem()
    {
        return (int)w;
    }

    public WrinkleNum wrinkle()
    {
        return w;
    }
}

/// <summary>
/// One stat change: processOutcome adds val to stat w. valSet defaults to INCREMENT.
/// </summary>
[System.Serializable]
public class WrinkleOutcome
{
    public WrinkleNum w;
    public int val;
    public WrinkleValSet valSet;

    public int getWrinkleNumElem()
    {
        return (int)w;
    }

    public WrinkleOutcome(WrinkleNum wrinkle_, int val_, WrinkleValSet valSet_ = WrinkleValSet.INCREMENT)
    {
        w = wrinkle_;
        val = val_;
        valSet = valSet_;
    }

    /// <summary>
    /// Gives text such as "POWER, 3", with ", SET" appended only when valSet is not INCREMENT.
    /// </summary>
    public override string ToString()
    {
        string str = "";
        str += w.ToString();
        str += ", ";
        str += val.ToString();
        if (valSet != WrinkleValSet.INCREMENT)
        {
            str += ", ";
            str += valSet.ToString();
        }
        
        return str;
    }
}

//a single outcome of a card effecting the wrinkles
[System.Serializable]
public class Outcome
{
    //where wrinkle outcome is valid
    public RoomLoc Room;
    /// <summary>
    /// Which clergy pieces the outcome needs, as a ClergySlot value.
    /// </summary>
    public ClergySlot clergy;

    //the text of the popup that displays
    [TextArea]
    public string outcomeText;

    //outcomes of wrinkle after processing
    public WrinkleOutcome[] wrinkleOutcomes;//wrinkle outcomes

    /// <summary>
    /// Set only by the constructor; there is no setter.
    /// </summary>
    protected bool isPopup;

    public WrinkleOutcome[] GetWrinkleOutcomes()
    {
        return wrinkleOutcomes;
    }

    public bool getIsPopup()
    {
        return isPopup;
    }

    /// <summary>
    /// Stores the array reference as given, so later changes to that array show through this
    /// outcome.
    /// </summary>
    public Outcome(RoomLoc Room_, ClergySlot clergy_, string outcomeText_, WrinkleOutcome[] wrinkleOutcomes_,
                  bool isPopup_ = false)
    {
        Room = Room_;
        clergy = clergy_;
        outcomeText = outcomeText_;
        wrinkleOutcomes = wrinkleOutcomes_;
        isPopup = isPopup_;
    }
}

//a wrinkle a card needs to be valid: min <= wrinkle <= max
[System.Serializable]
public class WrinkleReq : Wrinkle
{
    protected int min;
    protected int max;

    /// <summary>
    /// min is not checked against max; when min is above max, no stat value passes isValid.
    /// </summary>
    public WrinkleReq(WrinkleNum wrinkle_, int min_, int max_)
    {
        w = wrinkle_;
        min = min_;
        max = max_;
    }

    public bool isValid(ref int[] _WrinkleNums)
    {
        // Both bounds are inclusive: with min 0 and max 5, stat values 0 through 5 pass and 6
        // fails.
        return min <= _WrinkleNums[(int)w] && _WrinkleNums[(int)w] <= max;
    }

    public string name()
    {
        return w.ToString();
    }
}

//what a card costs to play (nothing reads costs yet)
[System.Serializable]
public class WrinkleCost : Wrinkle
{
    /// <summary>
    /// Only stored by the constructor; the shown code has no getter for it.
    /// </summary>
    protected int cost;

    public WrinkleCost(WrinkleNum wrinkle_, int cost_)
    {
        w = wrinkle_;
        cost = cost_;
    }
}

//index into pWrinkleNums: the order is fixed
public enum WrinkleNum
{
    /// <summary>
    /// Members take the values 0 to 19 in order. Inserting or moving one shifts every later index,
    /// changes which stats printWrinklesToTextBox stops at from Spongenun on, and has to fit within
    /// the 20 slots of pWrinkleNums.
    /// </summary>
    POWER,
    PIETY,
    BRINE,
    FOLLOWERS,
    DATA,
    UPTIME,
    CREDIT,
    Halio,
    Jelly,
    Crab,
    Vliegende,
    Dymocode,
    Spongenun,
    Squidbot,
    Luck,
    Manual,
    BOOTING,
    DOWNLOADING,
    TIDES,
    EPILOGUE
};

/// <summary>
/// Which room an outcome applies to; INVALID_ROOMLOC marks no room.
/// </summary>
public enum RoomLoc
{
    FRONT_END,
    BACK_END,
    HARDWARE,
    INVALID_ROOMLOC
};

//which clergy an outcome needs
public enum ClergySlot
{
    /// <summary>
    /// SPONGENUN_AND_SQUIDBOT requires both pieces, EITHER accepts one, and NEITHER requires none.
    /// </summary>
    SPONGENUN,
    SQUIDBOT,
    SPONGENUN_AND_SQUIDBOT,
    EITHER,
    NEITHER,
    INVALID_CLERGYSLOT
};

public enum PriorityNum
{
    /// <summary>
    /// NOT_PRIORITY is 0 and is the default in addCardToLibrary; PRIORITY cards go to priorityCards
    /// and are dealt first.
    /// </summary>
    NOT_PRIORITY,
    PRIORITY
};

public enum WrinkleValSet
{
    /// <summary>
    /// INCREMENT is the default in the WrinkleOutcome constructor and the only value ToString
    /// leaves out.
    /// </summary>
    INCREMENT,
    SET
};
