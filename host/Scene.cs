// The host's part: builds in code the scene the engine would load (../shared/scene.md), with
// blank named placeholder sprites. No game logic here: the scripts in src/ do the game's work.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build creates every object and wires the fields of CardLibrary, the rooms, the hand and the
/// overlays to them. The helpers only create, position and decorate objects.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The parent is set before localPosition, so x and y are offsets from the parent. For example,
    /// Frontend at x -550 under a canvas at width/2 ends up at width/2 - 550. w and h default to 0,
    /// giving a zero-size rect.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y, float w = 0, float h = 0)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        o.transform.sizeDelta = new Vector2(w, h);
        return o;
    }

    static Text MakeText(string name, GameObject parent, float x, float y, string text = "")
    {
        // Text objects are made with zero size; only WrinkleText is given a size afterwards.
        Text t = Make(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image MakeImage(GameObject o, string sprite = null)
    {
        Image i = o.AddComponent<Image>();
        // With no name, Image.sprite is left unset; with a name, it gets a blank Sprite carrying
        // that name.
        if (sprite != null) i.sprite = new Sprite(sprite);
        return i;
    }

    static Button MakeButton(string name, GameObject parent, float x, float y, string text)
    {
        // The Button and its caption Text share one object, so the Text is the button's label.
        return MakeText(name, parent, x, y, text).gameObject.AddComponent<Button>();
    }

    static void MakeRoom<T>(string name, float x, string code, GameObject canvas) where T : RoomViz, new()
    {
        // Each room is 450 by 350 at y 250. Its outcome text and submit button are named from the
        // code, so "FE" gives "wOutcomesFE" and "FE_SubmitButton".
        GameObject room = Make(name, canvas, x, 250, 450, 350);
        MakeImage(room, name);
        room.AddComponent<T>();
        MakeText("wOutcomes" + code, room, 0, -100);
        MakeButton(code + "_SubmitButton", room, 0, -140, "SUBMIT");
    }

    // A fresh world: the engine reloads the scripts' static state with the scene.
    public static void Build()
    {
        // Resetting World and replacing allCards first keeps objects and cards from an earlier
        // Build out of the new world.
        World.Reset();
        CardLibrary.allCards = new List<Card>();

        // The canvas is screen-sized and centred, so every child's coordinates are offsets from
        // the screen centre.
        GameObject canvas = Make("Canvas", null, World.width / 2, World.height / 2, World.width, World.height);
        CardLibrary lib = Make("Game", canvas, 0, 0).AddComponent<CardLibrary>();
        MakeRoom<_FrontendViz>("Frontend", -550, "FE", canvas);
        MakeRoom<BackendViz>("Backend", 0, "BE", canvas);
        MakeRoom<HardwareViz>("Hardware", 550, "HW", canvas);
        lib.wrinkleText = MakeText("WrinkleText", canvas, -1050, -150);
        lib.wrinkleText.gameObject.transform.sizeDelta = new Vector2(300, 500);
        lib.clergySectionText = MakeText("ClergySectionText", canvas, -1013, 620, "CLERGY");
        lib.manualImage = MakeImage(Make("ManualImage", canvas, 1100, 560, 150, 150));

        GameObject hand = Make("CardHand", canvas, 0, -400);
        CardHandViz handViz = hand.AddComponent<CardHandViz>();
        handViz.cardVizs = new CardViz[4];
        Sprite[] suits = new Sprite[13];
        // The names are in the index order that the assignments below read, so reordering one
        // without the other gives the disks the wrong sprites. All four disks share these same
        // Sprite objects.
        string[] suitNames = { "FE", "BE", "HW", "FE_BE", "FE_HW", "BE_HW", "FE_BE_HW", "brineSprite", "godSprite", "finalSprite", "FrontEndSpt", "BackEndSpt", "HardwareSpt" };
        for (int i = 0; i < suits.Length; i++) suits[i] = new Sprite(suitNames[i]);
        for (int i = 0; i < 4; i++)
        {
            // The slots sit at x -450, -150, 150 and 450 relative to the hand, and each 200 by 200
            // disk sits at the centre of its slot.
            GameObject disk = Make("Disk" + i, Make("Slot" + i, hand, -450 + 300 * i, 0), 0, 0, 200, 200);
            MakeImage(disk);
            CardViz viz = disk.AddComponent<CardViz>();
            viz.titleTxt = MakeText("Title", disk, 0, 70);
            // vizProps.title refers to the same Text as titleTxt.
            viz.vizProps = new CardVizProperties { title = viz.titleTxt };
            viz.roomTitleText = MakeText("RoomTitle", disk, 0, 95);
            viz.outcText = MakeText("OutcomeText", disk, 0, 0);
            viz.insert = MakeImage(Make("Insert", disk, 60, 60, 60, 60));
            viz.neutSlotPos = Make("NeutSlotPos", disk, 0, 0);
            // No field points at these three slot images; they can only be reached by name.
            foreach (string slot in new[] { "SpongeSlot", "SquidSlot", "NeutSlot" }) MakeImage(Make(slot, disk, 0, 0, 80, 40), "Slot");
            viz.FE = suits[0]; viz.BE = suits[1]; viz.HW = suits[2];
            viz.FE_BE = suits[3]; viz.FE_HW = suits[4]; viz.BE_HW = suits[5]; viz.FE_BE_HW = suits[6];
            viz.brineSprite = suits[7]; viz.godSprite = suits[8]; viz.finalSprite = suits[9];
            viz.FrontEndSpt = suits[10]; viz.BackEndSpt = suits[11]; viz.HardwareSpt = suits[12];
            handViz.cardVizs[i] = viz;
        }

        lib.spongenun = Make("Spongenun", canvas, -1013, 512, 150, 150);
        MakeImage(lib.spongenun);
        lib.spongenun.AddComponent<SpongeDragDrop>();
        lib.squidbot = Make("Squidbot", canvas, -1013, 323, 150, 150);
        MakeImage(lib.squidbot);
        lib.squidbot.AddComponent<SquidDragDrop>();
        lib.submitAllButton = MakeButton("SubmitAllButton", canvas, 443, -573, "DRAW DISKS");

        lib.popupWindow = Make("PopupWindow", canvas, 0, 0, 1200, 700);
        MakeImage(lib.popupWindow);
        lib.popupText = MakeText("PopupText", lib.popupWindow, 0, 0);
        lib.popupButton = MakeButton("PopupButton", lib.popupWindow, 0, -250, "OK");

        GameObject mouseOverObj = Make("MouseOver", canvas, 900, -250, 500, 300);
        MakeImage(mouseOverObj);
        lib.mouseText = mouseOverObj.AddComponent<mouseOver>();
        lib.mouseText.background = mouseOverObj.transform;
        MakeText("MouseOverText", mouseOverObj, 0, 0);
        foreach (string room in new[] { "Frontend", "Backend", "Hardware" })
        {
            // GameObject.Find returns only active objects. The rooms are still active here because
            // nothing has been hidden yet.
            GameObject.Find(room).GetComponent<RoomViz>().mouseOverText = mouseOverObj;
        }

        lib.blackoutScreen = Make("BlackoutScreen", canvas, 0, 0, World.width, World.height);
        MakeImage(lib.blackoutScreen, "Black");
        BlackoutScreen blackout = lib.blackoutScreen.AddComponent<BlackoutScreen>();
        blackout.t = MakeText("BlackoutText", lib.blackoutScreen, 0, 0);
        blackout.titleImage = Make("TitleImage", lib.blackoutScreen, 0, 0);
        MakeImage(blackout.titleImage);
        // The blackout's children are all made while it is active. The title image is hidden
        // within it, and the whole blackout screen is hidden once its buttons exist.
        blackout.titleImage.SetActive(false);
        blackout.startBtn = MakeButton("StartButton", lib.blackoutScreen, 0, 0, "START");
        blackout.creditBtn = MakeButton("CreditsButton", lib.blackoutScreen, 0, 0, "CREDITS");
        blackout.creditBackBtn = MakeButton("CreditsBackButton", lib.blackoutScreen, 0, 0, "BACK");
        blackout.intro1Btn = MakeButton("Intro1Button", lib.blackoutScreen, 0, 0, "BEGIN");
        blackout.intro2Btn = MakeButton("Intro2Button", lib.blackoutScreen, 0, 0, "ENTER");
        blackout.endBtn = MakeButton("EndButton", lib.blackoutScreen, 0, 0, "END");
        lib.blackoutScreen.SetActive(false);

        lib.EscapeMenu = Make("EscapeMenu", canvas, 0, 0, 600, 400);
        MakeImage(lib.EscapeMenu);
        lib.quitButton = MakeButton("QuitButton", lib.EscapeMenu, 0, 0, "QUIT");
        lib.continueButton = MakeButton("ContinueButton", lib.EscapeMenu, 0, 0, "CONTINUE");
        lib.EscapeMenu.SetActive(false);

        lib.manualSprite = new Sprite("Manual");
        lib.fishSprite = new Sprite("Fish");
        // Only the wrinkle text and the manual image go into hideOnPopup.
        lib.hideOnPopup = new List<GameObject> { lib.wrinkleText.gameObject, lib.manualImage.gameObject };
    }
}
