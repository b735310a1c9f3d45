/*
 * Editor asset holding one enemy's name, health, starting shield, artwork, and lists of actions,
 * values, triggers and passives with their values.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "EnemyData", menuName = "My Game/Enemy Data")]
public class EnemyData : Data
{
    public string enemyName;
    public int maxHealth;
    public int startingShield;
    public Sprite artwork;
    public bool hasPatern;
    public List<EnemyAction> actions;
    public List<int> values;
    public List<TriggerCondition> triggers;
    public List<EnemyAction> passifs;
    public List<int> passifValues;
}
