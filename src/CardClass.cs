/// <summary>
/// Two card classes; as ints, purifier is 0 and psyker 1.
/// </summary>
public enum CardClass
{
    purifier,
    psyker
}
