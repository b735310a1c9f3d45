/// <summary>
/// Two card types; as ints, attack is 0 and strategy 1.
/// </summary>
public enum CardType
{
    attack,
    strategy
}
