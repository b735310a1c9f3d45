using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Runs a fight's turn loop: the hero's turn, then each enemy acts, then the hero's next turn
/// begins.
/// </summary>
public class TurnSystem : MonoBehaviour
{

    //description
    //1 Heros can play for ett turn
    //2 ennemy use a card from his deck
    //3 heros can play another time
    //4 ennemy play card

    public Deck deckManager;
    public EnemyManager enemyManager;

    public TextMeshProUGUI mainMonsterName;
    public Image background;

    public Hero hero;
    public Transform playArea;
    public List<EnemyData> enemiesList;

    config.EventsConfig eventsConfig;

    /// <summary>
    /// Set while EndOfTurn runs, so extra clicks cannot start a second coroutine.
    /// </summary>
    bool endOfTurn;

    private void Awake()
    {
        eventsConfig = GameObject.Find("EventManager").GetComponent<EventManager>().eventsconfig;
    }

    public void SetUp()
    {
        endOfTurn = false;
        // enemiesList needs at least one entry; the first enemy names the fight.
        mainMonsterName.text = enemiesList[0].enemyName;
        SummonStartingEnemies();


        // Start of combat fires before the first start of turn, and both fire before the opening
        // hand is drawn.
        eventsConfig?.OnStartOfCombat?.Invoke(new events.StartOfCombat());
        eventsConfig?.OnStartOfTurn?.Invoke(new events.StartOfTurn());

        // melanger le deck
        deckManager.shuffle();
        // piocher la main
        deckManager.DrawX(hero.heroData.handSize);
    }

    public void OnClickEndOfTurn()
    {
        if (!endOfTurn) {
            StartCoroutine(EndOfTurn());
        }


    }

    public IEnumerator EndOfTurn()
    {
        endOfTurn = true;
        // les joueurs ont joue leur turn

        // end of turn affecting both enemies and heros
        eventsConfig?.OnEndOfTurn?.Invoke(new events.EndOfTurn());
        yield return new WaitForEndOfFrame();

        deckManager.DiscardHand();

        hero.StateEndTurn();
        // effets de fin de tour des enemies et des heros
        yield return new WaitForSecondsRealtime(0.5f);

        // The enemy list is captured once. An enemy destroyed mid-turn compares equal to null
        // under Unity's == and is skipped.
        Enemy[] enemies = playArea.GetComponentsInChildren<Enemy>();

        // Cleanse Field Effect
        foreach (Enemy enemy in enemies)
        {
            enemy.ResetShield();
            enemy.StateStartTurn();
        }
        yield return new WaitForSecondsRealtime(0.5f);
        // les ennemies joue leur carte
        foreach (Enemy enemy in enemies)
        {
            if (enemy != null)
            {
                enemy.nextAction.value = enemy.value;
                enemy.nextAction.ExecuteAction(enemyManager, enemy);
                yield return new WaitForSecondsRealtime(0.5f);
                // Checked again because the enemy may be destroyed during its action or the wait.
                if (enemy != null)
                {
                    enemy.NextActionPrevision();
                }
            }
            
        }

        // end turn field effect
        foreach (Enemy enemy in enemies)
        {
            if(enemy != null)
            {
                enemy.StateEndTurn();
            }
            
        }
        yield return new WaitForSecondsRealtime(0.5f);

        // The hero's shield resets only after every enemy has acted, so shield built on the hero's
        // turn absorbs those attacks.
        hero.ResetShield();
        hero.StateStartTurn();


        yield return new WaitForEndOfFrame();
        eventsConfig?.OnStartOfTurn?.Invoke(new events.StartOfTurn());



        // les heros reprennent des AP
        yield return new WaitForSecondsRealtime(0.5f);
        hero.ResetPA();

        deckManager.DrawX(hero.handSize);
        // Cleared last, so End Turn stays locked until the new hand is drawn.
        endOfTurn = false;
    }

    private void SummonStartingEnemies()
    {
        foreach (EnemyData enemyData in enemiesList)
        {
            enemyManager.Summon(enemyData);
        }
    }

}
