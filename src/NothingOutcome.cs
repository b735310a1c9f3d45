/*
 * Encounter outcome asset that resolves by calling the encounter manager's NothingEncounter
 * routine.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NothingOutcome", menuName = "My Game/Encounter/Outcome/NothingOutcome")]
public class NothingOutcome : Outcome
{
    public override void ResolveEncounter(EncounterManager encounterManager)
    {
        encounterManager.NothingEncounter();
    }
}
