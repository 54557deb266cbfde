/// <summary>
/// The static state of the level being played.
/// </summary>
public static class LMC
{
	public enum EnemyClass { Cop, Gangster }

	public static bool		gameplayOver;
	public static int		g_enemiesEscaped;
	public static int		g_enemyUnitsRemaining;
	// Point-A-to-B units in the scene; EnemySpawnManager caps it at 12.
	public static int		totalEnemyUnitsInScene;
	public static LevelData	currentLevelData;
	// In test mode EnemySpawnManager plays its own lvlData.
	public static bool		isTestMode;
}
