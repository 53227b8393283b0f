/*
 * Gives the shared RoomViz behaviour its HARDWARE specifics: the named scene objects for its
 * outcome text and submit button, its RoomLoc, display name and hover text.
 */
using UnityEngine;
using UnityEngine.UI;

//handle everything hardware

public class HardwareViz : RoomViz
{
	//==
	public override void findWOutcText()
	{
		wOutcText = GameObject.Find("wOutcomesHW").GetComponent<Text>();
		// Starts the outcome text empty as soon as it is found.
		wOutcText.text = "";
	}

	//==
	public override string getMouseoverString()
	{
		return "HARDWARE\nInfrastructure, architecture, equipment.\n\n*Drag a Dogmatic Disk into the HARDWARE and press Submit to activate.*";
	}

	//==
	public override RoomLoc GetRoomLoc()
	{
		return RoomLoc.HARDWARE;
	}

	//==
	public override GameObject FindSubmitButton()
	{
		return GameObject.Find("HW_SubmitButton").gameObject;
	}

	//==
	public override string Name()
	{
		return "HARDWARE";
	}
}
