/*
 * Gives the shared RoomViz behaviour its BACKEND specifics: the named scene objects for its
 * outcome text and submit button, its RoomLoc, display name and hover text.
 */
using UnityEngine;
using UnityEngine.UI;

//handle everything backend

public class BackendViz : RoomViz
{
	//==
	public override void findWOutcText()
	{
		wOutcText = GameObject.Find("wOutcomesBE").GetComponent<Text>();
		// Starts the outcome text empty as soon as it is found.
		wOutcText.text = "";
	}

	//==
	public override string getMouseoverString()
	{
		return "BACKEND\nPrivate analytics and religious mysteries.\n\n*Drag a Dogmatic Disk into the BACKEND and press Submit to activate.*";
	}

	//==
	public override RoomLoc GetRoomLoc()
	{
		return RoomLoc.BACK_END;
	}

	//==
	public override GameObject FindSubmitButton()
	{
		return GameObject.Find("BE_SubmitButton").gameObject;
	}

	//==
	public override string Name()
	{
		return "BACKEND";
	}
}
