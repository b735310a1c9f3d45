/*
 * Shows the shield value and its icon while the character's shield is nonzero and hides both at
 * zero. Caracter calls ShieldChange after each change to shield.
 */
using TMPro;
using UnityEngine;

public class Shield : MonoBehaviour
{
    public TextMeshProUGUI shieldText;
    public UnityEngine.UI.Image shieldIcone;
    public Caracter caracter;

    public void ShieldChange()
    {
        if (caracter.shield == 0)
        {
            shieldText.gameObject.SetActive(false);
            shieldIcone.gameObject.SetActive(false);
        }
        else
        {
            shieldText.gameObject.SetActive(true);
            shieldIcone.gameObject.SetActive(true);
            shieldText.text = caracter.shield.ToString();
        }
    }
}
