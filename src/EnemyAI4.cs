/// <summary>
/// An enemy of the classic levels, killed and scored as EnemyAI1.
/// </summary>
public class EnemyAI4 : EnemyAI1 {
}
