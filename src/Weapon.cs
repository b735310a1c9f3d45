/*
 * Shows a weapon on a UI card and writes its effect text in French. SetUp copies the name,
 * artwork, ammunition, rarity, effect lists and reload card from itemData, sets up the reload card
 * preview, and then calls ValueModification. ValueModification builds one paragraph per index of
 * the parallel lists effects, triggers and effectValues, and writes each value back onto its
 * effect. It can add a closing paragraph for the effect added to attacks. When a reload card
 * exists, moving the pointer over the weapon shows the preview card's parent object, and moving it
 * away hides that object again.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Weapon : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI effectText;
    public Image artwork;
    public TextMeshProUGUI ammunitionText;
    public Image rarityGem;

    /// <summary>
    /// Copied from itemData in SetUp; it selects the gem sprite.
    /// </summary>
    public Rarity rarity;
    /// <summary>
    /// effects, triggers and effectValues are read by the same index, so triggers and effectValues
    /// need at least as many entries as effects, or ValueModification throws an out-of-range
    /// exception.
    /// </summary>
    public List<CardEffect> effects;
    public List<TriggerCondition> triggers;
    public List<int> effectValues;

    /// <summary>
    /// Holds the number of the entry being written during ValueModification, and keeps the last
    /// entry's number afterwards.
    /// </summary>
    public int value;

    /// <summary>
    /// Object that carries the Card component used to preview the reload card. The hover handlers
    /// toggle its parent, not the card itself.
    /// </summary>
    public GameObject card;

    public CardData reloadCard;
    /// <summary>
    /// When set, ValueModification adds a paragraph saying what attacks with Munition gain, using
    /// effectToAddValue as its single number.
    /// </summary>
    public CardEffect effectToAddTarget;
    public CardEffect effectToAddAll;
    public int effectToAddValue;

    /// <summary>
    /// Both starter and common rarities use this sprite.
    /// </summary>
    public Sprite commonRarityGem;
    public Sprite uncommonRarityGem;
    public Sprite rareRarityGem;

    public WeaponData itemData;

    /// <summary>
    /// itemData must be assigned first, because every field read here comes from it.
    /// </summary>
    public void SetUp()
    {

        nameText.text = itemData.itemName;
        effectText.text = "";
        artwork.sprite = itemData.artwork;
        ammunitionText.text = itemData.maxAmmunition.ToString();
        rarity = itemData.rarity;
        // Starter reuses the common gem. Any other rarity leaves the gem sprite as it was.
        switch (rarity)
        {
            case Rarity.starter: rarityGem.sprite = commonRarityGem;
                break;
            case Rarity.common: rarityGem.sprite = commonRarityGem;
                break;
            case Rarity.uncommon: rarityGem.sprite = uncommonRarityGem;
                break;
            case Rarity.rare: rarityGem.sprite = rareRarityGem;
                break;
        }
        // These are list assignments, so the weapon and itemData share the same lists and effect
        // objects, and the value writes in ValueModification reach those shared objects.
        effects = itemData.effects;
        triggers = itemData.triggers;
        effectValues = itemData.values;
        reloadCard = itemData.reloadCard;
        // The preview card is set up only when the weapon has a reload card. Otherwise it keeps
        // whatever data it already held.
        if (reloadCard != null)
        {
            card.GetComponent<Card>().cardData = reloadCard;
            card.GetComponent<Card>().SetUp();
        }
        effectToAddTarget = itemData.effectToAddTarget;
        effectToAddValue = itemData.effectToAddValue;
        // This comes last because the reload effect lines read reloadCard, which is assigned
        // above.
        ValueModification();
    }

    /// <summary>
    /// The text is rebuilt from scratch each time. For example, effects [DamageTargetEffect,
    /// ShieldEffect] with values [3, 1] and triggers [StartOfTurn, EndOfCombat] give "Inflige 3
    /// dégâts au début de chaque tour." then a blank line, then "Donne 1 bouclier à la fin du
    /// combat.". An empty effects list leaves the text empty unless effectToAddTarget is set.
    /// </summary>
    public void ValueModification()
    {
        effectText.text = "";
        for (int i = 0; i < effects.Count; i++)
        {
            // A blank line goes before every paragraph except the first.
            if (i > 0) effectText.text += "\n\n";
            // This is reset for each entry, so a plural "s" from an earlier effect does not carry
            // into the next one.
            string pluralE = "";
            value = effectValues[i];
            switch (effects[i])
            {
                case DamageAllEffect:
                    effectText.text += "Inflige " + value.ToString() + " dégât";
                    // The "s" is added only above 1, so 0 and 1 stay singular, as in "Inflige 1
                    // dégât".
                    if (value > 1) pluralE = "s";
                    effectText.text += pluralE + " à chaque ennemis";
                    break;
                case DamageTargetEffect:
                    effectText.text += "Inflige " + value.ToString() + " dégât";
                    if (value > 1) pluralE = "s";
                    effectText.text += pluralE;
                    break;
                case PiercingDamageAllEffect:
                    effectText.text += "Inflige " + value.ToString() + " dégât";
                    if (value > 1) pluralE = "s";
                    // pluralE goes on both the noun and the adjective, so 2 becomes "Inflige 2
                    // dégâts perforants à chaque ennemis".
                    effectText.text += pluralE + " perforant" + pluralE + " à chaque ennemis";                    
                    break;
                case PiercingDamageTargetEffect:
                    effectText.text += "Inflige " + value.ToString() + " dégât";
                    if (value > 1) pluralE = "s";
                    effectText.text += pluralE + " perforant" + pluralE;
                    break;
                case ShieldEffect:
                    effectText.text += "Donne " + value.ToString() + " bouclier";
                    if (value > 1) pluralE = "s";
                    effectText.text += pluralE;
                    break;
                case DrawEffect:
                    effectText.text += "Pioche " + value.ToString() + " carte";
                    if (value > 1) pluralE = "s";
                    effectText.text += pluralE;
                    break;
                case HealEffect:
                    // A positive value reads as healing. Zero or a negative value reads as a loss
                    // with the sign dropped: -2 gives "Perd 2 PV", and 0 gives "Perd 0 PV".
                    if (value > 0) effectText.text += "Soigne " + value.ToString() + " PV";
                    else effectText.text += "Perd " + (-value).ToString() + " PV";
                    break;
                case GainPAEffect:
                    effectText.text += "Gagne " + value.ToString() + " point";
                    if (value > 1) pluralE = "s";
                    effectText.text += pluralE + " d'action";
                    break;
                case ImuneEffect:
                    // This effect, like purge, overwork, reload and reset force, shows no number
                    // even though value is still written back below.
                    effectText.text += "Confère <b>Immunité</b> jusqu'au prochain tour";
                    break;
                case PoisonAllEffect:
                    effectText.text += "Inflige <b>Contamination</b>(" + value.ToString() + ") à chaque ennemis";
                    break;
                case PoisonEffect:
                    effectText.text += "Inflige <b>Contamination</b>(" + value.ToString() + ")";
                    break;
                case BurnAllEffect:
                    effectText.text += "Inflige <b>Brûlure</b>(" + value.ToString() + ") à chaque ennemis";
                    break;
                case BurnEffect:
                    effectText.text += "Inflige <b>Brûlure</b>(" + value.ToString() + ")";
                    break;
                case BleedAllEffect:
                    effectText.text += "Inflige <b>Saignement</b>(" + value.ToString() + ") à chaque ennemis";
                    break;
                case BleedEffect:
                    effectText.text += "Inflige <b>Saignement</b>(" + value.ToString() + ")";
                    break;
                case TmpWeakAllEffect:
                    effectText.text += "Inflige <b>Affaiblissement</b>(" + value.ToString() + ") à chaque ennemis";
                    break;
                case TmpWeakEffect:
                    effectText.text += "Inflige <b>Affaiblissement</b>(" + value.ToString() + ")";
                    break;
                case TmpFrailAllEffect:
                    effectText.text += "Inflige <b>Fragilisation</b>(" + value.ToString() + ") à chaque ennemis";
                    break;
                case TmpFrailEffect:
                    effectText.text += "Inflige <b>Fragilisation</b>(" + value.ToString() + ")";
                    break;
                case PersistEffect:
                    effectText.text += "Gagne <b>Persistance</b>(" + value.ToString() + ")";
                    break;
                case ForceEffect:
                    effectText.text += "Gagne <b>Puissance</b>(" + value.ToString() + ")";
                    break;
                case ResistanceEffect:
                    effectText.text += "Gagne <b>Résistance</b>(" + value.ToString() + ")";
                    break;
                case ConfuseAllEffect:
                    effectText.text += "Inflige <b>Confusion</b>(" + value.ToString() + ") à chaque ennemis";
                    break;
                case ConfuseEffect:
                    effectText.text += "Inflige <b>Étourdissement</b>(" + value.ToString() + ")";
                    break;
                case EvadeEffect:
                    effectText.text += "Gagne <b>Déflection</b>(" + value.ToString() + ")";
                    break;
                case PurgeEffect:
                    effectText.text += "Retire tous les effets négatifs";
                    break;
                case OverworkEffect:
                    effectText.text += "<b>Surmenage</b>";
                    break;

                case ReloadEffect:
                    effectText.text += "Se recharge";
                    break;
                case AddReloadToDeckEffect:
                    // These two lines read reloadCard.cardName, so such effects need the weapon's
                    // data to include a reload card.
                    effectText.text += "Ajoute " + value.ToString() + " " + reloadCard.cardName + " dans votre deck";
                    break;
                case AddLightReloadToDeckEffect:
                    effectText.text += "Ajoute " + value.ToString() + " " + reloadCard.cardName + " dans votre deck pour chaque tranche de 10 cartes dans votre deck";
                    break;

                case ResetForceEffect:
                    effectText.text += "Retire tous les niveaux de <b>Puissance</b>";
                    break;

                // An effect type not listed here gets placeholder text, which is still followed by
                // the trigger phrase.
                default:
                    effectText.text += "Effet à text non pris en compte";
                    break;
            }
            // The trigger at the same index finishes the sentence. Each listed trigger adds the
            // closing period, but the default text adds none.
            switch (triggers[i])
            {
                case TriggerCondition.StartOfCombat:
                    effectText.text += " au début du combat.";
                    break;
                case TriggerCondition.EndOfCombat:
                    effectText.text += " à la fin du combat.";
                    break;
                case TriggerCondition.StartOfTurn:
                    effectText.text += " au début de chaque tour.";
                    break;
                case TriggerCondition.EndOfTurn:
                    effectText.text += " à la fin de chaque tour.";
                    break;
                case TriggerCondition.EnemyDeath:
                    effectText.text += " lorsqu'un monstre meurt.";
                    break;
                case TriggerCondition.AttackReceived:
                    effectText.text += " lorsque vous recevez une attaque.";
                    break;
                case TriggerCondition.AttackPlayed:
                    effectText.text += " lorsque vous jouez une carte d'attaque.";
                    break;
                case TriggerCondition.StrategyPlayed:
                    effectText.text += " lorsque vous jouez une carte de stratégie.";
                    break;
                case TriggerCondition.PlayerDeath:
                    effectText.text += " si vous deviez mourrir. Ne fonctionne qu'une fois.";
                    break;
                default: effectText.text += " trigger à text non pris en compte";
                    break;
            }
            // Stores the number from effectValues on the effect object itself, so the object and
            // the text carry the same value.
            effects[i].value = value;
        }
        if (effectToAddTarget != null)
        {
            // This paragraph starts with a blank line and a space, then continues with the phrase
            // chosen below, as in "Vos attaques avec Munition infligent Brûlure(2)".
            effectText.text += "\n\n Vos attaques avec <b>Munition</b> ";
            switch (effectToAddTarget)
            {
                case PoisonEffect:
                    effectText.text += "infligent <b>Contamination</b>(" + effectToAddValue.ToString() + ")";
                    break;
                case BurnEffect:
                    effectText.text += "infligent <b>Brûlure</b>(" + effectToAddValue.ToString() + ")";
                    break;
                case BleedEffect:
                    effectText.text += "infligent <b>Saignement</b>(" + effectToAddValue.ToString() + ")";
                    break;
                case TmpWeakEffect:
                    effectText.text += "infligent <b>Affaiblissement</b>(" + effectToAddValue.ToString() + ")";
                    break;
                case TmpFrailEffect:
                    effectText.text += "infligent <b>Fragilisation</b>(" + effectToAddValue.ToString() + ")";
                    break;
                case ForceEffect:
                    effectText.text += "vous font gagner <b>Puissance</b>(" + effectToAddValue.ToString() + ")";
                    break;
                case ResistanceEffect:
                    effectText.text += "vous font gagner <b>Résistance</b>(" + effectToAddValue.ToString() + ")";
                    break;
                case ConfuseEffect:
                    effectText.text += "infligent <b>Étourdissement</b>(" + effectToAddValue.ToString() + ")";
                    break;
                case EvadeEffect:
                    effectText.text += "vous font gagner <b>Déflection</b>(" + effectToAddValue.ToString() + ")";
                    break;
                case PurgeEffect:
                    effectText.text += "retire tous vos effets négatifs";
                    break;
                case OverworkEffect:
                    effectText.text += "ont <b>Surmenage</b>";
                    break;
                case ResetForceEffect:
                    effectText.text += "vous retire tous les niveaux de <b>Puissance</b>";
                    break;
                case ReloadEffect:
                    effectText.text += "recharge votre arme";
                    break;
                case IT0_P_010TargetEffect:
                    // IT0_P_010TargetEffect is the only added effect whose text gives a chance,
                    // 50%, rather than a certain effect.
                    effectText.text += "ont 50% de chance d'infliger <b>Étourdissement</b>(" + effectToAddValue.ToString() + ")";
                    break;
                default:
                    effectText.text += "Effet à text non pris en compte";
                    break;
            }
        }
    }

    /// <summary>
    /// Nothing happens for weapons without a reload card, so hovering them shows no preview.
    /// </summary>
    public void OnPointerEnter(PointerEventData evt)
    {
        if (reloadCard != null)
        {
            card.transform.parent.gameObject.SetActive(true);
        }
    }

    public void OnPointerExit(PointerEventData evt)
    {
        if (reloadCard != null)
        {
            card.transform.parent.gameObject.SetActive(false);
        }
    }
}
