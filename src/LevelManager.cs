using System.Collections.Generic;

/// <summary>
/// Enemy ids and squads of the current level.
/// </summary>
public class LevelManager
{
	public int generateEnemySpawnId()
	{
		Constants.totalSpawn++;
		return new SADLevelManager(LMC.currentLevelData).generatePABEnemyId();
	}

	/// <summary>
	/// One enemy of each type the level has.
	/// </summary>
	public int[] getEnemySquad()
	{
		List<int> squad = new List<int>();
		for(int type = 0; type < LMC.currentLevelData.enemyCount.Length; type++)
		{
			if(LMC.currentLevelData.enemyCount[type] > 0)
				squad.Add(type);
		}
		return squad.ToArray();
	}

	public int getCurrentLevelTotalEnemies()
	{
		return new SADLevelManager(LMC.currentLevelData).getTotalEnemies();
	}
}
