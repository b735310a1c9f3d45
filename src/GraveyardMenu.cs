/*
 * Shows the Deck's graveyard cards sorted by name, using the Deck's own card prefab. Awake needs a
 * DeckManager object in the scene. Close destroys the parent wrapper.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GraveyardMenu : MonoBehaviour
{
    public Deck deck;

    void Awake(){
        deck = GameObject.Find("DeckManager").GetComponent<Deck>();
    }

    void Start()
    {
        //sort your deck
        List<CardData> sortedDeck = new List<CardData>(deck.graveyardList);
        // Only a copy is sorted, so the graveyard order itself is unchanged.
        sortedDeck.Sort((x, y) => string.Compare(x.cardName, y.cardName));

        //generate the card
        foreach(CardData data in sortedDeck){
            GameObject tmp_card = Instantiate(deck.card, new Vector2(0,0), Quaternion.identity);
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
