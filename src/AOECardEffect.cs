/// <summary>
/// Abstract subtype of CardEffect with no members of its own, used only as a type.
/// </summary>
public abstract class AOECardEffect : CardEffect
{
}
