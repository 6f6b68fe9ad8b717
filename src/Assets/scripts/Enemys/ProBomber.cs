/*
 * Runs a bomber enemy. It spawns outside the play area, flies toward the world origin and, once
 * close enough, drills the player every second. SetVariables places it and scales its health,
 * damage and speed from LevelManager.Level. Move steers and advances it on each call.
 * ChildCollision applies damage from hits that child colliders forward, and AnimateHit flashes its
 * two renderers. The inherited destruction flag is a one-shot guard shared by ChildCollision and
 * DestroyBomber, so once the bomber dies or explodes, later hits and explosions are ignored.
 */
using System;
using System.Collections;
using UnityEngine;

public class ProBomber : EnemyScript
{
	private float angle;

	public GameObject drillingPrefab;

	private Material mat2;

	private float drillDmg;

	private bool drilling;

	/// <summary>
	/// Time.time when the bomber first came within drilling range. While it is 0, Move keeps
	/// approaching; after it is stamped, the approach is skipped.
	/// </summary>
	private float drillingTime;

	private ParticleSystem TrailEmmiter1;

	private ParticleSystem TrailEmmiter2;

	/// <summary>
	/// Made on first use as a copy of mat2, so the hit flash recolors a private material and not
	/// the shared one read in SetVariables.
	/// </summary>
	Material hitMat2;
	public override void AnimateHit(float val)
	{
		Material material = HitMaterial();
		if (hitMat2 == null) hitMat2 = new Material(this.mat2);
		Material material2 = hitMat2;
		if (val != -1f)
		{
			float brightness;
			// Unshielded hits start brighter and fade faster: val 0 gives 5 and val 0.25 gives 0.
			// A shield hit gives 2 at val 0 and reaches 0 at val 0.4.
			if (!this.hiteffectshield)
			{
				brightness = 5f - 20f * val;
			}
			else
			{
				brightness = 2f - 5f * val;
			}
			material.SetColor("_Color", new Color(brightness, brightness, brightness, 1f));
			material2.SetColor("_Color", new Color(brightness, brightness, brightness, 1f));
			this.Effects.GetComponent<Renderer>().material = material;
			this.Effects.GetChild(0).GetComponent<Renderer>().material = material2;
		}
		else
		{
			this.Effects.GetComponent<Renderer>().material = this.originalMat;
			this.Effects.GetChild(0).GetComponent<Renderer>().material = this.mat2;
		}
	}

	public override void StartCorutines()
	{
	}

	/// <summary>
	/// Needs a child named bomberBot that has its own child, because the materials read at the end
	/// come from both renderers and AnimateHit depends on them.
	/// </summary>
	protected override void SetVariables()
	{
		float x = UnityEngine.Random.Range(11f, 16f);
		// Range(0, 10) yields 0 to 9, so 5 to 9 flip the side: an even chance of spawning left or
		// right, 11 to 16 units out.
		if (UnityEngine.Random.Range(0, 10) > 4)
		{
			x = -x;
		}
		float y = UnityEngine.Random.Range(-11f, 11f);
		this.myTransform.position = new Vector3(x, y, 0f);
		this.pointValue = UnityEngine.Random.Range(15, 20);
		this.WeaponDmg = 0;
		this.drillingTime = 0f;
		// At Level 11 health is 150 + 10 / 5 * 27 = 204, hitDmg is about 10.37, drillDmg is 1.55
		// and Speed is 0.62. Speed hits the cap of 5 only from Level 230.
		this.lifePoints = 150 + (LevelManager.Level - 1) / 5 * 27;
		this.hitDmg = 10f + LevelManager.Level / 30f;
		this.drillDmg = 1f + LevelManager.Level / 20f;
		this.Speed = 0.4f + LevelManager.Level / 50f;
		this.Speed = Mathf.Clamp(this.Speed, 0f, 5f);
		// Turns the spawn bearing by -90 degrees, wrapped into 0 to 360. From (12, 0) atan2 gives
		// 0 and the branch below yields 270; from (-12, 12) it gives 135 and then 45.
		this.angle = Mathf.Atan2(this.myTransform.position.y, this.myTransform.position.x) * Mathf.Rad2Deg;
		if (this.angle < 0f)
		{
			this.angle = 360f + this.angle;
		}
		if (this.angle >= 90f)
		{
			this.angle -= 90f;
		}
		else
		{
			this.angle = 270f + this.angle;
		}
		this.myTransform.rotation = Quaternion.RotateTowards(this.myTransform.rotation, Quaternion.Euler(0f, 0f, this.angle), 360f);
		this.Effects = this.myTransform.Find("bomberBot");
		this.startLife = this.lifePoints;
		this.originalMat = this.Effects.GetComponent<Renderer>().sharedMaterial;
		this.mat2 = this.Effects.GetChild(0).GetComponent<Renderer>().sharedMaterial;
		this.textPos = Vector3.up * 1f;
	}

	private void ReduceHP()
	{
		if (this.lifePoints > 0f)
		{
			this.player.transform.SendMessage("Hit", this.drillDmg);
		}
	}

	/// <summary>
	/// Emits one particle from each trail emitter at children 2 and 3. The static
	/// LevelManager.inUse2 works as a lock shared by all bombers, so only one emits at a time.
	/// </summary>
	private IEnumerator Trail()
	{
		while (true)
		{
			if (this.lifePoints > 0f && !LevelManager.inUse2)
			{
				LevelManager.inUse2 = true;
				this.TrailEmmiter1.transform.position = this.myTransform.GetChild(2).position;
				this.TrailEmmiter2.transform.position = this.myTransform.GetChild(3).position;
				this.TrailEmmiter1.Emit(1);
				this.TrailEmmiter2.Emit(1);
				// These tiny waits only yield until a later frame. inUse2 stays held across the
				// yield, which is why DestroyBomber clears it.
				yield return new WaitForSeconds(0.000000000000001f);
				LevelManager.inUse2 = false;
			}
			yield return new WaitForSeconds(1E-17f);
		}
	}

	public override void Move()
	{
		if (!LevelManager.paused)
		{
			this.Effects.GetChild(0).GetChild(0).Rotate(0f, 300f * Time.deltaTime, 0f);
			if (this.Colission)
			{
				if (this.distance < 4f)
				{
					this.myTransform.rotation = Quaternion.RotateTowards(this.myTransform.rotation, Quaternion.Euler(0f, 0f, this.angle - 180f), 2f);
				}
				if (this.distance != 0f && this.drillingTime == 0f)
				{
					// Drilling range is the player's Y scale plus 0.5, so for a scale of 1 the
					// bomber stops 1.5 units away. The first ReduceHP lands 0.5 seconds later,
					// then one each second.
					if (this.distance > this.player.transform.localScale.y + 0.5f)
					{
						this.myTransform.position = Vector3.MoveTowards(this.myTransform.position, Vector3.zero, this.Speed * Time.deltaTime);
					}
					else
					{
						this.drillingTime = Time.time;
						if (!this.drilling)
						{
							this.drilling = true;
							base.InvokeRepeating("ReduceHP", 0.5f, 1f);
							base.StopCoroutine("Trail");
						}
					}
				}
			}
			else
			{
				this.myTransform.position = Vector3.MoveTowards(this.myTransform.position, Vector3.zero, this.Speed * Time.deltaTime);
			}
		}
	}

	private void StopParticle()
	{
		this.myTransform.Find("ParticleSystem1").transform.transform.GetComponent<ParticleSystem>().Stop();
	}

	/// <summary>
	/// Hides all three renderers on every call. Only while destruction is still set does it play
	/// the explosion, deal hitDmg to the player, update the enemy count and remove itself after 2
	/// seconds.
	/// </summary>
	public void DestroyBomber()
	{
		this.myTransform.Find("bomberBot").GetComponent<Renderer>().material = this.originalMat;
		this.myTransform.Find("bomberBot").GetChild(0).GetComponent<Renderer>().material = this.originalMat;
		this.myTransform.Find("bomberBot").GetComponent<Renderer>().enabled = false;
		this.myTransform.Find("bomberBot").GetChild(0).GetComponent<Renderer>().enabled = false;
		this.myTransform.Find("bomberBot").GetChild(0).GetChild(0).GetComponent<Renderer>().enabled = false;
		if (this.destruction)
		{
			if (BeginScript.soundOn)
			{
				this.ExplosionSound.GetComponent<AudioSource>().Play();
			}
			this.destruction = false;
			if (this.addedNumber)
			{
				Manager.numberOfEnemys--;
			}
			this.expPreff.transform.position = this.myTransform.position;
			UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(this.expPreff), 5f);
			this.player.transform.SendMessage("Hit", this.hitDmg);
			UnityEngine.Object.Destroy(this.myTransform.Find("fullHP").gameObject);
			UnityEngine.Object.Destroy(this.myTransform.gameObject, 2f);
			LevelManager.inUse2 = false;
		}
	}

	/// <summary>
	/// who[0] is the reporting child's name and who[1] the particle source's tag. destruction is
	/// cleared on entry and set again only if the bomber survives. The Driller child takes full
	/// damage; other children take a third and show the shield flash.
	/// </summary>
	private void ChildCollision(string[] who)
	{
		this.hiteffect = Time.time;
		if (who[0] == "Driller")
		{
			this.hiteffectshield = false;
			if (this.destruction)
			{
				this.destruction = false;
				float damageFactor = 1f;
				if (PlayerScript.clone)
				{
					damageFactor = PlayerScript.cloneDmg / 100f;
				}
				this.destruction = false;
				if (who[1] == "Player")
				{
					// Range(1, 100) gives 1 to 99, so a critical chance of 25 succeeds on 25 of 99
					// rolls. A crit doubles damage: getDmg 30, clone factor 0.5 and scatter 1
					// remove 30.
					int roll = UnityEngine.Random.Range(1, 100);
					if (PlayerScript.GetCritical() >= roll)
					{
						this.lifePoints -= PlayerScript.getDmg() * 2 * damageFactor * PlayerScript.GetScater();
						this.criticaltext.transform.position = this.myTransform.position;
						UnityEngine.Object.Instantiate<GameObject>(this.criticaltext);
					}
					else
					{
						this.lifePoints -= PlayerScript.getDmg() * damageFactor * PlayerScript.GetScater();
					}
					roll = UnityEngine.Random.Range(1, 100);
					if (PlayerScript.GetStun() >= roll)
					{
						this.stunned = true;
						this.startStun = Time.time;
						this.stuntxt.transform.position = this.myTransform.position;
						UnityEngine.Object.Instantiate<GameObject>(this.stuntxt);
					}
				}
				else if (who[1] == "Ice" && !this.freezed)
				{
					this.lifePoints -= PlayerScript.iceDmg;
					if (PlayerScript.iceDur / 0.5f > 0f)
					{
						this.freezed = true;
					}
					this.startIce = Time.time;
				}
				if (this.lifePoints <= 0f)
				{
					this.expPreff.transform.position = this.myTransform.position;
					GameObject money = UnityEngine.Object.Instantiate<GameObject>(this.Moneyy, base.transform.position, Quaternion.identity);
					money.SendMessage("TheStart", this.pointValue);
					UnityEngine.Object.Destroy(money, 2f);
					UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(this.expPreff), 5f);
					UnityEngine.Object.Destroy(base.gameObject);
					this.player.SendMessage("AddPoints", this.pointValue);
					if (this.addedNumber)
					{
						Manager.numberOfEnemys--;
					}
				}
				else
				{
					this.destruction = true;
				}
			}
		}
		else if (this.destruction)
		{
			this.destruction = false;
			if (who[1] == "Player")
			{
				this.hiteffectshield = true;
				this.lifePoints -= PlayerScript.getDmg() / 3;
				if (PlayerScript.splashDmg)
				{
					this.Splashed = true;
					base.StartCoroutine("ExplosionDmg");
				}
			}
			else if (who[1] == "Fire")
			{
				// Fire and Ice on a non-Driller child deal damage only when their start time is
				// already non-zero, and then refresh it.
				if (this.startBurn != 0f)
				{
					this.lifePoints -= PlayerScript.fireDmg / 3f;
					this.startBurn = Time.time;
				}
			}
			else if (who[1] == "Ice")
			{
				if (this.startIce != 0f)
				{
					this.lifePoints -= PlayerScript.iceDmg / 3f;
					this.startIce = Time.time;
				}
			}
			else if (who[1] == "SuperIce")
			{
				if (!this.freezed)
				{
					this.lifePoints -= PlayerScript.iceDmg * PlayerScript.chargedBlast / 3f;
					if (PlayerScript.iceDur / 0.5f > 0f)
					{
						this.freezed = true;
					}
					this.startIce = Time.time;
				}
			}
			else if (who[1] == "Scramble")
			{
				if (!this.scrambled)
				{
					this.scrambled = true;
					this.lifePoints -= PlayerScript.ScrambleDmg / 3f;
				}
			}
			else if (who[1] == "Explosive" && !this.Splashed)
			{
				this.Splashed = true;
				base.StartCoroutine("ExplosionHit");
			}
			if (this.lifePoints <= 0f)
			{
				this.expPreff.transform.position = this.myTransform.position;
				GameObject money = UnityEngine.Object.Instantiate<GameObject>(this.Moneyy, base.transform.position, Quaternion.identity);
				money.SendMessage("TheStart", this.pointValue);
				UnityEngine.Object.Destroy(money, 2f);
				UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(this.expPreff), 5f);
				UnityEngine.Object.Destroy(base.gameObject);
				this.player.SendMessage("AddPoints", this.pointValue);
				if (this.addedNumber)
				{
					Manager.numberOfEnemys--;
				}
			}
			else
			{
				this.destruction = true;
			}
		}
		// Bar width is clamped to 0 to 1, while the texture scale uses the raw ratio. 102 of 204
		// health gives 0.5 for both.
		this.enemyHealth.localScale = new Vector3(Mathf.Clamp01(this.lifePoints / this.startLife), 1f, 1f);
		this.enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(this.lifePoints / this.startLife, 1f);
	}
}
