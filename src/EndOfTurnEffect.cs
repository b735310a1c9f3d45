/// <summary>
/// Deck checks this type to delay the effect until DiscardHand.
/// </summary>
public abstract class EndOfTurnEffect : CardEffect
{
    // l'effet ce jour en fin de tour pour les carte dans la main (active que le boolean endOfTurn de la card est a true)

}
