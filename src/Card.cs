/*
 * Fills a card's UI from a CardData asset and builds its French effect text. SetUp copies the
 * asset's fields and gives the card its own effect objects. It then picks the type icon and the
 * rarity gem, and scans the effects for targeting, area, ammunition and removal flags before
 * calling ValueModification. ValueModification rebuilds the description from scratch, scales
 * damage and shield figures by the stats of the object named "Hero", and writes each shown figure
 * back into the matching effect object. cardData must be assigned before SetUp, and effects and
 * effectValues are read as parallel lists by index.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Card view and per-card runtime state; most fields are filled by SetUp and the description text
/// is owned by ValueModification.
/// </summary>
public class Card : MonoBehaviour
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI effectText;
    public TextMeshProUGUI costText;
    public Image artwork;
    public CardType cardType;
    public Image cardTypeIcone;
    public Image rarityGem;
    /// <summary>
    /// Sprites chosen by the two switches in SetUp; a type or rarity with no case leaves the
    /// previous sprite in place.
    /// </summary>
    public Sprite attackCardIcone;
    public Sprite strategyCardIcone;
    public Sprite commonRarityGem;
    public Sprite uncommonRarityGem;
    public Sprite rareRarityGem;

    /// <summary>
    /// Copied from cardData in SetUp.
    /// </summary>
    public int cost;
    public Rarity rarity;
    /// <summary>
    /// effects[i] is described and valued using effectValues[i], so both lists must be at least as
    /// long as the effect count or indexing throws.
    /// </summary>
    public List<CardEffect> effects;
    public List<int> effectValues;

    /// <summary>
    /// Scratch for the figure being displayed; after ValueModification it holds the figure of the
    /// last effect processed.
    /// </summary>
    public int value;

    /// <summary>
    /// Set to true by the scan in SetUp and never reset in this class, so a second SetUp with
    /// different data keeps earlier true flags.
    /// </summary>
    public bool needTarget = false;
    public bool containAOEEffect = false;
    public bool unique = false;
    public bool hasBeenPlayed = false;

    /// <summary>
    /// Set when any effect is a RemoveEffect; it also hides the Unique tag in ValueModification.
    /// </summary>
    public bool willBeRemoved = false;

    /// <summary>
    /// Zero unless an ammunition effect is found; if several match, the last one in list order
    /// wins.
    /// </summary>
    public int ammoNeeded = 0;

    /// <summary>
    /// Source asset; SetUp reads it without a null check.
    /// </summary>
    public CardData cardData;

    public void SetUp()
    {
        nameText.text = cardData.cardName;
        effectText.text = "";
        // Concatenating with an empty string turns the int cost into text.
        costText.text = "" + cardData.cost;
        artwork.sprite = cardData.artwork;

        cardType = cardData.cardType;
        rarity = cardData.rarity;
        cost = cardData.cost;

        effects = cardData.effects;

        // A new list is needed so that this card owns its effect objects.
        // ScriptableObject.CreateInstance builds a fresh instance of each effect's runtime type,
        // so later writes to effects[i].value go to this card and not to the shared asset. A fresh
        // instance gets default field values, so only the effect's type is carried over from the
        // asset.
        effects = new List<CardEffect>(); // INDISPENSABLE !!!

        for (int i = 0; i < cardData.effects.Count; i++)
        {
            CardEffect myEffect = (CardEffect)ScriptableObject.CreateInstance(cardData.effects[i].GetType());
            effects.Add(myEffect);
        }

        // List is a reference type, so this is the asset's own list and not a copy;
        // ValueModification only reads it.
        effectValues = cardData.effectValues;

        unique = cardData.unique;

        //Icône selon le type de carte

        switch (cardType)
        {
            // Only attack and strategy set an icon.
            case CardType.attack:
                cardTypeIcone.sprite = attackCardIcone;
                break;
            case CardType.strategy:
                cardTypeIcone.sprite = strategyCardIcone;
                break;
        }

        //Gemme selon la rareté de la carte
        switch (rarity)
        {
            // Starter and common cards share the common gem.
            case Rarity.starter:
                rarityGem.sprite = commonRarityGem;
                break;
            case Rarity.common:
                rarityGem.sprite = commonRarityGem;
                break;
            case Rarity.uncommon:
                rarityGem.sprite = uncommonRarityGem;
                break;
            case Rarity.rare:
                rarityGem.sprite = rareRarityGem;
                break;
        }

        //Vérifie les effets spéciaux

        for (int i = 0; i < effects.Count; i++)
        {
            // These checks are independent ifs, and `is` also matches derived types, so one effect
            // can set more than one flag.
            if (effects[i] is TargetCardEffect)
            {
                needTarget = true;
            }

            if (effects[i] is AOECardEffect)
            {
                containAOEEffect = true;
            }

            if (effects[i] is AmmunitionEffect)
            {
                // The ammo cost is the effect's value at the same index, e.g. effectValues[i] = 3
                // gives ammoNeeded = 3.
                ammoNeeded = effectValues[i];
            }

            if (effects[i] is AmmunitionXEffect || effects[i] is AmmunitionXTargetEffect || effects[i] is AmmunitionXAOEEffect)
            {
                // The X ammunition variants record a fixed 1 instead of reading effectValues.
                ammoNeeded = 1;
            }

            if(effects[i] is RemoveEffect)
            {
                willBeRemoved = true;
            }

        }

        // Builds the description right away so a freshly set-up card shows its text.
        ValueModification();
    }

    /// <summary>
    /// Can be called again to refresh the text when the hero's stats change; it clears effectText
    /// first, so calls don't stack text.
    /// </summary>
    public void ValueModification()
    {
        effectText.text = "";
        //Ecris les effets à text
        for (int i = 0; i < effects.Count; i++)
        {


            // Effects after the first are separated by a blank line.
            if(i > 0)
            {
                effectText.text += "\n\n";
            }


            // Plural suffix, reset for each effect so a plural never leaks into the next line.
            string s = "";

            // Each pass starts from the unscaled base value, so repeated calls don't compound the
            // scaling.
            value = effectValues[i];

            // Looked up by object name on every iteration; when no such object or component
            // exists, hero is null and figures stay unscaled.
            Hero hero = GameObject.Find("Hero")?.GetComponent<Hero>();

            // Damage is scaled by force, then by total weakness, rounding up each time. Example:
            // base 6 with force 2 gives ceil(6 × 1.2) = 8, and with weak + tmpweak = 1 gives
            // ceil(8 × 0.9) = 8.
            if (effects[i] is DamageAllEffect)
            {
                if (hero != null)
                {
                    //damage modif
                    value = (int)System.Math.Ceiling(value * (1 + (hero.force * 0.1f)));
                    value = (int)System.Math.Ceiling(value * (1 - ((hero.tmpweak + hero.weak) * 0.1f)));
                }

                // With a weakness total above 10 the second factor goes negative, so the figure is
                // clamped to 0.
                if (value < 0)
                {
                    value = 0;
                }

                effectText.text += "Inflige " + value + " dégât";
                // Only figures above 1 take the plural, so 0 and 1 stay singular.
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + " à chaque ennemis.";
            }
            else if (effects[i] is DamageTargetEffect)
            {
                if (hero != null)
                {
                    // Same force then weakness scaling as the all-enemies damage.
                    value = (int)System.Math.Ceiling(value * (1 + (hero.force * 0.1f)));
                    value = (int)System.Math.Ceiling(value * (1 - ((hero.tmpweak + hero.weak) * 0.1f)));
                }

                if (value < 0)
                {
                    value = 0;
                }

                effectText.text += "Inflige " + value + " dégât";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + ".";
            }
            else if (effects[i] is PiercingDamageAllEffect)
            {
                if (hero != null)
                {
                    // Piercing damage uses the same scaling and clamping as normal damage.
                    value = (int)System.Math.Ceiling(value * (1 + (hero.force * 0.1f)));
                    value = (int)System.Math.Ceiling(value * (1 - ((hero.tmpweak + hero.weak) * 0.1f)));
                }

                if (value < 0)
                {
                    value = 0;
                }

                effectText.text += "Inflige " + value + " dégât";
                if (value > 1)
                {
                    s = "s";
                }

                // The suffix is applied to both the noun and the adjective.
                effectText.text += s + " perforant" + s + " à chaque ennemis.";
            }
            else if (effects[i] is PiercingDamageTargetEffect)
            {
                if (hero != null)
                {
                    // Same scaling as the all-enemies piercing damage.
                    value = (int)System.Math.Ceiling(value * (1 + (hero.force * 0.1f)));
                    value = (int)System.Math.Ceiling(value * (1 - ((hero.tmpweak + hero.weak) * 0.1f)));
                }

                if (value < 0)
                {
                    value = 0;
                }

                effectText.text += "Inflige " + value + " dégât";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + " perforant" + s + ".";
            }
            else if (effects[i] is ShieldEffect)
            {
                if (hero != null)
                {
                    // Shield is scaled by resistance and frailty instead of force and weakness.
                    // Example: base 5 with resistance 3 gives ceil(5 × 1.3) = 7, and with frail +
                    // tmpfrail = 2 gives ceil(7 × 0.8) = 6.
                    value = (int)System.Math.Ceiling(value * (1 + (hero.resistance * 0.1f)));
                    value = (int)System.Math.Ceiling(value * (1 - ((hero.tmpfrail + hero.frail) * 0.1f)));
                }

                // A frailty total above 10 would make the figure negative, so it is clamped to 0.
                if (value < 0)
                {
                    value = 0;
                }

                effectText.text += "Donne " + value + " bouclier";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + ".";
            }
            else if (effects[i] is DrawEffect)
            {
                // Draw counts are shown unscaled.
                effectText.text += "Pioche " + value + " carte";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + ".";
            }
            else if (effects[i] is DiscardEffect)
            {
                // Discard counts are shown unscaled, with the suffix on both words.
                effectText.text += "Défausse " + value + " carte";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + " aléatoire" + s + " de votre main.";
            }
            else if (effects[i] is HealEffect)
            {
                // The sign picks the wording: 4 gives "Soigne 4 PV.", and -3 gives "Perd 3 PV."
                // through the negation. A value of 0 falls to the loss wording.
                if (value > 0)
                {
                    effectText.text += "Soigne " + value + " PV.";
                }
                else
                {
                    effectText.text += "Perd " + (-value) + " PV.";
                }
            }
            else if (effects[i] is GainPAEffect)
            {
                // Action points are shown unscaled.
                effectText.text += "Gagne " + value + " point";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + " d'action.";
            }
            else if (effects[i] is ImuneEffect)
            {
                // No figure is shown; effectValues[i] is still written back below.
                effectText.text += "Confère <b>Immunité</b> jusqu'au prochain tour.";
            }
            else if (effects[i] is PoisonAllEffect)
            {
                // Status effects from here on show the raw effectValues entry with no hero
                // scaling.
                effectText.text += "Inflige <b>Contamination</b>(" + value + ") à chaque ennemis.";
            }
            else if (effects[i] is PoisonEffect)
            {
                effectText.text += "Inflige <b>Contamination</b>(" + value + ").";
            }
            else if (effects[i] is BurnAllEffect)
            {
                effectText.text += "Inflige <b>Brûlure</b>(" + value + ") à chaque ennemis.";
            }
            else if (effects[i] is BurnEffect)
            {
                effectText.text += "Inflige <b>Brûlure</b>(" + value + ").";
            }
            else if (effects[i] is BleedAllEffect)
            {
                effectText.text += "Inflige <b>Saignement</b>(" + value + ") à chaque ennemis.";
            }
            else if (effects[i] is BleedEffect)
            {
                effectText.text += "Inflige <b>Saignement</b>(" + value + ").";
            }
            else if (effects[i] is TmpWeakAllEffect)
            {
                effectText.text += "Inflige <b>Affaiblissement</b>(" + value + ") à chaque ennemis.";
            }
            else if (effects[i] is TmpWeakEffect)
            {
                effectText.text += "Inflige <b>Affaiblissement</b>(" + value + ").";
            }
            else if (effects[i] is TmpFrailAllEffect)
            {
                effectText.text += "Inflige <b>Fragilité</b>(" + value + ") à chaque ennemis.";
            }
            else if (effects[i] is TmpFrailEffect)
            {
                effectText.text += "Inflige <b>Fragilité</b>(" + value + ").";
            }
            else if (effects[i] is PersistEffect)
            {
                // Self buffs show the raw value.
                effectText.text += "Gagne <b>Persistance</b>(" + value + ").";
            }
            else if (effects[i] is ForceEffect)
            {
                effectText.text += "Gagne <b>Puissance</b>(" + value + ").";
            }
            else if (effects[i] is ResetForceEffect)
            {
                // Fixed text; the stored value is still written back below.
                effectText.text += "Perd tous vos niveaux de <b>Puissance</b>.";
            }
            else if (effects[i] is ResistanceEffect)
            {
                effectText.text += "Gagne <b>Résistance</b>(" + value + ").";
            }
            else if (effects[i] is ConfuseAllEffect)
            {
                effectText.text += "Inflige <b>Étourdissement</b>(" + value + ") à chaque ennemis.";
            }
            else if (effects[i] is ConfuseEffect)
            {
                effectText.text += "Inflige <b>Étourdissement</b>(" + value + ").";
            }
            else if (effects[i] is EvadeEffect)
            {
                effectText.text += "Gagne <b>Déflection</b>(" + value + ").";
            }
            else if (effects[i] is PurgeEffect)
            {
                // Fixed text with no figure.
                effectText.text += "Retire tous les effets négatifs.";
            }
            else if (effects[i] is OverworkEffect)
            {
                // Keyword only, with no figure.
                effectText.text += "<b>Surmenage</b>";
            }
            else if (effects[i] is RemoveEffect)
            {
                // Matches the willBeRemoved flag set in SetUp for the same effect type.
                effectText.text += "Retire définitivement cette carte de votre deck.";
            }
            else if (effects[i] is EndOfTurnPoison)
            {
                // The end-of-turn penalties show the raw value and describe a cost to the player.
                effectText.text += "Vous inflige <b>Contamination</b>(" + value + ") si cette carte est dans votre main à la fin du tour.";
            }
            else if (effects[i] is EndOfTurnBurn)
            {
                effectText.text += "Vous inflige <b>Brûlure</b>(" + value + ") si cette carte est dans votre main à la fin du tour.";
            }
            else if (effects[i] is EndOfTurnBleed)
            {
                effectText.text += "Vous inflige <b>Saignement</b>(" + value + ") si cette carte est dans votre main à la fin du tour.";
            }
            else if (effects[i] is EndOfTurnWeak)
            {
                effectText.text += "Vous inflige <b>Affaiblissement</b>(" + value + ") si cette carte est dans votre main à la fin du tour.";
            }
            else if (effects[i] is EndOfTurnFrail)
            {
                effectText.text += "Vous inflige <b>Fragilité</b>(" + value + ") si cette carte est dans votre main à la fin du tour.";
            }
            else if (effects[i] is AmmunitionEffect)
            {
                // The shown figure is the same entry SetUp copied into ammoNeeded.
                effectText.text += "<b>Munition</b>(" + value + ").";
            }
            else if (effects[i] is AmmunitionXWithoutEffect)
            {
                // Keyword only, with no figure.
                effectText.text += "<b>Munition</b>(X)";
            }
            else if (effects[i] is AmmunitionXDamageTargetEffect)
            {
                // Per-ammo damage uses the same force and weakness scaling as direct damage.
                if (hero != null)
                {
                    value = (int)System.Math.Ceiling(value * (1 + (hero.force * 0.1f)));
                    value = (int)System.Math.Ceiling(value * (1 - ((hero.tmpweak + hero.weak) * 0.1f)));
                }

                if (value < 0)
                {
                    value = 0;
                }

                effectText.text += "<b>Munition</b>(X) : Inflige " + value + " dégât";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + " par munition consommé.";
            }
            else if (effects[i] is AmmunitionXDamageAllEffect)
            {
                // Same scaling as single-target per-ammo damage.
                if (hero != null)
                {
                    value = (int)System.Math.Ceiling(value * (1 + (hero.force * 0.1f)));
                    value = (int)System.Math.Ceiling(value * (1 - ((hero.tmpweak + hero.weak) * 0.1f)));
                }

                if (value < 0)
                {
                    value = 0;
                }

                effectText.text += "<b>Munition</b>(X) : Inflige " + value + " dégât";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + " à chaque ennemis par munition consommé.";
            }
            else if (effects[i] is AmmunitionXDamageXTimeEffect)
            {
                // The figure is the damage of each hit; the number of hits is shown as X.
                if (hero != null)
                {
                    value = (int)System.Math.Ceiling(value * (1 + (hero.force * 0.1f)));
                    value = (int)System.Math.Ceiling(value * (1 - ((hero.tmpweak + hero.weak) * 0.1f)));
                }

                if (value < 0)
                {
                    value = 0;
                }

                effectText.text += "<b>Munition</b>(X) : Inflige X fois " + value + " dégât";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + ".";
            }
            else if (effects[i] is AmmunitionXShieldEffect)
            {
                // Per-ammo shield uses the resistance and frailty scaling of ShieldEffect.
                if (hero != null)
                {
                    value = (int)System.Math.Ceiling(value * (1 + (hero.resistance * 0.1f)));
                    value = (int)System.Math.Ceiling(value * (1 - ((hero.tmpfrail + hero.frail) * 0.1f)));
                }

                if (value < 0)
                {
                    value = 0;
                }

                effectText.text += "<b>Munition</b>(X) : Donne " + value + " bouclier";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + " par munition consommé.";
            }
            else if (effects[i] is AmmunitionXResistanceEffect)
            {
                // Resistance per ammo is shown unscaled.
                effectText.text += "<b>Munition</b>(X) : Gagne Résistance(" + value + ") par munition consommé.";
            }
            else if (effects[i] is AmmunitionXDrawEffect)
            {
                // Draw per ammo is shown unscaled.
                effectText.text += "<b>Munition</b>(X) : Pioche " + value + " carte";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + " par munition consommé.";
            }
            else if (effects[i] is AmmunitionXA_P_062Effect)
            {
                // Only the shield part is scaled, by resistance and frailty; the draw of 1 card is
                // fixed in the text.
                if (hero != null)
                {
                    value = (int)System.Math.Ceiling(value * (1 + (hero.resistance * 0.1f)));
                    value = (int)System.Math.Ceiling(value * (1 - ((hero.tmpfrail + hero.frail) * 0.1f)));
                }

                if (value < 0)
                {
                    value = 0;
                }

                effectText.text += "<b>Munition</b>(X) : Pioche 1 carte et donne " + value + " bouclier";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + " par munition consommé.";
            }
            else if (effects[i] is ReloadEffect)
            {
                // Keyword only, with no figure.
                effectText.text += "<b>Rechargement</b>";
            }
            else if (effects[i] is IT0_P_010AllEffect)
            {
                // The 30% chance is fixed in the text, and only the stun amount comes from the
                // value.
                effectText.text += "30% de chance d'infliger <b>Étourdissement</b>(" + value + ") à chaque ennemis.";
            }
            else if (effects[i] is PsyEffect)
            {
                // Shows the raw value after the keyword.
                effectText.text += "<b>Psy</b>(" + value + ").";
            }
            else if (effects[i] is EchoHealEffect)
            {
                // Echo heal uses the same sign rule as HealEffect after the Echo prefix.
                effectText.text += "<b>Echo</b> : ";
                if (value > 0)
                {
                    effectText.text += "Soigne " + value + " PV.";
                }
                else
                {
                    effectText.text += "Perd " + (-value) + " PV.";
                }
            }
            else if (effects[i] is EchoPoisonEffect)
            {
                // Echo status effects show the raw value after the Echo prefix.
                effectText.text += "<b>Echo</b> : Inflige <b>Contamination</b>(" + value + ").";
            }
            else if (effects[i] is EchoBurnEffect)
            {
                effectText.text += "<b>Echo</b> : Inflige <b>Brûlure</b>(" + value + ").";
            }
            else if (effects[i] is EchoBleedEffect)
            {
                effectText.text += "<b>Echo</b> : Inflige <b>Saignement</b>(" + value + ").";
            }
            else if (effects[i] is EchoWeakEffect)
            {
                effectText.text += "<b>Echo</b> : Inflige <b>Affaiblissement</b>(" + value + ").";
            }
            else if (effects[i] is EchoFrailEffect)
            {
                effectText.text += "<b>Echo</b> : Inflige <b>Fragilisation</b>(" + value + ").";
            }
            else if (effects[i] is EchoDiscardEffect)
            {
                // Same plural handling as DiscardEffect.
                effectText.text += "<b>Echo</b> : Défausse " + value + " carte";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + " aléatoire" + s + " de votre main.";
            }
            else if (effects[i] is TransmissionEffect)
            {
                // Fixed texts for Echo manipulation with no figure.
                effectText.text += "Inflige l'effet d'un de vos <b>Echo</b> aléatoire.";
            }
            else if (effects[i] is InversionEffect)
            {
                effectText.text += "Transforme un de vos <b>Echo</b> aléatoire en effet positif.";
            }
            else if (effects[i] is SupprEchoEffect)
            {
                // Shows the raw count, plural above 1.
                effectText.text += "Supprime " + value + " de <b>Echo</b> aléatoire";
                if (value > 1)
                {
                    s = "s";
                }

                effectText.text += s + ".";
            }
            else if (effects[i] is ReducePsyEffect)
            {
                // Shows the raw value.
                effectText.text += "Fait reculer votre compteur <b>Psy</b> de " + value + ".";
            }
            else
            {
                // Fallback text for any effect type not listed above; its value is still written
                // back.
                effectText.text += "Effet à text non pris en compte.";
            }

            // Stores the figure as displayed (scaled and clamped where that applies) on this
            // card's own effect object created in SetUp. Text and stored figure stay in step after
            // each call.
            effects[i].value = value;
        }

        // The Unique tag is added last, and only when the card is not already marked for removal.
        if (unique)
        {
            if (!willBeRemoved)
            {
                effectText.text += "\n\n<b>Unique</b>";
            }
        }
    }
}
