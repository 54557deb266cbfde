/*
 * Commando unit; each spawn call sets it up for one mission type.
 */
using UnityEngine;

public class EnemyCommandoScript : EnemyScript
{
	public void onRocketSpawnSAD(EnemyData pData)
	{
		spawnSAD(pData);
	}

	public void onRocketSpawnPAB(EnemyData pData, Transform pExit)
	{
		spawnPAB(pData, pExit);
	}
}
