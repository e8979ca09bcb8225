/// <summary>
/// A flying enemy of the extreme caves, killed and scored as EnemyWalking.
/// </summary>
public class EnemyFlying : EnemyWalking {
}
