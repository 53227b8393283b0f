/*
 * Holds a card's text, wrinkle requirements, wrinkle costs and outcomes, and finds the one outcome
 * that matches a clergy slot and room. Both lookup methods first call hasValidClergyOutcome, which
 * accepts exactly one match, then scan outcomes for that match; on failure they log and return an
 * empty array or null. isValid checks each requirement against the caller's wrinkle counts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class CardVizProperties
{
    public Text title;
    public Text handDescription;
    public Text OutcomeText;
}


[System.Serializable]
public class Card
{
    /// <summary>
    /// Not public, so these are set only by the constructor and read through the getters below.
    /// </summary>
    protected int cardNum;
    PriorityNum priority;

    public string title;
    public string handDescription;
    public List<WrinkleReq> wrinkleReqs; 
    public List<WrinkleCost> wrinkleCosts;
    public List<Outcome> outcomes;

    public int getCardNum()
    {
        return cardNum;
    }
    public PriorityNum getPriorityNum()
    {
        return priority;
    }
    public string getHandDescription()
    {
        return handDescription;
    }

    /// <summary>
    /// The lists are stored as passed, not copied, and must not be null, or the add and check
    /// methods will throw.
    /// </summary>
    public Card(int cardNum_, string title_, string handDescription_, List<WrinkleReq> wReqs_,
                List<WrinkleCost> wCosts_, List<Outcome> outc_, PriorityNum priorityNum_)
    {
        cardNum = cardNum_;
        title = title_;
        handDescription = handDescription_;
        wrinkleReqs = wReqs_;
        wrinkleCosts = wCosts_;
        outcomes = outc_;
        priority = priorityNum_;
    }

    /// <summary>
    /// Gives an empty array when zero or several outcomes match, so callers can loop over the
    /// result without a null check.
    /// </summary>
    public WrinkleOutcome[] getRoomClergyWrinkleOutcomes(ClergySlot _cSlot, RoomLoc roomNum_)
    {
        if (!hasValidClergyOutcome(_cSlot, roomNum_))
        {
            Debug.Log("BUG in Card.getClergyWrinkleOutcomes(...): invalid clergy slot outcome(s) in Card " + title + " " + _cSlot);
            return new WrinkleOutcome[0];
        }

        for (int i = 0; i < outcomes.Count; i++)
        {
            if (outcomes[i].clergy == _cSlot && outcomes[i].Room == roomNum_)
            {
                return outcomes[i].GetWrinkleOutcomes();
            }
        }
        // Only reached if validation passed but the scan found nothing, which cannot happen while
        // both use the same match condition.
        Debug.Log("BUG in Card.getClergyWrinkleOutcomes(...): hasValidClergySlotOutcome(...) needs fixing");
        return new WrinkleOutcome[0];
    }

    /// <summary>
    /// Same lookup as above but returns the Outcome itself, so callers must handle null.
    /// </summary>
    public Outcome getRoomClergyOutcome(ClergySlot _cSlot, RoomLoc roomNum_)
    {
        if (!hasValidClergyOutcome(_cSlot, roomNum_))
        {
            Debug.Log("BUG in Card.getClergyWrinkleOutcomes(...): invalid clergy slot outcome(s) in Card " + title + " " + _cSlot);
            return null;
        }

        for (int i = 0; i < outcomes.Count; i++)
        {
            if (outcomes[i].clergy == _cSlot && outcomes[i].Room == roomNum_)
            {
                return outcomes[i];
            }
        }
        Debug.Log("BUG in Card.getClergyWrinkleOutcomes(...): hasValidClergySlotOutcome(...) needs fixing");
        return null;
    }

    /// <summary>
    /// The same array reference goes to each requirement; the first failing one returns false, and
    /// an empty wrinkleReqs gives true.
    /// </summary>
    public bool isValid(ref int[] _WrinkleNums)
    {
        for (int i = 0; i < wrinkleReqs.Count; i++)
        {
            if (!wrinkleReqs[i].isValid(ref _WrinkleNums))
            {
                return false;
            }
        }
        return true;
    }


    public bool addWrinkleReq(WrinkleNum ww_, int min_, int max_)
    {
        bool success = true;
        wrinkleReqs.Add(new WrinkleReq(ww_, min_, max_));
        if (!success)
        {
            Debug.Log("ERROR in Card.addWrinkleReq(): success == false");
        }
        return success;
    }

    public bool addWrinkleCost(WrinkleNum ww_, int cost_)
    {
        bool success = true;
        wrinkleCosts.Add(new WrinkleCost(ww_, cost_));
        if (!success)
        {
            Debug.Log("ERROR in Card.addWrinkleCost(): success == false");
        }
        return success;
    }

    /// <summary>
    /// Counts matches; for example, two outcomes for the same slot in room 1 give num 2, which logs
    /// and returns false, while none returns false without logging.
    /// </summary>
    public bool hasValidClergyOutcome(ClergySlot _cSlot, RoomLoc roomLoc_)
    {
        int num = 0;
        for (int i = 0; i < outcomes.Count; i++)
        {
            if (outcomes[i].clergy == _cSlot && outcomes[i].Room == roomLoc_)
            {
                num++;
            }
        }
        if (num == 0)
        {
            return false;
        }
        if (num != 1)
        {
            Debug.Log("BUG in Card " + title + ": has " + num + " outcomes for " + _cSlot);
            return false;
        }
        return true;
    }
}
