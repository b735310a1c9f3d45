/*
 * Holds one combatant's health, shield and status counters and applies damage, healing and status
 * changes to them. Most mutators change a field and then call the matching view
 * (HealthBar.HealthChange, Shield.ShieldChange or StateBar.StateChange) so the display follows,
 * and several also play a particle effect and a sound through audioManager. StateStartTurn and
 * StateEndTurn tick the per-turn counters at the turn boundaries, and ResetShield clears the
 * shield unless persist is positive. The view, particle and audio references must be set before
 * any of these methods run.
 */
using UnityEngine;

public class Caracter : MonoBehaviour
{
    public int maxHealth;
    public int currentHealth;
    public int shield;
    public HealthBar healthBar;
    public Shield shieldbar;
    public StateBar stateBar;
    public int force;
    public int resistance;
    public int weak;
    public int frail;
    public int persist;
    public bool imune;
    public int burn;
    public int poison;
    public int bleed;
    public bool overwork;
    public int confuse;
    public int evade;
    /// <summary>
    /// tmpweak and tmpfrail are the turn-limited parts: StateEndTurn lowers them by one, weak and
    /// frail are never changed here, and StateBar shows each pair summed.
    /// </summary>
    public int tmpweak;
    public int tmpfrail;
    public bool cannotHaveBurn;
    public bool cannotHavePoison;
    public bool cannotHaveBleed;
    public bool cannotBeHealed;
    public bool cannotHaveOverwork;
    public ParticleSystem classicHit;
    public ParticleSystem shieldElec;
    public ParticleSystem healSpark;
    public ParticleSystem bleedSplash;
    public ParticleSystem poisonSplash;
    public ParticleSystem fireSplash;
    [HideInInspector]
    public AudioManager audioManager;

    public void StateEndTurn()
    {
        if (resistance > 0)
        {
            resistance--;
        }
        if (tmpweak > 0)
        {
            tmpweak--;
        }
        if(tmpfrail > 0)
        {
            tmpfrail--;
        }
        if (burn > 0)
        {
            // Burn passes through TakeDamage with a null source, so evade, shield and imune can
            // soak it; burn 3 deals 3 this turn, then 2 next turn, then 1.
            TakeDamage(burn, null);
            fireSplash.Play();
            audioManager.Play("fire");
            burn--;
        }
        // Overwork lasts only until the end of the current turn.
        overwork = false;
        stateBar.StateChange();
    }
    public void StateStartTurn()
    {
        // Clearing imune here means BecomeImune protects only until this character's next turn
        // starts.
        imune = false;
        if (poison > 0)
        {
            // Poison goes through Heal with a negative amount, so it skips shield and imune and
            // still applies under cannotBeHealed; fromPoison suppresses the bleed splash. Poison 4
            // removes 4 health, then drops to 3.
            Heal(-poison, true);
            poisonSplash.Play();
            audioManager.Play("splash");
            poison--;
        }
        if (confuse > 0)
        {
            confuse--;
        }
        stateBar.StateChange();
    }

    public void ResetShield()
    {
        // While persist is positive the shield carries over instead of resetting.
        if (persist <= 0)
        {
            shield = 0;
            shieldbar.ShieldChange();
        }
    }

    public void GainShield(int amount)
    {
        shield += amount;
        shieldbar.ShieldChange();
        audioManager.Play("shield");
        shieldElec.Play();
    }

    /// <summary>
    /// An evade charge soaks a whole hit before the shield is touched. Otherwise the shield absorbs
    /// first and only the overflow reaches health, and imune blocks that overflow but not the
    /// shield loss. The source parameter is not read here.
    /// </summary>
    public virtual void TakeDamage(int i, Caracter source)
    {
        if (evade > 0)
        {
            evade--;
            audioManager.Play("evade");
            stateBar.StateChange();
        }
        else if (shield > i)
        {
            shield -= i;
            shieldbar.ShieldChange();
        }
        else if (shield > 0)
        {
            if (!imune)
            {
                // Shield 5 and a hit of 8 take 3 health and empty the shield; shield 8 and a hit
                // of 8 land here too and take 0 health.
                currentHealth -= i - shield;
                healthBar.HealthChange();
            }
            shield = 0;
            shieldbar.ShieldChange();
        }
        else if (!imune)
        {
            currentHealth -= i;
            healthBar.HealthChange();
        }
        // Persist drops by one on every hit received, including evaded ones.
        if (persist > 0)
        {
            persist--;
            stateBar.StateChange();
        }
    }

    /// <summary>
    /// Ignores the shield entirely; only evade or imune stop the damage, and an evade here plays no
    /// sound.
    /// </summary>
    public virtual void TakePiercingDamage(int i, Caracter source)
    {
        if (evade > 0)
        {
            evade--;
            stateBar.StateChange();
        }
        else if (!imune)
        {
            currentHealth -= i;
            healthBar.HealthChange();
        }
        if (persist > 0)
        {
            persist--;
            stateBar.StateChange();
        }
    }

    /// <summary>
    /// A negative amount always applies, even with cannotBeHealed set. The result is capped at
    /// maxHealth but has no floor at zero. A positive amount plays the heal effect, and a negative
    /// one plays the bleed splash unless it comes from poison.
    /// </summary>
    public virtual void Heal(int i, bool fromPoison = false)
    {
        if (!cannotBeHealed || i < 0)
        {
            currentHealth += i;
            if (currentHealth > maxHealth)
            {
                currentHealth = maxHealth;
            }
            healthBar.HealthChange();
            if (i >= 0)
            {
                healSpark.Play();
                audioManager.Play("heal");
            }
            else if (!fromPoison)
            {
            bleedSplash.Play();
            audioManager.Play("splash");
            }
        }
    }

    /// <summary>
    /// Writes health directly, without the maxHealth cap that Heal applies.
    /// </summary>
    public void SetHealth(int i)
    {
        currentHealth = i;
        healthBar.HealthChange();
    }

    public void GainForce(int i)
    {
        force += i;
        stateBar.StateChange();
    }

    public void SetForce(int i)
    {
        force = i;
        stateBar.StateChange();
    }

    public void GainResistance(int i)
    {
        resistance += i;
        stateBar.StateChange();
    }
    
    public void TakeWeak(int i)
    {
        tmpweak += i;
        stateBar.StateChange();
    }

    public void TakeFrail(int i)
    {
        tmpfrail += i;
        stateBar.StateChange();
    }

    public void GainPersist(int i)
    {
        persist += i;
        stateBar.StateChange();
    }

    public void BecomeImune()
    {
        imune = true;
        stateBar.StateChange();
    }

    /// <summary>
    /// While the matching cannotHave flag is set, the call changes nothing and plays no effect.
    /// </summary>
    public void TakeBurn(int i)
    {
        if (!cannotHaveBurn)
        {
            burn += i;
            stateBar.StateChange();
            fireSplash.Play();
            audioManager.Play("fire");
        }
    }

    public void TakePoison(int i)
    {
        if (!cannotHavePoison)
        {
            poison += i;
            stateBar.StateChange();
            poisonSplash.Play();
            audioManager.Play("splash");
        }
    }

    public void TakeBleed(int i)
    {
        if (!cannotHaveBleed)
        {
            bleed += i;
            stateBar.StateChange();
            bleedSplash.Play();
            audioManager.Play("splash");
        }
    }

    public void BecomeOverwork()
    {
        if (!cannotHaveOverwork)
        {
            overwork = true;
            stateBar.StateChange();
        }
    }

    public void TakeConfuse(int i)
    {
        confuse += i;
        stateBar.StateChange();
    }

    public void GainEvade(int i)
    {
        evade += i;
        stateBar.StateChange();
    }

    /// <summary>
    /// These only raise the flag: counters already present stay, and no StateChange refresh
    /// happens.
    /// </summary>
    public void BecomeBurnImune()
    {
        cannotHaveBurn = true;
    }

    public void BecomePoisonImune()
    {
        cannotHavePoison = true;
    }

    public void BecomeBleedImune()
    {
        cannotHaveBleed = true;
    }

    public void BecomeHealImune()
    {
        cannotBeHealed = true;
    }

    public void BecomeOverworkImune()
    {
        cannotHaveOverwork = true;
    }
}
