using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// deckList is the draw pile, drawn from index 0; graveyardList refills it once it runs out.
/// </summary>
public class Deck : MonoBehaviour
{
    public List<CardData> deckList = new List<CardData>();
    public List<CardData> graveyardList = new List<CardData>();

    public GameObject card;
    public Transform hand;
    public Hero hero;
    public EffectManager effectManager;
    public TextMeshProUGUI deckNumberText;
    public TextMeshProUGUI itemNumberText;
    private AudioManager audioManager;    


    void Start()
    {
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        // The counters are taken from the hero, replacing any inspector assignment.
        deckNumberText = hero.deckNumberText;
        itemNumberText = hero.itemNumberText;
    }

    //melange le deck en utilisant le random 
    public void shuffle()
    {
        if (deckList.Count > 0) {
            for (int i = 0; i < deckList.Count; i++) {
                CardData temp = deckList[i];
                // Random.Range with ints excludes the upper bound, so the swap index runs from i
                // to Count-1 and a card may stay put.
                int randomIndex = Random.Range(i, deckList.Count);
                deckList[i] = deckList[randomIndex];
                deckList[randomIndex] = temp;
            }
        }
    }

    //permet de piocher dans le deck (ajout dans la main de la carte du dessus)
    public void Draw()
    {
        // An empty draw pile takes over the discard pile and is shuffled. If both are empty
        // nothing is drawn, but the counter still refreshes.
        if (deckList.Count == 0) {
            deckList = new List<CardData>(graveyardList);
            graveyardList.Clear();
            shuffle();
        }
        //si il reste au moins une carte
        if (deckList.Count > 0)
        {
            audioManager.Play("draw");
            GameObject instantiatedCard = Instantiate(card, new Vector2(0f,0f), Quaternion.identity);
            instantiatedCard.transform.parent = hand;
            instantiatedCard.GetComponent<Card>().cardData = deckList[0];
            instantiatedCard.GetComponent<Card>().SetUp();
            // Index 0 is the top card and also the first match Remove finds.
            deckList.Remove(deckList[0]);
        }
        deckNumberText.text = deckList.Count.ToString();
    }

    public void DrawX(int amount)
    {
        // Any Draw may recycle the discard pile mid-loop; zero or less draws nothing.
        for (int i = 0; i < amount; i++)
        {
            Draw();
        }
    }

    public void AddCardToDeck(CardData card, int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            // The same CardData is appended amount times at the bottom, so it is drawn after the
            // current pile unless shuffled.
            deckList.Add(card);
        }
        deckNumberText.text = deckList.Count.ToString();
    }


    public void OnCardPlayed(events.CardPlayed evt){
        CardEffect ammunitionEffect = null;
        Card card = evt.card.gameObject.GetComponent<Card>();
        // Cost is paid before any effect runs.
        hero.currentPA -= card.cost;
        hero.ChangePA();
        for (int i = 0; i < card.effects.Count; i++) {
            CardEffect effect = card.effects[i];

            //la carte utilise des munitions
            if(effect is AmmunitionEffect || effect is AmmunitionXWithoutEffect){
                // Only the last ammunition effect is kept, and it runs after every other effect.
                ammunitionEffect = effect;
            }
            //la carte ce retire du deck (s'execute a la creation de la carte)
            else if(effect is RemoveEffect){
                // This changes the saved hero deck, not this fight's piles.
                hero.heroData.deck.Remove(card.cardData);
            }
            //l'effet ce joue a la fin du tour
            else if(!(effect is EndOfTurnEffect)){
                // End-of-turn effects are skipped here; DiscardHand runs them for cards left in
                // hand.
                effect.ExecuteEffect(effectManager, evt.target);
            }
        }

        //execute l'effet d'utilisation de munition de la carte
        if(ammunitionEffect != null){
            ammunitionEffect.ExecuteEffect(effectManager, evt.target);
        }


        //si c'est une carte d'attaque
        if(card.cardType == CardType.attack){
            // A copy, so adding the weapon leaves hero.items untouched.
            List<ItemData> playerItems = new List<ItemData>(hero.items);
            //si l'arme du perso peu reagir a l'attaque on la rajoute a la liste temporaire
            if(hero.weapon != null){
                playerItems.Add(hero.weapon);
            }
            foreach(ItemData item in playerItems){
                // triggers, effects and values are parallel lists and must share one length.
                for(int i=0; i<item.triggers.Count; i++){
                    //si l'objet reagie a l'attaque on execute sont effet
                    if(item.triggers[i] == TriggerCondition.AttackPlayed){
                        // value is set just before each call because the effect asset may be
                        // shared with a different value.
                        item.effects[i].value = item.values[i];
                        item.effects[i].ExecuteEffect(effectManager, evt.target);
                    }
                }
            }
        }

        //si c'est une carte strategie
        if(card.cardType == CardType.strategy){
            // Only items react to strategies; the weapon is not included.
            foreach(ItemData item in hero.items){
                for(int i=0; i<item.effects.Count; i++){
                    //si l'objet reagie a une strategie on execute son effet
                    if(item.triggers[i] == TriggerCondition.StrategyPlayed){
                        item.effects[i].value = item.values[i];
                        item.effects[i].ExecuteEffect(effectManager, evt.target);
                    }
                }
            }
        }
    }


    public void DiscardX(int amount)
    {
        // A snapshot of the hand. Each pick is removed so no card is discarded twice, and asking
        // for more than the hand holds discards all of it.
        List<CardWrapper> defausseCandidateList = new List<CardWrapper>(hand.GetComponentsInChildren<CardWrapper>());
        for (int i = 0; i < amount; i++)
        {
            if (defausseCandidateList.Count == 0) break;
            int randomIndex = Random.Range(0, defausseCandidateList.Count);
            Discard(defausseCandidateList[randomIndex]);
            defausseCandidateList.RemoveAt(randomIndex);
        }
    }
    public void DiscardHand()
    {
        // GetComponentsInChildren returns an array, so destroying cards during the loop does not
        // disturb iteration.
        foreach(CardWrapper cardWrapper in hand.GetComponentsInChildren<CardWrapper>())
        {
            Card card = cardWrapper.GetComponent<Card>();
            for (int i = 0; i < card.effects.Count; i++) {
                CardEffect effect = card.effects[i];
                //l'effet ce joue a la fin du tour
                if(effect is EndOfTurnEffect){
                    // effectValues lines up with effects by index; the hero is always the target.
                    effect.value = card.effectValues[i];
                    effect.ExecuteEffect(effectManager, hero);
                }
            }
            Discard(cardWrapper);
        }
    }
    void Discard(CardWrapper card)
    {
        audioManager.Play("discard");
        hand.GetComponent<CardContainer>().DestroyCard(card);
    }
    
    //quand une carte est mise au cimetier on l'ajoute au cimetiere (si pas unique ou pas deja jouée)
    public void OnCardDestroy(events.CardDestroy evt){
        var card = evt.card.gameObject.GetComponent<Card>();
        // A card is kept unless it is both unique and already played, so a played unique card
        // leaves the cycle.
        if(!card.unique || !card.hasBeenPlayed){
            graveyardList.Add(card.cardData);
        }
    }
}
