/*
 * Fills the card library by calling addCardToLibrary once per card, in three groups kept apart by
 * their requirement lists. Temple cards need DOWNLOADING at 0, god cards need DOWNLOADING from 1
 * with EPILOGUE at most 2, and final cards need EPILOGUE of 3 or more. The Liturgy's two-clergy
 * outcome raises DOWNLOADING and every god card raises EPILOGUE, so play moves from one group to
 * the next. Local functions build the repeated parts: sin for a wrong-room outcome, allRooms for
 * one outcome copied to every room, and godReqs and addGodCard for the god cards. Every cost list
 * passed is empty.
 */
using System.Collections.Generic;
using UnityEngine;

//every card in the game, in the order they are added to allCards
public partial class CardLibrary : MonoBehaviour
{
    /// <summary>
    /// All helpers are local functions declared inside this method. The method returns the field
    /// loadAllCardsSuccess, which it never assigns itself.
    /// </summary>
    private bool loadAllCards()
    {
        // One text shared by every sin outcome, so editing it changes the message for all cards at
        // once.
        const string sinText = "SYSTEMATIC SIN: DISK NOT COMPATIBLE WITH SLOT. BRINE IS NOW INCREASING.";

        //a room the disk does not belong in: raises BRINE
        Outcome sin(RoomLoc room_)
        {
            // For example, sin(RoomLoc.BACK_END) gives a BACK_END outcome for the NEITHER slot,
            // with sinText and BRINE +1. Each card that uses sin lists it for exactly the rooms
            // where it has no outcome of its own.
            return new Outcome(room_, ClergySlot.NEITHER, sinText, new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.BRINE, 1) });
        }

        //the same NEITHER outcome in FRONT_END, BACK_END and HARDWARE
        List<Outcome> allRooms(string outcomeText_, bool isPopup_, params WrinkleOutcome[] wOutcs_)
        {
            // Three outcomes, one per room, all with the same text, wrinkle changes and popup
            // flag. In this file, isPopup_ is true only for the final cards. For example,
            // allRooms("x", false, new WrinkleOutcome(WrinkleNum.DATA, 1)) gives DATA +1 in
            // FRONT_END, BACK_END and HARDWARE alike.
            return new List<Outcome>
            {
                new Outcome(RoomLoc.FRONT_END, ClergySlot.NEITHER, outcomeText_, wOutcs_, isPopup_),
                new Outcome(RoomLoc.BACK_END, ClergySlot.NEITHER, outcomeText_, wOutcs_, isPopup_),
                new Outcome(RoomLoc.HARDWARE, ClergySlot.NEITHER, outcomeText_, wOutcs_, isPopup_)
            };
        }

        //==== temple cards: only while the deity is not yet downloading ====
        addCardToLibrary("Mach-3", "The boot disk of the Abbess AM3L1A Mach-3 Model. She might be obsolete, but she knows her code.",
            new List<WrinkleReq> { new WrinkleReq(WrinkleNum.DOWNLOADING, 0, 0), new WrinkleReq(WrinkleNum.Squidbot, 0, 0) },
            new List<WrinkleCost>(),
            allRooms("The Abbess AM3L1A Mach-3 Model boots with a pious whir. She is ready to serve the temple.", false,
                new WrinkleOutcome(WrinkleNum.Squidbot, 1), new WrinkleOutcome(WrinkleNum.PIETY, 1), new WrinkleOutcome(WrinkleNum.BOOTING, 1)),
            PriorityNum.PRIORITY);

        // Mirrors Mach-3. It requires Spongenun at 0 and raises it by 1, as Mach-3 does with
        // Squidbot, and those two wrinkles are what the Liturgy requires. These two cards are the
        // only ones that pass PriorityNum.PRIORITY.
        addCardToLibrary("NanoNun", "The install disk of NaNette the NanoNun®. Public speaking and insider trading, in one absorbent package.",
            new List<WrinkleReq> { new WrinkleReq(WrinkleNum.DOWNLOADING, 0, 0), new WrinkleReq(WrinkleNum.Spongenun, 0, 0) },
            new List<WrinkleCost>(),
            allRooms("NaNette the NanoNun® soaks up her firmware and rises, glistening. POWER flows through the temple.", false,
                new WrinkleOutcome(WrinkleNum.Spongenun, 1), new WrinkleOutcome(WrinkleNum.POWER, 1), new WrinkleOutcome(WrinkleNum.BOOTING, 1)),
            PriorityNum.PRIORITY);

        // From here on, each temple card pairs a NEITHER outcome with clergy-specific outcomes for
        // the same room (SPONGENUN, SQUIDBOT or EITHER), and fills the other rooms with further
        // outcomes or with sin.
        addCardToLibrary("Sermon", "A sermon streamed to every media tube in Section B-2.",
            new List<WrinkleReq> { new WrinkleReq(WrinkleNum.DOWNLOADING, 0, 0) },
            new List<WrinkleCost>(),
            new List<Outcome>
            {
                new Outcome(RoomLoc.FRONT_END, ClergySlot.NEITHER, "The sermon plays between the advertisements. New FOLLOWERS tune in.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.FOLLOWERS, 2) }),
                new Outcome(RoomLoc.FRONT_END, ClergySlot.SPONGENUN, "NaNette preaches it live. The congregation swells, and so does her POWER.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.FOLLOWERS, 2), new WrinkleOutcome(WrinkleNum.POWER, 1) }),
                sin(RoomLoc.BACK_END),
                sin(RoomLoc.HARDWARE)
            });

        addCardToLibrary("Analytics", "Private analytics on the faithful, kept where no one can read them.",
            new List<WrinkleReq> { new WrinkleReq(WrinkleNum.DOWNLOADING, 0, 0) },
            new List<WrinkleCost>(),
            new List<Outcome>
            {
                new Outcome(RoomLoc.BACK_END, ClergySlot.NEITHER, "The numbers are crunched in silence. DATA accumulates.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.DATA, 2) }),
                new Outcome(RoomLoc.BACK_END, ClergySlot.SQUIDBOT, "The Abbess reads the numbers like scripture. DATA accumulates, and so does PIETY.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.DATA, 2), new WrinkleOutcome(WrinkleNum.PIETY, 1) }),
                sin(RoomLoc.FRONT_END),
                sin(RoomLoc.HARDWARE)
            });

        // EITHER appears here, in Offering and in the Liturgy. Here the clergy raise UPTIME by 3
        // instead of the 2 the empty slot gives.
        addCardToLibrary("Server", "A rack of humming servers, anointed with thermal paste.",
            new List<WrinkleReq> { new WrinkleReq(WrinkleNum.DOWNLOADING, 0, 0) },
            new List<WrinkleCost>(),
            new List<Outcome>
            {
                new Outcome(RoomLoc.HARDWARE, ClergySlot.NEITHER, "The servers hum along. UPTIME improves.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.UPTIME, 2) }),
                new Outcome(RoomLoc.HARDWARE, ClergySlot.EITHER, "The clergy lay hands on the racks, and the fans hum in harmony. UPTIME improves greatly.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.UPTIME, 3) }),
                sin(RoomLoc.FRONT_END),
                sin(RoomLoc.BACK_END)
            });

        // Broadcast has two BACK_END outcomes, NEITHER and SPONGENUN, but only a single NEITHER
        // outcome in FRONT_END.
        addCardToLibrary("Broadcast", "A broadcast that blesses its viewers and takes note of what they watch.",
            new List<WrinkleReq> { new WrinkleReq(WrinkleNum.DOWNLOADING, 0, 0) },
            new List<WrinkleCost>(),
            new List<Outcome>
            {
                new Outcome(RoomLoc.FRONT_END, ClergySlot.NEITHER, "The broadcast goes out. The faithful watch, and are watched.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.FOLLOWERS, 1), new WrinkleOutcome(WrinkleNum.DATA, 1) }),
                new Outcome(RoomLoc.BACK_END, ClergySlot.NEITHER, "Viewing habits are sold to the highest bidder.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.DATA, 1), new WrinkleOutcome(WrinkleNum.CREDIT, 1) }),
                new Outcome(RoomLoc.BACK_END, ClergySlot.SPONGENUN, "NaNette negotiates the advertising rates herself. The temple profits.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.CREDIT, 2), new WrinkleOutcome(WrinkleNum.POWER, 1) }),
                sin(RoomLoc.HARDWARE)
            });

        addCardToLibrary("Choir", "A choir of synthesizers, tuned to the hymns of the deep.",
            new List<WrinkleReq> { new WrinkleReq(WrinkleNum.DOWNLOADING, 0, 0) },
            new List<WrinkleCost>(),
            new List<Outcome>
            {
                new Outcome(RoomLoc.FRONT_END, ClergySlot.NEITHER, "The choir sings to the congregation. A few more FOLLOWERS hum along.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.FOLLOWERS, 1) }),
                new Outcome(RoomLoc.FRONT_END, ClergySlot.SQUIDBOT, "The Abbess conducts in perfect binary time. PIETY soars.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.PIETY, 2) }),
                new Outcome(RoomLoc.HARDWARE, ClergySlot.NEITHER, "The hymns are burned to firmware. UPTIME improves.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.UPTIME, 1) }),
                sin(RoomLoc.BACK_END)
            });

        // Archive's SQUIDBOT outcome raises Manual.
        addCardToLibrary("Archive", "Old scriptures on magnetic tape, filed in the temple vaults.",
            new List<WrinkleReq> { new WrinkleReq(WrinkleNum.DOWNLOADING, 0, 0) },
            new List<WrinkleCost>(),
            new List<Outcome>
            {
                new Outcome(RoomLoc.BACK_END, ClergySlot.NEITHER, "The tapes are indexed. DATA accumulates.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.DATA, 1) }),
                new Outcome(RoomLoc.BACK_END, ClergySlot.SQUIDBOT, "Deep in the vaults, the Abbess recovers a forgotten manual. She reads it with reverence.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.Manual, 1), new WrinkleOutcome(WrinkleNum.PIETY, 1) }),
                new Outcome(RoomLoc.HARDWARE, ClergySlot.NEITHER, "Spare tapes are sold as relics, and the drives run cooler.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.UPTIME, 1), new WrinkleOutcome(WrinkleNum.CREDIT, 1) }),
                sin(RoomLoc.FRONT_END)
            });

        // Offering is the only temple card with an outcome in all three rooms and no sin. Its
        // HARDWARE outcome uses a negative amount, lowering UPTIME by 1 while raising CREDIT by 2.
        addCardToLibrary("Offering", "The collection plate, now with contactless payment.",
            new List<WrinkleReq> { new WrinkleReq(WrinkleNum.DOWNLOADING, 0, 0) },
            new List<WrinkleCost>(),
            new List<Outcome>
            {
                new Outcome(RoomLoc.FRONT_END, ClergySlot.NEITHER, "The plate goes round. CREDIT trickles in.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.CREDIT, 1) }),
                new Outcome(RoomLoc.FRONT_END, ClergySlot.EITHER, "The clergy pass the plate themselves. Nobody dares give less.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.CREDIT, 2) }),
                new Outcome(RoomLoc.BACK_END, ClergySlot.NEITHER, "The offerings are invested quietly.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.CREDIT, 1) }),
                new Outcome(RoomLoc.HARDWARE, ClergySlot.NEITHER, "Spare parts are sold to pay the bills. CREDIT rises, UPTIME falls.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.CREDIT, 2), new WrinkleOutcome(WrinkleNum.UPTIME, -1) })
            });

        // The bridge to the god cards. It needs DOWNLOADING at 0 plus Spongenun and Squidbot each
        // from 1 to 999, which NanoNun and Mach-3 supply. Only the SPONGENUN_AND_SQUIDBOT outcome
        // raises DOWNLOADING; after that, every card requiring DOWNLOADING 0, 0 is out and cards
        // built with godReqs are in. The trailing true marks that outcome as a popup.
        addCardToLibrary("Liturgy", "The holy liturgy, to be run by both clergy at once on the temple's hardware.",
            new List<WrinkleReq> { new WrinkleReq(WrinkleNum.DOWNLOADING, 0, 0), new WrinkleReq(WrinkleNum.Spongenun, 1, 999), new WrinkleReq(WrinkleNum.Squidbot, 1, 999) },
            new List<WrinkleCost>(),
            new List<Outcome>
            {
                new Outcome(RoomLoc.HARDWARE, ClergySlot.NEITHER, "The liturgy runs unattended. UPTIME improves.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.UPTIME, 1) }),
                new Outcome(RoomLoc.HARDWARE, ClergySlot.EITHER, "A single voice recites the liturgy. The temple listens.",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.PIETY, 1), new WrinkleOutcome(WrinkleNum.POWER, 1) }),
                new Outcome(RoomLoc.HARDWARE, ClergySlot.SPONGENUN_AND_SQUIDBOT, "NaNette and the Abbess recite the liturgy in unison. The media tubes flicker, and something vast begins to download from the deep...",
                    new WrinkleOutcome[] { new WrinkleOutcome(WrinkleNum.DOWNLOADING, 1), new WrinkleOutcome(WrinkleNum.PIETY, 1), new WrinkleOutcome(WrinkleNum.POWER, 1) },
                    true),
                sin(RoomLoc.FRONT_END),
                sin(RoomLoc.BACK_END)
            });

        // Each sin adds 1 BRINE, so three sins bring BRINE to 3, which this card requires. Its
        // outcome adds 2 more (3 becomes 5), the BRINE that Pickled requires once downloading
        // starts. It also changes Luck by -10.
        addCardToLibrary("Brine", "The systematic sins have pickled the temple. The brine must go somewhere.",
            new List<WrinkleReq> { new WrinkleReq(WrinkleNum.DOWNLOADING, 0, 0), new WrinkleReq(WrinkleNum.BRINE, 3, 999) },
            new List<WrinkleCost>(),
            allRooms("Brine floods the room. The circuits corrode, and luck runs out with the tide.", false,
                new WrinkleOutcome(WrinkleNum.BRINE, 2), new WrinkleOutcome(WrinkleNum.Luck, -10)));

        //==== god cards: while the deity downloads ====
        List<WrinkleReq> godReqs(params WrinkleReq[] more_)
        {
            // Every god card needs DOWNLOADING from 1 to 999 and EPILOGUE from 0 to 2. The extra
            // requirements are appended after those two, so godReqs(new
            // WrinkleReq(WrinkleNum.BRINE, 5, 999)) yields three entries.
            List<WrinkleReq> reqs = new List<WrinkleReq> { new WrinkleReq(WrinkleNum.DOWNLOADING, 1, 999), new WrinkleReq(WrinkleNum.EPILOGUE, 0, 2) };
            reqs.AddRange(more_);
            return reqs;
        }

        void addGodCard(string title_, string handDescription_, string outcomeText_, WrinkleNum creature_, params WrinkleOutcome[] more_)
        {
            // The creature wrinkle and EPILOGUE each go up by 1 in every room. Any extra outcomes
            // follow them; for example, Tides gives Crab +1, EPILOGUE +1 and TIDES +1.
            List<WrinkleOutcome> wOutcs = new List<WrinkleOutcome> { new WrinkleOutcome(creature_, 1), new WrinkleOutcome(WrinkleNum.EPILOGUE, 1) };
            wOutcs.AddRange(more_);
            // God cards get no costs, no popup flag and no priority.
            addCardToLibrary(title_, handDescription_, godReqs(), new List<WrinkleCost>(), allRooms(outcomeText_, false, wOutcs.ToArray()));
        }

        // Five cards each raise Halio, Jelly or Crab. Each god card adds 1 EPILOGUE and requires
        // EPILOGUE of at most 2, so after three god cards (EPILOGUE goes 0, 1, 2, 3) no god card
        // qualifies and the final cards do.
        addGodCard("Star", "Five arms, one vision. The deity reaches for the sky.", "The deity's shape grows pointier and more radiant.", WrinkleNum.Halio);
        addGodCard("Splendor", "A glimmer of divine splendor on the seabed.", "The download shimmers with starlight.", WrinkleNum.Halio);
        addGodCard("Ecstasy", "Holy ecstasy, compressed for faster transfer.", "The faithful swoon. The deity regenerates a limb.", WrinkleNum.Halio);
        addGodCard("Unity", "All arms move as one.", "The temple's systems align around a single centre.", WrinkleNum.Halio);
        addGodCard("Abalone", "A shell of mother-of-pearl, polished to a mirror.", "The deity admires itself in the pearl and approves.", WrinkleNum.Halio);

        addGodCard("Jelly", "Ninety-five percent water, five percent revelation.", "The deity drifts in, translucent and serene.", WrinkleNum.Jelly);
        addGodCard("Spell", "An incantation with a sting in its tail.", "A tingling spell spreads through the temple's wiring.", WrinkleNum.Jelly);
        addGodCard("Seduction", "The gentle pulse of a bell in the current.", "The congregation sways, entranced by the glow.", WrinkleNum.Jelly);
        addGodCard("Mass", "A bloom of believers, gathered in one swarm.", "The deity multiplies. It is hard to tell where it ends.", WrinkleNum.Jelly);
        addGodCard("Anomaly", "Something in the feed that should not glow like that.", "An anomaly blossoms in the media tubes. It is beautiful.", WrinkleNum.Jelly);

        addGodCard("Soft-Shell", "A fresh molt, tender and full of promise.", "The deity sheds its old shell and grows.", WrinkleNum.Crab);
        addGodCard("Board", "A seat at the board, taken sideways.", "The deity acquires a controlling interest.", WrinkleNum.Crab);
        addGodCard("Stocks", "Shares in the tide, traded claw over claw.", "The market scuttles upward. Divinity is a good investment.", WrinkleNum.Crab);
        addGodCard("Tabernacle", "A hard shell for a holy dwelling.", "The deity moves into the temple and starts redecorating.", WrinkleNum.Crab);
        addGodCard("Tides", "The pull of the moon, scheduled in advance.", "The tides turn at the deity's command.", WrinkleNum.Crab,
            new WrinkleOutcome(WrinkleNum.TIDES, 1));

        // Built by hand rather than with addGodCard because its creature is Vliegende and it needs
        // the BRINE requirement on top of godReqs. Like the other god cards, it still adds 1
        // EPILOGUE.
        addCardToLibrary("Pickled", "The temple is more brine than code. Whatever is downloading has been marinating.",
            godReqs(new WrinkleReq(WrinkleNum.BRINE, 5, 999)),
            new List<WrinkleCost>(),
            allRooms("The download arrives soggy and strange. Something flies the flag of a ship that never makes port.", false,
                new WrinkleOutcome(WrinkleNum.Vliegende, 1), new WrinkleOutcome(WrinkleNum.EPILOGUE, 1)));

        //==== final cards: the deity arrives ====
        string[] finalTitles = { "VR", "ADMIN", "CEO", "DJIA", "404" };
        // This array pairs with finalTitles by index. The loop runs over finalTitles.Length, so
        // this array must be at least as long.
        string[] finalDescriptions =
        {
            "A virtual reality for a real divinity.",
            "The deity requests administrator privileges.",
            "The deity takes the corner office.",
            "The deity lists itself on the exchange.",
            "Page not found. The deity is everywhere instead."
        };
        for (int i = 0; i < finalTitles.Length; i++)
        {
            // Final cards require only EPILOGUE of 3 or more, with no DOWNLOADING condition. All
            // five share one outcome text and one popup outcome, which adds 1 Dymocode in every
            // room.
            addCardToLibrary(finalTitles[i], finalDescriptions[i],
                new List<WrinkleReq> { new WrinkleReq(WrinkleNum.EPILOGUE, 3, 999) },
                new List<WrinkleCost>(),
                allRooms("The download completes. The deity has arrived.", true, new WrinkleOutcome(WrinkleNum.Dymocode, 1)));
        }

        return loadAllCardsSuccess;
    }
}
