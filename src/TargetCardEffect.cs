/// <summary>
/// No members; single-target effects such as WeakEffect derive from it.
/// </summary>
public abstract class TargetCardEffect : CardEffect
{
    //effet ce lancant que si le caracter cible peut etre ciblé (oppose a un effect AOE)

}
