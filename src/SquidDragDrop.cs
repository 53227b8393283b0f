/*
 * Clergy tile for the squid slot. It reports SQUIDBOT and returns home at y 323. On a card with a
 * two-tile outcome it sits 53 units below the card's slot, opposite the sponge. A room that
 * already holds the sponge refuses it, and each drag clears it from every room's squid slot.
 * Hovering sets the library's squid flag and shows its description.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SquidDragDrop : aTileDragDrop
{
    public override ClergySlot getClergyNum()
    {
        return ClergySlot.SQUIDBOT;
    }
    public override float inDoubleCardPosYmod()
    {
        return -53;
    }
    public override string mouseOverString()
    {
        return ("ABBESS AM3L1A\nThe Mach-3 Model increases PIETY. She might be obsolete, but she knows her code.\n\n*Drag the clergy into brackets on Dogmatic Disks in the temple.*");
    }
    public override int getHomePosY()
    {
        return (323);
    }
    protected override void removeTileFromAllRooms()
    {
        FrontEnd.GetComponent<RoomViz>().unsquid();
        BackEnd.GetComponent<RoomViz>().unsquid();
        Hardware.GetComponent<RoomViz>().unsquid();
    }

    public override bool isOtherTileIn(RoomViz room_)
    {
        return room_.isSpongeIn();
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        cLibrary.mouseoverSquid = true; 
        cLibrary.mouseText.GetComponentInChildren<Text>().text = mouseOverString();
    }
    public override void OnPointerExit(PointerEventData eventData)
    {
        cLibrary.mouseoverSquid = false;
    }
}
