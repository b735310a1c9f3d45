/*
 * Encounter outcome asset that hands resolution to the encounter manager's MonsterEncounter
 * routine.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MonsterOutcome", menuName = "My Game/Encounter/Outcome/MonsterOutcome")]
public class MonsterOutcome : Outcome
{
    public override void ResolveEncounter(EncounterManager encounterManager)
    {
        encounterManager.MonsterEncounter();
    }
}
