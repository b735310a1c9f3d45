/// <summary>
/// Enemy previews all subclasses with one shared debuff icon.
/// </summary>
public abstract class DebufAction : EnemyAction
{
    //EnemyAction applicant un debuf au joueur (voir encounters exemple.txt)
}
