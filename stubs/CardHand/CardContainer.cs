// Replacement for the card-hand library's CardContainer, written from its callers: the hand object
// named "Hand", where a card dropped on a target is played, and from which cards leave.
using UnityEngine;

public class CardContainer : MonoBehaviour
{
    private config.EventsConfig eventsConfig;

    private void Start()
    {
        eventsConfig = GameObject.Find("EventManager").GetComponent<EventManager>().eventsconfig;
    }

    /// <summary>
    /// A card dropped on a target is played, unless the hero lacks the PA for its cost or the
    /// ammunition it needs, or the card needs an enemy and the target is none. A card that needs no
    /// target is played on the hero.
    /// </summary>
    public bool OnCardDrop(CardWrapper cardWrapper, Caracter target)
    {
        Card card = cardWrapper.GetComponent<Card>();
        Hero hero = GameObject.Find("Hero").GetComponent<Hero>();
        if (hero.currentPA < card.cost || (card.ammoNeeded > 0 && card.ammoNeeded > hero.weapon.ammunition))
        {
            return false;
        }
        if (!card.needTarget)
        {
            target = hero;
        }
        else if (target == null || !target.TryGetComponent<Enemy>(out _))
        {
            return false;
        }
        card.hasBeenPlayed = true;
        // The card leaves the hand before its effects run, so a discard effect cannot pick it.
        cardWrapper.transform.parent = null;
        eventsConfig.OnCardPlayed.Invoke(new events.CardPlayed(cardWrapper, target));
        DestroyCard(cardWrapper);
        return true;
    }

    public void DestroyCard(CardWrapper card)
    {
        eventsConfig.OnCardDestroy.Invoke(new events.CardDestroy(card));
        Destroy(card.gameObject);
    }
}
