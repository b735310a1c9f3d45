/// <summary>
/// Four rarities; as ints, starter is 0 through rare at 3.
/// </summary>
public enum Rarity
{
    starter,
    common,
    uncommon,
    rare
}
