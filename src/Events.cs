//les evenements du combat, transmis par config.EventsConfig
namespace events
{
    /// <summary>
    /// Pairs the played card with the caracter it targets; the constructor stores both exactly as
    /// given, null included.
    /// </summary>
    public class CardPlayed
    {
        public CardWrapper card;
        public Caracter target;

        public CardPlayed(CardWrapper card, Caracter target)
        {
            this.card = card;
            this.target = target;
        }
    }

    public class CardDestroy
    {
        public CardWrapper card;

        public CardDestroy(CardWrapper card)
        {
            this.card = card;
        }
    }

    /// <summary>
    /// StartOfCombat, StartOfTurn, EndOfTurn, EndOfCombat and PlayerDeath carry no fields; their
    /// type alone tells which moment fired.
    /// </summary>
    public class StartOfCombat
    {
    }

    public class StartOfTurn
    {
    }

    public class EndOfTurn
    {
    }

    public class EndOfCombat
    {
    }

    /// <summary>
    /// Names who dealt the attack and how much damage; the amount is stored unchecked, so zero or
    /// negative passes through.
    /// </summary>
    public class AttackReceived
    {
        public Caracter source;
        public int damageDealt;

        public AttackReceived(Caracter source, int damageDealt)
        {
            this.source = source;
            this.damageDealt = damageDealt;
        }
    }

    public class PlayerDeath
    {
    }

    public class EnemyDestroy
    {
        public Enemy enemy;

        public EnemyDestroy(Enemy enemy)
        {
            this.enemy = enemy;
        }
    }
}
