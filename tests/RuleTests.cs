/*
 * Checks the card data and the library's phase, epilogue and stat-text rules directly on the
 * CardLibrary that a fresh Game builds. Counters are set in pWrinkleNums by hand instead of being
 * reached through play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, through the scene's own CardLibrary.
public class RuleTests
{
    [Fact]
    public void EveryCardKeepsTheDesignRules()
    {
        // Building a Game fills CardLibrary.allCards, which must hold 32 cards.
        new Game();
        Assert.Equal(32, CardLibrary.allCards.Count);
        foreach (Card card in CardLibrary.allCards)
        {
            // For every room a card has outcomes in, exactly one outcome must match NEITHER, and a
            // room with a both-tiles outcome must also have exactly one match for EITHER; every
            // outcome must change some counter.
            foreach (RoomLoc room in card.outcomes.Select(o => o.Room).Distinct())
            {
                Assert.True(card.hasValidClergyOutcome(ClergySlot.NEITHER, room), card.title + " " + room);
                if (card.outcomes.Any(o => o.Room == room && o.clergy == ClergySlot.SPONGENUN_AND_SQUIDBOT))
                {
                    Assert.True(card.hasValidClergyOutcome(ClergySlot.EITHER, room), card.title + " " + room);
                }
            }
            Assert.All(card.outcomes, o => Assert.NotEmpty(o.GetWrinkleOutcomes()));
        }
    }

    [Theory]
    [InlineData(WrinkleNum.BOOTING, 0, 7)]
    [InlineData(WrinkleNum.Spongenun, 1, 8)]
    [InlineData(WrinkleNum.DOWNLOADING, 1, 15)]
    [InlineData(WrinkleNum.EPILOGUE, 3, 5)]
    public void EachPhaseDealsMoreValidCardsThanTheHandHolds(WrinkleNum counter, int value, int available)
    {
        CardLibrary lib = new Game().Lib;
        // Each row sets the counter that marks a phase, with Spongenun also needing Squidbot and
        // EPILOGUE needing DOWNLOADING; sortAvailableCards then rebuilds the deck, and with
        // DOWNLOADING at 1, for example, 15 cards qualify, more than the hand holds.
        lib.pWrinkleNums[(int)counter] = value;
        if (counter == WrinkleNum.Spongenun) lib.pWrinkleNums[(int)WrinkleNum.Squidbot] = 1;
        if (counter == WrinkleNum.EPILOGUE) lib.pWrinkleNums[(int)WrinkleNum.DOWNLOADING] = 1;
        lib.sortAvailableCards();
        Assert.Equal(available, CardLibrary.availableCards.Count);
        Assert.True(available > lib.cardHandViz.getHandSize());
    }

    [Theory]
    [InlineData(0, 0, 0, 1, "VLIEGENDE HOLLANDER")]
    [InlineData(1, 1, 1, 0, "class HALIOTOIDEA.")]
    [InlineData(3, 0, 0, 0, "class ASTEROIDEA.")]
    [InlineData(2, 1, 0, 0, "class ASTEROIDEA, with some pickled jellyfish")]
    [InlineData(2, 0, 1, 0, "class ASTEROIDEA, with some pickled crab legs")]
    [InlineData(0, 3, 0, 0, "class MEDUSOZOA.")]
    [InlineData(1, 2, 0, 0, "class MEDUSOZOA, with some pickled starfish")]
    [InlineData(0, 2, 1, 0, "class MEDUSOZOA, with some pickled crab legs")]
    [InlineData(0, 0, 3, 0, "class BRACHYURA.")]
    [InlineData(1, 0, 2, 0, "class BRACHYURA, with some pickled starfish")]
    [InlineData(0, 1, 2, 0, "class BRACHYURA, with some pickled jellyfish")]
    [InlineData(0, 0, 0, 0, "BUG: invalid deity wrinkle outcomes")]
    public void TheEpilogueNamesTheDeitysClass(int halio, int jelly, int crab, int vliegende, string named)
    {
        // Three of one creature name its class alone, two of one and one of another add the other
        // as pickled, and one of each gives HALIOTOIDEA. Vliegende at 1 with no others gives
        // VLIEGENDE HOLLANDER, and no creatures at all give the BUG text.
        CardLibrary lib = new Game().Lib;
        lib.pWrinkleNums[(int)WrinkleNum.Halio] = halio;
        lib.pWrinkleNums[(int)WrinkleNum.Jelly] = jelly;
        lib.pWrinkleNums[(int)WrinkleNum.Crab] = crab;
        lib.pWrinkleNums[(int)WrinkleNum.Vliegende] = vliegende;
        Assert.Contains(named, lib.getEpil2String());
    }

    [Theory]
    [InlineData(100, 1, "clasps her spatulas in prayer")]
    [InlineData(100, 0, "major destination for religious tourism")]
    [InlineData(90, 1, "leans from a crow's nest")]
    [InlineData(90, 0, "Business is booming nowadays")]
    public void TheDeityScreenTellsOfLuckAndTheFish(int luck, int vliegende, string told)
    {
        Game g = new Game().ToBoard();
        // With Dymocode at 1, popupMode opens the popup directly, and its button leads to a deity
        // text that depends on whether Luck is 100 or 90 and whether Vliegende is set.
        g.Lib.pWrinkleNums[(int)WrinkleNum.Dymocode] = 1;
        g.Lib.pWrinkleNums[(int)WrinkleNum.Luck] = luck;
        g.Lib.pWrinkleNums[(int)WrinkleNum.Vliegende] = vliegende;
        g.Lib.popupMode("");
        g.Do("click PopupButton");
        Assert.Contains(told, g.TextOf("BlackoutText"));
    }

    [Fact]
    public void TheStatListHidesCreaturesUntilTheyAppearAndAllHiddenCounters()
    {
        CardLibrary lib = new Game().Lib;
        // With every counter at 0 only the seven base stats are listed; with every counter at 1
        // the list ends with the creatures and Dymocode.
        for (int i = 0; i < 20; i++) lib.pWrinkleNums[i] = 0;
        lib.printWrinklesToTextBox();
        Assert.Equal("POWER: 0\nPIETY: 0\nBRINE: 0\nFOLLOWERS: 0\nDATA: 0\nUPTIME: 0\nCREDIT: 0\n", lib.wrinkleText.text);
        for (int i = 0; i < 20; i++) lib.pWrinkleNums[i] = 1;
        lib.printWrinklesToTextBox();
        Assert.EndsWith("CREDIT: 1\nHalio: 1\nJelly: 1\nCrab: 1\nVliegende: 1\nDymocode: 1\n", lib.wrinkleText.text);
    }
}
