using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy that heads for the origin without a path and otherwise follows DefPath's cubic Bezier
/// segments, firing volleys from its cannon.
/// </summary>
public class CopterScript : EnemyScript {

    private GameObject weap; //firing weapon
    private Transform StartP;//Starting point of the bezier curve
	private Transform ControlP;//First control point
	private Transform ControlP2;//Second control point(may not be necessary
	private Transform EndP;//last point in the bezier curve
    private float StartX;
    private float StartY;
    private float ControlX;
    private float ControlY;
    private float ControlX2;
    private float ControlY2;
    private float EndX;
    private float EndY;
    private float CurveX;
    private float CurveY;
    private float BezierDistance; //Only used to measure how long the Bezier curve is(could cut this out later
    private float BezierTime;//how far we are along the Bezier curve
    private float OneMinus;
    private int currentPoint = -1;//which curve we're currently on(used to calculate Bezier points
    private float xMov;
    Material Flash;
    Renderer GunFlash;//we disable the gun flash renderer when the copter is not firing, as to save polygons and shader passes

    #region custom override functions
    /// <summary>
    /// A val of -1 restores the original material on Effects. Any other val sets a grey level of 5
    /// - 20*val, e.g. 0.1 gives 3.
    /// </summary>
    public override void AnimateHit(float val) {
        Material mat = HitMaterial();
        if (val != -1f)
        {
            float newval = 5.0f - 20.0f * val;
            mat.SetColor("_Color", new Color(newval, newval, newval, 1f));
            Effects.GetComponent<Renderer>().material = mat;
        }
        else
        {
            Effects.GetComponent<Renderer>().material = originalMat;
        }
    }

    public override void StartCorutines(){
        // Started by name, since the StopCoroutine calls in this class stop it by the same string.
        StartCoroutine("FireWeapon");
    }

	//Sets/Generates all the variables used by the enemy
    protected override void SetVariables ()
    {
        //Random offset to get some variety of movement from the start
        xMov = Random.Range(-0.5f, 0.5f);
        // Health grows with level, e.g. Level 1 gives 60, Level 6 gives 87 and Level 11 gives 114.
        lifePoints = 60 + ((LevelManager.Level - 1) / 5) * 27;
        hitDmg = 2 + (float)LevelManager.Level / 40;
        pointValue = Random.Range(10, 13);
        // e.g. Level 10 gives 2 and Level 20 gives 3.
        WeaponDmg = 1 + LevelManager.Level / 10;
        weap = myTransform.Find("Cannon").gameObject;
        // With currentPoint at -1 this only loads the first child's start point, and only if
        // DefPath is already set.
        GetNewPoints();
        Speed = 0.9f + (float)LevelManager.Level / 25;
        // The uncapped value 0.9 + Level/25 passes the cap of 5 once Level exceeds 102.5.
        Speed = Mathf.Clamp(Speed, 0f, 5f);
        Effects = myTransform.Find("assaultBot");
        startLife  = lifePoints;
        originalMat = Effects.GetComponent<Renderer>().sharedMaterial;
        textPos = Vector3.up * 0.5f;
        GunFlash = myTransform.Find("Flash").GetComponent<Renderer>();
        // A copy, so the alpha changes in FireWeapon stay on this copter's flash and leave the
        // shared material alone.
        Flash = new Material(GunFlash.sharedMaterial);
    }
    #endregion
    #region Move
    //Heads to the centre when there is no path, otherwise follows the path's Bezier curves
    public override void Move (){
        if (freezed || stunned)
        {
            // Within this class, firing starts again only from StartCorutines or OnBecameVisible.
            StopCoroutine("FireWeapon");
        }
        if (!LevelManager.paused)
        {
            if (DefPath == null)//If we don't have a path to follow
            {
                myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.zero, Speed * Time.deltaTime);
                //We turn the copter torwards its direction of movement
                float angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
                if (angle < 0) { angle = 360 + angle; }
                if (angle >= 90)
                {
                    angle -= 90f;
                }
                else
                {
                    angle += 270f;
                }
                myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle), 360);
            }//END IF
            else
            {//If we do have a path, then we'll use the Bezier curve formula to go along the path
				if (currentPoint == -1)//move from starting position to first point on bezier curve
				{
					myTransform.position = Vector3.MoveTowards(myTransform.position, StartP.position, Speed * Time.deltaTime);
					// MoveTowards lands exactly on the target once it is within one step, so this
					// is reached. Loading segment 0 then leaves currentPoint at 1.
					if (myTransform.position == StartP.position)
					{
						currentPoint = 0;
						GetNewPoints ();
					}
					float angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
                    if (angle < 0)
                    {
                        angle = 360 + angle;
                    }
                    if (angle >= 90)
                    {
                        angle -= 90f;
                    }
                    else
                    {
                        angle += 270f;
                    }
                    myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle), 360);
				}//END IF
				else
				{
                    bool toFar = true;
                    while (toFar)//We do this loop so that we don't go too far past the Bezier curve on a particular frame. This way we can move on to the next Bezier curve point
                    { //if necessary.
                        // BezierTime is the curve parameter in 0..1, not a distance. It is stepped
                        // until the curve point lies at least Speed*deltaTime - 0.005 away, e.g.
                        // 0.035 for Speed 2 at deltaTime 0.02.
                        BezierTime += Time.deltaTime * Speed * Time.deltaTime;
                        if (BezierTime >= 1)
                        {
                            // Passing 1 restarts the parameter on the next segment. GetNewPoints
                            // wraps to segment 0 after the last child.
                            BezierTime = 0;
                            GetNewPoints();
                        }
                        //Bezier curve movement
                        OneMinus = (1f - BezierTime);
                        CurveX = Mathf.Pow(OneMinus, 3) * StartX + 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlX + 3 * OneMinus * Mathf.Pow(BezierTime, 2) * ControlX2 + Mathf.Pow(BezierTime, 3) * EndX;
                        CurveY = Mathf.Pow(OneMinus, 3) * StartY + 3 * Mathf.Pow(OneMinus, 2) * BezierTime * ControlY + 3 * OneMinus * Mathf.Pow(BezierTime, 2) * ControlY2 + Mathf.Pow(BezierTime, 3) * EndY;

                        float distance = Mathf.Sqrt(Mathf.Pow(myTransform.position.x - CurveX, 2) + Mathf.Pow(myTransform.position.y - CurveY, 2));

                        if (distance < Speed * Time.deltaTime - 0.005f)
                        {
                            toFar = true;
                            //Now we know not to send it to the next Bezier point, and get back in the while loop. IF neither of these, we've reached our drefined spot(for this frame)
                            //and so we end the while loop
                        }
                        else
                        {
                            toFar = false;
                        }
                    }

                    //Puts us in the correct rotational angle based on the angle we're moving
                    float angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
                    if (angle < 0) { angle = 360 + angle; }//We do it in 360 degrees rather than -180 to 180, because it was easier
                    if (angle >= 90)
                    {
                        angle -= 90f;
                    }
                    else
                    {
                        angle += 270f;
                    }
                    myTransform.position = new Vector3(CurveX, CurveY, 0f);
                    myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle), 360);
				}
			}
		}
		else {//If we're paused, then stop firing
			StopCoroutine("FireWeapon");
		}

	}
	#endregion
	#region FireWeapon
    //The flashing and firing function
	IEnumerator FireWeapon(){
		while (true) {
			// Each cycle waits 4 to 7 seconds, so while scrambled the timer keeps running but the
			// volley is skipped.
			yield return new WaitForSeconds(Random.Range(4f,7f));
            if (!scrambled)
            {
                // Three shots per volley. Each Emit follows an alpha climb to 0.9, so the first
                // shot comes 0.13 s after the flash appears.
                GunFlash.enabled = true;
                Flash.color = new Color(1f, 1f, 1f, 0.1f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.9f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.03f);
                weap.GetComponent<ParticleEmitter>().Emit(1);
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.3f);
                GunFlash.sharedMaterial = Flash;
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.9f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.03f);
                weap.GetComponent<ParticleEmitter>().Emit(1);
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.3f);
                GunFlash.sharedMaterial = Flash;
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.9f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.03f);
                weap.GetComponent<ParticleEmitter>().Emit(1);
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.3f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                // Ends at alpha 0 with the renderer off, the same state as before the volley.
                Flash.color = new Color(1f, 1f, 1f, 0f);
                GunFlash.sharedMaterial = Flash;
                GunFlash.enabled = false;
            }
		}
	}

	void OnBecameVisible(){
		// Colission records visibility, so each visibility change starts or stops FireWeapon once.
		if (!Colission) {
			Colission = true;
			StartCoroutine("FireWeapon");
		}
	}
	void OnBecameInvisible(){
		if (Colission){
			Colission = false;
			StopCoroutine("FireWeapon");
		}
	}

	#endregion

    #region curve functions
	/// <summary>
	/// Only x is shifted by xMov, on all four points alike.
	/// </summary>
	void SetPoints() {
		StartX = StartP.position.x + xMov;
		StartY = StartP.position.y;
		EndX = EndP.position.x + xMov;
		EndY = EndP.position.y;
		ControlX = ControlP.position.x + xMov;
		ControlY = ControlP.position.y;
		ControlX2 = ControlP2.position.x + xMov;
		ControlY2 = ControlP2.position.y;
		calculateDistance ();
	}
	//Gets you the new points for the path(called whenever you go past the end of the curve)
	void GetNewPoints(){
		// Each child of DefPath needs at least four children: start, first control, second
		// control, end. At -1 only child 0's start is read. Otherwise the segment at currentPoint
		// is loaded and currentPoint moves on. A null DefPath changes nothing.
		if (DefPath != null) {
			if (currentPoint == -1) {
				StartP = DefPath.transform.GetChild (0).GetChild (0);
			} else {
				if (DefPath.transform.childCount <= currentPoint) {
					currentPoint = 0;
				}
				StartP = DefPath.transform.GetChild (currentPoint).GetChild (0);
				ControlP = DefPath.transform.GetChild (currentPoint).GetChild (1);
				ControlP2 = DefPath.transform.GetChild (currentPoint).GetChild (2);
				EndP = DefPath.transform.GetChild (currentPoint).GetChild (3);
				SetPoints ();
				currentPoint++;
			}
		}
	}
	//Given the current(or a theoretical) Bezier curve, we use this to calculate the length of it.
	float calculateDistance(){
		float t;
		int y;
		int loopAmount = 20;
		float lx;
		float ly;
		float ix;
		float iy;
		float finalLength = 0f;
		ix = 0f;
		iy = 0f;
		finalLength = 0f;
		// Sums 20 chords between samples at t = 0, 0.05 .. 1. The first sample only seeds the
		// previous point. A straight segment from (0,0) to (10,0) gives 10.
		for (y = 0; y<=loopAmount; y++) {
			t = (float)y / (float)loopAmount;
			lx = Mathf.Pow(1.0f-t,3)*StartX+3*Mathf.Pow(1.0f-t,2)*t*ControlX+3*(1.0f-t)*Mathf.Pow(t,2)*ControlX2+Mathf.Pow(t,3)*EndX;
			ly = Mathf.Pow(1.0f-t,3)*StartY+3*Mathf.Pow(1.0f-t,2)*t*ControlY+3*(1.0f-t)*Mathf.Pow(t,2)*ControlY2+Mathf.Pow(t,3)*EndY;
			if (y > 0) {
				float xd = lx - ix;
				float yd = ly - iy;
				finalLength += Mathf.Sqrt (xd*xd + yd*yd);
			}
			ix = lx;
			iy = ly;
		}
		return finalLength;
	}
	//Used to set the path the copter will follow
	void SetPath(GameObject path){
		// Only swaps the path. currentPoint keeps its value, and curve points change only when
		// GetNewPoints next runs.
		DefPath = path;
	}//END FUNC SetPath

	#endregion
}
