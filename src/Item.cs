/*
 * Fills an item's UI from its ItemData asset and builds its French effect description. SetUp
 * copies the name, artwork and rarity gem, takes the effect, trigger and value lists from the
 * data, then calls ValueModification. ValueModification rebuilds the text from scratch: for each
 * effect index it appends a phrase chosen by the effect's runtime type, then a phrase for the
 * trigger at the same index. It then writes the number back onto the effect. The three lists are
 * read in parallel by index, so triggers and effectValues need at least as many entries as
 * effects, or indexing throws.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Item : MonoBehaviour
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI effectText;
    public Image artwork;
    public Image rarityGem;
    /// <summary>
    /// Copied from itemData in SetUp and used only to pick the gem sprite.
    /// </summary>
    public Rarity rarity;
    /// <summary>
    /// These three lists are assigned the same list references held by itemData, not copies, and
    /// are read in parallel by index.
    /// </summary>
    public List<CardEffect> effects;
    public List<TriggerCondition> triggers;
    public List<int> effectValues;
    /// <summary>
    /// Holds the number of the effect currently being described; after ValueModification it is the
    /// last effect's number, or unchanged when effects is empty.
    /// </summary>
    public int value;

    public Sprite commonRarityGem;
    public Sprite uncommonRarityGem;
    public Sprite rareRarityGem;

    public ItemData itemData;

    /// <summary>
    /// Needs itemData and every UI reference assigned before it is called.
    /// </summary>
    public void SetUp()
	{
		nameText.text = itemData.itemName;
		effectText.text = "";
		artwork.sprite = itemData.artwork;
		rarity = itemData.rarity;
		// Starter and common share the common gem; a rarity matching none of these cases keeps
		// whatever sprite the gem already had.
		switch (rarity)
		{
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
		effects = itemData.effects;
		triggers = itemData.triggers;
		effectValues = itemData.values;

		ValueModification();
	}

    /// <summary>
    /// Clears effectText first, so calling it again after effectValues change replaces the
    /// description instead of appending to it.
    /// </summary>
    public void ValueModification()
	{
		effectText.text = "";
		string s;
		for(int j = 0; j < effects.Count; j++)
		{
			// Separates consecutive effects with a blank line, none before the first.
			if(j > 0)
			{
				effectText.text += "\n\n";
			}
			// Reset per effect so a plural suffix from the previous effect does not carry over.
			s = "";
			value = effectValues[j];
			// Type patterns are tested in order and the first matching case wins; an effect type
			// with no case gets the placeholder text in default.
			switch(effects[j])
			{
				case DamageAllEffect:
					effectText.text += "Inflige " + value.ToString() + " dégât";
					// The suffix is added only above 1: value 1 gives "Inflige 1 dégât", value 3
					// gives "Inflige 3 dégâts"; 0 and negatives stay singular.
					if (value > 1)
					{
						s = "s";
					}
					effectText.text += s + " à chaque ennemis";
				break;
				case DamageTargetEffect:
					effectText.text += "Inflige " + value.ToString() + " dégât";
					if (value > 1)
					{
						s = "s";
					}
					effectText.text += s;
				break;
				case PiercingDamageAllEffect:
					effectText.text += "Inflige " + value.ToString() + " dégât";
					if (value > 1)
					{
						s = "s";
					}
					// The same suffix is added to the adjective so it agrees with the noun.
					effectText.text += s + " perforant" + s + " à chaque ennemis";
				break;
				case PiercingDamageTargetEffect:
					effectText.text += "Inflige " + value.ToString() + " dégât";
					if (value > 1)
					{
						s = "s";
					}
					effectText.text += s + " perforant" + s;
				break;
				case ShieldEffect:
					effectText.text += "Donne " + value.ToString() + " bouclier";
					if (value > 1)
					{
						s = "s";
					}
					effectText.text += s;
				break;
				case DrawEffect:
					effectText.text += "Pioche " + value.ToString() + " carte";
					if (value > 1)
					{
						s = "s";
					}
					effectText.text += s;
				break;
				case HealEffect:
					// A negative value is shown as a loss with its sign flipped: -4 gives "Perd 4
					// PV"; 0 also takes the else branch and gives "Perd 0 PV".
					if(value > 0)
					{
						effectText.text += "Soigne " + value.ToString() + " PV";
					}
					else
					{
						effectText.text += "Perd " + (-value).ToString() + " PV";
					}
				break;
				case GainPAEffect:
					effectText.text += "Gagne " + value.ToString() + " point";
					if (value > 1)
					{
						s = "s";
					}
					effectText.text += s + " d'action";
				break;
				case ImuneEffect:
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
					effectText.text += "Inflige <b>Fragilité</b>(" + value.ToString() + ") à chaque ennemis";
				break;
				case TmpFrailEffect:
					effectText.text += "Inflige <b>Fragilité</b>(" + value.ToString() + ")";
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
				// These three phrases are fixed and do not use value.
				case IT_G_021Effect:
					effectText.text += "Si vous avez des PA non utilisés, 30% de chance d'infliger <b>Étourdissement</b>(1) à chaque ennemis";
				break;
				case IT_G_022Effect:
					effectText.text += "30% de chance d'infliger <b>Contamination</b>(4) à chaque ennemis et de vous infliger <b>Contamination</b>(1)";
				break;
				case IT_G_040Effect:
					effectText.text += "Si vous avez moins de 10% de vos PV max, soigne 5 PV, pioche 1 carte et gagne 1 PA";
				break;
				default:
					effectText.text += "Effet à text non pris en compte";
				break;
			}
			// The trigger at the same index closes the effect's sentence, including the final
			// period.
			switch(triggers[j])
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
				default:
					effectText.text += " trigger à text non pris en compte";
				break;
			}
			// Writes the displayed number onto the effect object so the effect carries the same
			// value its text shows.
			effects[j].value = value;
		}
	}
}
