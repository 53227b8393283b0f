/*
 * Plays the game through the player's text commands (click, drag, hover, press, key and look) and
 * checks the screen lines and CardLibrary state each step leaves. Each test builds a fresh Game,
 * whose constructor builds the scene and runs two frames, so play starts at the login. ToBoard,
 * Turn and ToLiturgyPopup skip ahead from there. Screen lines read as name, quoted text, [sprite]
 * and (button). Only Do refreshes the stored screen, so a direct call such as LoadCard needs a
 * following command before Line shows its effect.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, played through host/'s scene and commands.
public class JobTests
{
    [Fact]
    public void LoginCreditsAndBack()
    {
        Game g = new Game();
        g.Do("click CreditsButton");
        // The credits swap the login buttons for a back button over the blackout text.
        Assert.Contains("ALEX MORROW", g.Line("BlackoutText"));
        Assert.True(g.Sees("CreditsBackButton"));
        Assert.False(g.Sees("StartButton"));
        // When the target isn't seen, player.Do returns a refusal starting with "cannot click"
        // rather than a screen.
        Assert.StartsWith("cannot click StartButton", g.player.Do("click StartButton"));
        g.Do("click CreditsBackButton");
        Assert.True(g.Sees("StartButton") && g.Sees("CreditsButton"));
        Assert.False(g.Sees("CreditsBackButton") || g.Sees("BlackoutText"));
    }

    [Fact]
    public void IntroLeadsToTheBoard()
    {
        Game g = new Game();
        g.Do("click StartButton");
        Assert.Contains("It all started when the media tubes broke", g.Line("BlackoutText"));
        int shown = g.TextOf("BlackoutText").Length;
        // Each of press, space and return must reveal more text without yet showing Intro1Button,
        // so the intro text comes out step by step.
        foreach (string step in new[] { "press", "key space", "key return" })
        {
            g.Do(step);
            Assert.True(g.TextOf("BlackoutText").Length > shown, step);
            shown = g.TextOf("BlackoutText").Length;
            Assert.False(g.Sees("Intro1Button"));
        }
        g.Do("key enter", "click Intro1Button");
        Assert.Contains("GO TO THE TEMPLE", g.Line("BlackoutText"));
        Assert.True(g.Sees("TitleImage"));
        // Intro2Button is hidden at first, and one press comes before it is clicked.
        Assert.False(g.Sees("Intro2Button"));
        g.Do("press", "click Intro2Button");
        Assert.False(g.Sees("BlackoutScreen"));
        // On the board each room shows its own sprite, and Disk0 shows the FE_BE_HW sprite of
        // Mach-3, the first disk dealt.
        Assert.Equal("Frontend [Frontend]", g.Line("Frontend"));
        Assert.Equal("Disk0 [FE_BE_HW]", g.Line("Disk0"));
    }

    [Fact]
    public void TheHandDealsPriorityDisksFirstThenValidOnes()
    {
        Game g = new Game().ToBoard();
        // Mach-3 and NanoNun come first, and the rest come from the seven temple titles with no
        // repeats, four titles in all.
        Assert.Equal(new[] { "Mach-3", "NanoNun" }, g.Hand.Take(2));
        string[] temple = { "Sermon", "Analytics", "Server", "Broadcast", "Choir", "Archive", "Offering" };
        Assert.All(g.Hand.Skip(2), t => Assert.Contains(t, temple));
        Assert.Equal(4, g.Hand.Distinct().Count());

        // Each title maps to the sprite name its disk must show; the brine, god and final disks
        // share sprites across titles.
        Dictionary<string, string> sprites = new Dictionary<string, string>
        {
            ["Mach-3"] = "FE_BE_HW", ["Sermon"] = "FE", ["Analytics"] = "BE", ["Server"] = "HW", ["Broadcast"] = "FE_BE",
            ["Choir"] = "FE_HW", ["Archive"] = "BE_HW", ["Offering"] = "FE_BE_HW", ["Brine"] = "brineSprite",
            ["Pickled"] = "brineSprite", ["Star"] = "godSprite", ["Tides"] = "godSprite", ["VR"] = "finalSprite"
        };
        foreach (KeyValuePair<string, string> kv in sprites)
        {
            // LoadCard is called directly and only Do refreshes g.screen, so look is needed before
            // Line sees the new sprite.
            g.Disk(3).LoadCard(Game.CardNamed(kv.Key));
            g.Do("look");
            Assert.Equal("Disk3 [" + kv.Value + "]", g.Line("Disk3"));
        }
    }

    [Fact]
    public void ADiskGoesIntoOneRoomAndBackHome()
    {
        Game g = new Game().ToBoard();
        g.Do("drag Disk0 Frontend");
        // A disk in a room turns into the FrontEndSpt sprite, the room's Insert shows the card's
        // own sprite, and the title gains an arrow.
        Assert.Equal("Disk0 [FrontEndSpt]", g.Line("Disk0"));
        Assert.Equal("Insert [FE_BE_HW]", g.Line("Insert"));
        Assert.Equal("RoomTitle \"-->FRONTEND\"", g.Line("RoomTitle"));
        Assert.True(g.Sees("FE_SubmitButton"));

        // Frontend is taken, so Disk1 goes back to Slot1 and the room keeps Mach-3.
        g.Do("drag Disk1 Frontend");
        Assert.Equal(Game.Named("Slot1").transform.position, g.Disk(1).transform.position);
        Assert.Equal("Mach-3", g.Lib.FrontEnd.getCardInsideTitle());

        // Backroom has only a BACK_END outcome, so Hardware refuses it and the disk stays at
        // Slot2.
        g.Disk(2).LoadCard(new Card(99, "Backroom", "", new List<WrinkleReq>(), new List<WrinkleCost>(),
            new List<Outcome> { new Outcome(RoomLoc.BACK_END, ClergySlot.NEITHER, "", new WrinkleOutcome[0]) }, PriorityNum.NOT_PRIORITY));
        g.Do("drag Disk2 Hardware");
        Assert.False(g.Lib.Hardware.cardIsInside());
        Assert.Equal(Game.Named("Slot2").transform.position, g.Disk(2).transform.position);

        // Dragging onto CardHand empties the room, hides its submit button, and puts Disk0 back at
        // Slot0 with its card sprite.
        g.Do("drag Disk0 CardHand");
        Assert.False(g.Lib.FrontEnd.cardIsInside());
        Assert.False(g.Sees("FE_SubmitButton"));
        Assert.Equal("Disk0 [FE_BE_HW]", g.Line("Disk0"));
        Assert.Equal(Game.Named("Slot0").transform.position, g.Disk(0).transform.position);
    }

    [Fact]
    public void ClergyTilesSitOnlyWhereADiskHasASlotForThem()
    {
        // Turn comes first because the clergy tiles are not seen before the first draw.
        Game g = new Game().ToBoard().Turn();
        Vector3 spongeHome = Game.Named("Spongenun").transform.position;
        Vector3 squidHome = Game.Named("Squidbot").transform.position;
        g.Disk(0).LoadCard(Game.CardNamed("Sermon"));
        g.Disk(1).LoadCard(Game.CardNamed("Liturgy"));
        // Sermon in the front end takes no Squidbot, so that tile returns to where it started.
        g.Do("drag Disk0 Frontend", "drag Squidbot Frontend");
        Assert.Equal(squidHome, Game.Named("Squidbot").transform.position);

        // Dropping a tile on the disk in a room seats it there, and a seated tile is 100 wide
        // instead of its home width of 150.
        g.Do("drag Spongenun Disk0");
        Assert.Equal(ClergySlot.SPONGENUN, g.Lib.FrontEnd.tileToClergySlot());
        Assert.Equal(100, Game.Named("Spongenun").transform.sizeDelta.x);

        g.Do("drag Spongenun CardHand");
        Assert.Equal(ClergySlot.NEITHER, g.Lib.FrontEnd.tileToClergySlot());
        Assert.Equal(spongeHome, Game.Named("Spongenun").transform.position);
        Assert.Equal(150, Game.Named("Spongenun").transform.sizeDelta.x);

        // Liturgy in Hardware takes both tiles, which sit 53 above and 53 below the room's centre.
        g.Do("drag Disk1 Hardware", "drag Spongenun Hardware", "drag Squidbot Hardware");
        Assert.Equal(ClergySlot.SPONGENUN_AND_SQUIDBOT, g.Lib.Hardware.tileToClergySlot());
        Assert.Equal(Game.Named("Hardware").transform.position.y + 53, Game.Named("Spongenun").transform.position.y);
        Assert.Equal(Game.Named("Hardware").transform.position.y - 53, Game.Named("Squidbot").transform.position.y);
    }

    [Fact]
    public void SubmittingARoomAppliesTheOutcomeItsTilesChoose()
    {
        Game g = new Game().ToBoard().Turn();
        // Stats are read after the first draw, so the differences below count only this submit.
        int followers = g.Stat(WrinkleNum.FOLLOWERS), power = g.Stat(WrinkleNum.POWER);
        g.Disk(0).LoadCard(Game.CardNamed("Sermon"));
        g.Disk(1).LoadCard(Game.CardNamed("Offering"));
        // Sermon with Spongenun in the front end gives FOLLOWERS +2 and POWER +1, and the room's
        // outcome list shows both lines; the tile and the submit button vanish once it is
        // submitted.
        g.Do("drag Disk0 Frontend", "drag Spongenun Disk0", "click FE_SubmitButton");
        Assert.Equal(followers + 2, g.Stat(WrinkleNum.FOLLOWERS));
        Assert.Equal(power + 1, g.Stat(WrinkleNum.POWER));
        Assert.Equal("wOutcomesFE \"FOLLOWERS +2\\nPOWER +1\\n\"", g.Line("wOutcomesFE"));
        Assert.Contains("NaNette preaches it live", g.Line("OutcomeText"));
        Assert.False(g.Sees("Spongenun") || g.Sees("FE_SubmitButton"));

        // A submitted room keeps its disk, so dragging it to the hand leaves Sermon inside.
        g.Do("drag Disk0 CardHand");
        Assert.Equal("Sermon", g.Lib.FrontEnd.getCardInsideTitle());

        g.Disk(2).LoadCard(Game.CardNamed("Archive"));
        // Squidbot, once seated in the back end, stays there when dragged to the hand, and the
        // room reports SQUIDBOT.
        g.Do("drag Disk2 Backend", "click BE_SubmitButton", "drag Squidbot Backend");
        Vector3 seated = Game.Named("Squidbot").transform.position;
        g.Do("drag Squidbot CardHand");
        Assert.Equal(seated, Game.Named("Squidbot").transform.position);
        Assert.Equal(ClergySlot.SQUIDBOT, g.Lib.BackEnd.tileToClergySlot());

        // With UPTIME at 0, Offering's UPTIME -1 is still listed, but the counter stays at 0.
        g.Lib.pWrinkleNums[(int)WrinkleNum.UPTIME] = 0;
        g.Do("drag Disk1 Hardware", "click HW_SubmitButton");
        Assert.Equal(0, g.Stat(WrinkleNum.UPTIME));
        Assert.Contains("UPTIME -1", g.Line("wOutcomesHW"));
    }

    [Fact]
    public void DrawDisksDealsTheNextHandOnceEveryRoomIsSubmitted()
    {
        Game g = new Game().ToBoard();
        // With two of three rooms submitted, DRAW DISKS stays hidden, and so do the clergy tiles
        // before the first draw.
        g.Do("drag Disk0 Frontend", "drag Disk1 Backend", "drag Disk2 Hardware", "click FE_SubmitButton", "click BE_SubmitButton");
        Assert.False(g.Sees("SubmitAllButton"));
        Assert.False(g.Sees("Spongenun"));
        g.Do("click HW_SubmitButton");
        Assert.Equal("SubmitAllButton \"DRAW DISKS\" (button)", g.Line("SubmitAllButton"));
        // The draw deals a fresh hand without Mach-3, empties the rooms and shows the clergy
        // section, and the manual image starts as Fish.
        g.Do("click SubmitAllButton");
        Assert.False(g.Sees("SubmitAllButton") || g.Hand.Contains("Mach-3") || g.Lib.FrontEnd.cardIsInside());
        Assert.True(g.Sees("Spongenun") && g.Sees("Squidbot") && g.Sees("ClergySectionText"));
        Assert.Equal("ManualImage [Fish]", g.Line("ManualImage"));

        // Archive with Squidbot in the back end raises Manual to 1 by the end of the turn, and the
        // image turns to Manual.
        g.Disk(0).LoadCard(Game.CardNamed("Archive"));
        g.Do("drag Disk0 Backend", "drag Squidbot Backend", "drag Disk1 Frontend", "drag Disk2 Hardware",
             "click FE_SubmitButton", "click BE_SubmitButton", "click HW_SubmitButton", "click SubmitAllButton");
        Assert.Equal(1, g.Stat(WrinkleNum.Manual));
        Assert.Equal("ManualImage [Manual]", g.Line("ManualImage"));
    }

    [Fact]
    public void APopupHidesTheBoardAndItsButtonDealsTheGodDisks()
    {
        // ToLiturgyPopup plays turns until Liturgy is dealt, then submits it in Hardware with both
        // tiles, which opens the popup.
        Game g = new Game().ToLiturgyPopup();
        Assert.Contains("something vast begins to download", g.Line("PopupText"));
        Assert.True(g.Sees("PopupButton"));
        // The popup hides the board, the stat text and the tiles alike.
        Assert.False(g.Sees("Frontend") || g.Sees("Disk0") || g.Sees("WrinkleText") || g.Sees("Spongenun"));
        g.Do("click PopupButton");
        Assert.False(g.Sees("PopupWindow"));
        Assert.True(g.Sees("Frontend") && g.Sees("WrinkleText"));
        // Closing it sets DOWNLOADING to 1 and deals four disks that each show a god or brine
        // sprite.
        Assert.Equal(1, g.Stat(WrinkleNum.DOWNLOADING));
        for (int i = 0; i < 4; i++) Assert.Matches("^Disk" + i + " \\[(god|brine)Sprite\\]$", g.Line("Disk" + i));
    }

    [Fact]
    public void AFinalDiskSummonsTheDeityAndItsEpilogue()
    {
        Game g = new Game().ToLiturgyPopup();
        g.Do("click PopupButton");
        // One turn after the popup, EPILOGUE reaches 3 and Disk0 holds the final disk.
        g.Turn();
        Assert.Equal(3, g.Stat(WrinkleNum.EPILOGUE));
        Assert.Equal("Disk0 [finalSprite]", g.Line("Disk0"));
        // Submitting it opens the deity popup, whose button leads to the DEITY blackout screen
        // showing ep1.
        g.Do("drag Disk0 Frontend", "click FE_SubmitButton");
        Assert.Contains("The deity has arrived", g.Line("PopupText"));
        g.Do("click PopupButton");
        BlackoutScreen blackout = Game.Named("BlackoutScreen").GetComponent<BlackoutScreen>();
        Assert.Equal(screenNum.DEITY, blackout.screen);
        Assert.Equal(blackout.ep1, g.TextOf("BlackoutText"));
        // Each press adds to the text: first the second epilogue part from getEpil2String, then
        // the EndButton.
        g.Do("press");
        Assert.Equal(blackout.ep1 + g.Lib.getEpil2String(), g.TextOf("BlackoutText"));
        Assert.DoesNotContain("BUG", g.TextOf("BlackoutText"));
        Assert.False(g.Sees("EndButton"));
        g.Do("press");
        Assert.True(g.Sees("EndButton"));
        // EndButton goes back to the login with the counters reset, Luck at 100 and the rest
        // summing to zero, and the hand again opens with Mach-3 and NanoNun.
        g.Do("click EndButton");
        Assert.True(g.Sees("StartButton") && g.Sees("CreditsButton"));
        Assert.False(g.Sees("BlackoutText"));
        Assert.Equal(100, g.Stat(WrinkleNum.Luck));
        Assert.Equal(0, g.Lib.pWrinkleNums.Sum() - 100);
        Assert.Equal(new[] { "Mach-3", "NanoNun" }, g.Hand.Take(2));
        Assert.DoesNotContain("BUG", g.log.ToString());
        // A second playthrough can still take a disk out of a room, so the rooms were reset too.
        g.ToBoard().Do("drag Disk0 Frontend", "drag Disk0 CardHand");
        Assert.False(g.Lib.FrontEnd.cardIsInside());
    }

    [Fact]
    public void HoverTextsShowAfterThePointerRests()
    {
        Game g = new Game().ToBoard().Turn();
        // Each title pairs with how its hover text ends, and every text begins with the card's
        // handDescription.
        string[] titles = { "Server", "Brine", "Star", "VR" };
        string[] ends = { "matching color to activate.*", "isn't good for the system!*", "wherever you please.*", "will end the game, O Holy One.*" };
        for (int i = 0; i < 4; i++)
        {
            g.Disk(i).LoadCard(Game.CardNamed(titles[i]));
            g.Do("hover Disk" + i);
            Assert.StartsWith("MouseOverText \"" + Game.CardNamed(titles[i]).handDescription, g.Line("MouseOverText"));
            Assert.EndsWith(ends[i] + "\"", g.Line("MouseOverText"));
        }
        // Rooms and clergy tiles have hover texts of their own.
        g.Do("hover Backend");
        Assert.StartsWith("MouseOverText \"BACKEND\\n", g.Line("MouseOverText"));
        g.Do("hover Squidbot");
        Assert.StartsWith("MouseOverText \"ABBESS AM3L1A", g.Line("MouseOverText"));
        // Once a disk is in a room, its hover text names the room instead of describing the card.
        g.Do("drag Disk0 Frontend", "hover Disk0");
        Assert.Equal("MouseOverText \"*GLUB* *GLUB*\\n\\nServer is in the FRONTEND.\"", g.Line("MouseOverText"));
        // WrinkleText has no hover text, so neither the box nor its text is seen.
        g.Do("hover WrinkleText");
        Assert.False(g.Sees("MouseOverText") || g.Sees("MouseOver"));
    }

    [Fact]
    public void EscapeOpensTheMenuWhoseButtonsCloseItOrQuit()
    {
        Game g = new Game().ToBoard();
        // Escape toggles the menu, and ContinueButton closes it as well.
        g.Do("key escape");
        Assert.True(g.Sees("EscapeMenu") && g.Sees("ContinueButton"));
        g.Do("key escape");
        Assert.False(g.Sees("EscapeMenu"));
        g.Do("key escape", "click ContinueButton");
        Assert.False(g.Sees("EscapeMenu"));
        g.Do("key escape");
        // QuitButton sets World.quit, after which World.Frame returns at once; player.Do gives
        // null and the quit is logged.
        Assert.Null(g.player.Do("click QuitButton"));
        Assert.True(World.quit);
        Assert.Contains("log: quit", g.log.ToString());
    }

    [Fact]
    public void DebugListingsReportTheLibrary()
    {
        Game g = new Game();
        CardLibrary lib = g.Lib;
        // Each listing writes to the console with a "log: " prefix, so g.log collects it.
        lib.printAllCards();
        lib.printAvailableCards();
        lib.printPriorityCards();
        string log = g.log.ToString();
        // Card 0, Mach-3, lists DOWNLOADING and Squidbot, which matches cardWReqCount(0) giving 2
        // below; the listing ends with card 31 and a blank line.
        Assert.Contains("log: ALL CARDS IN LIBRARY:\nlog: 0, Mach-3, DOWNLOADING, Squidbot\nlog: 1, NanoNun, DOWNLOADING, Spongenun\n", log);
        Assert.Contains("log: 31, 404, EPILOGUE\nlog: \n", log);
        Assert.Contains("log: AVAILABLE CARDS IN DECK:(0, ", log);
        Assert.Contains("log: PRIORITY CARDS:\n", log);

        // Luck sits at index 14 and starts at 100, and pWrinklesString runs from [0]POWER to
        // [19]EPILOGUE.
        Assert.Contains("[14/Luck]=100\n", lib.AllpWrinkleNumsToString());
        Assert.StartsWith("[0]POWER: 0\n", lib.pWrinklesString());
        Assert.EndsWith("[19]EPILOGUE: 0\n", lib.pWrinklesString());

        Assert.Equal(2, lib.cardWReqCount(0));
        // cardWReqCount returns -1 for an index past the end and -2 for a negative one, which also
        // logs an error.
        Assert.Equal(-1, lib.cardWReqCount(CardLibrary.allCards.Count));
        Assert.Equal(-2, lib.cardWReqCount(-1));
        Assert.Contains("log: ERROR: elem < 0", g.log.ToString());
    }
}
