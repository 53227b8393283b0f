/*
 * Base for a drop zone that holds at most one card plus up to two clergy tiles, one sponge and one
 * squid, and turns that mix into one of the card's outcomes. A card enters through tryIntoRoom,
 * which reveals the submit button. Tiles enter through tileIntoRoom, which the tile drag code
 * calls on drop. Pressing submit runs submitOutcome to pick the outcome for the tiles present,
 * hands it to CardLibrary, shows its text and marks the room submitted, which freezes the tiles.
 * removeCard undoes a placement. Subclasses supply the room location, name, text fields and submit
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// RoomViz is a "room" game object script that can detect when a draggable object is placed inside its boundaries.
/// Base class extended by specific body sectors (Front End, Back End, Hardware)
/// </summary>
public abstract class RoomViz : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// common Mouseover functions
    /// </summary>
    #region Mouseovers

    public string mouseOverString = "";

    /// <summary>
    /// Each slot keeps a bool and a reference that should agree. isCardInside, isSpongeIn and
    /// isSquidIn log a mismatch and report false. cardIsInside and hasClergySlot look only at the
    /// reference.
    /// </summary>
    protected bool cardIn = false;
    protected CardViz cardInside = null;
    protected bool spongeIn = false;
    protected SpongeDragDrop spongeInside = null;
    protected bool squidIn = false;
    protected SquidDragDrop squidInside = null;

    /// <summary>
    /// Hover label that Update moves to follow the pointer while mouseIsOver is set.
    /// </summary>
    public GameObject mouseOverText;
    bool mouseIsOver = false;
    /// <summary>
    /// Found by name in Start, and given mouseOverString when the pointer enters.
    /// </summary>
    public Text UI_mouseOverText;

    #endregion

    #region Outcomes
    /// <summary>
    /// Wrinkle summary for this room. The subclass finds it in findWOutcText; removeCard and Start
    /// blank it.
    /// </summary>
    public Text wOutcText;
    #endregion

    public Text titleText;

    #region buttons
    public Button submitButton;
    /// <summary>
    /// Local position saved by initButton, used to bring the button back after unbutton moves it
    /// away.
    /// </summary>
    public Vector3 buttonHomePos;
    /// <summary>
    /// Set by an accepted submit and cleared only through setSubmitted. While it is true, tiles
    /// placed in this room refuse to be dragged.
    /// </summary>
    private bool submitted = false;
    #endregion

    /// <summary>
    /// Start overwrites this from the Game object, so any Inspector value is replaced.
    /// </summary>
    public CardLibrary cLibrary;

    public abstract RoomLoc GetRoomLoc();
    public abstract string getMouseoverString();
    public abstract void findWOutcText();
    public abstract string Name();
    public abstract GameObject FindSubmitButton();

    #region accessor
    public bool cardIsInside()
    { return cardInside != null; }
    /// <summary>
    /// Where a tile should snap: the card's neutral slot if a card is inside, otherwise this room's
    /// x and y with z forced to 0.
    /// </summary>
    public Vector3 getCardInsideNeutWorldPos()
    {
        if (cardIsInside()) { return cardInside.getNeutSlotPos(); }
        return new Vector3(this.transform.position.x, this.transform.position.y, 0);
    }

    public bool isSubmitted()
    {
        return submitted;
    }
    public void setSubmitted(bool subm_)
    {
        submitted = subm_;
    }

    /// <summary>
    /// Checks only the tile references. SPONGENUN_AND_SQUIDBOT needs both tiles, and NEITHER,
    /// EITHER or any other value is logged and gives false.
    /// </summary>
    public bool hasClergySlot(ClergySlot clergySlot_)
    {
        if (clergySlot_ == ClergySlot.SPONGENUN)
        {
            if (spongeInside != null) { return true; }
            return false;
        } else if (clergySlot_ == ClergySlot.SQUIDBOT)
        {
            if (squidInside != null) { return true; }
            return false;
        } else if (clergySlot_ == ClergySlot.SPONGENUN_AND_SQUIDBOT)
        {
            if (spongeInside != null && squidInside != null) { return true; }
            return false;
        } else
        {
            Debug.Log("BUG: invalid ClergySlot " + clergySlot_);
            return false;
        }
    }

    void Update()
    {
        if (mouseIsOver)
        {
            // Puts the label's pivot half its width right of the pointer and half its height below
            // it, then 3 units right and up. For example, a 200×100 label with the pointer at
            // (500,300) goes to (603,253).
            Vector2 mousePos_ = new Vector2(Input.mousePosition.x + mouseOverText.GetComponent<RectTransform>().sizeDelta.x/2+3, Input.mousePosition.y - mouseOverText.GetComponent<RectTransform>().sizeDelta.y / 2+3);
            mouseOverText.transform.position = mousePos_;
        }

    }
    #endregion


    /// <summary>
    /// False when there is no card; otherwise the card reports whether it has an outcome for this
    /// room and slot.
    /// </summary>
    public bool CardInsideHasClergyNum(ClergySlot clergySlot_)
    {
        if (cardInside == null) { return false; }
        return cardInside.getCard().hasValidClergyOutcome(clergySlot_, this.GetRoomLoc());
    }

    public string getCardInsideTitle()
    {
        // Returns a fixed placeholder string instead of null when the room is empty.
        if (cardInside == null) { return "cardInside is NULL"; }
        return cardInside.getCard().title;
    }

    public ClergySlot tileToClergySlot()
    {
        // The four checks cover every pairing of the two tile states.
        if (isSpongeIn() && isSquidIn()) return ClergySlot.SPONGENUN_AND_SQUIDBOT;
        if (isSpongeIn() && !isSquidIn()) return ClergySlot.SPONGENUN;
        if (!isSpongeIn() && isSquidIn()) return ClergySlot.SQUIDBOT;
        if (!isSpongeIn() && !isSquidIn()) return ClergySlot.NEITHER;
        return ClergySlot.INVALID_CLERGYSLOT;
    }

    /// <summary>
    /// Empties all three slots, then sets up the submit button. initButton needs FindSubmitButton
    /// to return an object that has a Button component.
    /// </summary>
    void Start()
    {
        cardIn = false;
        cardInside = null;
        spongeIn = false;
        spongeInside = null;
        squidIn = false;
        squidInside = null;
        initButton();
        cLibrary = GameObject.Find("Game").GetComponent<CardLibrary>();
        UI_mouseOverText = GameObject.Find("MouseOverText").GetComponent<Text>();

        // A value set in the Inspector wins; only an empty string falls back to the subclass text.
        if (mouseOverString == "") mouseOverString = getMouseoverString();

        findWOutcText();
    }

    // one button per RoomViz, unbuttoned at first, but on the card when you drop one in
    #region Buttons
    void initButton()
    {
        // The home position is saved before unbutton moves the button away. Swapping these steps
        // would save the off-screen spot.
        GameObject submitButtonObj = FindSubmitButton();
        submitButton = submitButtonObj.GetComponent<Button>();
        submitButton.onClick.AddListener(onClickSubmitButton);
        buttonHomePos = submitButton.transform.localPosition;
        unbutton();
    }
    void unbutton()
    {
        // Hides the button by moving it far off-screen, so it stays active and keeps its listener.
        // This sets the world position, while rebutton restores the local one.
        submitButton.transform.position = new Vector3(-999999, -999999, 0);
    }
    void rebutton()
    {
        submitButton.transform.localPosition = buttonHomePos;
    }

    #endregion

    /// <summary>
    /// 
    /// </summary>
    /// <param name="_cardObj"> The card to enter the room. </param>
    /// <returns> returns true if card successfully enters the RoomViz </returns>
    public bool tryIntoRoom(GameObject _cardObj)
    {
        // One card per room: a second card is refused while cardIn is set. The dropped object must
        // carry a CardViz.
        if (cardIn == true) { return false; }
        // The card is accepted if any of its outcomes names this room, whatever the clergy.
        if (cardIsValid(_cardObj.GetComponent<CardViz>().getCard()))
        {
            cardIn = true;
            cardInside = _cardObj.GetComponent<CardViz>();
            // Gives the card a reference back to this room, then shows the submit button.
            _cardObj.GetComponent<CardViz>().setInsideRoomViz(this);
            rebutton();
            return true;
        }
        return false;
    }

    public bool tileIntoRoom(aTileDragDrop _tile)
    {
        // A tile can only join a card that is already in the room.
        if (cardIn == false) { return false; }
        // The first outcome for this room whose clergy equals the tile's slot, or is EITHER,
        // accepts the tile. For example, with FRONT_END/SPONGENUN_AND_SQUIDBOT and
        // FRONT_END/EITHER, a sponge skips the first and is taken by the second; with only the
        // first outcome it is refused. This method doesn't check whether the slot is already
        // filled.
        for (int i = 0; i < cardInside.getCard().outcomes.Count; i++)
        {
            if (cardInside.getCard().outcomes[i].Room == this.GetRoomLoc() && _tile.getClergyNum() == cardInside.getCard().outcomes[i].clergy)
            {
                if (_tile.getClergyNum() == ClergySlot.SPONGENUN)
                {
                    spongeIn = true;
                    // The cast follows the reported slot, so a tile that reports SPONGENUN must be
                    // a SpongeDragDrop (and SQUIDBOT a SquidDragDrop).
                    spongeInside = (SpongeDragDrop)_tile;
                }
                else if (_tile.getClergyNum() == ClergySlot.SQUIDBOT)
                {
                    squidIn = true;
                    squidInside = (SquidDragDrop)_tile;
                }
                return true;
            }
            else if (cardInside.getCard().outcomes[i].Room == this.GetRoomLoc() && ClergySlot.EITHER == cardInside.getCard().outcomes[i].clergy)
            {
                if (_tile.getClergyNum() == ClergySlot.SPONGENUN)
                {
                    spongeIn = true;
                    spongeInside = (SpongeDragDrop)_tile;
                }
                else if (_tile.getClergyNum() == ClergySlot.SQUIDBOT)
                {
                    squidIn = true;
                    squidInside = (SquidDragDrop)_tile;
                }
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// Sends any placed tiles home, empties every slot, hides the button and blanks the wrinkle
    /// text. The submitted flag is left unchanged.
    /// </summary>
    public void removeCard()
    {
        if (spongeIn)
        {
            spongeInside.returnHome();
            spongeInside = null;
            spongeIn = false;
        }
        if (squidIn)
        {
            squidInside.returnHome();
            squidInside = null;
            squidIn = false;
        }
        unbutton();
        wOutcText.text = "";
        cardIn = false;
        cardInside = null;
    }


    bool cardIsValid(Card _card)
    {
        for (int i = 0; i < _card.outcomes.Count; i++)
        {
            if (_card.outcomes[i].Room == this.GetRoomLoc()) { return true; }
        }
        return false;
    }

    void onClickSubmitButton()
    {
        // submitOutcome logs and returns null by itself when the room is empty, and the next line
        // then returns too.
        Outcome newOutcome = submitOutcome();
        if (!isCardInside()) { Debug.Log("BUG: button pressed, but !isCardInside()"); return; }

        // Only an outcome the library accepts is applied, marks the room submitted and hides the
        // button. A rejected outcome leaves the card and the button in place.
        if (cLibrary.canProcessOutcome(newOutcome))
        {
            cLibrary.processOutcome(newOutcome);
            submitted = true;
            // A popup outcome shows its text through the library and clears the card's own text.
            // Any other outcome shows on the card and lists its wrinkle changes in this room's
            // box.
            if(newOutcome.getIsPopup())
            {
                cLibrary.popupMode(newOutcome.outcomeText);
                cardInside.setOutcomeText("");
            } else
            {
                cardInside.hideSlots();
				cardInside.setOutcomeText(newOutcome.outcomeText);
                string outcString = "";

                for (int i = 0; i < newOutcome.wrinkleOutcomes.Length; i++)
                {
                    // BOOTING, DOWNLOADING, TIDES and EPILOGUE changes are left out of the list.
                    // Every other change becomes its enum name and value on one line, with a plus
                    // sign only when positive: 2 gives +2, -1 gives -1, and 0 gives 0.
                    if (newOutcome.wrinkleOutcomes[i].w != WrinkleNum.BOOTING && newOutcome.wrinkleOutcomes[i].w != WrinkleNum.DOWNLOADING && newOutcome.wrinkleOutcomes[i].w != WrinkleNum.TIDES && newOutcome.wrinkleOutcomes[i].w != WrinkleNum.EPILOGUE)
                    {
                        outcString += newOutcome.wrinkleOutcomes[i].w.ToString();
                        outcString += " ";
                        if (newOutcome.wrinkleOutcomes[i].val > 0)
                        {
                            outcString += "+";
                        }
                        outcString += newOutcome.wrinkleOutcomes[i].val.ToString();
                        outcString += "\n";
                    }
                }
                wOutcText.text = outcString;
            }
            unbutton();
        }
        // Placed tiles are deactivated after every press, whether or not the outcome was accepted,
        // and their slot references stay set.
        if (spongeIn)
        {
            spongeInside.gameObject.SetActive(false);
        }
        if (squidIn)
        {
            squidInside.gameObject.SetActive(false);
        }

        // Refreshes the library's wrinkle display after every press.
        cLibrary.printWrinklesToTextBox();
    }

    /// <summary>
    /// Picks the card's outcome for this room from the tiles present. Both tiles use
    /// SPONGENUN_AND_SQUIDBOT, no tiles use NEITHER, and a single tile tries EITHER before its own
    /// slot. For example, a sponge alone on a card with EITHER and SPONGENUN entries gets the
    /// EITHER one. A missing entry is logged and returns null, except for a lone squid, which
    /// returns an Outcome with INVALID_ROOMLOC and INVALID_CLERGYSLOT.
    /// </summary>
    public Outcome submitOutcome()
    {
        if (!cardIsInside())
        {
            Debug.Log("BUG: no card inside " + Name());
            return null;
        }
        
        if (isSpongeIn() && isSquidIn())
        {
            if (!cardInside.getCard().hasValidClergyOutcome(ClergySlot.SPONGENUN_AND_SQUIDBOT, GetRoomLoc())) { Debug.Log("BUG: no SPONGENUN_AND_SQUIDBOT outcome entry, but card sponge and squid are both inside " + Name()); return null; }
            return cardInside.getCard().getRoomClergyOutcome(ClergySlot.SPONGENUN_AND_SQUIDBOT, GetRoomLoc());
        }
        else if (!isSpongeIn() && !isSquidIn())
        {
            if (!cardInside.getCard().hasValidClergyOutcome(ClergySlot.NEITHER, GetRoomLoc())) { Debug.Log("BUG: invalid NEITHER outcome entry in card " + Name()); return null; }
            return cardInside.getCard().getRoomClergyOutcome(ClergySlot.NEITHER, GetRoomLoc());
        }
        else if (isSpongeIn() || isSquidIn())
        {
            if (cardInside.getCard().hasValidClergyOutcome(ClergySlot.EITHER, GetRoomLoc()))
                return cardInside.getCard().getRoomClergyOutcome(ClergySlot.EITHER, GetRoomLoc());
            else if (isSpongeIn())
            {
                if (!cardInside.getCard().hasValidClergyOutcome(ClergySlot.SPONGENUN, GetRoomLoc())) { Debug.Log("BUG: invalid SPONGENUN outcome entry in card " + Name()); return null; }
                return cardInside.getCard().getRoomClergyOutcome(ClergySlot.SPONGENUN, GetRoomLoc());
            }
            else if (isSquidIn())
            {
                if (!cardInside.getCard().hasValidClergyOutcome(ClergySlot.SQUIDBOT, GetRoomLoc())) { Debug.Log("BUG: invalid SQUIDBOT outcome entry in card " + Name()); return new Outcome(RoomLoc.INVALID_ROOMLOC, ClergySlot.INVALID_CLERGYSLOT, null, null, false); }
                return cardInside.getCard().getRoomClergyOutcome(ClergySlot.SQUIDBOT, GetRoomLoc());
            }
            else
            {
                Debug.Log("BUG: invalid (isSpongeIn() || isSquidIn()) logic" + cardInside.getCard().title);
                return new Outcome(RoomLoc.INVALID_ROOMLOC, ClergySlot.INVALID_CLERGYSLOT, null, null, false);
            }
        } else
        {
            Debug.Log("BUG: should not arrive at this line");
        }
        return null;
    }

    /// <summary>
    /// Each of these checks that a flag agrees with its reference. A mismatch is logged and counts
    /// as not inside.
    /// </summary>
    public bool isSquidIn() { if (!squidIn && squidInside != null) { Debug.Log("BUG: squidIn==false && squidInside!=null"); return false; } if (squidIn && squidInside == null) { Debug.Log("BUG: squidIn == true && squidInside == null"); return false; } return squidIn; }
    public bool isSpongeIn() { if (!spongeIn && spongeInside != null) { Debug.Log("BUG: spongeIn==false && spongeInside!=null"); return false; }  if (spongeIn && spongeInside == null) { Debug.Log("BUG: spongeIn == true && spongeInside == null"); return false; }return spongeIn;}
    private bool isCardInside() { if (!cardIn && cardInside!=null) { Debug.Log("BUG: cardIn==false && cardInside!=null"); return false; } if (cardIn && cardInside == null) { Debug.Log("BUG: cardIn == true && cardInside == null"); return false; } return cardIn; }
    /// <summary>
    /// Clear a slot without moving the tile; the tile drag code calls these on all three rooms.
    /// </summary>
    public void unsponge() { spongeIn = false; spongeInside = null;}
    public void unsquid() { squidIn = false; squidInside = null;}

    #region Mouseover


    /// <summary>
    /// Hovering sets the library's shared mouseoverRoom flag and the label text. Leaving clears the
    /// flag and stops the label following, but keeps the text.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        mouseIsOver = true;
        cLibrary.mouseoverRoom = true;
        UI_mouseOverText.text = mouseOverString;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        mouseIsOver = false;
        cLibrary.mouseoverRoom = false;
    }
    #endregion
}
