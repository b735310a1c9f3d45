using UnityEngine;

public abstract class EnemyAction : ScriptableObject
{
    //la valeur auquel l'action est appeler en general (dépent de l'implementaion puisque etend une clase abstraite)
    public int value;
    /// <summary>
    /// Enemy previews numbers from its own values list, not from value.
    /// </summary>
    public abstract void ExecuteAction(EnemyManager enemyManager, Caracter self);
}
