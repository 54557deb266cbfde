using System.Collections.Generic;

/// <summary>
/// Hands out the enemy type ids of a level.
/// </summary>
public class SADLevelManager
{
	private LevelData levelData;
	// Every enemy of the level, one id each.
	private List<int> levelEnemyIds = new List<int>();
	// The Stand-and-Deliver enemies not spawned yet.
	private List<int> sadEnemyIds;

	public SADLevelManager(LevelData pLevelData)
	{
		levelData = pLevelData;
		for(int type = 0; type < levelData.enemyCount.Length; type++)
		{
			for(int i = 0; i < levelData.enemyCount[type]; i++)
				levelEnemyIds.Add(type);
		}
		sadEnemyIds = new List<int>(levelEnemyIds);
	}

	public int getTotalEnemies()
	{
		return levelEnemyIds.Count;
	}

	/// <summary>
	/// Each of the level's enemies once, in random order, then 404: nothing spawns.
	/// </summary>
	public int generateSADEnemyId()
	{
		if(sadEnemyIds.Count == 0)
			return 404;
		int index = Methods.getRandomNumber(0, sadEnemyIds.Count - 1);
		int id = sadEnemyIds[index];
		sadEnemyIds.RemoveAt(index);
		return id;
	}

	/// <summary>
	/// Any of the level's enemies, for as long as it is asked, so that escaped units are replaced;
	/// 404 only for a level without enemies.
	/// </summary>
	public int generatePABEnemyId()
	{
		if(levelEnemyIds.Count == 0)
			return 404;
		return levelEnemyIds[Methods.getRandomNumber(0, levelEnemyIds.Count - 1)];
	}

	public EnemyData getEnemyData(int pEnemyType)
	{
		return levelData.enemyData[pEnemyType];
	}
}
