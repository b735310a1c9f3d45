/// <summary>
/// Abstract subtype of AOECardEffect with no members of its own, used only as a type.
/// </summary>
public abstract class AmmunitionXAOEEffect : AOECardEffect
{
}
