/// <summary>
/// The turtle: walks as EnemyA does; its trap switches it on.
/// </summary>
public class EnemyB : EnemyA
{
}
