// The start: does the host's part for the game's scripts. It lays out in code what the scene would
// hold, drives the Unity stand-in's frames and sends what a player's shots and taps would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	static float frameTime = 0.1f;
	static float timeCap = 600;

	public static int Main(string[] args)
	{
		if(args.Length >= 6 && (args[0] == "sad" || args[0] == "pab"))
			return playLevel(args);
		if(args.Length >= 1 && args[0] == "store")
			return useStore(args.Skip(1));
		Console.WriteLine("usage: sad|pab SOLDIERS COMMANDOS HUMVS COPTERS TANKS [ESCAPE_LIMIT]\n       store MESSAGE...");
		return 2;
	}

	/// <summary>
	/// A level with these enemy counts (soldiers, commandos, HUMVs, copters, tanks), one spawn every
	/// 2 seconds after a start delay of 2.
	/// </summary>
	public static LevelData makeLevel(LevelData.MissionType pMission, int[] pCounts, int pEscapeLimit)
	{
		float[] health = { 100, 150, 300, 400, 600 };
		float[] speed = { 3, 3, 5, 6, 2 };
		LevelData level = new LevelData { missionType = pMission, enemyCount = pCounts, PABEscapeCount = pEscapeLimit, startDelay = 2, levelTime = 2 * pCounts.Sum() };
		for(int type = 0; type < 5; type++)
			level.enemyData[type] = new EnemyData { health = health[type], speed = speed[type] };
		return level;
	}

	/// <summary>
	/// The level's scene, not yet active: the spawn manager with its prefabs, spawn point trees,
	/// player and HUD.
	/// </summary>
	public static EnemySpawnManager buildLevel(LevelData pLevel)
	{
		LMC.currentLevelData = pLevel;
		GameObject level = new GameObject("EnemySpawnManager");
		level.SetActive(false);
		EnemySpawnManager manager = level.AddComponent<EnemySpawnManager>();
		manager.levelCompleteOrBossShowDelay = 3;
		manager.simpleSoldierPrefab = enemyPrefab<EnemySoldierScript>("Soldier");
		manager.commandoPrefab = enemyPrefab<EnemyCommandoScript>("Commando");
		manager.humVPrefab = enemyPrefab<EnemyHUMVScript>("HUMV");
		manager.helicopterPrefab = enemyPrefab<EnemyCopterScript>("Copter");
		manager.tankPrefab = enemyPrefab<EnemyTankScript>("Tank");
		manager.SADlevelPositionData = new LevelPositionData[] { spawnPoints(false) };
		manager.PABlevelPositionData = new LevelPositionData[] { spawnPoints(true) };
		manager.player = new GameObject("Player").AddComponent<PlayerScript>();
		manager.hud = new GameObject("HUD").AddComponent<HudScript>();
		manager.hud.escapedText = manager.hud.gameObject.AddComponent<TextMesh>();
		return manager;
	}

	static T enemyPrefab<T>(string pName) where T : EnemyScript, new()
	{
		GameObject prefab = new GameObject(pName);
		prefab.SetActive(false);
		T enemy = prefab.AddComponent<T>();
		enemy.animScript = prefab.AddComponent<EnemyAnimScript>();
		prefab.AddComponent<AudioSource>();
		return enemy;
	}

	// Soldiers and commandos start at the soldier points, HUMVs and tanks at the tank points, copters
	// at the copter points in the air.
	static LevelPositionData spawnPoints(bool pWithExits)
	{
		return new LevelPositionData {
			SoldierSpawnPointParent = pointTree("SoldierPoints", new Vector3(0, 0, 0), pWithExits),
			TankSpawnPointParent = pointTree("TankPoints", new Vector3(20, 0, 0), pWithExits),
			CopterSpawnPointParent = pointTree("CopterPoints", new Vector3(0, 15, 0), pWithExits) };
	}

	// Three points; a Point-A-to-B tree holds them under Start (s0..) with their exits (e0..) under
	// Exit, 10 units on.
	static GameObject pointTree(string pName, Vector3 pOrigin, bool pWithExits)
	{
		GameObject tree = new GameObject(pName);
		GameObject starts = pWithExits ? child(tree, "Start") : tree;
		GameObject exits = pWithExits ? child(tree, "Exit") : null;
		for(int i = 0; i < 3; i++)
		{
			Vector3 point = pOrigin + new Vector3(i * 5, 0, 0);
			child(starts, (pWithExits ? "s" : "p") + i).transform.position = point;
			if(pWithExits)
				child(exits, "e" + i).transform.position = point + new Vector3(0, 0, 10);
		}
		return tree;
	}

	static GameObject child(GameObject pParent, string pName)
	{
		GameObject child = new GameObject(pName);
		child.transform.parent = pParent.transform;
		return child;
	}

	static int playLevel(string[] args)
	{
		LevelData.MissionType mission = args[0] == "sad" ? LevelData.MissionType.StandAndDeliver : LevelData.MissionType.PointAtoB;
		LevelData level = makeLevel(mission, args.Skip(1).Take(5).Select(int.Parse).ToArray(), args.Length > 6 ? int.Parse(args[6]) : 3);
		EnemySpawnManager manager = buildLevel(level);
		bool completed = false;
		EnemySpawnManager.OnLevelCompleted += () => completed = true;
		manager.gameObject.SetActive(true);
		manager.startSpawning();

		// The player shoots every enemy in a Stand-and-Deliver level, every other one in a
		// Point-A-to-B level, and lets the rest walk.
		HashSet<EnemyScript> spared = new HashSet<EnemyScript>();
		int seen = 0;
		while(!completed && !manager.player.isPlayerDead() && Time.time < timeCap)
		{
			FrameLoop.Step(frameTime);
			spared.RemoveWhere(e => !e.gameObject.activeSelf);
			foreach(EnemyScript enemy in UnityEngine.Object.FindObjectsOfType<EnemyScript>().Where(e => !spared.Contains(e)))
			{
				string what = string.Format("{0:0.0}s: {1} ({2}) at {3}", Time.time, enemy.gameObject.name, enemy.animScript.eClass, enemy.transform.position);
				if(mission == LevelData.MissionType.PointAtoB && seen++ % 2 == 1)
				{
					Console.WriteLine(what + " walks to its exit");
					spared.Add(enemy);
					continue;
				}
				Console.WriteLine(what + " is shot");
				enemy.setDamage(enemy.health);
			}
		}
		Console.WriteLine(completed ? "Level completed" : manager.player.isPlayerDead() ? "Level failed: the player is dead" : "Time cap reached");
		Console.WriteLine(string.Format("at {0:0.0}s: {1} killed, {2} escaped, HUD '{3}'", Time.time,
			manager.getLevelManager().getTotalEnemies() - LMC.g_enemyUnitsRemaining, LMC.g_enemiesEscaped, manager.hud.escapedText.text));
		return 0;
	}

	/// <summary>
	/// The store screen over the main menu, with its panels and buttons, and the Upsight manager.
	/// positions[0] of each is on screen, positions[1] away.
	/// </summary>
	public static IAPScreenManager buildStore()
	{
		GameObject screen = new GameObject("IAPScreen");
		IAPScreenManager store = screen.AddComponent<IAPScreenManager>();
		store.IAPScreen = tween(screen, 0, new Vector3(0, 0, 0), new Vector3(0, -20, 0));
		store.CoinsPanel = tween(new GameObject("CoinsPanel"), 1, new Vector3(0, 0, 0), new Vector3(-30, 0, 0));
		store.CashPanel = tween(new GameObject("CashPanel"), 1, new Vector3(0, 0, 0), new Vector3(30, 0, 0));
		store.CoinsButton = tween(new GameObject("CoinsButton"), 0, new Vector3(-5, 0, 0), new Vector3(-5, -10, 0));
		store.CashButton = tween(new GameObject("CashButton"), 0, new Vector3(5, 0, 0), new Vector3(5, -10, 0));
		store.MenuScript = new GameObject("MainMenu").AddComponent<MainMenu>();
		store.MenuScript.isIAPView = true;
		new GameObject("UpsightManager") { tag = "UpsightManager" }.AddComponent<UpsightAdmanager>();
		return store;
	}

	static AnimateTweenUsingPositionArray tween(GameObject pObject, int pStartIndex, params Vector3[] pPositions)
	{
		AnimateTweenUsingPositionArray tween = pObject.AddComponent<AnimateTweenUsingPositionArray>();
		tween.positions = pPositions;
		pObject.transform.position = pPositions[pStartIndex];
		return tween;
	}

	static int useStore(IEnumerable<string> pMessages)
	{
		IAPScreenManager store = buildStore();
		AnimateTweenUsingPositionArray[] panels = { store.IAPScreen, store.CoinsPanel, store.CashPanel, store.CoinsButton, store.CashButton };
		foreach(string message in pMessages)
		{
			Console.WriteLine("> " + message);
			store.gameObject.SendMessage(message);
			// 3 seconds: every delay and tween is done.
			for(int frame = 0; frame < 30; frame++)
				FrameLoop.Step(frameTime);
			Console.WriteLine("  " + string.Join(", ", panels.Select(p => p.gameObject.name + " " + p.transform.position)));
			Console.WriteLine("  event flow '" + Constants.EventFlowString + "', coins " + PreferenceManager.Coins + ", cash " + PreferenceManager.Cash
				+ ", ads removed " + PreferenceManager.AdsRemoved + ", menu isIAPView " + store.MenuScript.isIAPView);
		}
		AdManager.ShowPHContent(AdManager.PH_STOREOPEN);
		Console.WriteLine("Upsight received: " + string.Join(", ", GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>().contentRequests));
		return 0;
	}
}
