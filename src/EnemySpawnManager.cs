/*
 * Spawns enemies for a level and decides when the level ends, for two mission types:
 * stand-and-deliver, which spawns a fixed roster, and point-A-to-B, which spawns continuously
 * while units try to escape. Awake reads the shared LMC level data, builds an object pool per
 * enemy kind and collects the scene's spawn points for the chosen level position; startSpawning
 * must be called afterwards to begin the matching coroutine. Spawn points are handed out
 * round-robin per enemy category. Kill and escape events from EnemyScript update LMC counters, and
 * LMC.gameplayOver keeps a finished level from being ended again.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemySpawnManager : MonoBehaviour
{
	/// <summary>
	/// Indexed by the level's SADLevelPosition or PABLevelPosition value; each entry names parent
	/// objects whose children are the spawn points.
	/// </summary>
	public LevelPositionData[]	SADlevelPositionData;
	public LevelPositionData[]	PABlevelPositionData;
	/// <summary>
	/// Seconds to wait after the last unit is gone before OnLevelCompleted is raised.
	/// </summary>
	public float				levelCompleteOrBossShowDelay;

	public EnemySoldierScript simpleSoldierPrefab;
	public EnemyCommandoScript commandoPrefab;
	public EnemyHUMVScript humVPrefab;
	public EnemyTankScript tankPrefab;
	public EnemyCopterScript helicopterPrefab;
	public GameObject LevelCompleteFailPrefab;

	private LevelManager levelManagerScript;
	
	private List<GameObject> 	soldierStartSpawnPointList;
	private List<GameObject> 	tankStartSpawnPointList;
	private List<GameObject> 	copterStartSpawnPointList;
	private List<GameObject> 	soldierExitSpawnPointList;
	private List<GameObject> 	tankExitSpawnPointList;
	private List<GameObject> 	copterExitSpawnPointList;
	
	private SADLevelManager sadLvlManager;
	
	public LevelData	lvlData;
	private float		mStartSpawnDelay	= 3.0f;
	
	/// <summary>
	/// Seconds between spawn ticks; Awake overwrites this default with the level time spread over
	/// the total enemy count.
	/// </summary>
	private float 	spawnTimer 			= 1;

	public HudScript hud;
	
	/// <summary>
	/// Round-robin cursors into the matching point lists; each wraps to 0 when it reaches its
	/// list's count.
	/// </summary>
	private int soldierSpawnPointCount;	
	private int tankSpawnPointCount;	
	private int copterSpawnPointCount;
	
	private int soldierExitSpawnPointCount;	
	private int tankExitSpawnPointCount;	
	private int copterExitSpawnPointCount;

	public PlayerScript player;

	/// <summary>
	/// Raised by showLevelComplete or at the end of SADSpawnRoutine; being static, listeners stay
	/// subscribed until they remove themselves.
	/// </summary>
	public static event Action OnLevelCompleted;

	/// <summary>
	/// Subscribing on enable and removing the same handlers on disable keeps the static EnemyScript
	/// events from calling into a disabled or destroyed manager.
	/// </summary>
	void OnEnable(){
		EnemyScript.OnEnemyExit += enemyExitPAB;
		EnemyScript.OnEnemyKilled += enemyKilled;
	}
	
	void OnDisable(){
		EnemyScript.OnEnemyExit -= enemyExitPAB;
		EnemyScript.OnEnemyKilled -= enemyKilled;
	}
	private void enemyExitPAB(){
		if(!LMC.gameplayOver){
			LMC.g_enemiesEscaped++;

			GA.API.Design.NewEvent("Level" + Constants.Selected_Level + ":EnemyEscaped"+ LMC.g_enemiesEscaped);
			
			// If the player is already dead, the escape still counts, but the lethal check and HUD
			// refresh are skipped.
			if(player.isPlayerDead())
				return;
			
			// Reaching the level's escape limit ends the level as a loss: with PABEscapeCount 5,
			// the fifth escape deals 999999 damage to the player and sets gameplayOver, which also
			// halts spawning in PointAtoBSpawnRoutine.
			if(LMC.g_enemiesEscaped >= LMC.currentLevelData.PABEscapeCount)
			{
				player.setDamage(999999.0f);
				LMC.gameplayOver = true;
			}
			
			hud.updateHUD();
		}
	}

	private void enemyKilled(){
		
		// Kills are derived rather than counted: with 20 total enemies and 7 remaining, the event
		// reports 13.
		int killed = getLevelManager().getTotalEnemies() - LMC.g_enemyUnitsRemaining;
		GA.API.Design.NewEvent("Level" + Constants.Selected_Level + ":EnemyKilled"+ killed);

		if(!LMC.gameplayOver && LMC.g_enemyUnitsRemaining <= 0)
		{
			// Completion is delayed by levelCompleteOrBossShowDelay, while gameplayOver is set at
			// once so later kills or escapes in that window cannot schedule it again or count.
			Invoke("showLevelComplete",levelCompleteOrBossShowDelay);
			LMC.gameplayOver = true;
		}
	}
	
	void Awake()
	{
		// In test mode the inspector's lvlData becomes the shared level data, and everything below
		// reads from it.
		if(LMC.isTestMode)
			LMC.currentLevelData = lvlData;
		
		sadLvlManager = new SADLevelManager (LMC.currentLevelData);
		LMC.g_enemyUnitsRemaining = sadLvlManager.getTotalEnemies();
		// Spreads spawns over the level time: a 120-second level with 40 enemies spawns every 3
		// seconds.
		spawnTimer = LMC.currentLevelData.levelTime/sadLvlManager.getTotalEnemies();	
		
		// Pools are built before spawn points are saved; both must be ready before startSpawning
		// runs.
		createPools();
		
		switch(LMC.currentLevelData.missionType)
		{
		case LevelData.MissionType.StandAndDeliver:
			saveSpawnPoints(LMC.currentLevelData.SADLevelPosition);
			break;

		case LevelData.MissionType.PointAtoB:	
			saveSpawnPoints(LMC.currentLevelData.PABLevelPosition);
			break;
		}
	}
	
	void createPools()
	{
		if(LMC.currentLevelData.unitType == 0)
		{
			// The enemy class is written onto the prefabs before their pools are created: unitType
			// 0 gives Cop, any other value gives Gangster.
			simpleSoldierPrefab.animScript.eClass = LMC.EnemyClass.Cop;
			commandoPrefab.animScript.eClass = LMC.EnemyClass.Cop;
			humVPrefab.animScript.eClass = LMC.EnemyClass.Cop;
			tankPrefab.animScript.eClass = LMC.EnemyClass.Cop;
		}
		else
		{
			simpleSoldierPrefab.animScript.eClass = LMC.EnemyClass.Gangster;
			commandoPrefab.animScript.eClass = LMC.EnemyClass.Gangster;
			humVPrefab.animScript.eClass = LMC.EnemyClass.Gangster;
			tankPrefab.animScript.eClass = LMC.EnemyClass.Gangster;
		}
		
		
		// enemyCount is indexed by the same enemy ids the spawn switches use: 0 soldier, 1
		// commando, 2 HUMV, 3 helicopter, 4 tank.
		ObjectPool.CreatePool<EnemySoldierScript>(simpleSoldierPrefab, LMC.currentLevelData.enemyCount[0]);
		ObjectPool.CreatePool<EnemyCommandoScript>(commandoPrefab, LMC.currentLevelData.enemyCount[1]);
		ObjectPool.CreatePool<EnemyHUMVScript>(humVPrefab, LMC.currentLevelData.enemyCount[2]);
		ObjectPool.CreatePool<EnemyCopterScript>(helicopterPrefab, LMC.currentLevelData.enemyCount[3]);
		ObjectPool.CreatePool<EnemyTankScript>(tankPrefab, LMC.currentLevelData.enemyCount[4]);
	}
	
	public void startSpawning(){
		
		switch(LMC.currentLevelData.missionType)
		{
		case LevelData.MissionType.StandAndDeliver:
			// Started by name, so StopCoroutine with the same string can stop it.
			StartCoroutine("SADSpawnRoutine");
			break;
			
		case LevelData.MissionType.PointAtoB:	
			StartCoroutine("PointAtoBSpawnRoutine");
			break;
		}
	}

	
	IEnumerator spawnRoutine()
	{
		yield return new WaitForSeconds(mStartSpawnDelay);
		while(LMC.g_enemyUnitsRemaining>0)
		{
			if(!Methods.isPaused())
			{
				spawnEnemy(levelManagerScript.generateEnemySpawnId());

				// Picks a random gap between 3.00 and 5.50 seconds.
				spawnTimer = Methods.getRandomNumber(300, 550) / 100f;
			}
			yield return new WaitForSeconds(spawnTimer);		
		}
		yield return new WaitForSeconds(levelCompleteOrBossShowDelay);
		
		if(OnLevelCompleted != null)
			OnLevelCompleted();
	}

	/// <summary>
	/// Called by name through Invoke in enemyKilled, so renaming it requires changing that string
	/// too.
	/// </summary>
	private void showLevelComplete(){
		
		if(OnLevelCompleted != null)
			OnLevelCompleted();
	}
	
	IEnumerator SADSpawnRoutine()
	{
		yield return new WaitForSeconds(LMC.currentLevelData.startDelay);
		while(LMC.g_enemyUnitsRemaining>0)
		{
			// While paused, each tick still waits spawnTimer but spawns nothing, so pausing delays
			// the roster rather than dropping units.
			if(!Methods.isPaused())
			{
				// An id of 404 from generateSADEnemyId spawns nothing; the tick is spent and the
				// loop waits again.
				spawnEnemy(sadLvlManager.generateSADEnemyId ());
			}
			yield return new WaitForSeconds(spawnTimer);
		}
		yield return new WaitForSeconds(levelCompleteOrBossShowDelay);
		

		// The last kill has already set gameplayOver and scheduled showLevelComplete.
		if(OnLevelCompleted != null && !LMC.gameplayOver)
			OnLevelCompleted();

	}
	
	
	IEnumerator PointAtoBSpawnRoutine()
	{
		yield return new WaitForSeconds(LMC.currentLevelData.startDelay);
		// Never exits on its own: after gameplayOver it keeps waiting without spawning until the
		// coroutine is stopped or the object is disabled or destroyed.
		while(true)
		{
			// At most 12 units are counted in the scene at once; this routine only raises
			// LMC.totalEnemyUnitsInScene, so spawning resumes only when other code lowers it.
			if(!Methods.isPaused() && !LMC.gameplayOver && LMC.totalEnemyUnitsInScene < 12)
			{
				spawnEnemy(sadLvlManager.generatePABEnemyId());
				LMC.totalEnemyUnitsInScene++;
			}
			yield return new WaitForSeconds(spawnTimer);
		}
	}
	


	
	void spawnEnemy(int pEnemyType)
	{

		switch(LMC.currentLevelData.missionType)
		{
		case LevelData.MissionType.StandAndDeliver:
			spawnEnemySAD(pEnemyType);
			break;
			
		case LevelData.MissionType.PointAtoB:	
			spawnEnemyPAB(pEnemyType);
			break;
		}
	}
		
	void spawnEnemySAD(int pEnemyType)
	{
		// 404 is the no-spawn id; any other id without a case below is also ignored by the switch.
		if(pEnemyType == 404)
			return;
		switch(pEnemyType)
		{
			
		case 0 :
			// Soldiers and commandos share one cursor over the soldier points, and HUMVs and tanks
			// share the tank points.
			EnemySoldierScript soldier = simpleSoldierPrefab.Spawn(getSoldierStartFixedSpawnPoint());
			soldier.playStepSound();
			soldier.onSoldierSpawnSAD(sadLvlManager.getEnemyData(0));
			break;
			
		case 1:
			EnemyCommandoScript commando = commandoPrefab.Spawn(getSoldierStartFixedSpawnPoint());
			commando.onRocketSpawnSAD(sadLvlManager.getEnemyData(1));
			break;
			
		case 2:
			
			EnemyHUMVScript humv = humVPrefab.Spawn(getTankStartFixedSpawnPoint());
			humv.onHUMVSpawnSAD(sadLvlManager.getEnemyData(2));
			
			
			break;
			
		case 4:
			
			EnemyTankScript tank = tankPrefab.Spawn(getTankStartFixedSpawnPoint());
			tank.onTankSpawnSAD(sadLvlManager.getEnemyData(4));
			
			
			break;
			
			
		case 3:
			EnemyCopterScript copter = helicopterPrefab.Spawn(getCopterStartFixedSpawnPoint());
			copter.onCopterSpawnSAD(sadLvlManager.getEnemyData(3));
			break;
			
			
		case -1:
			int[] squad = levelManagerScript.getEnemySquad();
			
			for(int i = 0 ; i < squad.Length ; i++)
			{
				if (Constants.totalSpawn > levelManagerScript.getCurrentLevelTotalEnemies ())
					return;
				
				spawnEnemy(squad[i]);
			}
			
			break;
			
		}
	}
	void spawnEnemyPAB(int pEnemyType)
	{
		if(pEnemyType == 404)
			return;
		switch(pEnemyType)
		{
			
		case 0:
			EnemySoldierScript soldier = simpleSoldierPrefab.Spawn(getSoldierStartFixedSpawnPoint());
			soldier.playStepSound();
			// Start and exit cursors advance together per spawn, so start point i pairs with exit
			// point i: with three points, spawns one to four get s0/e0, s1/e1, s2/e2, then s0/e0
			// again.
			soldier.onSoldierSpawnPAB(sadLvlManager.getEnemyData(0), getSoldierExitFixedSpawnPoint());
			break;
			
		case 1:
			EnemyCommandoScript commando = commandoPrefab.Spawn(getSoldierStartFixedSpawnPoint());
			commando.onRocketSpawnPAB(sadLvlManager.getEnemyData(1), getSoldierExitFixedSpawnPoint());
			break;
			
		case 2:
			
			EnemyHUMVScript humv = humVPrefab.Spawn(getTankStartFixedSpawnPoint());
			humv.onHUMVSpawnPAB(sadLvlManager.getEnemyData(2), getTankExitFixedSpawnPoint());
			
			
			break;
			
		case 4:
			
			EnemyTankScript tank = tankPrefab.Spawn(getTankStartFixedSpawnPoint());
			tank.onTankSpawnPAB(sadLvlManager.getEnemyData(4), getTankExitFixedSpawnPoint());
			
			
			break;
			
			
		case 3:
			EnemyCopterScript copter = helicopterPrefab.Spawn(getCopterStartFixedSpawnPoint());
			copter.onCopterSpawnPAB(sadLvlManager.getEnemyData(3), getCopterExitFixedSpawnPoint());
			break;
			
			
		case -1:
			
			
			break;
			
		}
	}
	
	Vector3 getSoldierStartFixedSpawnPoint()
	{
		if (soldierSpawnPointCount == soldierStartSpawnPointList.Count)
			soldierSpawnPointCount = 0;
		
		// Wraps before indexing, so the cursor stays inside the list; an empty list still throws
		// on index 0.
		return soldierStartSpawnPointList[soldierSpawnPointCount++].transform.position;
	}
	
	Vector3 getTankStartFixedSpawnPoint()
	{
		if (tankSpawnPointCount == tankStartSpawnPointList.Count)
			tankSpawnPointCount = 0;
		
		return tankStartSpawnPointList[tankSpawnPointCount++].transform.position;
	}

	Vector3 getCopterStartFixedSpawnPoint()
	{
		if (copterSpawnPointCount == copterStartSpawnPointList.Count)
			copterSpawnPointCount = 0;
		
		return copterStartSpawnPointList[copterSpawnPointCount++].transform.position;
	}
	
	
	Transform getSoldierExitFixedSpawnPoint()
	{
		if (soldierExitSpawnPointCount == soldierExitSpawnPointList.Count)
			soldierExitSpawnPointCount = 0;
		
		return soldierExitSpawnPointList[soldierExitSpawnPointCount++].transform;
	}
	
	Transform getTankExitFixedSpawnPoint()
	{
		if (tankExitSpawnPointCount == tankExitSpawnPointList.Count)
			tankExitSpawnPointCount = 0;
		
		return tankExitSpawnPointList[tankExitSpawnPointCount++].transform;
	}
	
	
	Transform getCopterExitFixedSpawnPoint()
	{
		if (copterExitSpawnPointCount == copterExitSpawnPointList.Count)
			copterExitSpawnPointCount = 0;
		
		return copterExitSpawnPointList[copterExitSpawnPointCount++].transform;
	}
	
	
	
	
	
	/// <summary>
	/// lvlPos indexes SADlevelPositionData or PABlevelPositionData, matching the mission type that
	/// supplied it.
	/// </summary>
	void saveSpawnPoints(int lvlPos)
	{
		switch(LMC.currentLevelData.missionType)
		{
		case LevelData.MissionType.StandAndDeliver:
			SADSavePoint(lvlPos);
			break;
			
		case LevelData.MissionType.PointAtoB:	
			PABSavePoint(lvlPos);
			break;
		}
	}	
	
	
	void SADSavePoint(int lvlPos)
	{
		soldierStartSpawnPointList = new List<GameObject>();
		// Direct children are taken in hierarchy order, which sets the round-robin order; no exit
		// points are collected for stand-and-deliver.
		foreach (Transform child in SADlevelPositionData[lvlPos].SoldierSpawnPointParent.transform)
		{
			soldierStartSpawnPointList.Add(child.gameObject);
		}
		
		tankStartSpawnPointList = new List<GameObject>();
		foreach (Transform child in SADlevelPositionData[lvlPos].TankSpawnPointParent.transform)
		{
			tankStartSpawnPointList.Add(child.gameObject);
		}
		
		copterStartSpawnPointList = new List<GameObject>();
		foreach (Transform child in SADlevelPositionData[lvlPos].CopterSpawnPointParent.transform)
		{
			copterStartSpawnPointList.Add(child.gameObject);
		}
		
	}
	
	void PABSavePoint(int lvlPos)
	{
		GameObject start = null;
		GameObject exit = null;
		
		//foreach point list check for Start and Exit list
		soldierStartSpawnPointList = new List<GameObject>();
		soldierExitSpawnPointList = new List<GameObject>();
		// Each spawn parent needs children named Start and Exit; FindChild returns null when one
		// is missing, and reading gameObject from it throws.
		start = PABlevelPositionData[lvlPos].SoldierSpawnPointParent.transform.FindChild("Start").gameObject;
		exit = PABlevelPositionData[lvlPos].SoldierSpawnPointParent.transform.FindChild("Exit").gameObject;
		saveStartAndExitPoints(start, exit, soldierStartSpawnPointList, soldierExitSpawnPointList);
		
		tankStartSpawnPointList = new List<GameObject>();
		tankExitSpawnPointList = new List<GameObject>();
		start = PABlevelPositionData[lvlPos].TankSpawnPointParent.transform.FindChild("Start").gameObject;
		exit = PABlevelPositionData[lvlPos].TankSpawnPointParent.transform.FindChild("Exit").gameObject;
		saveStartAndExitPoints(start, exit, tankStartSpawnPointList, tankExitSpawnPointList);
		
		copterStartSpawnPointList = new List<GameObject>();
		copterExitSpawnPointList = new List<GameObject>();
		start = PABlevelPositionData[lvlPos].CopterSpawnPointParent.transform.FindChild("Start").gameObject;
		exit = PABlevelPositionData[lvlPos].CopterSpawnPointParent.transform.FindChild("Exit").gameObject;
		saveStartAndExitPoints(start, exit, copterStartSpawnPointList, copterExitSpawnPointList);
		
		
	}
	void saveStartAndExitPoints(GameObject start, GameObject exit, List<GameObject> startList, List<GameObject> endList){
		// Start's child count drives the loop and points are fetched by name, so Start must hold
		// s0 to sN-1 and Exit e0 to eN-1: three start points need s0, s1, s2 and e0, e1, e2, and a
		// missing name throws.
		for(int i = 0; i < start.transform.childCount; i++){
			startList.Add(start.transform.FindChild("s" + i).gameObject);
			endList.Add(exit.transform.FindChild("e" + i).gameObject);	
		}
	}
	
	public SADLevelManager getLevelManager()
	{
		return sadLvlManager;
	}		
}
