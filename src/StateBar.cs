/*
 * Mirrors a character's status counters onto UI labels each time Caracter calls StateChange. Each
 * counter's label container is shown, with the value as its text, only while the value is
 * positive, and imune and overwork each switch a plain object on or off. Weak and frail display
 * the sum of their permanent and temporary parts. After the refresh it asks an Enemy on the same
 * object, or every Card under a Hero's Hand, to recompute their values, so displayed numbers
 * follow the new status.
 */
using TMPro;
using UnityEngine;

public class StateBar : MonoBehaviour
{
    public Caracter caracter;
    public TextMeshProUGUI force;
    public TextMeshProUGUI resistance;
    public TextMeshProUGUI weak;
    public TextMeshProUGUI frail;
    public TextMeshProUGUI persist;
    public GameObject imune;
    public TextMeshProUGUI burn;
    public TextMeshProUGUI poison;
    public TextMeshProUGUI bleed;
    public GameObject overwork;
    public TextMeshProUGUI confuse;
    public TextMeshProUGUI evade;

    public void StateChange()
    {
        if (caracter.force > 0)
        {
            // The label's parent is toggled rather than the label itself, so the whole container
            // hides at 0 or below.
            force.transform.parent.gameObject.SetActive(true);
            force.text = caracter.force.ToString();
        }
        else
        {
            force.transform.parent.gameObject.SetActive(false);
        }
        if (caracter.resistance > 0)
        {

            resistance.transform.parent.gameObject.SetActive(true);
            resistance.text = caracter.resistance.ToString();
        }
        else
        {
            resistance.transform.parent.gameObject.SetActive(false);
        }
        // weak 1 plus tmpweak 2 shows 3, and the label stays visible until both parts reach zero.
        if (caracter.weak + caracter.tmpweak > 0)
        {
            weak.transform.parent.gameObject.SetActive(true);
            weak.text = (caracter.weak + caracter.tmpweak).ToString();
        }
        else
        {
            weak.transform.parent.gameObject.SetActive(false);
        }
        if (caracter.frail + caracter.tmpfrail > 0)
        {
            frail.transform.parent.gameObject.SetActive(true);
            frail.text = (caracter.frail + caracter.tmpfrail).ToString();
        }
        else
        {
            frail.transform.parent.gameObject.SetActive(false);
        }
        if (caracter.persist > 0)
        {

            persist.transform.parent.gameObject.SetActive(true);
            persist.text = caracter.persist.ToString();
        }
        else
        {
            persist.transform.parent.gameObject.SetActive(false);
        }
        if (caracter.imune)
        {
           imune.SetActive(true);
        }
        else
        {
            imune.SetActive(false);
        }
        if (caracter.burn > 0)
        {
            burn.transform.parent.gameObject.SetActive(true);
            burn.text = caracter.burn.ToString();
        }
        else
        {
            burn.transform.parent.gameObject.SetActive(false);
        }
        if (caracter.poison > 0)
        {
            poison.transform.parent.gameObject.SetActive(true);
            poison.text = caracter.poison.ToString();
        }
        else
        {
            poison.transform.parent.gameObject.SetActive(false);
        }
        if (caracter.bleed > 0)
        {
            bleed.transform.parent.gameObject.SetActive(true);
            bleed.text = caracter.bleed.ToString();
        }
        else
        {
            bleed.transform.parent.gameObject.SetActive(false);
        }
        if (caracter.overwork)
        {
            overwork.SetActive(true);
        }
        else
        {
            overwork.SetActive(false);
        }
        if (caracter.confuse > 0)
        {
            confuse.transform.parent.gameObject.SetActive(true);
            confuse.text = caracter.confuse.ToString();
        }
        else
        {
            confuse.transform.parent.gameObject.SetActive(false);
        }
        if (caracter.evade > 0)
        {
            evade.transform.parent.gameObject.SetActive(true);
            evade.text = caracter.evade.ToString();
        }
        else
        {
            evade.transform.parent.gameObject.SetActive(false);
        }
        // The lookup runs on the character's own GameObject, so the component must sit on that
        // same object to be refreshed.
        if(caracter.TryGetComponent<Enemy>(out var enemy))
        {
            enemy.ValueModification();
        }
        if (caracter.TryGetComponent<Hero>(out var hero))
        {
            // GameObject.Find only returns active objects, so with no active object named Hand no
            // card gets refreshed.
            if (GameObject.Find("Hand"))
            {
                foreach(Card card in GameObject.Find("Hand").GetComponentsInChildren<Card>())
                {
                    card.ValueModification();
                }
            }
        }
    }
}
