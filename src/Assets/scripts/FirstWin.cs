/*
 * Runs the end-of-level results screen: on a win it adds the level's points and energy, plus
 * multiplier and barrier bonuses, to the player's totals, animates the counters and shows a letter
 * grade; on game over it adds only the raw points and a fixed energy award and shows grade F.
 * Start decides which path runs; the Count coroutine (win) or the delayed ShowGameOverGrade call
 * (loss) drive the animations, and Update handles taps. The clickedFirst and loadNext flags are
 * shared between Count and Update: the first tap skips the count, and the next one plays the exit
 * animation. An optional rate-app prompt, shown on some levels, takes over tap handling while it
 * is open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FirstWin : MonoBehaviour {
	/// <summary>
	/// Name of the object hit when the press began; the release step uses it to restore the same
	/// button's material.
	/// </summary>
	string rez = string.Empty;
	/// <summary>
	/// clickedFirst becomes true once the count is finished or skipped, and stops the Count loop;
	/// loadNext keeps the exit animation from playing twice.
	/// </summary>
	bool clickedFirst = false, loadNext = false;
	/// <summary>
	/// Time the screen opened; Update ignores taps until three seconds after it.
	/// </summary>
	float timeSt;
	/// <summary>
	/// While rateThisApp is true, Update routes taps to the prompt's buttons instead of skipping or
	/// leaving the screen.
	/// </summary>
	bool rateThisApp = false, TapAny = false;
	/// <summary>
	/// Original shared material of the pressed button, kept so the dimmed copy can be replaced on
	/// release.
	/// </summary>
	Material save;
	void Start() {
		PlayerScript.waitImMirroring = false;
		StartCoroutine("ShowTapMessage");
		timeSt = Time.time;
		// Shows kills over the level maximum, then remaining barrier health, for example
		// "18/20:80"; this must run before Count resets maxEnemys to zero.
		GameObject.Find("enmykilled").GetComponent<TextMesh>().text = PlayerScript.enemysKilled.ToString() + "/" + LevelManager.maxEnemys.ToString() + ":" + LevelManager.remHealth;
		Time.timeScale = 1f;
		GetComponent<Animation>().Play("MovLeft1");
		if(BeginScript.musicOn) 
			GameObject.Find("MenuSound").GetComponent<AudioSource>().Play();
		GameObject.Find("Level").GetComponent<TextMesh>().text = "Level: " + LevelManager.Level.ToString();
		if(PlayerScript.Gameover == false) {
			GameObject.Find("Barrier").GetComponent<TextMesh>().text = LevelManager.remHealth.ToString("F0") + "%";
			GameObject.Find("TotalPoints").GetComponent<TextMesh>().text = PlayerScript.gainedPoints.ToString();
			GameObject.Find("TotalEnergy").GetComponent<TextMesh>().text = PlayerScript.gainedenergyPoints.ToString("F0");
			// Win payout, truncated once over the whole sum: with gainedPoints 200, maxmultiplier
			// 50 and remHealth 80, the result is 200 + 100 + 16 = 316; Count recomputes the same
			// three parts only to animate them.
			PlayerScript.money += (int)(PlayerScript.gainedPoints + PlayerScript.gainedPoints * PlayerScript.maxmultiplier / 100 + PlayerScript.gainedPoints * (LevelManager.remHealth / 100f) / 10f);
			// Energy uses the same pattern with halved bonuses: the multiplier part is divided by
			// 200 and the barrier part by 20.
			PlayerScript.energyPoints += (int)(PlayerScript.gainedenergyPoints+ PlayerScript.gainedenergyPoints * PlayerScript.maxmultiplier / 200 + PlayerScript.gainedenergyPoints * (LevelManager.remHealth / 100f) / 20f);
			try {
			// The coroutine is started by name, so renaming Count breaks this call.
			StartCoroutine("Count");
			} catch(System.Exception) {
			}
			
			// Reports the passed level to the Android activity; any exception from the Java bridge
			// is swallowed, so the screen still works when the call fails.
			try {
				using(AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using(AndroidJavaObject x = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
					x.Call("PassedLevel",LevelManager.Level);
			}catch(System.Exception){}

		} else {
			// On game over the energy award is a fixed 50, and clickedFirst is set at once, so the
			// first tap after three seconds goes straight to the exit animation.
			PlayerScript.gainedenergyPoints = 50;
			clickedFirst= true;
			GameObject.Find("Barrier").GetComponent<TextMesh>().text = "0%";
			GameObject.Find("TotalPoints").GetComponent<TextMesh>().text = PlayerScript.gainedPoints.ToString("F0");
			GameObject.Find("TotalEnergy").GetComponent<TextMesh>().text = PlayerScript.gainedenergyPoints.ToString("F0");
			// A loss adds only the raw points, with no multiplier or barrier bonus.
			PlayerScript.money += PlayerScript.gainedPoints;
			PlayerScript.energyPoints += PlayerScript.gainedenergyPoints;

			Invoke("ShowGameOverGrade",1);
			try {
				using(AndroidJavaClass playerClass2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using(AndroidJavaObject x2 = playerClass2.GetStatic<AndroidJavaObject>("currentActivity"))
					x2.Call("KilledOnLevel",LevelManager.Level);
			}catch(System.Exception){}
		} 
	
	}
	
	/// <summary>
	/// Game-over grade display, invoked one second after Start: it always shows grade F, hides both
	/// particle renderers and the glow animations, then may open the rate prompt.
	/// </summary>
	void ShowGameOverGrade() {
		// achievements[6] holds one decimal digit per grade reached: ones for F, tens for D,
		// hundreds for C, thousands for B, ten-thousands for A. The F digit is set only while it
		// is still zero, and the sound plays only when this makes all five digits 1, that is
		// 11111.
		if(BeginScript.achievements[6] %10 == 0) {
			BeginScript.achievements[6]++;
			if(BeginScript.achievements[6] == 11111)
			if(BeginScript.soundOn)
				GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
		}
				GameObject.Find("GradeL").GetComponent<Renderer>().material.mainTexture = Resources.Load("texts/gradeF") as Texture;
				GameObject.Find("Grade2").GetComponent<Renderer>().material.mainTexture = Resources.Load("texts/gradeFGlow") as Texture;
				GameObject.Find("Particle System 2").GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
				GameObject.Find("Particle System").GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
				GameObject.Find("Grade2").GetComponent<Animation>().enabled = false;
				GameObject.Find("GradeGlow").GetComponent<Animation>().enabled = false;
				
				GameObject.Find("GradeL").GetComponent<Animation>()["GradeL"].speed = 1f;
				GameObject.Find("GradeGlow").GetComponent<Animation>()["Grade"].speed = 1f;
				GameObject.Find("GradeL").GetComponent<Animation>().Play();
				GameObject.Find("GradeGlow").GetComponent<Animation>().Play();

		// On every fifth level not yet past the stored rate level, the prompt slides in and rate
		// is set to this level, so the same level won't ask again.
		if(LevelManager.Level%5==0 && LevelManager.Level > PlayerScript.rate) {
			TapAny = true;

			rateThisApp = true;
			PlayerScript.rate = LevelManager.Level;
			GameObject.Find("RateApp").GetComponent<Animation>()["rateAppAnimation"].speed = 1;
			GameObject.Find("RateApp").GetComponent<Animation>()["rateAppAnimation"].time = 0;
			GameObject.Find("RateApp").GetComponent<Animation>().Play("rateAppAnimation");
		}
		if(BeginScript.soundOn)
			 GameObject.Find("GradeFSound").GetComponent<AudioSource>().Play();
	}
	
	
	/// <summary>
	/// Three seconds in, plays the tap hint unless this level may show a rate prompt: multiples of
	/// 5 above rate, levels one past a multiple of 5 above both 5 and rate2, or levels three past a
	/// multiple of 5 above 8. In the first two cases the prompt's handlers in Update play the hint
	/// when it closes.
	/// </summary>
	IEnumerator ShowTapMessage() {
		yield return new WaitForSeconds(3);
		if((LevelManager.Level%5==0 && LevelManager.Level > 4 && LevelManager.Level > PlayerScript.rate) || (((LevelManager.Level) -1)%5 == 0 && LevelManager.Level > 5 && LevelManager.Level > PlayerScript.rate2 )|| ((LevelManager.Level-3)%5 == 0 && LevelManager.Level> 8)) {
		}else {
			GameObject.Find("TapMessage").GetComponent<Animation>().Play();
		
		}
	}
	
	/// <summary>
	/// Animates the win totals after a one-second pause: each of the four bonus parts moves into
	/// its counter by a tenth of what is left, or by all of it once fewer than 10 remain. For
	/// example, a multiplier bonus of 100 moves 10, 9, 8, 7 and so on until it is used up. A tap
	/// sets clickedFirst, and the loop stops early; Update then writes the final totals.
	/// </summary>
	IEnumerator Count() {
		yield return new WaitForSeconds(1);
		if(BeginScript.soundOn)
			GameObject.Find("CountSound").GetComponent<AudioSource>().Play();
		
		int totalAdd = PlayerScript.gainedPoints;
		int multAdd = PlayerScript.gainedPoints * PlayerScript.maxmultiplier / 100;
		int barrierAdd= (int)(PlayerScript.gainedPoints * (LevelManager.remHealth /100f)/10f);
		int totalAddEnergy = PlayerScript.gainedenergyPoints;
		int multAddEnergy = (PlayerScript.gainedenergyPoints * PlayerScript.maxmultiplier / 200);
		int barrierAddEnergy = (int)(PlayerScript.gainedenergyPoints * (LevelManager.remHealth /100f)/20f);
		
		// The loop ends only when all four remainders reach zero; the fixed sub-frame wait yields
		// each frame.
		while(multAdd != 0 || barrierAdd != 0 || multAddEnergy != 0 || barrierAddEnergy != 0) {
			if(clickedFirst) break;
			int val;
			if(multAdd > 0) {
				val = multAdd /10;
				if(val == 0) 
					val = multAdd;
				
				totalAdd+=val;
				multAdd -= val;
			}
			if(multAddEnergy > 0) {
				val = multAddEnergy /10;
				if(val == 0) 
					val = multAddEnergy;
				
				totalAddEnergy+=val;
				multAddEnergy -= val;
			}
			if(barrierAdd > 0) {
				val = barrierAdd /10;
				if(val == 0) 
					val = barrierAdd;
				
				totalAdd+=val;
				barrierAdd -= val;
			}
			if(barrierAddEnergy > 0) {
				val = barrierAddEnergy /10;
				if(val == 0) 
					val = barrierAddEnergy;
				
				totalAddEnergy+=val;
				barrierAddEnergy -= val;
			}
			
			GameObject.Find("TotalPoints").GetComponent<TextMesh>().text = totalAdd.ToString("F0");
			GameObject.Find("TotalEnergy").GetComponent<TextMesh>().text = totalAddEnergy.ToString("F0");
			
			yield return new WaitForSeconds(0.001f);
		}
		// Grade score is the average of barrier health and kill percentage: with remHealth 80 and
		// 18 of 20 kills it is (80 + 90) / 2 = 85, which is not above 85, so the player gets B.
		float value = (LevelManager.remHealth + (100 * ((float)PlayerScript.enemysKilled / LevelManager.maxEnemys)))/2f;
		GameObject.Find("CalcValue").GetComponent<TextMesh>().text = value.ToString();
		if(value > 85f) {
			GameObject.Find("GradeL").GetComponent<Renderer>().material.mainTexture = Resources.Load("texts/gradeA") as Texture;
			GameObject.Find("Grade2").GetComponent<Renderer>().enabled=true;
			GameObject.Find("Grade2").GetComponent<Animation>().enabled = true;
			GameObject.Find("Grade2").GetComponent<Renderer>().material.mainTexture = Resources.Load("texts/gradeAGlow") as Texture;
			if(BeginScript.soundOn)
				GameObject.Find("GradeASound").GetComponent<AudioSource>().Play();
			
			// Grade A also increments achievements[3] on every A, and sets the A digit of
			// achievements[6] only if it is still zero.
			BeginScript.achievements[3]++;
			if(BeginScript.achievements[6] / 10000 == 0) {
				BeginScript.achievements[6]+= 10000;
			}
		} else if(value > 70f) {
			if(BeginScript.achievements[6] % 10000 / 1000 == 0) {
				BeginScript.achievements[6] += 1000;
			}
			GameObject.Find("GradeL").GetComponent<Renderer>().material.mainTexture = Resources.Load("texts/gradeB") as Texture;
			GameObject.Find("Grade2").GetComponent<Renderer>().material.mainTexture = Resources.Load("texts/gradeBGlow") as Texture;
			GameObject.Find("Grade2").GetComponent<Renderer>().enabled=true;
			GameObject.Find("Grade2").GetComponent<Animation>().enabled = true;
			
			if(BeginScript.soundOn)
				GameObject.Find("GradeBSound").GetComponent<AudioSource>().Play();
			
			GameObject.Find("Particle System 2").GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
		} else if(value > 60f) {
			if(BeginScript.achievements[6] % 1000 / 100 == 0) {
				BeginScript.achievements[6] += 100;
			}
			GameObject.Find("GradeL").GetComponent<Renderer>().material.mainTexture = Resources.Load("texts/gradeC") as Texture;
			GameObject.Find("Grade2").GetComponent<Renderer>().material.mainTexture = Resources.Load("texts/gradeCGlow") as Texture;
			GameObject.Find("Grade2").GetComponent<Renderer>().enabled=true;
			GameObject.Find("Grade2").GetComponent<Animation>().enabled = true;
			if(BeginScript.soundOn)
				GameObject.Find("GradeCSound").GetComponent<AudioSource>().Play();
			
			GameObject.Find("Particle System 2").GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
			GameObject.Find("Particle System").GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
		} else  if( value> -10f) {
			if(BeginScript.achievements[6] % 100 / 10 == 0) {
				BeginScript.achievements[6] += 10;
			}
			GameObject.Find("GradeL").GetComponent<Renderer>().material.mainTexture = Resources.Load("texts/gradeD") as Texture;
			GameObject.Find("Grade2").GetComponent<Renderer>().material.mainTexture = Resources.Load("texts/gradeDGlow") as Texture;
			GameObject.Find("Grade2").GetComponent<Renderer>().enabled=true;
			GameObject.Find("Grade2").GetComponent<Animation>().enabled = true;
			if(BeginScript.soundOn)
				GameObject.Find("GradeDSound").GetComponent<AudioSource>().Play();
			
			GameObject.Find("Particle System 2").GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
			GameObject.Find("Particle System").GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
			GameObject.Find("GradeGlow").GetComponent<Animation>().enabled = false;
		} else {
			if(BeginScript.achievements[6] %10 == 0) {
				BeginScript.achievements[6]++;
			}
			GameObject.Find("GradeL").GetComponent<Renderer>().material.mainTexture = Resources.Load("texts/gradeF") as Texture;
			GameObject.Find("Grade2").GetComponent<Renderer>().material.mainTexture = Resources.Load("texts/gradeFGlow") as Texture;
			if(BeginScript.soundOn)
				GameObject.Find("GradeFSound").GetComponent<AudioSource>().Play();
			
			GameObject.Find("Particle System 2").GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
			GameObject.Find("Particle System").GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
			GameObject.Find("Grade2").GetComponent<Animation>().enabled = false;
			GameObject.Find("GradeGlow").GetComponent<Animation>().enabled = false;
			GameObject.Find("Grade2").GetComponent<Renderer>().enabled=false;
		}
		// Clearing maxEnemys comes after every use of it on this screen.
		LevelManager.maxEnemys = 0;
		if(BeginScript.soundOn)
			GameObject.Find("CountSound").GetComponent<AudioSource>().Stop();
		// Marks the count as done so the next tap after three seconds plays the exit animation
		// instead of the skip.
		clickedFirst = true;
		GameObject.Find("GradeL").GetComponent<Animation>()["GradeL"].speed = 0.5f;
		GameObject.Find("Grade2").GetComponent<Animation>()["GradeL2"].speed = 0.5f;
		GameObject.Find("GradeGlow").GetComponent<Animation>()["Grade"].speed = 0.5f;
		// Grade2 and GradeL get separate layers so their animations play together instead of one
		// stopping the other.
		GameObject.Find("Grade2").GetComponent<Animation>()["GradeL2"].layer = 2;
		GameObject.Find("GradeL").GetComponent<Animation>()["GradeL"].layer = 3;
		GameObject.Find("GradeL").GetComponent<Animation>().Play();
		GameObject.Find("Grade2").GetComponent<Animation>().Play("GradeL2");
		GameObject.Find("GradeGlow").GetComponent<Animation>().Play();
		
		yield return new WaitForSeconds(0.001f);
		
		
		yield return new WaitForSeconds(1.2f);
		// The rate-prompt check from ShowGameOverGrade, run for wins after the grade animation has
		// started.
		if(LevelManager.Level % 5 == 0 && LevelManager.Level > 4  && LevelManager.Level > PlayerScript.rate) {
			TapAny = true;
			rateThisApp = true;
			PlayerScript.rate = LevelManager.Level;
			GameObject.Find("RateApp").GetComponent<Animation>()["rateAppAnimation"].speed = 1;
			GameObject.Find("RateApp").GetComponent<Animation>()["rateAppAnimation"].time = 0;
			GameObject.Find("RateApp").GetComponent<Animation>().Play("rateAppAnimation");
		}
		
		
					// Makes a web request as a connectivity check, waits one second and then for
					// the response, and starts the CMS "Level" action only when no error came
					// back.
					string url = "http://www.google.com";
					WWW www = new WWW (url);
					yield return new WaitForSeconds(1.0F);
					yield return www;
					if(string.IsNullOrEmpty (www.error)) {
						ZenvirixCMS.Instance.StartCMSAction("Level");
					}
					www.Dispose();
			
		
		
	}
	
	public void Load() {
		Application.LoadLevelAsync("WinScene");
	}
	public void Load2() {

	}
	
	/// <summary>
	/// Per-frame tap handling. Mouse and simulated cursor presses both count. While the rate prompt
	/// is open, a press dims the button under it and a release restores it, then acts on RateAppYes
	/// or RateAppNo. Otherwise, a release after three seconds first skips the count, and then
	/// leaves the screen.
	/// </summary>
	void Update() {
		
		if(rateThisApp) {
				if(Input.GetMouseButtonDown(0)|| MogaCursorScript.simulateMouseButtonDown) {
					rez = RaycastFunct(Input.mousePosition);
					if(rez != string.Empty) {
						AnimateButton(GameObject.Find(rez),1);
					}
				} else if(Input.GetMouseButtonUp(0) || MogaCursorScript.simulateMouseButtonUp) {
					if(rez != string.Empty)
						AnimateButton(GameObject.Find(rez),2);
					rez = RaycastFunct(Input.mousePosition);
					// Declining on a multiple of 5 hides RateApp by playing its animation
					// backwards from the end and stores the level in rate; on other levels it
					// hides the Blender object and stores the level in rate2.
					if(rez != string.Empty && rez == "RateAppNo") {
						TapAny = false;
						if(LevelManager.Level % 5 == 0) {
							rateThisApp = false;
							PlayerScript.rate = LevelManager.Level;
							GameObject.Find("RateApp").GetComponent<Animation>()["rateAppAnimation"].speed = -1;
							GameObject.Find("RateApp").GetComponent<Animation>()["rateAppAnimation"].time = GameObject.Find("RateApp").GetComponent<Animation>()["rateAppAnimation"].length;
							GameObject.Find("RateApp").GetComponent<Animation>().Play("rateAppAnimation");
							
							GameObject.Find("TapMessage").GetComponent<Animation>().Play();
						} else {
							
							rateThisApp = false;
							PlayerScript.rate2 = LevelManager.Level;
							GameObject.Find("Blender").GetComponent<Animation>()["rateAppAnimation"].speed = -1;
							GameObject.Find("Blender").GetComponent<Animation>()["rateAppAnimation"].time = GameObject.Find("RateApp").GetComponent<Animation>()["rateAppAnimation"].length;
							GameObject.Find("Blender").GetComponent<Animation>().Play("rateAppAnimation");
							GameObject.Find("TapMessage").GetComponent<Animation>().Play();
						}
					}

					if(rez != string.Empty && rez == "RateAppYes") {
							rateThisApp = false;
							TapAny = false;
							if(LevelManager.Level % 5 == 0) {
							// Accepting stores 5000 in the preference and in the static, and every
							// prompt check needs the level above it, so no level up to 5000 asks
							// again.
							PlayerPrefs.SetInt("rate",5000);
							PlayerScript.rate = 5000;
							Application.OpenURL("https://play.google.com/store/apps/details?id=com.Defender3");
							GameObject.Find("RateApp").GetComponent<Animation>()["rateAppAnimation"].speed = -1;
							GameObject.Find("RateApp").GetComponent<Animation>()["rateAppAnimation"].time = GameObject.Find("RateApp").GetComponent<Animation>()["rateAppAnimation"].length;
							GameObject.Find("RateApp").GetComponent<Animation>().Play("rateAppAnimation");
							
							GameObject.Find("TapMessage").GetComponent<Animation>().Play();
							} else {
								Application.OpenURL("https://play.google.com/store/apps/details?id=com.BlenderDefender");
								GameObject.Find("Blender").GetComponent<Animation>()["rateAppAnimation"].speed = -1;
								GameObject.Find("Blender").GetComponent<Animation>()["rateAppAnimation"].time = GameObject.Find("Blender").GetComponent<Animation>()["rateAppAnimation"].length;
								GameObject.Find("Blender").GetComponent<Animation>().Play("rateAppAnimation");
								PlayerPrefs.SetInt("rate2",5000);
								PlayerScript.rate2 = 5000;
								GameObject.Find("TapMessage").GetComponent<Animation>().Play();
						}
					}
				}
			
			
		} else if(Time.time > timeSt + 3 && (Input.GetMouseButtonUp(0) || MogaCursorScript.simulateMouseButtonUp))
		{
				if(clickedFirst == false) {	
					clickedFirst = true;
					if(BeginScript.soundOn)
						GameObject.Find("CountSound").GetComponent<AudioSource>().Stop();
					
					// The skip shows the final totals with the same formulas Start used to pay
					// out, since the count stopped partway through.
					GameObject.Find("TotalPoints").GetComponent<TextMesh>().text =  ( (int)(PlayerScript.gainedPoints + PlayerScript.gainedPoints * PlayerScript.maxmultiplier / 100 + PlayerScript.gainedPoints * (LevelManager.remHealth /100f)/10f) ).ToString("F0");
					GameObject.Find("TotalEnergy").GetComponent<TextMesh>().text =  ( (int)(PlayerScript.gainedenergyPoints + PlayerScript.gainedenergyPoints * PlayerScript.maxmultiplier / 200 + PlayerScript.gainedenergyPoints * (LevelManager.remHealth /100f)/20f) ).ToString("F0");
				} else if(loadNext == false)
				{
					loadNext = true;
					// Second qualifying tap: the loadNext flag keeps the exit animation and click
					// sound from starting more than once.
					GetComponent<Animation>().Play("MovLeft");
					if(BeginScript.soundOn)
						GameObject.Find("ClickSounds").GetComponent<AudioSource>().Play();
				}
	}
	}
	/// <summary>
	/// Press feedback: Onoff 1 swaps in a copy of the shared material at 0.6 alpha and keeps the
	/// original in save; any other value destroys that copy and puts the original back. The object
	/// named "achivments vlada" is left unchanged.
	/// </summary>
	void AnimateButton(GameObject btn, int Onoff) {
		if(btn.name != "achivments vlada") { 
			if(Onoff == 1) {
				save = btn.GetComponent<Renderer>().sharedMaterial;
				
				Material mat2 = new Material(btn.GetComponent<Renderer>().sharedMaterial);
				mat2.color = new Color(save.color.r,save.color.g,save.color.b,0.6f);
				btn.GetComponent<Renderer>().sharedMaterial = mat2;
			}
			else {
				if(btn.GetComponent<Renderer>().sharedMaterial != save)
					Destroy(btn.GetComponent<Renderer>().sharedMaterial);
				btn.GetComponent<Renderer>().sharedMaterial = save;
			}
		}
	}
	/// <summary>
	/// Returns the name of the first collider hit within 30 units along the camera ray through the
	/// touch point, or an empty string when nothing is hit.
	/// </summary>
	string RaycastFunct(Vector3 tach)
	{
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(tach+Vector3.forward*4.71f);
		if (Physics.Raycast(ray, out hit, 30))
		{	
			return hit.transform.name;
			
		}
		return string.Empty;
	}
}
