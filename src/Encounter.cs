/*
 * Links this component to an EncounterNode; SetUp copies the node's answerText into
 * encounterDescription, so node must be assigned before SetUp is called.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class Encounter : MonoBehaviour
{
    private TextMeshProUGUI nameText;

    private Sprite artwork;

    private string encounterDescription;

    public EncounterNode node;

    public void SetUp()
    {
        encounterDescription = node.answerText;
    }

    public void OnClick()
    {
    }
}
