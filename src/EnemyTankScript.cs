/*
 * Tank unit; each spawn call sets it up for one mission.
 */
using UnityEngine;

public class EnemyTankScript : EnemyScript
{
	public void onTankSpawnSAD(EnemyData pData)
	{
		spawnSAD(pData);
	}

	public void onTankSpawnPAB(EnemyData pData, Transform pExit)
	{
		spawnPAB(pData, pExit);
	}
}
