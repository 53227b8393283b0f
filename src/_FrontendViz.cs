/*
 * Front-end room. It ties the shared room logic to RoomLoc.FRONT_END and to scene objects found by
 * name: wOutcomesFE for the wrinkle text, which is blanked on lookup, and FE_SubmitButton for
 * submitting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _FrontendViz : RoomViz {

    public override void findWOutcText()
    {
        wOutcText = GameObject.Find("wOutcomesFE").GetComponent<Text>();
        wOutcText.text = "";
    }

    public override string getMouseoverString()
    {
        return ("FRONTEND\nCeremonies and \nPR with the congregation.\n\n*Drag a Dogmatic Disk into the FRONTEND and press Submit to activate.*");
    }

    public override RoomLoc GetRoomLoc()
    {
        return (RoomLoc.FRONT_END);
    }

    public override GameObject FindSubmitButton()
    {
        return (GameObject.Find("FE_SubmitButton").gameObject);
    }
    public override string Name()
    {
        return "FRONTEND";
    }
}
