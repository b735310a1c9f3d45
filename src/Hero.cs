/*
 * Drives the hero object. Start copies the serializable HeroData into live fields and sets up the
 * class resource: ammunition for the purifier, or a psy counter with backlash queues for the
 * psyker. It then hands these to ClassHover and refreshes the health, shield and state bars. The
 * damage and heal overrides run the base Caracter logic first, then raise attack-received and
 * player-death events when an EventManager supplied eventsConfig. SetPsyCounter fires and empties
 * the backlash queues once the counter reaches 10. SaveHeroData writes health back and passes
 * heroData to the Save object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Record that Hero reads in Start; of its fields, only currentHealth is written back by
/// SaveHeroData.
/// </summary>
[System.Serializable]
public class HeroData
{
    public string heroName;
    public CardClass heroClass;
    public CardSubType heroSpe;
    public Sprite artwork;
    public int currentHealth;
    public int maxHealth;
    public int maxPA;
    public int handSize;
    public List<CardData> deck;
    public List<ItemData> items;
    public WeaponData weapon;
}

public class Hero : Caracter
{
    public HeroData heroData;

    public string heroName;
    public Image heroImage;
    public CardClass heroClass;
    public CardSubType heroSpe;
    public int maxPA;
    /// <summary>
    /// GainPA adds without clamping: with maxPA 3 and currentPA 3, GainPA(2) displays "5/3".
    /// </summary>
    public int currentPA;
    public int handSize;

    public TextMeshProUGUI heroNameText;
    public TextMeshProUGUI deckNumberText;
    public TextMeshProUGUI itemNumberText;
    public TextMeshProUGUI PAText;
    public TextMeshProUGUI classText;

    public GameObject purifierIcone;
    public GameObject psykerIcone;

    public ClassHover classHover;

    public List<ItemData> items;
    public WeaponData weapon;

    public List<CardEffect> backlashEffects;
    public List<int> backlashValues;
    public List<CardEffect> positifBacklashEffects;
    public List<int> positifBacklashValues;
    public int psyCounter;

    /// <summary>
    /// Stays null when the scene has no EventManager; every raise uses ?., so events are skipped in
    /// that case.
    /// </summary>
    public config.EventsConfig eventsConfig;

    [Header("UI")]
   

    public GameObject deckListMenu;
    public GameObject itemMenu;
    public GameObject PurifierMenu;
    public GameObject PsykerMenu;


    // Start is called before the first frame update
    void Start()
    {
        deckNumberText.text = heroData.deck.Count.ToString();
        itemNumberText.text = heroData.items.Count.ToString();

        if(GameObject.Find("EventManager")){
            eventsConfig = GameObject.Find("EventManager").GetComponent<EventManager>().eventsconfig;
        }

        heroNameText.text = heroData.heroName;
        heroImage.sprite = heroData.artwork;
        heroClass = heroData.heroClass;
        heroSpe = heroData.heroSpe;
        currentHealth = heroData.currentHealth;
        maxHealth = heroData.maxHealth;
        currentPA = heroData.maxPA;
        maxPA = heroData.maxPA;
        handSize = heroData.handSize;
        // The list is shared with heroData rather than copied, so ItemMenu, which reads
        // Hero.items, sees heroData's list.
        items = heroData.items;
        weapon = heroData.weapon;

        // Scenes without these labels skip the display; ChangePA, ChangeAmmunition and
        // ChangePsyCounter write to the labels unconditionally, so they need the labels set.
        if(PAText != null){
            ChangePA();
        }

        switch(heroClass){
            case CardClass.purifier:
                purifierIcone.SetActive(true);
                if(classText != null){
                    SetAmmunition(weapon.maxAmmunition);
                }
            break;
            case CardClass.psyker:
                psykerIcone.SetActive(true);
                // Each Start creates fresh empty queues, and these same instances go to ClassHover
                // below, so anything queued later appears on hover.
                backlashEffects = new List<CardEffect>();
                backlashValues = new List<int>();
                positifBacklashEffects = new List<CardEffect>();
                positifBacklashValues = new List<int>();
                if(classText != null){
                    SetPsyCounter(0);
                }
            break;
        }

        // The fields must be assigned before classHover.SetUp, which reads heroClass and
        // weaponData.
        classHover.heroClass = heroClass;
        classHover.weaponData = weapon;
        classHover.backlashEffects = backlashEffects;
        classHover.backlashValues = backlashValues;
        classHover.positifBacklashEffects = positifBacklashEffects;
        classHover.positifBacklashValues = positifBacklashValues;
        classHover.SetUp();
        
        // Captures the red bar's full width before the first HealthChange runs.
        healthBar.maxWidth = healthBar.healthBarRed.sizeDelta.x;
        
        healthBar.HealthChange();
        shieldbar.ShieldChange();
        if(stateBar != null){
            stateBar.StateChange();
        }
        

        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();

        // The turn system is set up last, after the hero's stats are loaded, and only when one
        // exists.
        if(GameObject.Find("TurnSystem")){
            GameObject.Find("TurnSystem").GetComponent<TurnSystem>().SetUp();
        }
    }

    /// <summary>
    /// Events are raised after the base call, so listeners see the updated health. Only hits with a
    /// source raise the attack event. The death event fires on every hit while health is 0 or
    /// below.
    /// </summary>
    public override void TakeDamage(int i, Caracter source){
        base.TakeDamage(i, source);
        if(source != null){
            eventsConfig?.OnAttackReceived?.Invoke(new events.AttackReceived(source, i));
        }
        if(currentHealth <= 0){
            eventsConfig?.OnPlayerDeath?.Invoke(new events.PlayerDeath());
        } 
    }
    public override void TakePiercingDamage(int i, Caracter source){
        base.TakePiercingDamage(i, source);
        if(source != null){
            eventsConfig?.OnAttackReceived?.Invoke(new events.AttackReceived(source, i));
        }
        if(currentHealth <= 0){
            eventsConfig?.OnPlayerDeath?.Invoke(new events.PlayerDeath());
        } 
    }
    /// <summary>
    /// Callers such as PiercingDamageAction pass negative amounts as damage, so a heal can also
    /// reach death.
    /// </summary>
    public override void Heal(int i, bool fromPoison = false){
        base.Heal(i, fromPoison);
        if(currentHealth <= 0){
            eventsConfig?.OnPlayerDeath?.Invoke(new events.PlayerDeath());
        } 
    }

    public void ResetPA(){
        currentPA = maxPA;
        ChangePA();
    }

    public void GainPA(int amount){
        currentPA += amount;
        ChangePA();
    }

    public void ChangePA(){
        PAText.text = currentPA.ToString()+"/"+maxPA.ToString();
    }

    public void SetAmmunition(int value){
        weapon.ammunition = value;
        ChangeAmmunition();
    }

    public void ChangeAmmunition(){
        classText.text = weapon.ammunition.ToString();
    }

    /// <summary>
    /// At 10 or more, each queued effect gets its paired value and executes against this hero,
    /// negatives first, then positives. Both queues and their value lists are then cleared, and 10
    /// is subtracted once. For example, a value of 12 fires the effects and stores 2, while 23
    /// stores 13.
    /// </summary>
    public void SetPsyCounter(int value){
        if(value >= 10){
            audioManager.Play("chaos");
            EffectManager effectManager = GameObject.Find("EffectManager").GetComponent<EffectManager>();
            for(int i = 0; i<backlashEffects.Count; i++){
                backlashEffects[i].value = backlashValues[i];
                backlashEffects[i].ExecuteEffect(effectManager, this);
            }
            backlashEffects.Clear();
            backlashValues.Clear();
            for(int i = 0; i<positifBacklashEffects.Count; i++){
                positifBacklashEffects[i].value = positifBacklashValues[i];
                positifBacklashEffects[i].ExecuteEffect(effectManager, this);
            }
            positifBacklashEffects.Clear();
            positifBacklashValues.Clear();
            value -= 10;
        }
        psyCounter = value;
        ChangePsyCounter();
    }

    public void ChangePsyCounter(){
        classText.text = psyCounter.ToString()+"/10";
    }

    /// <summary>
    /// Only currentHealth is copied back before heroData goes to the SaveAndLoad component on the
    /// Save object.
    /// </summary>
    public void SaveHeroData(){
        heroData.currentHealth = currentHealth;
        GameObject.Find("Save").GetComponent<SaveAndLoad>().heroData = heroData;
    }

    public void OnClickDeckList(){
        audioManager.Play("click");
        Instantiate(deckListMenu, new Vector2(0,0), Quaternion.identity);
    }

    public void OnClickItem(){
        audioManager.Play("click");
        Instantiate(itemMenu, new Vector2(0,0), Quaternion.identity);
    }

    /// <summary>
    /// A class without a case opens no menu.
    /// </summary>
    public void OnClickClass(){
        audioManager.Play("click");
        switch(heroClass){
            case CardClass.purifier:
                Instantiate(PurifierMenu, new Vector2(0,0), Quaternion.identity);
            break;
            case CardClass.psyker:
                Instantiate(PsykerMenu, new Vector2(0,0), Quaternion.identity);
            break;
        }
    }
}
