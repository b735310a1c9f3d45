/*
 * Runs the enemy side of a battle. It keeps the enemies found under playArea in a cached array,
 * lays them out on a front and a back line, and forwards combat events to each enemy's passives.
 * Passives receive this manager and their own enemy, and the public Deal, Gain, Heal and Imune
 * methods apply effects to the hero or to a given target. Awake caches the events config and the
 * enemy list, and Start caches the audio manager. Summons and destructions both refresh the array
 * through Reorganize. When a destruction leaves no enemies, it raises end of combat once and asks
 * the RewardManager for the reward.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using config;
using events;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyManager : MonoBehaviour
{
    public Hero hero;

    public List<RectTransform> enemiesPosition = new List<RectTransform>();
    /// <summary>
    /// Cached result of ListEnemies. The trigger loops, the summon cap and the win check all read
    /// it, so it reflects the hierarchy only as of the last refresh.
    /// </summary>
    Enemy[] enemies;
    public Transform playArea;

    public RectTransform enemyFrontLine;
    public RectTransform enemyBackLine;

    public GameObject enemy;
    public GameObject placeHolder;
    /// <summary>
    /// Spacer placed on the back line only when there are exactly four enemies; Reorganize destroys
    /// it and recreates it as needed.
    /// </summary>
    GameObject tmpPlaceHolder;

    public EnemyData summonData;

    /// <summary>
    /// Keeps end of combat from being raised more than once when several destructions finish with
    /// no enemies left.
    /// </summary>
    bool winTriggered = false;
    private config.EventsConfig eventsConfig;

    private AudioManager audioManager;

    private void Awake()
    {
        // récupérer EventsConfig
        eventsConfig = GameObject.Find("EventManager").GetComponent<EventManager>().eventsconfig;

        // Listing in Awake fills the array before the Start methods of objects already in the
        // scene run.
        ListEnemies();
    }

    private void Start()
    {
        audioManager=GameObject.Find("AudioManager").GetComponent<AudioManager>();
    }


    public void ListEnemies()
    {
        enemies = playArea.GetComponentsInChildren<Enemy>();
        Debug.Log("liste faite");
        enemiesPosition.Clear();
        foreach (Enemy enemy in enemies)
        {
            
            enemiesPosition.Add(enemy.GetComponent<RectTransform>());
        }
    }

    public void Summon(EnemyData enemyData)
    {
        // The cap counts the cached array before the new enemy joins. With four present the summon
        // succeeds and a fifth is laid out; with five, nothing happens.
        if(enemies.Length < 5)
        {
            // audioManager is assigned only in Start, so this check lets an earlier summon go
            // ahead without sound.
            if(audioManager != null)
            {
                audioManager.Play("invoke");
            }
            GameObject tmp = Instantiate(enemy, new Vector2(0, 0), Quaternion.identity);
            tmp.transform.parent = enemyFrontLine;
            tmp.transform.localScale = new Vector3(1f, 1f, 1f);

            tmp.GetComponent<Enemy>().enemyData = enemyData;
            tmp.GetComponent<Enemy>().SetUp();
            Reorganize();
        }
    }

    public void Shield(int amount, Caracter target)
    {
        target.GainShield(amount);
        target.GetComponentInChildren<Shield>().ShieldChange();
    }

    public void Heal(int amount, Caracter target)
    {
        target.Heal(amount, false);
    }

    public void HealAll(int amount)
    {
        foreach (Enemy enemy in enemies)
        {
            enemy.Heal(amount, false);
        }
    }

    public void DealDamage(int amount, Caracter source)
    {
        hero.classicHit.Play();
        audioManager.Play("hit");
        hero.TakeDamage(amount, source);
        
    }

    public void DealPiercingDamage(int amount, Caracter source)
    {
        hero.classicHit.Play();
        audioManager.Play("hit");
        hero.TakePiercingDamage(amount, source);
    }

    public void DealBurn(int amount)
    {
        hero.TakeBurn(amount);
    }

    public void DealBleed(int amount)
    {
        hero.TakeBleed(amount);
    }

    public void DealPoison(int amount)
    {
        hero.TakePoison(amount);
    }

    public void GainForce(int amount, Caracter target)
    {
        target.GainForce(amount);
    }

    public void DealWeak(int amount)
    {
        hero.TakeWeak(amount);
    }

    public void DealFrail(int amount)
    {
        hero.TakeFrail(amount);
    }

    public void GainEvade(int amount, Caracter target)
    {
        target.GainEvade(amount);
    }

    public void GainPersist(int amount, Caracter target)
    {
        target.GainPersist(amount);
    }

    public void BurnImune(Caracter target)
    {
        target.BecomeBurnImune();
    }

    public void PoisonImune(Caracter target)
    {
        target.BecomePoisonImune();
    }

    public void BleedImune(Caracter target)
    {
        target.BecomeBleedImune();
    }

    public void HealImune(Caracter target)
    {
        target.BecomeHealImune();
    }
    public void OverworkImune(Caracter target)
    {
        target.BecomeOverworkImune();
    }


    /// <summary>
    /// Rebuilds the layout from scratch: refresh the list, drop the old spacer, move every enemy
    /// back under playArea, then reparent by index. Three enemies give 2 front and 1 back; four
    /// give 3 front and 1 back plus the spacer; five give 3 front (indices 0, 1 and 3) and 2 back.
    /// </summary>
    void Reorganize()
    {
        ListEnemies();
        Debug.Log("reorganisation des " + enemies.Length + "enemies restant");
        if(tmpPlaceHolder != null)
        {
            Destroy(tmpPlaceHolder);
            tmpPlaceHolder= null;
        }

        foreach (Enemy enemy in enemies)
        {
            // Moving all enemies to playArea first empties both lines, so the reparenting below
            // appends them in list order.
            enemy.transform.parent = playArea;
        }

        for (int i = 0; i < enemies.Length; i++)
        {
            if(i < 2)
            {
                enemies[i].transform.parent = enemyFrontLine;
            }
            else if(i == 3)
            {
                if(enemies.Length == 3)
                {
                    enemies[i].transform.parent = enemyBackLine;
                }
                else
                {
                    enemies[i].transform.parent = enemyFrontLine;
                }
            }
            else
            {
                enemies[i].transform.parent = enemyBackLine;
            }
        }

        if(enemies.Length == 4)
        {
            tmpPlaceHolder = Instantiate(placeHolder, new Vector2(0, 0), Quaternion.identity);
            tmpPlaceHolder.transform.parent = enemyBackLine;
        }
    }

    /// <summary>
    /// triggers, passifs and passifValues are parallel lists per enemy. Each matching passif gets
    /// its value from the same index just before it runs with this manager and its enemy.
    /// </summary>
    public void OnStartOfCombat()
    {       
        foreach (Enemy enemy in enemies)
        {
            
            for (int i = 0; i < enemy.triggers.Count; i++)
            {
                if (enemy.triggers[i] == TriggerCondition.StartOfCombat)
                {

                    enemy.passifs[i].value = enemy.passifValues[i];
                    enemy.passifs[i].ExecuteAction(this, enemy);
                }
            }
        }
    }

    public void OnStartOfTurn()
    {
        foreach (Enemy enemy in enemies)
        {
            for (int i = 0; i < enemy.triggers.Count; i++)
            {
                if (enemy.triggers[i] == TriggerCondition.StartOfTurn)
                {
                    enemy.passifs[i].value = enemy.passifValues[i];
                    enemy.passifs[i].ExecuteAction(this, enemy);
                }
            }
        }
    }

    public void OnEndOfTurn()
    {
        foreach (Enemy enemy in enemies)
        {
            for (int i = 0; i < enemy.triggers.Count; i++)
            {
                if (enemy.triggers[i] == TriggerCondition.EndOfTurn)
                {
                    enemy.passifs[i].value = enemy.passifValues[i];
                    enemy.passifs[i].ExecuteAction(this, enemy);
                }
            }
        }
    }

    public void OnAttackReceived(AttackReceived evt)
    {
        Debug.Log("attack landed");
        foreach (Enemy enemy in enemies)
        {
            for (int i = 0; i < enemy.triggers.Count; i++)
            {
                if (enemy.triggers[i] == TriggerCondition.AttackReceived)
                {   
                    // A LifeSteal passif ignores its stored value: each enemy holding one on this
                    // trigger heals by the damage reported in the event. Other passifs run as
                    // usual.
                    if(enemy.passifs[i] is LifeSteal)
                    {
                        enemy.Heal(evt.damageDealt, false);
                    }
                    else
                    {
                        Debug.Log("passif exec");      
                        enemy.passifs[i].value = enemy.passifValues[i];
                        enemy.passifs[i].ExecuteAction(this, enemy);
                    }           
                }
            }
        }
    }

    public void OnEnemyDestroy(EnemyDestroy evt)
    {
        StartCoroutine(EnemyDestroyer(evt.enemy.gameObject));

    }

    private IEnumerator EnemyDestroyer(GameObject enemy)
    {
        Debug.Log("event recu");
        Destroy(enemy);

        // Destroy takes effect only at the end of the frame, so this wait keeps the dying enemy
        // out of the list that Reorganize rebuilds.
        yield return new WaitForEndOfFrame();

        Debug.Log("enemies detruit");

        Reorganize();

        Debug.Log("reorganisation faite");

        yield return new WaitForEndOfFrame();

        // The end-of-combat event is raised first, then one more frame passes before the
        // RewardManager object, found by name, gives the reward.
        if(enemies.Length == 0 && !winTriggered)
        {
            winTriggered = true;
            eventsConfig?.OnEndOfCombat?.Invoke(new EndOfCombat());
            yield return new WaitForEndOfFrame();
            GameObject.Find("RewardManager").GetComponent<RewardManager>().GiveReward();
            
        }
    }
}
