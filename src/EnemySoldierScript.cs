/*
 * Soldier unit with a step sound from its AudioSource; each spawn call readies one mission type.
 */
using UnityEngine;

public class EnemySoldierScript : EnemyScript
{
	public void playStepSound()
	{
		GetComponent<AudioSource>().Play();
	}

	public void onSoldierSpawnSAD(EnemyData pData)
	{
		spawnSAD(pData);
	}

	public void onSoldierSpawnPAB(EnemyData pData, Transform pExit)
	{
		spawnPAB(pData, pExit);
	}
}
