/*
 * Checks that turret and planet data load from shipped defaults on a first run, are written as XML
 * files in the session's data folder, and load back with changed values, including from a
 * hand-edited file. Session.Begin opens each test and returns the folder the saved files are
 * looked for in. The managers' load and save coroutines are either started on a component or
 * stepped to the end by Run without any frames.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
	/// <summary>
	/// Steps the routine until MoveNext returns false and ignores what it yields, so any wait it
	/// yields is skipped and the routine finishes within the call.
	/// </summary>
	static void Run(IEnumerator routine) { while (routine.MoveNext()) { } }

	[Fact]
	public void TurretManagerLoadsTheShippedTurretsOnAFirstRun()
	{
		Session.Begin();
		// Adding the component is all it takes here: no frame runs before the loaded turrets are
		// checked.
		TurretManager manager = new GameObject("boot").AddComponent<TurretManager>();

		Game.NoErrors();
		Assert.True(TurretManager.loadedTurrets);
		Assert.Equal("TurretManager", manager.name);
		Assert.Equal(3, manager.turrets.Length);
		TurretInfo rapid = manager.turrets[1];
		Assert.Equal("Rapid", rapid.Name);
		Assert.Equal(TurretTypes.Flak, rapid.Type);
		Assert.Equal(ScatterTypes.AngledOneByOne, rapid.ScatterTip);
		Assert.Equal(7f, rapid.SplashDamage);
		Assert.Equal(2f, rapid.SplashRadius);
		Assert.False(rapid.Unlocked);
		// The upgrade data is kept as one string with its separators, not split into parts.
		Assert.Equal("Damage;14|Cost;150#Damage;16|Cost;300", rapid.UpgradeInfo);
	}

	[Fact]
	public void SavedTurretsLoadBackWithTheirSplashTypeAndUnlockedState()
	{
		string data = Session.Begin();
		TurretManager manager = new GameObject("boot").AddComponent<TurretManager>();
		TurretInfo rapid = manager.turrets[1];
		rapid.SplashDamage = 9f;
		rapid.SplashRadius = 3f;
		rapid.Type = TurretTypes.Ultra;
		rapid.Unlocked = true;
		rapid.Damage = 15;

		// Unity runs a started coroutine up to its first yield at once, so the file check right
		// after depends on the file being written before that yield.
		manager.StartCoroutine(manager.SaveTurrets());
		Assert.True(File.Exists(Path.Combine(data, "turretsInfo.xml")));
		// A second manager reads the file back in.
		TurretManager again = new GameObject("boot").AddComponent<TurretManager>();

		TurretInfo loaded = again.turrets[1];
		Assert.Equal(9f, loaded.SplashDamage);
		Assert.Equal(3f, loaded.SplashRadius);
		Assert.Equal(TurretTypes.Ultra, loaded.Type);
		Assert.True(loaded.Unlocked);
		Assert.Equal(15, loaded.Damage);
		// The first turret keeps its Regular type, as only the second entry was changed.
		Assert.Equal(TurretTypes.Regular, again.turrets[0].Type);
	}

	[Fact]
	public void LevelsSavedInOneUniverseLoadBackAndTheOthersStillLoad()
	{
		Session.Begin();
		var first = new UniversumManager(1);
		Run(first.LoadLevels());
		Assert.Equal(3, first.levels.Length);
		Assert.True(first.levels[1].Eventable);
		Assert.Equal("Planet 1-2", first.levels[1].FirstMission.Name);
		Assert.Equal(new[] { 0, 1, 2 }, first.levels[1].FirstMission.EnemysOnMission);
		Assert.Equal("Event 1-2", first.levels[1].ActiveEvent.Name);

		first.levels[1].Unlocked = true;
		first.levels[1].StarNumber = 2;
		first.levels[1].FirstMission.Passed = 1;
		first.levels[1].ActiveEvent.CoinReward = 75;
		Run(first.SaveLevels());
		var reloaded = new UniversumManager(1);
		Run(reloaded.LoadLevels());
		// A second universe reads its own data and must still load after the first was saved.
		var second = new UniversumManager(2);
		Run(second.LoadLevels());

		Assert.True(reloaded.levels[1].Unlocked);
		Assert.True(reloaded.levels[1].Eventable);
		Assert.Equal(2, reloaded.levels[1].StarNumber);
		Assert.Equal(1, reloaded.levels[1].FirstMission.Passed);
		Assert.Equal(75, reloaded.levels[1].ActiveEvent.CoinReward);
		Assert.Equal("Planet 2-1", second.levels[0].FirstMission.Name);
	}

	[Fact]
	public void AnEventMissionWithFewerFieldsThanTheFirstMissionStillLoads()
	{
		string data = Session.Begin();
		var third = new UniversumManager(3);
		Run(third.LoadLevels());
		Run(third.SaveLevels());
		string file = Path.Combine(data, "planets3Info.xml");
		// The saved file is edited to put an extra Note element in FirstMission, which then has
		// one more field than the event mission.
		File.WriteAllText(file, File.ReadAllText(file).Replace("<LevelID>1</LevelID>\n    </FirstMission>", "<LevelID>1</LevelID><Note>extra</Note></FirstMission>"));

		// Loading again must still read the event mission after the edited first mission.
		Run(third.LoadLevels());

		Assert.Equal("Event 3-1", third.levels[0].ActiveEvent.Name);
		Assert.Equal(1, third.levels[0].ActiveEvent.LevelID);
	}
}
