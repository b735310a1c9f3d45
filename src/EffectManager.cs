/*
 * Collects the actions that card effects trigger into one component, each taking an amount and an
 * optional target so all share one signature. Most methods act on the hero, act on a single target
 * after a null check, or loop over every Caracter found under playArea. The ammunition methods
 * spend the hero's weapon rounds and then run the weapon's attached effect, and the X variants
 * scale a base effect by the round count read before the weapon is emptied. The echo methods push
 * effect and value pairs onto the hero's two parallel backlash lists, which Transmission,
 * Inversion and SupprEcho later read, move or trim through one shared random index. Start must
 * have run before any method that plays a sound.
 */
using UnityEngine;
using TMPro;

public class EffectManager : MonoBehaviour
{
    public Hero hero;
    public Deck deckManager;
    /// <summary>
    /// Parent whose active child Caracter components form the set hit by every All method; the hero
    /// is included only if it sits under this transform.
    /// </summary>
    public Transform playArea;
    /// <summary>
    /// Action given to a confused enemy in place of the one it had planned.
    /// </summary>
    public EnemyAction wait;
    private AudioManager audioManager;

    void Start()
    {
        // Needs a scene object named AudioManager carrying that component; every damage, shot and
        // reload method plays its sound through this reference.
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
    }
    /// <summary>
    /// The target is ignored and the shield always goes to the hero; the unused parameter keeps the
    /// signature every effect method shares.
    /// </summary>
    public void Shield(int amount, Caracter target)
    {
        hero.GainShield(amount);
    }

    public void DealDamageTarget(int amount, Caracter target)
    {
        // A missing target is logged and the effect does nothing, so no sound or particle plays
        // either.
        if (target != null)
        {
            target.classicHit.Play();
            audioManager.Play("hit");
            // The hero is passed as the source of the damage.
            target.TakeDamage(amount, hero);
        }
        else
        {
            Debug.Log("DamageEffect : target == null");
        }
    }
    public void DealDamageAll(int amount, Caracter target)
    {
        // Gathered fresh on each call, so a Caracter added or removed since the last effect is
        // picked up.
        Caracter[] caracters = playArea.GetComponentsInChildren<Caracter>();
        foreach (Caracter charac in caracters)
        {
            charac.classicHit.Play();
            audioManager.Play("hit");
            // Sound and particles play once per Caracter, so three enemies give three hit sounds.
            charac.TakeDamage(amount, hero);
        }
    }

    public void DealPiercingDamageTarget(int amount, Caracter target)
    {
        if (target != null)
        {
            target.classicHit.Play();
            audioManager.Play("hit");
            // Same flow as DealDamageTarget except that TakePiercingDamage is called.
            target.TakePiercingDamage(amount, hero);
        }
        else
        {
            Debug.Log("PiercingDamageEffect : target == null");
        }
    }
    public void DealPiercingDamageAll(int amount, Caracter target)
    {
        Caracter[] caracters = playArea.GetComponentsInChildren<Caracter>();
        foreach (Caracter charac in caracters)
        {
            charac.classicHit.Play();
            audioManager.Play("hit");
            charac.TakePiercingDamage(amount, hero);
        }
    }
    public void Draw(int amount, Caracter target)
    {
        // The deck is looked up by object name on each call rather than through deckManager.
        GameObject.Find("DeckManager").GetComponent<Deck>().DrawX(amount);
    }
    public void Discard(int amount, Caracter target)
    {
        GameObject.Find("DeckManager").GetComponent<Deck>().DiscardX(amount);
    }
    public void Heal(int amount, Caracter target)
    {
        hero.Heal(amount, false);
    }
    public void LoseLife(int amount, Caracter target)
    {
        target.Heal(amount, false);
    }
    public void SetHealth(int amount, Caracter target)
    {
        hero.SetHealth(amount);
    }
    public void GainPA(int amount, Caracter target)
    {
        // While the hero is overworked any PA gain is dropped, and this also holds for
        // AmmunitionXA_P_062 and IT_G_040, which route through here.
        if (!hero.overwork)
        {
            hero.GainPA(amount);
        }
    }
    public void Force(int amount, Caracter target)
    {
        hero.GainForce(amount);
    }
    public void ResetForce(int amount, Caracter target)
    {
        // Amount is ignored; force is set to zero.
        hero.SetForce(0);
    }
    public void Resistance(int amount, Caracter target)
    {
        hero.GainResistance(amount);
    }
    public void Weak(int amount, Caracter target)
    {
        if (target != null)
        {
            // Raises the weak counter directly instead of calling TakeWeak, so the next line
            // refreshes the state bar itself.
            target.weak += amount;
            target.GetComponentInChildren<StateBar>().StateChange();
        }
        else
        {
            Debug.Log("WeakEffect : target == null");
        }
    }
    public void TmpWeak(int amount, Caracter target)
    {
        if (target != null)
        {
            target.TakeWeak(amount);
        }
        else
        {
            Debug.Log("TmpWeakEffect : target == null");
        }
    }
    public void TmpWeakAll(int amount, Caracter target)
    {
        Caracter[] caracters = playArea.GetComponentsInChildren<Caracter>();
        foreach (Caracter charac in caracters)
        {
            charac.TakeWeak(amount);
        }
    }
    public void Frail(int amount, Caracter target)
    {
        if (target != null)
        {
            target.TakeFrail(amount);
        }
        else
        {
            Debug.Log("FrailEffect : target == null");
        }
    }
    public void TmpFrail(int amount, Caracter target)
    {
        if (target != null)
        {
            target.TakeFrail(amount);
        }
        else
        {
            Debug.Log("TmpFrailEffect : target == null");
        }
    }
    public void TmpFrailAll(int amount, Caracter target)
    {
        Caracter[] caracters = playArea.GetComponentsInChildren<Caracter>();
        foreach (Caracter charac in caracters)
        {
            charac.TakeFrail(amount);
        }
    }
    public void Persist(int amount, Caracter target)
    {
        hero.GainPersist(amount);
    }
    public void Imune(int amount, Caracter target)
    {
        hero.BecomeImune();
    }
    public void Burn(int amount, Caracter target)
    {
        if (target != null)
        {
            target.TakeBurn(amount);
        }
        else
        {
            Debug.Log("BurnEffect : target == null");
        }
    }
    public void BurnAll(int amount, Caracter target)
    {
        Caracter[] caracters = playArea.GetComponentsInChildren<Caracter>();
        foreach (Caracter charac in caracters)
        {
            charac.TakeBurn(amount);
        }
    }
    public void Poison(int amount, Caracter target)
    {
        if (target != null)
        {
            target.TakePoison(amount);
        }
        else
        {
            Debug.Log("PoisonEffect : target == null");
        }
    }
    public void PoisonAll(int amount, Caracter target)
    {
        Caracter[] caracters = playArea.GetComponentsInChildren<Caracter>();
        foreach (Caracter charac in caracters)
        {
            charac.TakePoison(amount);
        }
    }
    public void Bleed(int amount, Caracter target)
    {
        if (target != null)
        {
            target.TakeBleed(amount);
        }
        else
        {
            Debug.Log("BleedEffect : target == null");
        }
    }
    public void BleedAll(int amount, Caracter target)
    {
        Caracter[] caracters = playArea.GetComponentsInChildren<Caracter>();
        foreach (Caracter charac in caracters)
        {
            charac.TakeBleed(amount);
        }
    }
    public void Overwork(int amount, Caracter target)
    {
        hero.BecomeOverwork();
    }
    public void Confuse(int amount, Caracter target)
    {
        if (target != null)
        {
            // Besides adding confusion, the enemy's planned action is replaced by the wait action
            // and its base value zeroed; the target is expected to carry an Enemy component and a
            // StateBar child.
            target.confuse += amount;
            Enemy enemy = target.GetComponent<Enemy>();
            enemy.nextAction = wait;
            enemy.baseValue = 0;
            target.GetComponentInChildren<StateBar>().StateChange();
        }
        else
        {
            Debug.Log("ConfuseEffect : target == null");
        }
    }
    public void ConfuseAll(int amount, Caracter target)
    {
        Caracter[] caracters = playArea.GetComponentsInChildren<Caracter>();
        // Same steps as Confuse for each Caracter under playArea, with no null check, so every one
        // is expected to have an Enemy component.
        foreach (Caracter c in caracters)
        {
            c.confuse += amount;
            Enemy enemy = c.GetComponent<Enemy>();
            enemy.nextAction = wait;
            enemy.baseValue = 0;
            c.GetComponentInChildren<StateBar>().StateChange();
        }
    }
    public void Evade(int amount, Caracter target)
    {
        hero.GainEvade(amount);
    }
    public void Purge(int amount, Caracter target)
    {
        // Clears the hero's temporary weak and frail counters and its three damage-over-time
        // counters, then refreshes its bar; the separate weak counter raised by Weak is left as it
        // is.
        hero.tmpweak = 0;
        hero.tmpfrail = 0;
        hero.burn = 0;
        hero.poison = 0;
        hero.bleed = 0;
        hero.GetComponentInChildren<StateBar>().StateChange();
    }
    public void AddReloadToDeck(int amount, Caracter target)
    {
        deckManager.AddCardToDeck(hero.weapon.reloadCard, amount);
    }

    public void AddLightReloadToDeck(int amount, Caracter target)
    {
        // Scales the reload cards with deck size in steps of ten: a 7-card deck gives 0, raised to
        // 1, and a 25-card deck gives 2, so amount 2 adds 2 or 4 cards.
        int multiply = hero.heroData.deck.Count / 10;
        if (multiply == 0)
        {
            multiply = 1;
        }
        deckManager.AddCardToDeck(hero.weapon.reloadCard, amount * multiply);
    }
    public void Ammunition(int amount, Caracter target)
    {
        WeaponData weaponData = hero.weapon;
        // Spends amount rounds, e.g. 3 rounds and amount 1 leave 2; no lower bound is applied
        // here.
        int newAmmunition = weaponData.ammunition - amount;
        hero.SetAmmunition(newAmmunition);
        audioManager.Play("shot");
        if (weaponData.effectToAddTarget != null)
        {
            // When the target is the hero, the weapon's all-target effect runs instead of the
            // single-target one; in both branches its value is set from effectToAddValue just
            // before it executes.
            if (target == hero)
            {
                weaponData.effectToAddAll.value = weaponData.effectToAddValue;
                weaponData.effectToAddAll.ExecuteEffect(this, target);
            }
            else
            {
                weaponData.effectToAddTarget.value = weaponData.effectToAddValue;
                weaponData.effectToAddTarget.ExecuteEffect(this, target);
            }
        }
    }
    public void AmmunitionX(int amount, Caracter target)
    {
        WeaponData weaponData = hero.weapon;
        // Empties the weapon whatever amount is.
        hero.SetAmmunition(0);
        audioManager.Play("shot");
        if (weaponData.effectToAddTarget != null)
        {
            if (target == hero)
            {
                weaponData.effectToAddAll.value = weaponData.effectToAddValue;
                weaponData.effectToAddAll.ExecuteEffect(this, target);
            }
            else
            {
                weaponData.effectToAddTarget.value = weaponData.effectToAddValue;
                weaponData.effectToAddTarget.ExecuteEffect(this, target);
            }
        }
    }
    public void AmmunitionXDamageTarget(int amount, Caracter target)
    {
        // Ammunition is read before AmmunitionX empties it, so this order matters: amount 4 with 3
        // rounds deals 12 damage and then leaves 0 rounds.
        DealDamageTarget(amount * hero.weapon.ammunition, target);
        AmmunitionX(amount, target);
    }
    public void AmmunitionXDamageAll(int amount, Caracter target)
    {
        DealDamageAll(amount * hero.weapon.ammunition, target);
        AmmunitionX(amount, target);
    }
    public void AmmunitionXDamageXTime(int amount, Caracter target)
    {
        // One separate hit per round, so 3 rounds at amount 5 give three 5-damage hits with a
        // sound each.
        for (int i = 0; i < hero.weapon.ammunition; i++)
        {
            DealDamageTarget(amount, target);
        }
        AmmunitionX(amount, target);
    }
    public void AmmunitionXShield(int amount, Caracter target)
    {
        Shield(amount * hero.weapon.ammunition, target);
        AmmunitionX(amount, target);
    }
    public void AmmunitionXResistance(int amount, Caracter target)
    {
        Resistance(amount * hero.weapon.ammunition, target);
        AmmunitionX(amount, target);
    }
    public void AmmunitionXDraw(int amount, Caracter target)
    {
        Draw(amount * hero.weapon.ammunition, target);
        AmmunitionX(amount, target);
    }
    public void AmmunitionXA_P_062(int amount, Caracter target)
    {
        GainPA(amount * hero.weapon.ammunition, target);
        AmmunitionX(amount, target);
    }
    public void Reload(int amount, Caracter target)
    {
        audioManager.Play("reload");
        WeaponData weaponData = hero.weapon;
        // Refills to the weapon's maximum regardless of amount.
        hero.SetAmmunition(weaponData.maxAmmunition);
    }
    public void IT0_P_010Target(int amount, Caracter target)
    {
        // Random.value lies in 0 to 1 inclusive, so the confusion lands about half the time.
        float random = Random.value;
        if (random <= 0.5f)
        {
            Confuse(amount, target);
        }
    }
    public void IT0_P_010All(int amount, Caracter target)
    {
        float random = Random.value;
        if (random <= 0.5f)
        {
            ConfuseAll(amount, target);
        }
    }
    public void Psy(int amount, Caracter target)
    {
        // Adds amount to the current psy counter through the hero's setter.
        hero.SetPsyCounter(hero.psyCounter + amount);
    }
    public void EchoHeal(int amount, Caracter target)
    {
        // Each echo call creates a fresh effect instance and appends it along with amount at the
        // same index of backlashValues; both lists have to stay the same length because later
        // methods index them with one random number.
        CardEffect effect = ScriptableObject.CreateInstance<LoseLifeEffect>();
        hero.backlashEffects.Add(effect);
        hero.backlashValues.Add(amount);
    }
    public void EchoBurn(int amount, Caracter target)
    {
        CardEffect effect = ScriptableObject.CreateInstance<BurnEffect>();
        hero.backlashEffects.Add(effect);
        hero.backlashValues.Add(amount);
    }
    public void EchoPoison(int amount, Caracter target)
    {
        CardEffect effect = ScriptableObject.CreateInstance<PoisonEffect>();
        hero.backlashEffects.Add(effect);
        hero.backlashValues.Add(amount);
    }
    public void EchoBleed(int amount, Caracter target)
    {
        CardEffect effect = ScriptableObject.CreateInstance<BleedEffect>();
        hero.backlashEffects.Add(effect);
        hero.backlashValues.Add(amount);
    }
    public void EchoWeak(int amount, Caracter target)
    {
        CardEffect effect = ScriptableObject.CreateInstance<TmpWeakEffect>();
        hero.backlashEffects.Add(effect);
        hero.backlashValues.Add(amount);
    }
    public void EchoFrail(int amount, Caracter target)
    {
        CardEffect effect = ScriptableObject.CreateInstance<TmpFrailEffect>();
        hero.backlashEffects.Add(effect);
        hero.backlashValues.Add(amount);
    }
    public void EchoDiscard(int amount, Caracter target)
    {
        CardEffect effect = ScriptableObject.CreateInstance<DiscardEffect>();
        hero.backlashEffects.Add(effect);
        hero.backlashValues.Add(amount);
    }
    public void Transmission(int amount, Caracter target)
    {
        if (hero.backlashEffects.Count > 0)
        {
            // The integer overload excludes the upper bound, so the index is always a valid entry.
            int random = Random.Range(0, hero.backlashEffects.Count);
            // A discard echo is replaced by a one-point confusion on the target; in both branches
            // the chosen entry stays in the lists.
            if(hero.backlashEffects[random] is DiscardEffect)
            {
                ConfuseEffect newEffect = ScriptableObject.CreateInstance<ConfuseEffect>();
                newEffect.value = 1;
                newEffect.ExecuteEffect(this, target);
            }
            else
            {
                // The stored value is copied onto the effect before running it, since
                // ExecuteEffect takes no amount.
                hero.backlashEffects[random].value = hero.backlashValues[random];
                hero.backlashEffects[random].ExecuteEffect(this, target);
            }
        }
    }

    public void Inversion(int amount, Caracter target)
    {
        if (hero.backlashEffects.Count > 0)
        {
            int random = Random.Range(0, hero.backlashEffects.Count);
            CardEffect effect = hero.backlashEffects[random];
            int effectValue = hero.backlashValues[random];

            // Heal values are negated, the three damage-over-time echoes become a purge, weak
            // becomes force, frail becomes resistance and discard becomes draw; any other effect
            // type moves across unchanged with its value.
            if(effect is HealEffect)
            {
                effectValue = -effectValue;
            }
            else if (effect is BurnEffect)
            {
                effect = ScriptableObject.CreateInstance<PurgeEffect>();
            }
            else if (effect is PoisonEffect)
            {
                effect = ScriptableObject.CreateInstance<PurgeEffect>();
            }
            else if (effect is BleedEffect)
            {
                effect = ScriptableObject.CreateInstance<PurgeEffect>();
            }
            else if (effect is TmpWeakEffect)
            {
                effect = ScriptableObject.CreateInstance<ForceEffect>();
            }
            else if(effect is TmpFrailEffect)
            {
                effect = ScriptableObject.CreateInstance<ResistanceEffect>();
            }
            else if(effect is DiscardEffect)
            {
                effect = ScriptableObject.CreateInstance<DrawEffect>();
            }
            // The chosen pair moves to the positive lists and is removed from the backlash lists
            // at the same index, keeping both list pairs aligned.
            hero.positifBacklashEffects.Add(effect);
            hero.positifBacklashValues.Add(effectValue);
            hero.backlashEffects.RemoveAt(random); 
            hero.backlashValues.RemoveAt(random);
            
        }
    }
    public void SupprEcho(int amount, Caracter target)
    {
        if (hero.backlashEffects.Count > 0)
        {
            int counter = amount;
            // Removes at most as many entries as exist, so amount 5 with 3 echoes removes 3.
            if(counter > hero.backlashEffects.Count)
            {
                counter = hero.backlashEffects.Count;
            }
            for (int i = 0; i < counter; i++)
            {
                // A new index is drawn on each pass because the lists shrink after every removal.
                int random = Random.Range(0, hero.backlashEffects.Count);
                hero.backlashEffects.RemoveAt(random);
                hero.backlashValues.RemoveAt(random);
            }
        }
    }
    public void ReducePsy(int amount, Caracter target)
    {
        int psy = hero.psyCounter - amount;
        // Clamps at zero, so psy 2 reduced by 5 becomes 0.
        if( psy < 0)
        {
            psy = 0;
        }
        hero.SetPsyCounter(psy);
    }
    public void IT_G_021(int amount, Caracter target)
    {
        // Fires only while the hero still has PA, and then confuses every Caracter under playArea
        // with a 30 percent chance.
        if(hero.currentPA > 0)
        {
            Debug.Log("item 21 trigger");
            float random = Random.value;
            Debug.Log("random = " + random);
            if (random <= 0.3f)
            {
                ConfuseAll(amount, target);
            }
        }
    }
    public void IT_G_022(int amount, Caracter target)
    {
        Debug.Log("item 22 trigger");
        float random = Random.value;
        Debug.Log("random = " + random);
        // The amount is ignored: on success every Caracter under playArea gets 4 poison and the
        // hero gets 1.
        if (random < 0.3f)
        {
            PoisonAll(4, target);
            Poison(1, hero);
        }
    }
    public void IT_G_040(int amount, Caracter target)
    {
        // Below a tenth of maximum health, e.g. under 5 of 50, the hero heals 5, draws 1 and gains
        // 1 PA, with the PA gain still blocked by overwork.
        if(hero.currentHealth < hero.maxHealth*0.1f)
        {
            Heal(5, hero);
            Draw(1, hero);
            GainPA(1, hero);
        }
    }
}
