using UnityEngine;

//show card reward selector for the encounter

[CreateAssetMenu(fileName = "CardOutcome", menuName = "My Game/Encounter/Outcome/CardOutcome")]
public class CardOutcome : Outcome
{
    /// <summary>
    /// No state here; the whole outcome is EncounterManager.CardReward.
    /// </summary>
    public override void ResolveEncounter(EncounterManager encounterManager)
    {
        encounterManager.CardReward();
    }
}
