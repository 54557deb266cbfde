using System;
using UnityEngine;

/// <summary>
/// The base of the enemy units: health from the enemy data, death by the player's shots and, in a
/// Point-A-to-B level, the walk from the start point to the exit.
/// </summary>
public class EnemyScript : MonoBehaviour
{
	public static event Action OnEnemyKilled;
	public static event Action OnEnemyExit;

	public EnemyAnimScript	animScript;
	public float			health;

	private EnemyData	enemyData;
	// Where a Point-A-to-B unit walks to; null in a Stand-and-Deliver level.
	private Transform	exitPoint;

	protected void spawnSAD(EnemyData pData)
	{
		enemyData = pData;
		health = pData.health;
		exitPoint = null;
	}

	protected void spawnPAB(EnemyData pData, Transform pExit)
	{
		spawnSAD(pData);
		exitPoint = pExit;
	}

	void Update()
	{
		if(exitPoint == null)
			return;
		transform.position = Vector3.MoveTowards(transform.position, exitPoint.position, enemyData.speed * Time.deltaTime);
		if(Vector3.Distance(transform.position, exitPoint.position) == 0)
		{
			// Arrived: the unit leaves the scene.
			exitPoint = null;
			LMC.totalEnemyUnitsInScene--;
			this.Recycle();
			if(OnEnemyExit != null)
				OnEnemyExit();
		}
	}

	public void setDamage(float pDamage)
	{
		health -= pDamage;
		if(health > 0)
			return;
		// EnemySpawnManager counts kills from the remaining count, so it goes down before the event.
		LMC.g_enemyUnitsRemaining--;
		if(LMC.currentLevelData.missionType == LevelData.MissionType.PointAtoB)
			LMC.totalEnemyUnitsInScene--;
		exitPoint = null;
		this.Recycle();
		if(OnEnemyKilled != null)
			OnEnemyKilled();
	}
}
