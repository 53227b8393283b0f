using UnityEngine;

public class CardHandViz : MonoBehaviour
{
    public CardViz[] cardVizs;

    public int getHandSize()
    {
        return cardVizs.Length;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Each slot learns its own index, used when returning cards to their place.
        for (int i = 0; i < cardVizs.Length; i++)
        {
            cardVizs[i].handIdx = i;
        }
    }

    public void returnCardsToHand()
    {
        for (int i = 0; i < cardVizs.Length; i++)
        {
            cardVizs[i].returnToHand();
        }
    }

    //hide and show "cards"
    public void setActive(bool setting_)
    {
        this.gameObject.SetActive(setting_);
    }
}
