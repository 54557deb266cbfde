/// <summary>
/// One level: its mission, timing, and how many enemies of each type it holds.
/// </summary>
public class LevelData
{
	public enum MissionType { StandAndDeliver, PointAtoB }

	public MissionType	missionType;
	// The seconds over which the level's enemies are spread.
	public float		levelTime;
	public float		startDelay;
	// Indexed by enemy type id: 0 soldier, 1 commando, 2 HUMV, 3 copter, 4 tank.
	public int[]		enemyCount = new int[5];
	public EnemyData[]	enemyData = new EnemyData[5];
	// 0 is cops, anything else gangsters.
	public int			unitType;
	public int			SADLevelPosition;
	public int			PABLevelPosition;
	// Escapes that fail a Point-A-to-B level.
	public int			PABEscapeCount;
}
