/// <summary>
/// What one enemy type of a level is made of.
/// </summary>
public class EnemyData
{
	public float health;
	// Scene units a second.
	public float speed;
}
