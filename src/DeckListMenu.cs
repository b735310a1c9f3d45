/*
 * Shows the deck as card objects sorted by name. Awake takes the list from a DeckManager's Deck
 * when one exists, and otherwise from the Hero's heroData; Start then creates one card child per
 * entry. Close destroys the parent object, so the menu must sit under a wrapper.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DeckListMenu : MonoBehaviour
{
    public List<CardData> deck;

    public GameObject card;

    void Awake(){
        // A DeckManager in the scene takes priority over the hero's stored deck.
        if(GameObject.Find("DeckManager")){
            deck = GameObject.Find("DeckManager").GetComponent<Deck>().deckList;
        }else{
            deck = GameObject.Find("Hero").GetComponent<Hero>().heroData.deck;
        }
    }

    void Start()
    {
        //sort your deck
        List<CardData> sortedDeck = new List<CardData>(deck);
        // The sort works on a copy, so the source deck keeps its order; string.Compare here is
        // culture-sensitive.
        sortedDeck.Sort((x, y) => string.Compare(x.cardName, y.cardName));

        //generate the card
        foreach(CardData data in sortedDeck){
            GameObject tmp_card = Instantiate(card, new Vector2(0,0), Quaternion.identity);
            // Reparenting keeps the world scale, so the next line resets the local scale to 1.
            tmp_card.transform.parent = transform;
            tmp_card.transform.localScale = new Vector2(1,1);
            tmp_card.GetComponent<Card>().cardData = data;
            tmp_card.GetComponent<Card>().SetUp();
        }
    }

    public void Close(){
        Destroy(transform.parent.gameObject);
    }
}
