/*
 * Drives one Dogmatic Disk as a draggable UI element. LoadCard stores the Card and picks a panel
 * sprite, either from the card's title or from the rooms where it has a usable outcome. While the
 * disk is dragged, unroom detaches it from any room that is not yet submitted and the disk follows
 * the mouse. On release, checkEndDrag tests the FRONTEND, BACKEND and HARDWARE rectangles in that
 * order. When a room's tryIntoRoom accepts the disk, it snaps onto that room, swaps its sprite and
 * lays out the clergy slots; otherwise it goes back to the hand. Once its room reports
 * isSubmitted, the disk can no longer move, and hovering writes to a shared mouse-over text and
 * sets a flag on the CardLibrary.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI ;
using TMPro;

public class CardViz : MonoBehaviour, IDragHandler, IPointerEnterHandler, IPointerExitHandler, IEndDragHandler
{
	public int						handIdx; //position in hand where this disk is
	
	/// <summary>
	/// Set only by LoadCard. Start reaches setCardSprite through unroom, and that reads card.title,
	/// so LoadCard has to run before Start.
	/// </summary>
	Card							card;

	public CardVizProperties		vizProps;

	/// <summary>
	/// The three drop rectangles are overwritten in Start by lookups of the scene objects Frontend,
	/// Backend and Hardware.
	/// </summary>
	public RectTransform			DropRectFE;
	public RectTransform			DropRectBE;
	public RectTransform			DropRectHW;

	public GameObject				FrontEnd;	
	public GameObject				BackEnd;	
	public GameObject				Hardware;
	public GameObject				neutSlotPos;

	public Image					img;		//the card's image...?
	public Text						titleTxt;
	public Text						roomTitleText;

	/// <summary>
	/// Size the disk had at Start. Dropping into a room resizes the disk to the room's rectangle,
	/// so dragging and returnToHand restore this size.
	/// </summary>
	Vector2							homeRect;

	public RectTransform 			spongeSlot;
	public RectTransform 			squidSlot;
	public RectTransform 			neutSlot;

	/// <summary>
	/// Room the disk currently sits in, or null while it is in the hand; set from outside through
	/// setInsideRoomViz.
	/// </summary>
	RoomViz							insideRoomViz; //null by default :)

	public Text						outcText; //outcome text shown when card is interacting with a room
	

	/// <summary>
	/// setCardSprite picks one of these suit sprites from the combination of rooms with usable
	/// outcomes. OnPointerEnter also compares the current sprite with brineSprite, godSprite and
	/// finalSprite to choose the instruction text.
	/// </summary>
	public Sprite					FE;						//panel suits
	public Sprite					BE;						//.
	public Sprite					HW;						//.

	public Sprite					FE_BE;					//panel suits
	public Sprite					FE_HW;					//.
	public Sprite					BE_HW;					//.

	public Sprite					FE_BE_HW;				//panel suits
	public Sprite					brineSprite;			//.
	public Sprite					godSprite;				//.
	public Sprite					finalSprite;			//.

	public Sprite					tempSpt;

	/// <summary>
	/// Room panel sprite shown on the disk after it is dropped into that room, while the disk's own
	/// sprite moves into insert.
	/// </summary>
	public Sprite					FrontEndSpt;			//.
	public Sprite					BackEndSpt;				//.
	public Sprite					HardwareSpt;			//.

	/// <summary>
	/// Shows the disk's previous sprite while it sits in a room; hidden by hideInsert.
	/// </summary>
	public Image					insert;

	public CardLibrary				cLibrary;

	public Text						UI_mouseOverText;

	//======
	string brineCardInstruction = "\n\n*Drag this Dogmatic Disk anywhere in the temple to activate. But watch out! Too much pickling isn't good for the system!*";
	string godCardInstruction = "\n\n*O Holy One, you may drag this Dogmatic Disk wherever you please.*";
	string finalInstruction = "\n\n*This Dogmatic Disk will end the game, O Holy One.*";
	//================================
	//return card:
	public Card	getCard()
	{
		return card;
	}

	public string title()
	{
		return card.title;
	}

	public Vector3 getNeutSlotPos()
	{
		// Returns the slot anchor's world position with z forced to 0, the same flattening used
		// when the slots are placed.
		return new Vector3(neutSlotPos.transform.position.x, neutSlotPos.transform.position.y, 0);
	}

	public void setInsideRoomViz(RoomViz _roomViz)
	{
		insideRoomViz = _roomViz;
	}

	//switch to proper room image:
	public void switchToRoomCard()
	{
		// Does nothing while the disk is in the hand; otherwise copies the room's own sprite onto
		// the disk.
		if ( insideRoomViz == null )
		{
			return;
		}

		this.GetComponent<Image>().sprite = insideRoomViz.GetComponent<Image>().sprite;
	}

	//==
	public string getMouseOverString()
	{
		// Three outcomes: the hand description when the disk is not in a room, the GLUB text while
		// its room is not yet submitted, and an empty string once the room is submitted.
		if (insideRoomViz == null)
		{
			return getCard().getHandDescription();
		}
		else
		{
			//glub!
			if (insideRoomViz.isSubmitted() == false)
			{
				return "*GLUB* *GLUB*\n\n"+this.getCard().title+" is in the "+insideRoomViz.Name()+".";
			}
		}

		return "";
	}

	//==
	public void OnPointerEnter(PointerEventData eventData)
	{
		// Kept true until OnPointerExit, so CardLibrary can tell a disk is under the pointer.
		cLibrary.mouseoverCard = true;

		// Unity's bool conversion makes this true both for null and for a destroyed room object.
		if ( ! insideRoomViz )
		{
			// Sprite and title are checked together because both Brine and Pickled carry
			// brineSprite. A Pickled disk therefore gets the god instruction, and only Brine gets
			// the brine warning.
			if (this.GetComponent<Image>().sprite == brineSprite && this.card.title == "Brine")
			{
				UI_mouseOverText.text = this.card.getHandDescription() + brineCardInstruction;
			}
			else if (this.GetComponent<Image>().sprite == brineSprite && this.card.title == "Pickled")
			{
				UI_mouseOverText.text = this.card.getHandDescription() + godCardInstruction;
			}
			else if (this.GetComponent<Image>().sprite == godSprite)
			{
				UI_mouseOverText.text = this.card.getHandDescription() + godCardInstruction;
			}
			else if (this.GetComponent<Image>().sprite == finalSprite)
			{
				UI_mouseOverText.text = this.card.getHandDescription() + finalInstruction;
			}
			else
			{
				UI_mouseOverText.text = this.card.getHandDescription() + "\n\n*Drag this Dogmatic Disk to an area in the temple with a matching color to activate.*";
			}
		}
		else
		{
			//glub!
			if (insideRoomViz.isSubmitted() == false)
			{
				// Same text as getMouseOverString for an unsubmitted room; a submitted room blanks
				// the text instead.
				UI_mouseOverText.text = "*GLUB* *GLUB*\n\n"+this.getCard().title+" is in the "+insideRoomViz.Name()+".";
			}
			else
			{
				UI_mouseOverText.text = "";
			}
		}
	}

	//==
	public void OnPointerExit(PointerEventData eventData)
	{
		cLibrary.mouseoverCard = false;
		// Leaving any disk always blanks the shared text, even text written by another disk.
		UI_mouseOverText.text = "";
	}

	//==
    void Start()
    {
	    // The slot children are found by name under this disk.
	    spongeSlot = this.transform.Find("SpongeSlot").GetComponent<RectTransform>();
	    if (spongeSlot == null)
	    {
		    Debug.Log("spongeSlot is null!!!");
	    }

	    squidSlot = this.transform.Find("SquidSlot").GetComponent<RectTransform>();
	    if (squidSlot == null)
	    {
		    Debug.Log("squidSlot is null!!!");
	    }

	    neutSlot = this.transform.Find("NeutSlot").GetComponent<RectTransform>();
	    if (neutSlot == null)
	    {
		    Debug.Log("neutSlot is null!!!");
	    }

		// Moves the slot markers and outcome text off screen before anything is shown.
		unslot(); //hide UI slot things by moving them off screen

		// Clearing the room first stops unroom from calling removeCard on a room that never held
		// this disk.
		insideRoomViz = null;
		unroom();

	    // Captured before any drop can resize the disk.
	    homeRect = new Vector2(this.GetComponent<RectTransform>().sizeDelta.x, this.GetComponent<RectTransform>().sizeDelta.y);

	    //== find panel dropzones
	    DropRectFE		= GameObject.Find("Frontend").GetComponent<RectTransform>();
	    // Each drop rectangle comes from the same named object as its room GameObject, so the area
	    // tested is the room's own RectTransform.
	    DropRectBE 		= GameObject.Find("Backend").GetComponent<RectTransform>();
	    DropRectHW 		= GameObject.Find("Hardware").GetComponent<RectTransform>();

	    FrontEnd		= GameObject.Find("Frontend");
	    BackEnd 		= GameObject.Find("Backend");
	    Hardware 		= GameObject.Find("Hardware");

	    //== find CardLibrary (singleton universe)
	    cLibrary = GameObject.Find("Game").GetComponent<CardLibrary>();

		// One shared text object that every disk's hover and drop handlers overwrite.
		UI_mouseOverText = GameObject.Find("MouseOverText").GetComponent<UnityEngine.UI.Text>();
    }

    //set outcome text for card if it's active in a room during submit phase:
    public void setOutcomeText(string txt_)
    {
    	// Only the text changes; reslot and unslot decide whether outcText is on screen.
    	outcText.text = txt_;
    }

	public void clearOutcomeText()
	{
		outcText.text = "";
	}

    //unroom card:
    void unroom()
    {
		//record previous state as null, if not already:
    	if (insideRoomViz != null)
    	{
    		// Lets the room drop its record of this disk before the reference is cleared.
    		insideRoomViz.removeCard(); //remove card from room state if needed
    	}

		//override null value here:
    	insideRoomViz = null;

    	// Order matters: the slots and outcome text are hidden first, then setCardSprite replaces
    	// the room panel sprite set by handleRoomSlots with the disk's hand sprite.
    	unslot(); //hide slot shit

		clearOutcomeText();
		setCardSprite();
    }

    //==
    void Update()
    {
        if ( Input.GetMouseButtonUp(0)  )
		{
			
		}
    }

	//==
	public void OnDrag(PointerEventData eventData)
	{
		//set card as last component in the Canvas list:
		this.transform.parent.SetAsLastSibling();

		//only allow to slide around if card is NOT submitted:
		if (
			( insideRoomViz == null) ||
			( insideRoomViz.isSubmitted() == false )	
		)
		{
			//unhide this card if it's waiting in limbo
			unroom();

			// OnDrag fires on every pointer move, so unroom runs repeatedly, but after the first
			// call insideRoomViz is null and removeCard is called at most once per drag. The
			// position comes straight from the mouse's screen coordinates.
			this.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
			// Undoes the room-sized rectangle from the last drop.
			this.GetComponent<RectTransform>().sizeDelta = new Vector2(homeRect.x, homeRect.y);

			unslot(); //hide the submit slots thing instead... :)
		}
	}

	//==
	public void OnEndDrag(PointerEventData eventData)
	{
		// Dropping is decided only on release, never during the drag.
		checkEndDrag();
	}

	//==
	void checkEndDrag()
	{
		if (insideRoomViz != null)
		{
			if (insideRoomViz.isSubmitted() == true)
			{
				// A disk in a submitted room stays put, and this early return also leaves the
				// mouse-over text unchanged.
				return; //don't allow card to drop elsewhere!
			}
		}

       	// The && short-circuits, so tryIntoRoom runs only when the mouse is inside that rectangle.
       	// If a room refuses, the next rectangle is tried, and the final else returns the disk to
       	// the hand. Where rectangles overlap, FRONTEND wins, then BACKEND.
       	if (RectTransformUtility.RectangleContainsScreenPoint(DropRectFE, Input.mousePosition) && FrontEnd.GetComponent<_FrontendViz>().tryIntoRoom(this.gameObject)) 
       	{
	    	// Snaps the disk onto the room, matching its position and size.
	    	this.transform.position          	 	= DropRectFE.position; 
	    	this.GetComponent<RectTransform>().sizeDelta = DropRectFE.sizeDelta;
	    	handleRoomSlots(RoomLoc.FRONT_END);
	    	roomTitleText.gameObject.SetActive(true);
	    	roomTitleText.text = "-->FRONTEND";
       	} 
       	else if (RectTransformUtility.RectangleContainsScreenPoint(DropRectBE, Input.mousePosition) && BackEnd.GetComponent<BackendViz>().tryIntoRoom(this.gameObject)) 
       	{
	    	this.transform.position          	 	= DropRectBE.position; 
	    	this.GetComponent<RectTransform>().sizeDelta = DropRectBE.sizeDelta;
	    	handleRoomSlots(RoomLoc.BACK_END);
	    	roomTitleText.gameObject.SetActive(true);
	    	roomTitleText.text = "-->BACKEND";
       	} 
       	else if (RectTransformUtility.RectangleContainsScreenPoint(DropRectHW, Input.mousePosition) && Hardware.GetComponent<HardwareViz>().tryIntoRoom(this.gameObject)) 
       	{
	    	this.transform.position          	 	= DropRectHW.position; 
	    	this.GetComponent<RectTransform>().sizeDelta = DropRectHW.sizeDelta;

	    	handleRoomSlots(RoomLoc.HARDWARE);
	    	roomTitleText.gameObject.SetActive(true);
	    	roomTitleText.text = "-->HARDWARE";
       	} 
       	else 
       	{
            returnToHand();
        }

        // The pointer is still over the disk, so the text is refreshed. For a disk just placed in
        // an unsubmitted room this gives the GLUB line.
        UI_mouseOverText.text = getMouseOverString();
	}

	public void returnToHand()
	{
		// A zero local position puts the disk back at its parent's origin.
		this.transform.localPosition = new Vector3 (0, 0, 0);
		this.GetComponent<RectTransform>().sizeDelta = new Vector2(homeRect.x, homeRect.y);	
		
		// Also restores the hand sprite and hides the slots through unroom.
		unroom(); //unroom card
	}

	void handleRoomSlots(RoomLoc roomNum_)
	{
		//< FrontEnd cards >
		if ( roomNum_ == RoomLoc.FRONT_END ) 
	    {
	    	// The current hand sprite is kept in insert before the room panel sprite replaces it.
	    	// unroom later calls setCardSprite to rebuild the hand sprite.
	    	this.insert.gameObject.SetActive(true);
	    	this.insert.sprite = this.GetComponent<Image>().sprite;
	    	this.GetComponent<Image>().sprite = FrontEndSpt;
	    } 
	    else if ( roomNum_ == RoomLoc.BACK_END ) 
	    {
	    	this.insert.gameObject.SetActive(true);
	    	this.insert.sprite = this.GetComponent<Image>().sprite;
	    	this.GetComponent<Image>().sprite = BackEndSpt;
	    } 
	    else if ( roomNum_ == RoomLoc.HARDWARE ) 
	    {
	    	this.insert.gameObject.SetActive(true);
	    	this.insert.sprite = this.GetComponent<Image>().sprite;
	    	this.GetComponent<Image>().sprite = HardwareSpt;
	    } 
	    else
	    {
	    	// An unknown room still falls through to reslot, which checks outcomes for that value.
	    	Debug.Log("INVALID roomNum value " + roomNum_);
	    }

	    //reslot btwn Sponge/Squid/Neut:
	    reslot(roomNum_);
	}


	//==
	public void hideInsert()
	{
		this.insert.gameObject.SetActive(false);
	}
    //==
	public void hideSlots()
	{
		// Hides the title text as well as the slots, unlike unslot, and leaves the outcome text
		// where it is.
		roomTitleText.gameObject.SetActive(false);
		neutSlotPos.SetActive(false);
		hideInsert();

		this.titleTxt.gameObject.SetActive(false);
		// Parking at -999999 keeps the slot objects active but off screen.
		this.spongeSlot.position        = new Vector3(-999999, -999999, 0);
		this.squidSlot.position 		= new Vector3(-999999, -999999, 0);
		this.neutSlot.position 		  	= new Vector3(-999999, -999999, 0);
	}

    //hide instead :)
    void unslot()
    {
		roomTitleText.gameObject.SetActive(false);
		neutSlotPos.SetActive(false);
		// The title stays visible while the disk is in the hand.
		this.titleTxt.gameObject.SetActive(true);
		hideInsert();
		this.spongeSlot.position        = new Vector3(-999999, -999999, 0);
		this.squidSlot.position 		= new Vector3(-999999, -999999, 0);
		this.neutSlot.position 		  	= new Vector3(-999999, -999999, 0);
		// Moved by local position, unlike the slots, which are moved by world position.
		this.outcText.GetComponent<RectTransform>().transform.localPosition = new Vector3(-999999, -999999, 0); //hide outc text
    }

    //position sponge/squid/neut slot thing:
    void reslot(RoomLoc roomNum_)
    {
    	//SpongeNSquid:
    	if ( card.hasValidClergyOutcome(ClergySlot.SPONGENUN_AND_SQUIDBOT, roomNum_) ) 
    	{
    		// A card with a combined Spongenun-and-Squidbot outcome for this room gets both slots
    		// and no neutral slot.
    		slotSponge();
    		slotSquid();
    	} 

    	//Just Sponge (also do the neutral slot thing):
    	else if 
    	(
    		card.hasValidClergyOutcome(ClergySlot.SPONGENUN, roomNum_)    	||
    		card.hasValidClergyOutcome(ClergySlot.SQUIDBOT, roomNum_)     	||
    		card.hasValidClergyOutcome(ClergySlot.EITHER, roomNum_)
    	)
    	{
    		// A single-clergy or either-clergy outcome gets one neutral slot. For example, a card
    		// whose only outcome here is SPONGENUN gets the neutral slot, not the sponge one.
    		reslotNeut();
    	}

		// The outcome text is brought back at (0, -16) local even when no slot matched.
		this.outcText.GetComponent<RectTransform>().transform.localPosition = new Vector3(0, -16, 0); //show outc text
    }

    void slotSponge()
    {
    	// Places the sponge slot above the anchor by half its own height plus 3; a 40-unit-tall
    	// slot lands 23 units above.
    	this.spongeSlot.position        = new Vector3
    	(
    		this.neutSlotPos.transform.position.x, 
    		this.neutSlotPos.transform.position.y + this.spongeSlot.GetComponent<RectTransform>().sizeDelta.y/2.0f + 3,
    		0
		);
    }

    void slotSquid()
    {
    	// Mirror of slotSponge: below the anchor by half its height plus 3.
    	this.squidSlot.position        = new Vector3
    	(
    		this.neutSlotPos.transform.position.x, 
    		this.neutSlotPos.transform.position.y - this.squidSlot.GetComponent<RectTransform>().sizeDelta.y/2.0f - 3,
    		0
		);
    }

    void reslotNeut()
    {
		// Reactivated here; unslot and hideSlots deactivate it.
		this.neutSlotPos.SetActive(true);

    	this.neutSlot.position        = new Vector3
    	(
    		this.neutSlotPos.transform.position.x, 
    		this.neutSlotPos.transform.position.y,
    		0
		);
    }

    //takes Card class from DesignCards.cs and loads it up as a real card in unity:
    public void LoadCard(Card c_)
    {
    	// A null card is logged and ignored, so any previous card stays loaded.
    	if (c_ == null)
    	{
    		Debug.Log("ERROR: param 'c_' == null");
    		return;
    	}

    	card = c_;

    	// The title is written through vizProps, not titleTxt.
    	vizProps.title.text = card.title;

    	//also set skin:
    	setCardSprite();
    }

    //set card sprite based on what rooms card is valid in:
    public void setCardSprite()
    {
    	//if brine card:
    	if ( this.card.title == "Brine" || card.title == "Pickled" )
    	{
    		// Title checks run before the outcome scan, so these titles never get a room-based
    		// sprite.
    		this.GetComponent<Image>().sprite = brineSprite;
    		return;
    	}

    	if (this.card.title == "Stocks" 	||
    		this.card.title == "Tides" 		||
    		this.card.title == "Ecstasy" 	|| 
    		this.card.title == "Splendor"  	||
    		this.card.title == "Seduction" 	||
    		this.card.title == "Star" 		||
    		this.card.title == "Unity" 		||
    		this.card.title == "Anomaly" 	||
    		this.card.title == "Spell"		||
    		this.card.title == "Jelly"		||
    		this.card.title == "Board"		||
    		this.card.title == "Mass"		||
    		this.card.title == "Tabernacle"	||
    		this.card.title == "Soft-Shell"	||
    		this.card.title == "Abalone"
    	)
    	{
    		// Any of these titles gets godSprite, whatever its outcomes.
    		this.GetComponent<Image>().sprite = godSprite;
    		return;
    	}

    	if (this.card.title == "VR" 	||
    		this.card.title == "ADMIN" 	||
    		this.card.title == "CEO" 	|| 
    		this.card.title == "DJIA"  	||
    		this.card.title == "404"
    	)
    	{
    		// Any of these titles gets finalSprite, whatever its outcomes.
    		this.GetComponent<Image>().sprite = finalSprite;
    		return;
    	}

		//bool for outcomes:
		bool containsFE = false;
		// Each flag is set when at least one outcome for that room has usable text.
		bool containsBE = false;
		bool containsHW = false;
		

		//check card outcomes to see what rooms render properly:
		for (int i=0; i < card.outcomes.Count; i++)
		{
			// Outcomes whose text is the incompatible-slot brine message do not count. A card with
			// a normal FRONTEND outcome and only that message for BACKEND gets the FE sprite.
			if (card.outcomes[i].Room == RoomLoc.FRONT_END) 
			{
				if (card.outcomes[i].outcomeText != "SYSTEMATIC SIN: DISK NOT COMPATIBLE WITH SLOT. BRINE IS NOW INCREASING.")
				{
					containsFE = true;
				}
			} 
			else if (card.outcomes[i].Room == RoomLoc.BACK_END) 
			{
				if (card.outcomes[i].outcomeText != "SYSTEMATIC SIN: DISK NOT COMPATIBLE WITH SLOT. BRINE IS NOW INCREASING.")
				{
					containsBE = true;
				}
			} 
			else if (card.outcomes[i].Room == RoomLoc.HARDWARE) 
			{
				if (card.outcomes[i].outcomeText != "SYSTEMATIC SIN: DISK NOT COMPATIBLE WITH SLOT. BRINE IS NOW INCREASING.")
				{
					containsHW = true;
				}
			}
		}

		//now hardcode and die mwahahaha
		if (containsFE == true) 
		{
			// The three flags choose one of seven sprites. For example, FE and HW true with BE
			// false gives FE_HW.
			if (containsBE == true) 
			{
				if (containsHW == true) 
				{
					this.GetComponent<Image>().sprite = FE_BE_HW;
				}
				else
				{
					this.GetComponent<Image>().sprite = FE_BE;
				}
			}
			else
			{
				if (containsHW == true) 
				{
					this.GetComponent<Image>().sprite = FE_HW;
				}
				else
				{
					this.GetComponent<Image>().sprite = FE;
				}
			}
		}
		else // =NOT= containsFE
		{
			if (containsBE == true) 
			{
				if (containsHW == true) 
				{
					this.GetComponent<Image>().sprite = BE_HW;
				}
				else
				{
					this.GetComponent<Image>().sprite = BE;
				}
			}
			else
			{
				if (containsHW == true) 
				{
					this.GetComponent<Image>().sprite = HW;
				}
				else //err...
				{
					// With no usable room, the disk keeps whatever sprite it already had.
					Debug.Log("BUG in card " + this.card.title + ": no valid room outcome");
				}
			}
		}

    }
}
