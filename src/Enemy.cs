/*
 * Enemy combatant that copies its stats, actions and passives from enemyData in SetUp, which must
 * run first. NextActionPrevision picks the next action in pattern order or at random.
 * ValueModification then scales its value by the enemy's current modifiers and sets the preview
 * text and icon. Each damage or heal override raises an enemy-destroy event when health ends at or
 * below zero.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//Classe enemy contennant les information d'un ennemi
public class Enemy : Caracter
{
    public EnemyAction nextAction;
    public int baseValue;
    public int value;
    public int i;
    public string enemyName;
    public Image artwork;
    public Image nextActionIcone;
    public TextMeshProUGUI valueText;
    public bool hasPatern;
    private int len;
    public List<EnemyAction> actions;
    public List<int> values;
    public GameObject passifIcone;
    public List<TriggerCondition> triggers;
    public List<EnemyAction> passifs;
    public List<int> passifValues;
    public EnemyData enemyData;
    public EnemyAction wait;
    private config.EventsConfig eventsConfig;

    public void SetUp()
    {
        eventsConfig = GameObject.Find("EventManager").GetComponent<EventManager>().eventsconfig;
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        enemyName = enemyData.enemyName;
        artwork.sprite = enemyData.artwork;
        maxHealth = enemyData.maxHealth;
        currentHealth = enemyData.maxHealth;
        healthBar.maxWidth = healthBar.healthBarRed.sizeDelta.x;
        healthBar.HealthChange();
        shield = enemyData.startingShield;
        shieldbar.ShieldChange();
        hasPatern = enemyData.hasPatern;
        actions = enemyData.actions;
        values = enemyData.values;
        triggers = enemyData.triggers;
        passifs = enemyData.passifs;
        passifValues = enemyData.passifValues;
        i=0;
        len = actions.Count;
        NextActionPrevision();
        if(passifs.Count > 0)
        {
            passifIcone.SetActive(true);
        }
        stateBar.StateChange();
    }


    //permet de mettre à jour si besoin l'action et la valeur affichée avec les attribut associé au caracter afin de créer une preview
    public void NextActionPrevision()
    {
        // Confusion overrides both modes: the preview shows the wait action with value 0.
        if (confuse > 0)
        {
            nextAction = wait;
            baseValue = 0;
        }
        else if (hasPatern)
        {
            nextAction = actions[i];
            baseValue = values[i];
            // With 3 actions, i goes 0, 1, 2, 0, so the pattern repeats.
            i = (i + 1) % len;
        }
        else
        {
            int result = UnityEngine.Random.Range(0, len);
            nextAction = actions[result];
            baseValue = values[result];
        }
        ValueModification();
    }

    public void ValueModification(){
        // Starting again from baseValue on each call keeps modifiers from stacking over repeated
        // previews.
        value = baseValue;
        // This blank text is overwritten in every branch below except WaitAction, which blanks it
        // anyway.
        if(value==0){
            valueText.text = "";
        }
        bool clDebuf = false;
        bool clBuff = false;
        switch (nextAction)
        {
        case ShieldAction _:
            // Resistance raises the shield and frail plus tmpfrail lower it, each point 10%,
            // rounded up after each step.
            value = (int)Math.Ceiling(value * (1 + resistance*0.1f));
            value = (int)Math.Ceiling(value * (1 - (tmpfrail+frail)*0.1f));
            // Combined frail above 10 makes the factor negative, hence the floor at zero.
            if(value < 0){
                value=0;
            }
            valueText.text = value.ToString();
            break;
        case DamageAction _:
            // Force 1 turns 7 into ceil(7.7)=8, then weak 1 turns 8 into ceil(7.2)=8.
            value = (int)Math.Ceiling(value * (1 + force*0.1f));
            value = (int)Math.Ceiling(value * (1 - (tmpweak+weak)*0.1f));
            if(value < 0){
                value=0;
            }
            valueText.text = value.ToString();
            break;
        case SummonAction _:
            valueText.text = value.ToString();
            break;
        case WaitAction _:
            valueText.text = "";
            break;
        case DebufAction _:
            clDebuf = true;
            valueText.text = value.ToString();
            break;
        case BuffAction _:
            clBuff = true;
            valueText.text = value.ToString();
            break;
        default:
            valueText.text = value.ToString();
            break;
        }

        // Buffs and debuffs share one generic icon, whatever their concrete type.
        if (clDebuf) {
            nextActionIcone.sprite = Resources.Load<Sprite>("Artwork/ActionIcone/DebufAction");
        }
        else if(clBuff){
            nextActionIcone.sprite = Resources.Load<Sprite>("Artwork/ActionIcone/BuffAction");
        }
        else{
            // Other actions load the icon named after the action asset, so each needs a matching
            // sprite under Resources/Artwork/ActionIcone.
            nextActionIcone.sprite = Resources.Load<Sprite>($"Artwork/ActionIcone/{nextAction.name}");
        }
        
    }

    public override void TakeDamage(int amount, Caracter source)
    {
        // The event fires on every hit that leaves health at or below zero, not only the first.
        base.TakeDamage(amount, source); 
        if (currentHealth <= 0)
        {
            eventsConfig?.OnEnemyDestroy?.Invoke(new events.EnemyDestroy(this));
        }
    }

    public override void TakePiercingDamage(int amount, Caracter source)
    {
        base.TakePiercingDamage(amount, source); 
        if (currentHealth <= 0)
        {
            eventsConfig?.OnEnemyDestroy?.Invoke(new events.EnemyDestroy(this));
        }
    }

    
    public override void Heal(int amount, bool fromPoison = false)
    {
        // Negative amounts, such as DamageAction's bleed loss, can lower health to zero, so
        // healing also checks for death.
        base.Heal(amount, fromPoison);
        if(currentHealth <= 0)
        {
            eventsConfig?.OnEnemyDestroy?.Invoke(new events.EnemyDestroy(this));
        }
    }
}
