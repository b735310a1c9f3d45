/*
 * Builds a French description of an enemy's passives once, in Start, and shows it in a tooltip
 * while the pointer is over this object. Start walks enemy.triggers, passifs and passifValues by a
 * shared index, so passifs and passifValues must be at least as long as triggers and aligned with
 * it. Each entry appends a phrase for the action's type and then a phrase for its trigger.
 * OnPointerEnter instantiates the reminder prefab under this object with that text, and
 * OnPointerExit destroys it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class EnemyPassifHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject reminder;
    public Enemy enemy;
    /// <summary>
    /// Built only once, so passives that change after Start are not reflected in the tooltip.
    /// </summary>
    private string textToDisplay;
    private GameObject reminderText;
    private void Start()
    {
        textToDisplay = "<b>Passif</b> :";
        // The triggers list sets the loop bound; an enemy with no triggers shows only the heading.
        for (int i = 0; i < enemy.triggers.Count; i++)
        {
            // Only the first matching type check adds a phrase, so the order of these branches
            // decides the wording for an action that matches several types.
            if (enemy.passifs[i] is ShieldAction)
            {
                textToDisplay = textToDisplay + " Gagne " + enemy.passifValues[i].ToString() + " bouclier";
                // Plural only above 1: value 3 gives "Gagne 3 boucliers". The period ends the
                // sentence only at start of combat, which adds no trigger phrase.
                if (enemy.passifValues[i] > 1)
                {
                    textToDisplay = textToDisplay + "s";
                }
                if (enemy.triggers[i] == TriggerCondition.StartOfCombat)
                {
                    textToDisplay = textToDisplay + ".";
                }
            }
            else if (enemy.passifs[i] is BleedImuneAction)
            {
                textToDisplay = textToDisplay + " Ne peut pas subir de <b>Saignement</b>.";
            }
            else if (enemy.passifs[i] is BurnImuneAction)
            {
                textToDisplay = textToDisplay + " Ne peut pas subir de <b>Brûlure</b>.";
            }
            else if (enemy.passifs[i] is PoisonImuneAction)
            {
                textToDisplay = textToDisplay + " Ne peut pas subir de <b>Contamination</b>.";
            }
            else if (enemy.passifs[i] is EvadeAction)
            {
                textToDisplay = textToDisplay + " Gagne <b>Déflection</b>(" + enemy.passifValues[i].ToString() + ")";
            }
            else if (enemy.passifs[i] is PersistAction)
            {
                textToDisplay = textToDisplay + " Commence le combat avec <b>Persistance</b>(" + enemy.passifValues[i].ToString() + ").";
            }
            else if (enemy.passifs[i] is HealAction)
            {
                textToDisplay = textToDisplay + " Soigne " + enemy.passifValues[i].ToString() + " PV";
            }
            else if (enemy.passifs[i] is BurnAction)
            {
                textToDisplay = textToDisplay + " Vous inflige <b>Brûlure</b>(" + enemy.passifValues[i].ToString() + ")";
            }
            else if (enemy.passifs[i] is BleedAction)
            {
                textToDisplay = textToDisplay + " Vous inflige <b>Saignement</b>(" + enemy.passifValues[i].ToString() + ")";
            }
            else if (enemy.passifs[i] is PoisonAction)
            {
                textToDisplay = textToDisplay + " Vous inflige <b>Contamination</b>(" + enemy.passifValues[i].ToString() + ")";
            }
            else if (enemy.passifs[i] is LifeSteal)
            {
                textToDisplay = textToDisplay + " Se soigne d'autant que de dégâts infligés";
            }
            else
            {
                textToDisplay = textToDisplay + "Effet non pris en compte";
            }
            // StartOfCombat and any other value without a case append nothing, which is why the
            // shield phrase adds its own period for that trigger.
            switch (enemy.triggers[i])
            {
                case TriggerCondition.EndOfCombat:
                    textToDisplay = textToDisplay + " à la fin du combat.";
                    break;
                case TriggerCondition.StartOfTurn:
                    textToDisplay = textToDisplay + " au début de chaque tour.";
                    break;
                case TriggerCondition.EndOfTurn:
                    textToDisplay = textToDisplay + " à la fin de chaque tour.";
                    break;
                case TriggerCondition.EnemyDeath:
                    textToDisplay = textToDisplay + " lorsqu'un monstre meurt.";
                    break;
                case TriggerCondition.AttackReceived:
                    textToDisplay = textToDisplay + " à chaque attaque.";
                    break;
                case TriggerCondition.AttackPlayed:
                    textToDisplay = textToDisplay + " lorsque vous jouez une carte d'attaque.";
                    break;
                case TriggerCondition.StrategyPlayed:
                    textToDisplay = textToDisplay + " lorsque vous jouez une carte de stratégie.";
                    break;
                case TriggerCondition.PlayerDeath :
                    textToDisplay = textToDisplay + " si vous deviez mourrir. Ne fonctionne qu'une fois.";
                    break;
            }
        }
    }
    public void OnPointerEnter(PointerEventData evt)
    {
        // Each hover creates a fresh child instance. Setting localScale to 1 gives it unit scale
        // whatever the prefab's own scale is.
        reminderText = Instantiate(reminder, transform);
        reminderText.GetComponentInChildren<TextMeshProUGUI>().text = textToDisplay;
        reminderText.transform.localScale = new Vector3(1, 1, 1);
    }
    public void OnPointerExit(PointerEventData evt)
    {
        // Only the most recent instance is referenced, so only that one is destroyed.
        Destroy(reminderText);
    }
}
