using UnityEngine;

//show item reward selector for the encounter

[CreateAssetMenu(fileName = "ItemOutcome", menuName = "My Game/Encounter/Outcome/ItemOutcome")]
public class ItemOutcome : Outcome
{
    /// <summary>
    /// No state here; the whole outcome is EncounterManager.ItemReward.
    /// </summary>
    public override void ResolveEncounter(EncounterManager encounterManager)
    {
        encounterManager.ItemReward();
    }
}
