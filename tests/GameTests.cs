/*
 * Plays whole levels and store actions frame by frame and checks spawning, escapes, level
 * completion, the unit cap, store panel moves, purchases and ad requests. The constructor resets
 * the frame loop, saved preferences, the billing answer, the analytics events and the static game
 * counters, then subscribes to level completion. Dispose unsubscribes and resets the loop again,
 * so each test starts from an empty scene. Helpers build a level through Program, advance time in
 * 0.1-second steps with an optional per-frame action, and find or kill every enemy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as Unity scripts do: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs through the scene that the start lays out.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// Counts level-completed callbacks, so a repeated completion shows up in the count while
	/// completedAt keeps only the first time.
	/// </summary>
	int completions;
	float completedAt;

	public GameTests()
	{
		FrameLoop.Reset();
		PlayerPrefs.DeleteAll();
		Billing.setPaidForTest(false);
		GA.API.Design.events.Clear();
		Constants.EventFlowString = "";
		LMC.gameplayOver = false;
		LMC.g_enemiesEscaped = 0;
		LMC.totalEnemyUnitsInScene = 0;
		// The event is static, so without the removal in Dispose a handler from an earlier test
		// would go on counting.
		EnemySpawnManager.OnLevelCompleted += levelCompleted;
	}

	public void Dispose()
	{
		EnemySpawnManager.OnLevelCompleted -= levelCompleted;
		FrameLoop.Reset();
	}

	void levelCompleted()
	{
		// Post-increment compares the old count, so only the first call records the time.
		if(completions++ == 0)
			completedAt = Time.time;
	}

	static EnemySpawnManager startLevel(LevelData pLevel)
	{
		// The manager is returned so tests can reach its player and hud.
		EnemySpawnManager manager = Program.buildLevel(pLevel);
		manager.gameObject.SetActive(true);
		manager.startSpawning();
		return manager;
	}

	static LevelData level(LevelData.MissionType pMission, params int[] pCounts)
	{
		// Each count is how many enemies of that index the level holds: counts 2,0,1,0,3 yield SAD
		// ids 0,0,2,4,4,4 in the test below.
		return Program.makeLevel(pMission, pCounts, 2);
	}

	static void run(float pSeconds, Action pEachFrame = null)
	{
		// Ending 0.01 s early absorbs float drift: 200 steps of 0.1f only approximate 20, and a
		// sum just under 20 would otherwise take a 201st step.
		float end = Time.time + pSeconds - 0.01f;
		while(Time.time < end)
		{
			FrameLoop.Step(0.1f);
			// The action runs after each step, so it sees the scene that frame left.
			pEachFrame?.Invoke();
		}
	}

	static EnemyScript[] enemies()
	{
		// Searched anew on each call, so the result reflects every spawn and kill up to that
		// point.
		return UnityEngine.Object.FindObjectsOfType<EnemyScript>();
	}

	static void shootAll()
	{
		// Damage equal to the current health is expected to kill each enemy with one hit.
		foreach(EnemyScript enemy in enemies())
			enemy.setDamage(enemy.health);
	}

	[Fact]
	public void standAndDeliverSpawnsEachEnemyOnceAtThePointsInTurnAndCompletesAfterTheLastKill()
	{
		startLevel(level(LevelData.MissionType.StandAndDeliver, 2, 1, 1, 1, 1));
		List<(EnemyScript enemy, float time, Vector3 at, LMC.EnemyClass eClass)> spawns = new List<(EnemyScript, float, Vector3, LMC.EnemyClass)>();
		run(20, () => {
			// Enemies are shot in the frame they are seen, so each one is recorded only once, at
			// its first frame.
			spawns.AddRange(enemies().Select(e => (e, Time.time, e.transform.position, e.animScript.eClass)));
			shootAll();
		});

		// Counts 2,1,1,1,1 give six spawns, one every 2 seconds.
		Assert.Equal(new float[] { 2, 4, 6, 8, 10, 12 }, spawns.Select(s => MathF.Round(s.time)));
		Assert.Equal(new[] { "EnemyCommandoScript", "EnemyCopterScript", "EnemyHUMVScript", "EnemySoldierScript", "EnemySoldierScript", "EnemyTankScript" },
			spawns.Select(s => s.enemy.GetType().Name).OrderBy(n => n));
		Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(5, 0, 0), new Vector3(10, 0, 0) },
			spawns.Where(s => s.enemy is EnemySoldierScript || s.enemy is EnemyCommandoScript).Select(s => s.at));
		Assert.Equal(new[] { new Vector3(20, 0, 0), new Vector3(25, 0, 0) },
			spawns.Where(s => s.enemy is EnemyHUMVScript || s.enemy is EnemyTankScript).Select(s => s.at));
		Assert.Equal(new Vector3(0, 15, 0), spawns.Single(s => s.enemy is EnemyCopterScript).at);
		Assert.All(spawns.Where(s => !(s.enemy is EnemyCopterScript)), s => Assert.Equal(LMC.EnemyClass.Cop, s.eClass));
		Assert.All(spawns.Where(s => s.enemy is EnemySoldierScript), s => Assert.True(s.enemy.GetComponent<AudioSource>().isPlaying));
		Assert.Equal(Enumerable.Range(1, 6).Select(k => "Level1:EnemyKilled" + k), GA.API.Design.events);
		// Completion is expected 3 seconds after the last spawn, with slack for about one 0.1 s
		// step.
		Assert.InRange(completedAt, spawns.Last().time + 3, spawns.Last().time + 3.15f);
		Assert.Equal(1, completions);
	}

	[Fact]
	public void sadIdsAreEachEnemyOnceThen404WhilePabIdsKeepComing()
	{
		SADLevelManager manager = new SADLevelManager(level(LevelData.MissionType.StandAndDeliver, 2, 0, 1, 0, 3));
		// Six SAD ids, one per enemy, in any order; once they are used up, every later call gives
		// 404.
		Assert.Equal(new[] { 0, 0, 2, 4, 4, 4 }, Enumerable.Range(0, 6).Select(i => manager.generateSADEnemyId()).OrderBy(id => id));
		Assert.Equal(404, manager.generateSADEnemyId());
		Assert.Equal(404, manager.generateSADEnemyId());

		// PAB ids come only from indices whose count is non-zero and never run out; with all
		// counts zero the result is 404.
		Assert.All(Enumerable.Range(0, 50).Select(i => manager.generatePABEnemyId()), id => Assert.Contains(id, new[] { 0, 2, 4 }));
		Assert.Equal(404, new SADLevelManager(level(LevelData.MissionType.PointAtoB, 0, 0, 0, 0, 0)).generatePABEnemyId());
	}

	[Fact]
	public void anyOtherUnitTypeDressesTheUnitsAsGangstersAndNothingSpawnsAfterTheLast()
	{
		LevelData gangsters = level(LevelData.MissionType.StandAndDeliver, 1, 1, 1, 0, 1);
		// The four units of counts 1,1,1,0,1 all spawn, all as gangsters, and no fifth appears in
		// the remaining time.
		gangsters.unitType = 2;
		startLevel(gangsters);
		run(20);

		Assert.Equal(4, enemies().Length);
		Assert.All(enemies(), e => Assert.Equal(LMC.EnemyClass.Gangster, e.animScript.eClass));
	}

	[Fact]
	public void pointAtoBFailsThroughThePlayersDeathAtTheEscapeLimitAndCountsNoLaterEscape()
	{
		EnemySpawnManager manager = startLevel(level(LevelData.MissionType.PointAtoB, 4, 0, 0, 0, 0));
		bool walkedOutLate = false;
		// Set if any frame sees gameplay over while enemies are still in the scene.
		run(30, () => walkedOutLate |= LMC.gameplayOver && enemies().Length > 0);

		Assert.True(walkedOutLate);
		// Four soldiers start out, yet only two escapes are recorded: the limit is reached at two,
		// and later walkers are removed without being counted.
		Assert.Equal(new[] { "Level1:EnemyEscaped1", "Level1:EnemyEscaped2" }, GA.API.Design.events);
		Assert.Equal(2, LMC.g_enemiesEscaped);
		Assert.True(manager.player.isPlayerDead());
		Assert.Equal("Escaped 2/2", manager.hud.escapedText.text);
		Assert.Empty(enemies());
		Assert.Equal(0, LMC.totalEnemyUnitsInScene);
		Assert.Equal(0, completions);
	}

	[Fact]
	public void pointAtoBCompletesWhenTheLevelsTotalIsKilled()
	{
		EnemySpawnManager manager = startLevel(level(LevelData.MissionType.PointAtoB, 3, 1, 0, 1, 0));
		run(30, shootAll);

		Assert.Equal(Enumerable.Range(1, 5).Select(k => "Level1:EnemyKilled" + k), GA.API.Design.events);
		Assert.Equal(1, completions);
		Assert.False(manager.player.isPlayerDead());
		Assert.Equal(0, LMC.totalEnemyUnitsInScene);
	}

	[Fact]
	public void pointAtoBKeepsAtMostTwelveUnitsInTheSceneAndAKillFreesAPlace()
	{
		LevelData crowd = level(LevelData.MissionType.PointAtoB, 20, 0, 0, 0, 0);
		// Slowed soldiers stay in the scene, so the cap is reached before any of them leaves.
		crowd.enemyData[0].speed = 0.01f;
		startLevel(crowd);
		run(40);
		Assert.Equal(12, enemies().Length);
		Assert.Equal(12, LMC.totalEnemyUnitsInScene);

		enemies()[0].setDamage(1000);
		// A kill lowers the scene count at once, and within 3 s another unit takes the freed
		// place.
		Assert.Equal(11, LMC.totalEnemyUnitsInScene);
		run(3);
		Assert.Equal(12, enemies().Length);
	}

	[Fact]
	public void storeButtonsOpenAPanelAndBackLeavesTheStore()
	{
		IAPScreenManager store = Program.buildStore();
		store.gameObject.SendMessage("onGetCash");
		run(0.2f);
		// 0.2 s in, the cash panel is still at positions[1]; by 3 s it has moved to positions[0]
		// and both buttons have moved to positions[1].
		Assert.Equal(store.CashPanel.positions[1], store.CashPanel.transform.position);
		run(3);
		Assert.Equal(store.CashPanel.positions[0], store.CashPanel.transform.position);
		Assert.Equal(store.CoinsButton.positions[1], store.CoinsButton.transform.position);
		Assert.Equal(store.CashButton.positions[1], store.CashButton.transform.position);
		Assert.Equal(new[] { ":AddCash" }, GA.API.Design.events);

		store.gameObject.SendMessage("onBACK");
		run(3);
		Assert.Equal(store.CashPanel.positions[1], store.CashPanel.transform.position);
		Assert.Equal(store.CashButton.positions[0], store.CashButton.transform.position);
		Assert.Equal(store.IAPScreen.positions[0], store.IAPScreen.transform.position);
		Assert.True(store.MenuScript.isIAPView);

		store.gameObject.SendMessage("onBACK");
		run(3);
		Assert.Equal(store.IAPScreen.positions[1], store.IAPScreen.transform.position);
		Assert.False(store.MenuScript.isIAPView);

		// With MenuScript cleared, a third back is expected not to throw.
		store.MenuScript = null;
		store.gameObject.SendMessage("onBACK");
	}

	[Fact]
	public void offersCreditOnlyWhatBillingAnswersPaid()
	{
		IAPScreenManager store = Program.buildStore();
		// The level number goes into the remove-ads event name checked below.
		PlayerPrefs.SetInt("LevelNumber", 4);
		store.gameObject.SendMessage("Offer11Selected");
		store.gameObject.SendMessage("removeAdsSelected");
		// While billing answers unpaid, neither selection credits anything.
		Assert.Equal(0, PreferenceManager.Cash);
		Assert.False(PreferenceManager.AdsRemoved);

		Billing.setPaidForTest(true);
		store.gameObject.SendMessage("Offer11Selected");
		store.gameObject.SendMessage("Offer1Selected");
		store.gameObject.SendMessage("removeAdsSelected");
		// Only the paid selections credit: 345000 cash, 150 coins and ad removal.
		Assert.Equal(345000, PreferenceManager.Cash);
		Assert.Equal(150, PreferenceManager.Coins);
		Assert.True(PreferenceManager.AdsRemoved);
		Assert.Equal(":Cash345000:Cash345000:Gold150", Constants.EventFlowString);
		Assert.Equal("Level4:Store:RemoveAds", GA.API.Design.events.Last());
	}

	[Fact]
	public void showPHContentSendsThePlacementUntilAdsAreBoughtAway()
	{
		Program.buildStore();
		AdManager.ShowPHContent(AdManager.PH_STOREOPEN);
		Billing.setPaidForTest(true);
		InAppHandler.Purchase_AdRemoval();
		AdManager.ShowPHContent(AdManager.PH_STOREOPEN);

		// Only the first request is recorded, because ad removal was bought before the second
		// call.
		Assert.Equal(new[] { "store_open" }, GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>().contentRequests);
	}
}
