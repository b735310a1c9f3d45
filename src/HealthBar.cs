/*
 * Redraws a character's health display whenever Caracter changes health, showing current over max
 * on two lines of text.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public TextMeshProUGUI healthBarText;
    public RectTransform healthBarGreen;
    public RectTransform healthBarRed;
    public Caracter caracter;
    public float maxWidth;

    public void HealthChange()
    {
        healthBarText.text = caracter.currentHealth.ToString() + "\n" + caracter.maxHealth.ToString();
        // The float cast avoids integer division: 30 of 40 gives 0.75, so with maxWidth 200 the
        // green bar becomes 150 wide and keeps its height.
        float percent = (float)caracter.currentHealth / caracter.maxHealth;
        healthBarGreen.sizeDelta = new Vector2(maxWidth*percent,healthBarGreen.sizeDelta.y);
    }
}
