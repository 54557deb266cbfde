/*
 * Copter unit; each spawn call readies it for one mission type.
 */
using UnityEngine;

public class EnemyCopterScript : EnemyScript
{
	public void onCopterSpawnSAD(EnemyData pData)
	{
		spawnSAD(pData);
	}

	public void onCopterSpawnPAB(EnemyData pData, Transform pExit)
	{
		spawnPAB(pData, pExit);
	}
}
