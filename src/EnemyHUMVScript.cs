/*
 * HUMV unit; each spawn call sets it up for one mission.
 */
using UnityEngine;

public class EnemyHUMVScript : EnemyScript
{
	public void onHUMVSpawnSAD(EnemyData pData)
	{
		spawnSAD(pData);
	}

	public void onHUMVSpawnPAB(EnemyData pData, Transform pExit)
	{
		spawnPAB(pData, pExit);
	}
}
