/*
 * Exercises the three super weapons in battle (the FireImg blast, the CloneImg backup turret and
 * the MegaImg hit on every enemy), together with the rules that keep a weapon from firing, the
 * Moga_Input button path and the pause. Enemies are placed with Game.Swarmer at world positions
 * and weapons are fired by tapping their buttons. The tests then read enemy tags and life,
 * achievement counters, mana and the static flags on PlayerScript.
 */
using UnityEngine;
using Xunit;

public class SuperWeaponTests
{
	static Game Battle() { return new Game("FirstScene"); }

	// The turret turned to face an enemy, as the tutorial turns it.
	static void Face(EnemyScript enemy)
	{
		Vector3 p = enemy.transform.position;
		// Atan2 gives the angle from the +x axis and subtracting 90 makes 0 mean straight up, so
		// an enemy at (0, 5) gives 90 - 90 = 0.
		GameObject.Find("pivot").transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(p.y, p.x) * Mathf.Rad2Deg - 90f);
	}
	static PlayerScript Player { get { return Game.Find<PlayerScript>("pivot"); } }

	[Fact]
	public void TheBlastHitsTheEnemiesWithin45DegreesOfTheAimAndSpendsEnergy()
	{
		using (var game = Battle())
		{
			game.Run(0.1f);
			// ahead and aside lie either side of the upward aim, inside 45 degrees, while behind
			// lies far right and below; the two inside become Untagged and KillsBlast counts 2.
			EnemyScript ahead = Game.Swarmer(-1, 6), aside = Game.Swarmer(1, 6), behind = Game.Swarmer(6, -1);
			game.Run(0.1f);

			game.Tap("FireImg");

			Assert.Equal("Untagged", ahead.tag);
			Assert.Equal("Untagged", aside.tag);
			Assert.Equal(behind.startLife, behind.lifePoints);
			Assert.Equal(2, BeginScript.achievements[(int)Achievements.KillsBlast]);
			// The blast spends energy but leaves mana between 70 and 90, and both power flags are
			// cleared once it ends.
			Assert.InRange(Player.GetMana(), 70f, 90f);
			Assert.False(PlayerScript.ActiveSupperPower);
			Assert.False(PlayerScript.DontMove);
			Game.NoErrors();
		}
	}

	[Fact]
	public void TheSalvoBringsABackupTurretForItsDurationAndTheMegaHitsEveryEnemy()
	{
		using (var game = Battle())
		{
			game.Run(0.1f);
			EnemyScript near = Game.Swarmer(0, 5), far = Game.Swarmer(-5, -2);
			game.Tap("CloneImg");
			// The backup turret is a child of pivot while the salvo lasts; after cloneDuration the
			// clone flag clears and the child is destroyed, which the Unity == null check detects.
			Transform backup = GameObject.Find("pivot").transform.Find("turet(Clone)");
			Assert.NotNull(backup);
			Assert.True(PlayerScript.clone);
			Assert.True(Game.Find<Renderer>("gun2").enabled);
			game.Host.Touch(Camera.main.WorldToScreenPoint(new Vector3(0, 5, 0)), 1f);
			game.Run(1f);
			Assert.True(backup.GetChild(0).GetComponent<ParticleEmitter>().particleCount > 0);
			game.Run(PlayerScript.cloneDuration);
			Assert.False(PlayerScript.clone);
			Assert.True(backup == null);

			// Adding 100 mana and waiting 2 s readies the Mega; its hit on a fresh enemy must
			// equal iceDmg times chargedBlast and leave it alive, and KillsMayhem must reach the
			// enemy count taken just before the tap.
			Player.AddMana(100);
			game.Run(2f);
			EnemyScript third = Game.Swarmer(4, 4);
			game.Run(0.1f);
			float before = third.lifePoints;
			int enemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
			game.Tap("MegaImg");
			Assert.Equal(before - PlayerScript.iceDmg * PlayerScript.chargedBlast, third.lifePoints);
			Assert.True(third.lifePoints > 0);
			game.Run(3f);
			Assert.Equal(enemies, BeginScript.achievements[(int)Achievements.KillsMayhem]);
			Game.NoErrors();
		}
	}

	[Fact]
	public void AWeaponThatIsNotArmedOrNotAffordableDoesNotFire()
	{
		using (var game = new Game("StoryScene"))
		{
			GameObject.Find("LaserBeam").SetActive(false);
			game.Run(3f);
			EnemyScript swarmer = Game.Swarmer(0, 5);
			game.Run(0.1f);
			// Every try enables the collider, faces the swarmer and taps, so only arming and mana
			// differ. The first try fails because the blast is not armed, the second because 590
			// mana was taken, and the third, after adding 600, fires.
			System.Action blast = () =>
			{
				GameObject.Find("FireImg").GetComponent<Collider>().enabled = true;
				Face(swarmer);
				game.Tap("FireImg");
			};
			blast();
			Assert.Equal(swarmer.startLife, swarmer.lifePoints);

			GameObject.Find("SuperWeapon").SendMessage("ActivateBlast");
			Player.reduceMana(590f);
			game.Run(12f);
			blast();
			Assert.Equal(swarmer.startLife, swarmer.lifePoints);

			Player.AddMana(600);
			game.Run(12f);
			blast();
			Assert.Equal("Untagged", swarmer.tag);
		}
	}

	[Fact]
	public void TheMogaButtonsFireTheWeaponsWhoseButtonsAreOn()
	{
		using (var game = Battle())
		{
			game.Run(0.1f);
			// With the connected flag set, X fires the salvo only while the CloneImg collider is
			// enabled.
			Moga_Input.isConnected = true;
			GameObject.Find("CloneImg").GetComponent<Collider>().enabled = false;
			game.Host.Moga("X");
			game.Run(0.3f);
			Assert.False(PlayerScript.clone);
			GameObject.Find("CloneImg").GetComponent<Collider>().enabled = true;
			game.Host.Moga("X");
			game.Run(0.3f);
			Assert.True(PlayerScript.clone);
		}
	}

	[Fact]
	public void APauseFreezesTheBattleAndTheResumePutsItBack()
	{
		using (var game = Battle())
		{
			game.Run(3f);
			EnemyScript swarmer = Game.Swarmer(0, 6);
			Vector3 menu = GameObject.Find("PauseMenu").transform.position;
			// Pausing sets timeScale to 0 and moves PauseMenu into view; a FireImg tap and 5 s of
			// running then change no position, enemy count or mana. The second tap restores
			// timeScale 1, the swarmer moves down again and the menu returns.
			game.Tap("ButtonPause");
			Assert.Equal(0f, Time.timeScale);
			Vector3 held = swarmer.transform.position;
			int enemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
			float energy = Player.GetMana();
			game.Tap("FireImg");
			game.Run(5f);
			Assert.Equal(held, swarmer.transform.position);
			Assert.Equal(enemies, GameObject.FindGameObjectsWithTag("Enemy").Length);
			Assert.Equal(energy, Player.GetMana());
			Assert.Equal(new Vector3(0, -0.5f, -4.4f), GameObject.Find("PauseMenu").transform.position);

			game.Tap("ButtonPause");
			Assert.Equal(1f, Time.timeScale);
			game.Run(1.5f);
			Assert.True(swarmer.transform.position.y < held.y);
			Assert.Equal(menu, GameObject.Find("PauseMenu").transform.position);
		}
	}
}
