/*
 * Runs the hero's items in battle. OnStartOfCombat copies hero.items plus any weapon into a local
 * list, and the handlers that run effects walk that list, so it must be called first. Each item
 * holds parallel triggers, effects and values lists; a matching trigger copies its value into the
 * effect and runs it with the effect manager. On a player death, the first item with a death
 * trigger is consumed instead of the defeat screen loading.
 */
using System.Collections.Generic;
using events;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ItemManager : MonoBehaviour
{
    public EffectManager effectManager;
    public Hero hero;

    List<ItemData> items;

    public void OnStartOfCombat()
    {
        // A fresh copy, so adding the weapon leaves hero.items unchanged.
        items = new List<ItemData>(hero.items);

        if(hero.weapon != null)
        {
            items.Add(hero.weapon);
        }

        foreach (ItemData item in items)
        {
            for (int i = 0; i < item.triggers.Count; i++)
            {
                if (item.triggers[i] == TriggerCondition.StartOfCombat)
                {
                    item.effects[i].value = item.values[i];
                    item.effects[i].ExecuteEffect(effectManager, hero);
                }
            }
        }
    }

    public void OnEndOfCombat()
    {
        foreach (ItemData item in items)
        {
            for (int i = 0; i < item.triggers.Count; i++)
            {
                if (item.triggers[i] == TriggerCondition.EndOfCombat)
                {
                    item.effects[i].value = item.values[i];
                    item.effects[i].ExecuteEffect(effectManager, hero);
                }
            }
        }
    }

    public void OnStartOfTurn()
    {
        foreach (ItemData item in items)
        {
            for (int i = 0; i < item.triggers.Count; i++)
            {
                if (item.triggers[i] == TriggerCondition.StartOfTurn)
                {
                    item.effects[i].value = item.values[i];
                    item.effects[i].ExecuteEffect(effectManager, hero);
                }
            }
        }
    }

    public void OnEndOfTurn()
    {
        foreach (ItemData item in items)
        {
            for (int i = 0; i < item.triggers.Count; i++)
            {
                if (item.triggers[i] == TriggerCondition.EndOfTurn)
                {
                    item.effects[i].value = item.values[i];
                    item.effects[i].ExecuteEffect(effectManager, hero);
                }
            }
        }
    }

    public void OnAttackPlayed()
    {

    }

    /// <summary>
    /// All of an item's triggers run first. If the item had a death trigger, it is removed from
    /// both lists and from the count text, and the method returns at once, which also stops the
    /// foreach from continuing over a list it just changed. Reaching the end of the loop means no
    /// item had such a trigger.
    /// </summary>
    public void OnPlayerDeath()
    {
        ItemData targetItem = null;
        bool banestonePresent = false;
        foreach (ItemData item in items)
        {
            for (int i = 0; i < item.triggers.Count; i++)
            {
                if (item.triggers[i] == TriggerCondition.PlayerDeath)
                {
                    banestonePresent = true;
                    item.effects[i].value = item.values[i];
                    item.effects[i].ExecuteEffect(effectManager, hero);
                    targetItem = item;
                }
                
            }

            if(targetItem != null)
            {
                hero.items.Remove(targetItem);
                items.Remove(targetItem);
                hero.itemNumberText.text = hero.items.Count.ToString();
                return;
            }
        }

        if (!banestonePresent)
        {
            SceneManager.LoadScene("DefeatScreen");
        }
   }

    public void OnEnemyDestroy(EnemyDestroy evt)
    {
        foreach (ItemData item in items)
        {
            for (int i = 0; i < item.triggers.Count; i++)
            {
                if (item.triggers[i] == TriggerCondition.EnemyDeath)
                {
                    item.effects[i].value = item.values[i];
                    item.effects[i].ExecuteEffect(effectManager, hero);
                }
            }
        }

    }

    public void OnAttackReceived(AttackReceived evt)
    {
        Debug.Log("event triggered");
        foreach (ItemData item in items)
        {
            for(int i = 0; i < item.triggers.Count; i++)
            {
                
                if (item.triggers[i] == TriggerCondition.AttackReceived)
                {
                    item.effects[i].value = item.values[i];
                    // Effects here get the attack's source as their second argument, rather than
                    // the hero.
                    item.effects[i].ExecuteEffect(effectManager, evt.source);
                }
            }
        }
    }
}
