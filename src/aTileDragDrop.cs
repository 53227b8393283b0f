/*
 * Drag and drop shared by the clergy tiles, which go onto a card in one of three rooms. Start
 * finds the rooms by name. OnDrag moves the tile with the pointer and clears it from every room.
 * OnEndDrag finds the room under the pointer and either places the tile on that room's card
 * through tileIntoRoom or sends it home. A tile in a submitted room can't be dragged. Subclasses
 * supply the slot type, the home height, the offset used on two-tile cards and the check for the
 * other tile.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public abstract class aTileDragDrop : MonoBehaviour, IDragHandler, IPointerEnterHandler, IEndDragHandler, IPointerExitHandler
{
    public abstract int getHomePosY();
    /// <summary>
    /// Home x is the same for every tile; only y differs by subclass. Both values are local
    /// coordinates.
    /// </summary>
    public int getHomePosX()
    {
        return -1013;
    }
    public abstract float inDoubleCardPosYmod();
    /// <summary>
    /// Moves the tile far off-screen instead of deactivating it.
    /// </summary>
    public void hide()
    {
        this.transform.localPosition = new Vector3(-999999, -999999, 0);
    }

    /// <summary>
    /// Every frame, the tile shrinks to 100×100 while any room holds its slot type and grows back
    /// to 150×150 otherwise.
    /// </summary>
    void Update()
    {
        if (isInsideAnyRoom())
        {
            this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector3(100, 100, 0);
        } else
        {
            this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector3(150, 150, 0);
        }
    }

    public bool isInsideAnyRoom()
    {
        if (FrontEnd.GetComponent<RoomViz>().hasClergySlot(this.getClergyNum())) return true;
        if (BackEnd.GetComponent<RoomViz>().hasClergySlot(this.getClergyNum())) return true;
        if (Hardware.GetComponent<RoomViz>().hasClergySlot(this.getClergyNum())) return true;
        return false;
    }
    
    public void returnHome()
    {
        this.transform.localPosition = new Vector3(getHomePosX(), getHomePosY(), 0);
    }

    public RectTransform DropRectFE;
    public RectTransform DropRectBE;
    public RectTransform DropRectHW;

    public GameObject FrontEnd;
    public GameObject BackEnd;
    public GameObject Hardware;

    protected CardLibrary cLibrary;
    /// <summary>
    /// Needs scene objects named Frontend, Backend, Hardware and Game. Each room object serves as
    /// both the drop rectangle and the RoomViz holder, and these lookups replace any Inspector
    /// values.
    /// </summary>
    public void Start() //triggered automatically by Unity calling MonoBehavior.Start() function
    {
        DropRectFE = GameObject.Find("Frontend").GetComponent<RectTransform>();
        DropRectBE = GameObject.Find("Backend").GetComponent<RectTransform>();
        DropRectHW = GameObject.Find("Hardware").GetComponent<RectTransform>();
        FrontEnd = GameObject.Find("Frontend");
        BackEnd = GameObject.Find("Backend");
        Hardware = GameObject.Find("Hardware");
        cLibrary = GameObject.Find("Game").GetComponent<CardLibrary>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        // A tile placed in a submitted room stays frozen. The rooms are checked in front, back,
        // hardware order.
        if (FrontEnd.GetComponent<RoomViz>().hasClergySlot(getClergyNum()) && FrontEnd.GetComponent<RoomViz>().isSubmitted()) { return; }
        else if (BackEnd.GetComponent<RoomViz>().hasClergySlot(getClergyNum()) && BackEnd.GetComponent<RoomViz>().isSubmitted()) { return; }
        else if (Hardware.GetComponent<RoomViz>().hasClergySlot(getClergyNum()) && Hardware.GetComponent<RoomViz>().isSubmitted()) { return; }
        
        // Screen coordinates go straight into the world position. The tile's slot is then emptied
        // in every room on each drag event, so a tile being moved never counts as placed.
        this.transform.position = Input.mousePosition;
        removeTileFromAllRooms();
    }

    protected abstract void removeTileFromAllRooms();

    public RoomViz getRoomVizFromMousePos()
    { 
        // The first room, in front, back, hardware order, whose rectangle contains the pointer
        // wins. null means the drop missed all three rooms.
        if (RectTransformUtility.RectangleContainsScreenPoint(DropRectFE, Input.mousePosition))
        {
            return (FrontEnd.GetComponent<_FrontendViz>());
        }
        else if (RectTransformUtility.RectangleContainsScreenPoint(DropRectBE, Input.mousePosition))
        {
            return (BackEnd.GetComponent<BackendViz>());
        }
        else if (RectTransformUtility.RectangleContainsScreenPoint(DropRectHW, Input.mousePosition))
        {
            return (Hardware.GetComponent<HardwareViz>());
        }
        return null;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The same freeze as in OnDrag: a tile in a submitted room ignores the drop.
        if (FrontEnd.GetComponent<RoomViz>().hasClergySlot(getClergyNum()) && FrontEnd.GetComponent<RoomViz>().isSubmitted()) { return; }
        else if (BackEnd.GetComponent<RoomViz>().hasClergySlot(getClergyNum()) && BackEnd.GetComponent<RoomViz>().isSubmitted()) { return; }
        else if (Hardware.GetComponent<RoomViz>().hasClergySlot(getClergyNum()) && Hardware.GetComponent<RoomViz>().isSubmitted()) { return; }

        RoomViz hoverRoom = getRoomVizFromMousePos();
        // Dropping outside every room sends the tile home.
        if (hoverRoom == null) { returnHome(); return; }

        // A card with a two-tile outcome here also needs an EITHER entry, because tileIntoRoom
        // only accepts a tile by its own slot or by EITHER. This branch skips the other-tile check
        // so both tiles can join. The offset keeps them apart: +53 for the sponge and -53 for the
        // squid.
        if (hoverRoom.CardInsideHasClergyNum(ClergySlot.SPONGENUN_AND_SQUIDBOT))
        {
            if (!hoverRoom.CardInsideHasClergyNum(ClergySlot.EITHER))
            {
                Debug.Log("CARD BUG: " + hoverRoom.getCardInsideTitle() + " has SPONGENUN_AND_SQUIDBOT outcome but no EITHER outcome for room " + hoverRoom.Name());
                return;
            } else
            {
                if (hoverRoom.tileIntoRoom(this))
                {
                    this.transform.position = new Vector3(hoverRoom.getCardInsideNeutWorldPos().x, hoverRoom.getCardInsideNeutWorldPos().y + inDoubleCardPosYmod(), 0);
                }
                else
                {
                    Debug.Log("BUG: tileIntoRoom() failed");
                }
            }

        }
        else if (isOtherTileIn(hoverRoom))
        {
            // On a card without a two-tile outcome, a room already holding the other tile refuses
            // this one.
            returnHome(); return;
        }
        else if (hoverRoom.CardInsideHasClergyNum(ClergySlot.EITHER))
        {
            // An EITHER entry or a matching single-slot entry places the tile exactly on the
            // card's slot.
            if (hoverRoom.tileIntoRoom(this))
            {
                this.transform.position = hoverRoom.getCardInsideNeutWorldPos();
            } else
            {
                Debug.Log("BUG: tileIntoRoom() failed");
            }
        }
        else if (hoverRoom.CardInsideHasClergyNum(this.getClergyNum()))
        {
            if (hoverRoom.tileIntoRoom(this))
            {
                this.transform.position = hoverRoom.getCardInsideNeutWorldPos();
            }
            else
            {
                Debug.Log("BUG: tileIntoRoom() failed");
            }
        }
        else
        {
            // Also covers a room with no card, since CardInsideHasClergyNum is false then.
            returnHome();
        }
    }

    /// <summary>
    /// Each subclass answers this by checking the room for the opposite tile.
    /// </summary>
    public abstract bool isOtherTileIn(RoomViz room_);

    public abstract void OnPointerEnter(PointerEventData eventData);
    public abstract void OnPointerExit(PointerEventData eventData);
    public abstract ClergySlot getClergyNum();
    public abstract string mouseOverString();
}
