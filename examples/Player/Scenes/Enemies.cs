using UnityEngine;

static partial class Scenes
{
	public const int EnemyLayer = 8, PlayerLayer = 9;

	// What every enemy carries: its root collider and renderer (for visibility), the health bar, the stun effect,
	// and the prefabs EnemyScript clones: the explosion, the "+N" money text, the critical and stun texts.
	class EnemyParts
	{
		public GameObject explosion, money, critical, stun, particle;
	}

	static EnemyParts SharedEnemyParts()
	{
		var parts = new EnemyParts();
		parts.explosion = Kit.Prefab("Explosion", go => go.AddComponent<ParticleSystem>());
		parts.money = Kit.Prefab("Money", go =>
		{
			go.AddComponent<TextMesh>();
			go.AddComponent<MoneyMove>();
			go.Child("MoneyShadow").Child("MoneyIcon");
		});
		parts.critical = Kit.Prefab("CriticalText", go => { go.AddComponent<TextMesh>().text = "Critical!"; go.AddComponent<TextEffectScript>(); });
		parts.stun = Kit.Prefab("StunText", go => { go.AddComponent<TextMesh>().text = "Stunned!"; go.AddComponent<TextEffectScript>(); });
		parts.particle = Kit.Prefab("ExplosionParticles", go => go.AddComponent<ParticleEmitter>().tag = "Explosive");
		return parts;
	}

	static T Enemy<T>(GameObject go, EnemyParts parts, float radius, bool trigger = false) where T : EnemyScript
	{
		go.tag = "Enemy";
		go.layer = EnemyLayer;
		go.Visible(radius * 2, radius * 2);
		go.Sphere(radius).GetComponent<Collider>().isTrigger = trigger;
		go.Child("fullHP", 0, 1).Child("HealthHolder").Child("HealthBar");
		go.Child("Stuned").AddComponent<ParticleSystem>();
		T script = go.AddComponent<T>();
		script.expPreff = parts.explosion;
		script.Moneyy = parts.money;
		script.criticaltext = parts.critical;
		script.stuntxt = parts.stun;
		script.particle = parts.particle;
		return script;
	}

	static GameObject Swarmer<T>(string name, EnemyParts parts) where T : EnemyScript
	{
		return Kit.Prefab(name, go =>
		{
			go.Child("Particle System").AddComponent<ParticleSystem>().gameObject.Child("Glow");
			go.Child("swarmer");
			Enemy<T>(go, parts, 0.7f);
		});
	}

	static GameObject Charger<T>(string name, EnemyParts parts) where T : EnemyScript
	{
		return Kit.Prefab(name, go =>
		{
			go.Child("chargerBot");
			go.Child("Particle System").AddComponent<ParticleSystem>();
			go.Child("Particle System2").AddComponent<ParticleSystem>();
			Enemy<T>(go, parts, 0.5f);
		});
	}

	// An enemy's gun: its bullets are tagged "Enemy" and hit the planet.
	static GameObject EnemyCannon(GameObject enemy, string name, float x, float y)
	{
		GameObject cannon = enemy.Child(name, x, y).Tagged("Enemy");
		ParticleEmitter gun = cannon.AddComponent<ParticleEmitter>();
		gun.localVelocity = new Vector3(0, -8, 0);
		gun.collidesWith = 1 << PlayerLayer;
		gun.minEnergy = gun.maxEnergy = 2f;
		return cannon;
	}

	// Copters fire bursts from their Cannon at the planet: the Cannon's bullets are tagged "Enemy".
	static GameObject Copter<T>(string name, EnemyParts parts) where T : EnemyScript
	{
		return Kit.Prefab(name, go =>
		{
			EnemyCannon(go, "Cannon", 0, -0.6f);
			go.Child("Flash", 0, -0.6f).GetComponent<Renderer>().enabled = false;
			go.Child("assaultBot");
			Enemy<T>(go, parts, 0.8f);
		});
	}

	// Bombers take hits on their parts: the "Driller" in front and the shield around it (ProBomberDmg each).
	// Their clip plays on its own: it stops the arrival particles, and at its end a bomber still alive blows up.
	static GameObject Bomber<T>(string name, EnemyParts parts) where T : EnemyScript
	{
		return Kit.Prefab(name, go =>
		{
			go.Clip("ProBomberRun", 40f, (1f, "StopParticle"), (40f, "DestroyBomber"));
			go.GetComponent<Animation>().playAutomatically = true;
			GameObject bot = go.Child("bomberBot");
			bot.Child("bomberHead").Child("drill");
			go.Child("ParticleSystem1").AddComponent<ParticleSystem>();
			go.Child("TrailLeft", -0.4f, 0.8f);
			go.Child("TrailRight", 0.4f, 0.8f);
			GameObject driller = go.Child("Driller", 0, -0.9f).Sphere(0.45f);
			GameObject shield = go.Child("Shield", 0, 0.3f).Sphere(0.75f);
			foreach (GameObject part in new[] { driller, shield })
			{
				part.layer = EnemyLayer;
				part.AddComponent<ProBomberDmg>();
			}
			Enemy<T>(go, parts, 1f, trigger: true);
		});
	}
}
