/*
 * Clergy tile for the sponge slot. It reports SPONGENUN and returns home at y 512. On a card with
 * a two-tile outcome it sits 53 units above the card's slot. A room that already holds the squid
 * refuses it, and each drag clears it from every room's sponge slot. Hovering sets the library's
 * sponge flag and shows its description.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SpongeDragDrop : aTileDragDrop
{
    public override ClergySlot getClergyNum()
    {
        return ClergySlot.SPONGENUN;
    }
    public override float inDoubleCardPosYmod()
    {
        return 53;
    }
    public override string mouseOverString()
    {
        return ("NANETTE\nThe NanoNun® increases POWER. She excels at public speaking and insider trading.\n\n*Drag the clergy into brackets on Dogmatic Disks in the temple.*");
    }

    public override int getHomePosY()
    {
        return 512;
    }

    protected override void removeTileFromAllRooms()
    {
        FrontEnd.GetComponent<RoomViz>().unsponge();
        BackEnd.GetComponent<RoomViz>().unsponge();
        Hardware.GetComponent<RoomViz>().unsponge();
    }

    public override bool isOtherTileIn(RoomViz room_)
    {
        return room_.isSquidIn();
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        cLibrary.mouseoverSponge = true;
        cLibrary.mouseText.GetComponentInChildren<Text>().text = mouseOverString();
    }
    public override void OnPointerExit(PointerEventData eventData)
    {
        cLibrary.mouseoverSponge = false;
    }
}
