/*
 * An enemy that either flies straight toward the origin or, once a path object is set in DefPath,
 * first flies to that path's first start point and then follows a chain of cubic Bezier segments.
 * Each child of the path holds one segment as four children: start, first control, second control
 * and end. GetNewPoints chooses the segment from currentPoint, and SetPoints copies its
 * coordinates, shifted sideways by xMov, into the float fields that Move evaluates every frame.
 * The FireWeapon coroutine fires bursts; it is started on spawn or on becoming visible and stopped
 * on pause, freeze or going off screen.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CopterScriptHard : EnemyScript {

	//Weapon Firing points
	GameObject weap;
	
	Transform StartP;
	Transform ControlP;
	Transform ControlP2;
	Transform EndP;
	
	float StartX;
	float StartY;
	float ControlX;
	float ControlY;
	float ControlX2;
	float ControlY2;
	float EndX;
	float EndY;
	float CurveX;
	float CurveY;
	
	float BezierDistance;
	float BezierTime;
	
	float OneMinus;
	
	float xMov;
	
	Material Flash;
	Renderer GunFlash;
	
	/// <summary>
	/// -1 means the copter is still flying to the path's first start point; after that it is the
	/// index of the next path child to load, and it wraps back to 0.
	/// </summary>
	private int currentPoint = -1;
	
	public override void AnimateHit(float val)
	{
		Material tempMaterial = HitMaterial();
		if (val != -1f)
		{
			// val 0 gives blendVal 5 and val 0.25 gives 0, so the hit tint fades as val grows; -1
			// restores the original material.
			float blendVal = (5 - (val * 20f));
			tempMaterial.SetColor("_Color",new Color(blendVal,blendVal,blendVal,1));
			Effects.GetComponent<Renderer>().material = tempMaterial;

		}
		else {
			Effects.GetComponent<Renderer>().material = originalMat;
		}
	}

	public override void StartCorutines(){
		StartCoroutine("FireWeapon");
	}

	protected  override void SetVariables ()
	{
		xMov = Random.Range(-.5f,.5f);
		// If Level is an integer, (Level-1)/5 truncates, so levels 1 to 5 give 59 life and levels
		// 6 to 10 give 119.
		lifePoints = 59+(LevelManager.Level-1)/5*60;
		hitDmg = 4+LevelManager.Level/40f;
		pointValue = Random.Range(10,13);
		WeaponDmg = 1+LevelManager.Level/10;
		weap = myTransform.Find("Cannon").gameObject;
		
		// While currentPoint is -1 this only sets StartP, the approach target Move uses.
		GetNewPoints();
		Speed = 1+LevelManager.Level/25f;
		// Speed grows by 1 every 25 levels and stops at 5 from level 100 on.
		Speed = Mathf.Clamp(Speed,0,5);
		Effects = myTransform.Find("assaultBot");
		startLife = lifePoints;
		originalMat =Effects.GetComponent<Renderer>().sharedMaterial;
		textPos = Vector3.up*0.5f;
		GunFlash = myTransform.Find("Flash").GetComponent<Renderer>();
		// new Material makes a per-enemy copy, so changing the flash alpha does not tint other
		// copters that share the asset.
		Flash = new Material(GunFlash.sharedMaterial);

	}
	
	public override void Move()
	{	
		if (freezed)
			StopCoroutine("FireWeapon");

		if (LevelManager.paused==false){
			

			
			if(DefPath==null)
			{
				myTransform.position = Vector3.MoveTowards(myTransform.position,Vector3.zero,Speed*Time.deltaTime);
				// Atan2 gives the direction of the position from the origin. The branch below
				// equals Angle - 90 wrapped into 0..360, which turns the local up axis outward
				// along that direction. For example, (0,5) gives 0 and (5,0) gives 270. With a 360
				// degree step, RotateTowards snaps to it at once.
				float Angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
				if (Angle < 0.0f)
					Angle += 360f;
				
				if (Angle >=90)
					Angle -=90;
				else
					Angle= 270+Angle;
				
				myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,Angle), 360.0f);
			}
			else
			{
				if (currentPoint == -1)
				{
					myTransform.position = Vector3.MoveTowards(myTransform.position,StartP.position,Speed*Time.deltaTime);
					
					// MoveTowards lands exactly on the target once it is within one step, so this
					// equality does become true.
					if (myTransform.position == StartP.position)
					{
						// GetNewPoints then loads segment 0 and moves currentPoint on to 1.
						currentPoint =0;
						GetNewPoints();
					}
					
					float Angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
					if (Angle < 0.0f)
						Angle += 360f;
					
					if (Angle >=90)
						Angle -=90;
					else
						Angle= 270+Angle;
					
					myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,Angle), 360.0f);
				}
				else
				{
					// BezierTime advances in small steps until the curve point is about one frame
					// of travel (Speed*deltaTime less 0.005) from the copter. With Speed 2 and
					// deltaTime 0.02, t grows by 0.0008 per pass and the threshold is 0.035.
					bool calculating = true;
					while (calculating == true)
					{
					BezierTime = BezierTime+Time.deltaTime*Speed*Time.deltaTime;
					// At the end of a segment t restarts at 0 and the next segment is loaded, so
					// the chain continues.
					if (BezierTime >= 1.0f)
					{
						BezierTime = 0.0f;
						GetNewPoints();
					}

					OneMinus  =1-BezierTime;


					// Standard cubic Bezier: (1-t)^3 P0 + 3(1-t)^2 t P1 + 3(1-t) t^2 P2 + t^3 P3,
					// for x and y separately.
					CurveX = Mathf.Pow((OneMinus),3) * StartX + 3 * Mathf.Pow((OneMinus),2) * (BezierTime) * ControlX + 3*(OneMinus)*Mathf.Pow(BezierTime,2) * ControlX2 + Mathf.Pow(BezierTime,3)* EndX;
					CurveY = Mathf.Pow((OneMinus),3) * StartY + 3 * Mathf.Pow((OneMinus),2) * (BezierTime) * ControlY + 3*(OneMinus)*Mathf.Pow(BezierTime,2) * ControlY2 +  Mathf.Pow(BezierTime,3) * EndY;
					float Dist = Mathf.Sqrt(Mathf.Pow((myTransform.position.x - CurveX),2) + Mathf.Pow((myTransform.position.y-CurveY),2));
					
					if(Dist< Speed*Time.deltaTime - 0.005f){
						calculating = true;
					}
					else{
						calculating = false;
					}
					}
					// The facing is taken from the position before the snap below, so it is one
					// frame behind.
					float Angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
					if (Angle < 0.0f)
						Angle += 360f;
					
					if (Angle >=90)
						Angle -=90;
					else
						Angle= 270+Angle;
					
					myTransform.position = new Vector3(CurveX,CurveY,0);
					myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,Angle), 360.0f);
				}
			}

		}
		else ////have to do the same in every enemy script, else weapons do NOT STOP FIRING
			StopCoroutine("FireWeapon");
	}
	



	
	




	IEnumerator FireWeapon()
	{
		while(true)
		{
			// A burst comes every 4 to 7 seconds. While scrambled the burst is skipped, but the
			// loop keeps waiting.
			yield return new WaitForSeconds(Random.Range(4.0f,7.0f));
			if (!scrambled){
				
				// The flash alpha ramps up before each of three Emit(1) shots, about 0.13 s apart.
				// At the end alpha is 0 and the renderer is switched off.
				GunFlash.enabled = true;
				
				Flash.color = new Color(1,1,1,0.1f);
				GunFlash.sharedMaterial = Flash;
				
				yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.6f);
				GunFlash.sharedMaterial = Flash;
				yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.9f);
				
				
				
				GunFlash.sharedMaterial = Flash;
				
				yield return new WaitForSeconds(0.03f);
				weap.GetComponent<ParticleEmitter>().Emit(1);
				
				Flash.color = new Color(1,1,1,0.6f);
				GunFlash.sharedMaterial = Flash;
				yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.3f);
				GunFlash.sharedMaterial = Flash;
				Flash.color = new Color(1,1,1,0.6f);
				GunFlash.sharedMaterial = Flash;
				yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.9f);
				GunFlash.sharedMaterial = Flash;
				
				yield return new WaitForSeconds(0.03f);
				weap.GetComponent<ParticleEmitter>().Emit(1);
				
				Flash.color = new Color(1,1,1,0.6f);
				GunFlash.sharedMaterial = Flash;
				yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.3f);
				GunFlash.sharedMaterial = Flash;
				Flash.color = new Color(1,1,1,0.6f);
				GunFlash.sharedMaterial = Flash;
				yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.9f);
				GunFlash.sharedMaterial = Flash;
				
				yield return new WaitForSeconds(0.03f);
				weap.GetComponent<ParticleEmitter>().Emit(1);
				
				Flash.color = new Color(1,1,1,0.6f);
				GunFlash.sharedMaterial = Flash;
				yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0.3f);
				GunFlash.sharedMaterial = Flash;
				
				yield return new WaitForSeconds(0.05f);
				Flash.color = new Color(1,1,1,0f);
				GunFlash.sharedMaterial = Flash;
				GunFlash.enabled = false;
					
			}
		}
		
		
	}
	
	





	void OnBecameVisible()
	{
		// Colission guards against starting a second FireWeapon when the copter is already
		// visible.
		if(Colission == false){
			Colission = true;
			StartCoroutine("FireWeapon");
		}
	}

	void OnBecameInvisible()
	{
		if(Colission){
			Colission = false;
			StopCoroutine("FireWeapon");
		}
	}

	void SetPoints()
	{
		// xMov changes only X, shifting every segment sideways by one fixed random amount per
		// copter.
		StartX = StartP.position.x + xMov;
		StartY = StartP.position.y;
		EndX = EndP.position.x + xMov;
		EndY = EndP.position.y;
		ControlX = ControlP.position.x + xMov;
		ControlY = ControlP.position.y;
		ControlX2 = ControlP2.position.x + xMov;
		ControlY2 = ControlP2.position.y;
		calculateDistance();
	}

	void GetNewPoints()
	{	
		if(DefPath !=null){
			if (currentPoint == -1)
			{
				StartP = DefPath.transform.GetChild(0).GetChild(0);
				
			}
			else
			{
				// Past the last child the path wraps to segment 0, so the copter loops the path
				// for as long as it lives.
				if (DefPath.transform.GetChildCount() <= currentPoint)
				{
					currentPoint = 0;
				}
				
				StartP = DefPath.transform.GetChild(currentPoint).GetChild(0);
				ControlP = DefPath.transform.GetChild(currentPoint).GetChild(1);
				ControlP2 = DefPath.transform.GetChild(currentPoint).GetChild(2);
				EndP = DefPath.transform.GetChild(currentPoint).GetChild(3);
				SetPoints();
				currentPoint++;
			}
		}
	}

	/// <summary>
	/// Approximates the segment's arc length by sampling 21 points at t = 0, 0.05, ..., 1 and
	/// summing the 20 chords. x1 and x2 hold the x and y of each point.
	/// </summary>
	float calculateDistance() 
	{
		float t;
		int i;
		//Reduce the acceraccy for better CPU in smaller numbers;
		int n;
		float x1, x2;

		float totalDistance = 0.0f;

		float lastX = 0.0f;
		float lastY = 0.0f;
		for (n = 20, i = 0; i <= n; i++) {
			t = ((float)i / (float)n);
			
			x1 = Mathf.Pow((1-t),3) * StartX + 3 * Mathf.Pow((1-t),2) * (t) * ControlX + 3*(1-t) * Mathf.Pow(t,2) * ControlX2 + Mathf.Pow(t,3) * EndX;
			x2= Mathf.Pow((1-t),3) * StartY + 3 * Mathf.Pow((1-t),2) * (t) * ControlY + 3*(1-t) * Mathf.Pow(t,2) * ControlY2 + Mathf.Pow(t,3) * EndY;
			
			if (i > 0) 
			{
				float dx = x1 - lastX;
				float dy = x2 - lastY;
				
				totalDistance += Mathf.Sqrt(dx * dx + dy * dy);
			}
			
			lastX = x1;
			lastY = x2;
		}
		return totalDistance;
	}

	/// <summary>
	/// Can be reached by SendMessage("SetPath", ...), which is how DirigibleScript hands a path to
	/// the larger enemies it spawns.
	/// </summary>
	void SetPath(GameObject path)
	{
		DefPath = path;
	}
}
