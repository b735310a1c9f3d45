using System;
using UnityEngine.Events;
using events;

namespace config
{
    /// <summary>
    /// One event per combat moment; the listeners are set on the EventManager of the scene.
    /// </summary>
    [Serializable]
    public class EventsConfig
    {
        public UnityEvent<CardPlayed> OnCardPlayed;
        public UnityEvent<CardDestroy> OnCardDestroy;
        public UnityEvent<StartOfCombat> OnStartOfCombat;
        public UnityEvent<StartOfTurn> OnStartOfTurn;
        public UnityEvent<EndOfTurn> OnEndOfTurn;
        public UnityEvent<EndOfCombat> OnEndOfCombat;
        public UnityEvent<AttackReceived> OnAttackReceived;
        public UnityEvent<PlayerDeath> OnPlayerDeath;
        public UnityEvent<EnemyDestroy> OnEnemyDestroy;
    }
}
