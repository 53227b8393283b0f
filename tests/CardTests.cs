/*
 * Checks Card's requirement bounds and its room-and-clergy outcome lookup on hand-built cards,
 * with no scene. Outc makes an outcome that adds 1 POWER, and NewCard wraps requirements and
 * outcomes in a card with no costs and no priority.
 */
using System.Collections.Generic;
using Xunit;

public class CardTests
{
    static Outcome Outc(RoomLoc room, ClergySlot slot) =>
        new Outcome(room, slot, "", new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.POWER, 1) });

    static Card NewCard(List<WrinkleReq> reqs, params Outcome[] outcomes) =>
        new Card(0, "Test", "", reqs, new List<WrinkleCost>(), new List<Outcome>(outcomes), PriorityNum.NOT_PRIORITY);

    [Theory]
    [InlineData(2, true)]
    [InlineData(3, true)]
    [InlineData(5, true)]
    [InlineData(1, false)]
    [InlineData(6, false)]
    public void IsValidKeepsEveryRequirementWithinItsBounds(int brine, bool valid)
    {
        // BRINE must lie from 2 to 5 inclusive, so 2, 3 and 5 pass while 1 and 6 fail.
        // DOWNLOADING, bounded by 0 and 0, fails as soon as it is 1, and a card with no
        // requirements stays valid.
        Card card = NewCard(new List<WrinkleReq> { new WrinkleReq(WrinkleNum.DOWNLOADING, 0, 0), new WrinkleReq(WrinkleNum.BRINE, 2, 5) });
        // isValid reads this array by WrinkleNum, so it holds one slot for each of the 20
        // counters.
        int[] nums = new int[20];
        nums[(int)WrinkleNum.BRINE] = brine;
        Assert.Equal(valid, card.isValid(ref nums));
        nums[(int)WrinkleNum.DOWNLOADING] = 1;
        Assert.False(card.isValid(ref nums));
        Assert.True(NewCard(new List<WrinkleReq>()).isValid(ref nums));
    }

    [Fact]
    public void OnlyASingleMatchingOutcomeIsValid()
    {
        Outcome one = Outc(RoomLoc.FRONT_END, ClergySlot.NEITHER);
        // The two identical BACK_END, EITHER outcomes make that pair invalid, because a match
        // counts only when exactly one outcome fits.
        Card card = NewCard(null, one, Outc(RoomLoc.BACK_END, ClergySlot.EITHER), Outc(RoomLoc.BACK_END, ClergySlot.EITHER));

        Assert.True(card.hasValidClergyOutcome(ClergySlot.NEITHER, RoomLoc.FRONT_END));
        Assert.Same(one, card.getRoomClergyOutcome(ClergySlot.NEITHER, RoomLoc.FRONT_END));
        Assert.Same(one.wrinkleOutcomes, card.getRoomClergyWrinkleOutcomes(ClergySlot.NEITHER, RoomLoc.FRONT_END));

        // An outcome for NEITHER does not serve a Spongenun tile in the same room.
        Assert.False(card.hasValidClergyOutcome(ClergySlot.SPONGENUN, RoomLoc.FRONT_END));
        // A room with no outcome gives null for the outcome but an empty array, not null, for its
        // wrinkle outcomes.
        Assert.Null(card.getRoomClergyOutcome(ClergySlot.NEITHER, RoomLoc.HARDWARE));
        Assert.Empty(card.getRoomClergyWrinkleOutcomes(ClergySlot.NEITHER, RoomLoc.HARDWARE));

        Assert.False(card.hasValidClergyOutcome(ClergySlot.EITHER, RoomLoc.BACK_END));
        Assert.Null(card.getRoomClergyOutcome(ClergySlot.EITHER, RoomLoc.BACK_END));
    }
}
