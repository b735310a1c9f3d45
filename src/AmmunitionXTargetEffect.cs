/// <summary>
/// Abstract subtype of TargetCardEffect with no members of its own, used only as a type.
/// </summary>
public abstract class AmmunitionXTargetEffect : TargetCardEffect
{
}
