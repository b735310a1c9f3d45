/// <summary>
/// Adds no members; it only marks its subclasses by type.
/// </summary>
public abstract class EchoEffect : CardEffect
{   
    //effet ce lancant au debut du turn, modifie avec le champs value de la carte (active que le boolean echo de la card est a true)

}
