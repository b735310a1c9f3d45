/// <summary>
/// Nine trigger moments; as ints they run 0 to 8 in order.
/// </summary>
public enum TriggerCondition
{
    StartOfCombat,
    EndOfCombat,
    StartOfTurn,
    EndOfTurn,
    EnemyDeath,
    AttackReceived,
    AttackPlayed,
    StrategyPlayed,
    PlayerDeath
}
