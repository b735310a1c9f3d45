/*
 * Shows a fixed text in a tooltip while the pointer is over this object. Entering instantiates the
 * reminder prefab as a child, sets its text and forces unit scale, and leaving destroys that
 * instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class StateHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject reminder;
    public string textToDisplay;
    private GameObject reminderText;
    public void OnPointerEnter(PointerEventData evt)
    {
        reminderText = Instantiate(reminder, transform);
        reminderText.GetComponentInChildren<TextMeshProUGUI>().text = textToDisplay;
        reminderText.transform.localScale = new Vector3(1, 1, 1);
    }
    public void OnPointerExit(PointerEventData evt)
    {
        Destroy(reminderText);
    }
}
