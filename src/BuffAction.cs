/// <summary>
/// Enemy previews all subclasses with one shared buff icon.
/// </summary>
public abstract class BuffAction : EnemyAction
{
    //EnemyAction applicant un buff a un ennemie (voir encounters exemple.txt)
}
