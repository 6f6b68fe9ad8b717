/*
 * Plays the same swarming enemy as the standard version, with a level-scaled base speed of 2 and a
 * steeper health gain. SetPath or SetPath2 stores a path object, and SetVariables sets stats and
 * the first target point. Move then either flies to the origin or flies to the path start and
 * follows its cubic Bezier segments in a loop. GetNewPoints and SetPoints copy each segment's four
 * child positions into the float fields that Move evaluates.
 */
using UnityEngine;

public class SwarmerScriptHard : EnemyScript {

	private Transform StartP;
	private Transform ControlP;
	private Transform ControlP2;
	private Transform EndP;
	/// <summary>
	/// Set by SetPath2; when true, SetVariables leaves the facing that SetPath2 chose.
	/// </summary>
	private bool phazer;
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
	private float BezierDistance;
	private float BezierTime;
	private float OneMinus;
	/// <summary>
	/// The value -1 marks the approach to the first start point. After that it is the next segment
	/// index, which wraps back to 0.
	/// </summary>
	private int currentPoint = -1;
	public float angle;

	//Gun
	private float GStartX;
	private float GStartY;
	private float GControlX;
	private float GControlY;
	private float GControlX2;
	private float GControlY2;
	private float GEndX;
	private float GEndY;
	private float GCurveX;
	private float GCurveY;
	private float GBezierDistance;
	private float GBezierTime;
	private float GOneMinus;

	void OnBecameVisible() {
		Colission = true;
	}

	public override void AnimateHit(float val){
		Material tempMat = HitMaterial();
		if (val != -1) {
			// For example, val 0.2 gives a colour of 1 (plain white) and val 0 gives 5, an
			// overbright flash. Passing -1 restores originalMat.
			float tempCol = 5f-20*val;
			tempMat.SetColor("_Color", new Color(tempCol, tempCol, tempCol, 1));
			myTransform.Find("swarmer").GetComponent<Renderer>().material = tempMat;
		} else {
			myTransform.Find("swarmer").GetComponent<Renderer>().material = originalMat;
		} 
	}

	public override void StartCorutines () {
	}

	protected override void SetVariables () {
		Speed = 2f+LevelManager.Level/50f;
		originalMat = myTransform.Find("swarmer").GetComponent<Renderer>().sharedMaterial;
		// Adds 70 health for each step of (Level-1)/5, against 26 in the standard swarmer. At
		// level 1 both start with 40.
		lifePoints = 40+((LevelManager.Level-1)/5)*70;
		startLife = lifePoints;
		hitDmg = Random.Range (4f+LevelManager.Level/5f,5f+LevelManager.Level/5f);
		WeaponDmg = 0;
		// Returns 10, 11 or 12, because the integer overload excludes 13.
		pointValue = Random.Range (10,13);
		Speed = Mathf.Clamp(Speed, 0, 5);

		// Sets only StartP, since currentPoint is still -1; the orientation code below depends on
		// it.
		GetNewPoints ();

		textPos = Vector3.up * 1;

		if(!phazer){
			if (myTransform.position.y > 0) {
				if (myTransform.position.x > 0) {
					if (Mathf.Abs (myTransform.position.y - StartP.position.y) > Mathf.Abs (myTransform.position.x - StartP.position.x)) {
						angle = Mathf.Atan2 (myTransform.position.y - StartP.position.y, StartP.position.x - myTransform.position.x) * Mathf.Rad2Deg;
					} else {
						angle = Mathf.Atan2 (myTransform.position.y - StartP.position.y, myTransform.position.x - StartP.position.x) * Mathf.Rad2Deg;
					}
				} else {
					if (Mathf.Abs (myTransform.position.y - StartP.position.y) > Mathf.Abs (myTransform.position.x - StartP.position.x)) {
						angle = Mathf.Atan2 (myTransform.position.y + StartP.position.y, -StartP.position.x + myTransform.position.x) * Mathf.Rad2Deg;
					} else {
						angle = Mathf.Atan2 (StartP.position.y - myTransform.position.y, myTransform.position.x - StartP.position.x) * Mathf.Rad2Deg;
					}
				}
			} else {
				if (myTransform.position.x > 0) {
					angle = Mathf.Atan2 (myTransform.position.y - StartP.position.y, myTransform.position.x - StartP.position.x) * Mathf.Rad2Deg;
				} else {
					if (Mathf.Abs (myTransform.position.y - StartP.position.y) > Mathf.Abs (myTransform.position.x - StartP.position.x)) {
						angle = Mathf.Atan2 (myTransform.position.y - StartP.position.y, StartP.position.x - myTransform.position.x) * Mathf.Rad2Deg;
					} else {
						angle = Mathf.Atan2 (StartP.position.y - myTransform.position.y, myTransform.position.x - StartP.position.x) * Mathf.Rad2Deg;
					}
				}
			}

			if (angle < 0)
				angle = 360 + angle;

			// Subtracts 90 degrees with wraparound, so 45 becomes 315 and 200 becomes 110.
			if (angle >= 90) {
				angle = angle - 90;
			} else {
				angle = 270 + angle;
			}
			if (angle < 80)
				angle -= 90;
			// A 360-degree step limit means the rotation reaches its target immediately.
			myTransform.rotation = Quaternion.RotateTowards (myTransform.rotation,  Quaternion.Euler (0f, 0f, angle-90), 360);
		}
	}

	public override void Move () {
		Colission = true;
		if (Time.timeScale != 0) {
			if (DefPath == null) {
				myTransform.position = Vector3.MoveTowards (myTransform.position, Vector3.zero, Speed * Time.deltaTime);

				angle = Mathf.Atan2 (myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
				if (angle < 0)
					angle = 360 + angle;

				if (angle >= 90) {
					angle = angle - 90;
				} else {
					angle = 270 + angle;
				}

				myTransform.rotation = Quaternion.RotateTowards (myTransform.rotation,  Quaternion.Euler (0f, 0f, angle-90), 360);
			} else {
				if (currentPoint == -1) {
					myTransform.position = Vector3.MoveTowards (myTransform.position, StartP.position, Speed * Time.deltaTime);
					// On arrival, segment 0 is loaded and currentPoint becomes 1, so later frames
					// follow the curve.
					if (myTransform.position == StartP.position) {
						currentPoint = 0;
						GetNewPoints ();
					}
				} else {

					bool temp = true;
					// Samples forward along the curve until the point is about one frame's travel
					// (Speed*deltaTime, less 0.005) from the current position, then moves there.
					while (temp) {
						BezierTime = BezierTime + Time.deltaTime * Speed * Time.deltaTime;
						// A finished segment restarts the parameter at 0 on the next segment.
						if (BezierTime >= 1) {
							BezierTime = 0;
							GetNewPoints ();
						}
						OneMinus = 1 - BezierTime;
						// Weights the four points with Bernstein polynomials; at t = 0 the result
						// is exactly the start point and at t = 1 the end point.
						CurveX = Mathf.Pow (OneMinus, 3) * StartX +
						3 * Mathf.Pow (OneMinus, 2) * BezierTime * ControlX + 
						3 * OneMinus * Mathf.Pow (BezierTime, 2) * ControlX2 + 
						Mathf.Pow (BezierTime, 3) * EndX;
						CurveY = Mathf.Pow (OneMinus, 3) * StartY +
						3 * Mathf.Pow (OneMinus, 2) * BezierTime * ControlY + 
						3 * OneMinus * Mathf.Pow (BezierTime, 2) * ControlY2 + 
						Mathf.Pow (BezierTime, 3) * EndY;
						float SpeedUA = Mathf.Sqrt (Mathf.Pow (myTransform.position.x - CurveX, 2) + Mathf.Pow (myTransform.position.y - CurveY, 2));
						if (SpeedUA < (Speed * Time.deltaTime - .005f)) {
							temp = true;
						} else {
							temp = false;
						}
					}

					// The heading uses the old position minus the new point, so it must be read
					// before the position is overwritten below.
					angle = Mathf.Atan2 (myTransform.position.y - CurveY, myTransform.position.x - CurveX) * Mathf.Rad2Deg;
					if (angle < 0)
						angle = 360 + angle;

					if (angle >= 90) {		
						angle = angle - 90;
					} else {
						angle = 270 + angle;
					}
					myTransform.position = new Vector3 (CurveX, CurveY, 0); 
					myTransform.rotation = Quaternion.RotateTowards (myTransform.rotation, Quaternion.Euler (0f, 0f, angle-90), 360);
				}
			}
		}
	}

	private void SetPoints() {
		StartX = StartP.position.x;
		StartY = StartP.position.y;
		EndX = EndP.position.x;
		EndY = EndP.position.y;
		ControlX = ControlP.position.x;
		ControlY = ControlP.position.y;
		ControlX2 = ControlP2.position.x;
		ControlY2 = ControlP2.position.y;
	}

	private void GetNewPoints() {
		if (DefPath != null) {
			if (currentPoint == -1) {
				StartP = DefPath.transform.GetChild (0).GetChild (0);
			} else {
				// Wraps to the first segment when the index reaches childCount, so the path
				// repeats.
				if (DefPath.transform.childCount <= currentPoint)
					currentPoint = 0;
				StartP = DefPath.transform.GetChild (currentPoint).GetChild(0);
				ControlP = DefPath.transform.GetChild (currentPoint).GetChild(1);
				ControlP2 = DefPath.transform.GetChild (currentPoint).GetChild(2);
				EndP = DefPath.transform.GetChild (currentPoint).GetChild(3);
				SetPoints ();
				currentPoint++;
			}
		}
	}

	/// <summary>
	/// Chord-sum length estimate using 20 equal steps of t.
	/// </summary>
	private float calculateDistance() {
		float t;
		int xx, st;
		float x, y;
		float precalcX = 0;
		float precalcY = 0;
		float distTx = 0;

		st = 20;
		for (xx = 0; xx <= st; xx++)
		{
			t = (float)xx / (float)st;
			x = Mathf.Pow(1 - t, 3) * StartX +
				3 * Mathf.Pow(1 - t, 2) * t * ControlX + 
				3 * (1 - t) * Mathf.Pow(t, 2) * ControlX2 +
				Mathf.Pow(t, 3) * EndX;
			y = Mathf.Pow(1 - t, 3) * StartY +
				3 * Mathf.Pow(1 - t, 2) * t * ControlY +
				3 * (1 - t) * Mathf.Pow(t, 2) * ControlY2 +
				Mathf.Pow(t, 3) * EndY;
			if (xx > 0) {
				float xDiff = x - precalcX;
				float yDiff = y - precalcY;
				distTx += Mathf.Sqrt(xDiff * xDiff + yDiff * yDiff);
			}
			precalcX = x;
			precalcY = y;
		}
		return distTx;
	}

	/// <summary>
	/// Coarser length estimate over the G-prefixed curve values, with 10 steps.
	/// </summary>
	private float GcalculateDistance() {
		float t;
		int xx, st;
		float x, y;
		float precalcX = 0;
		float precalcY = 0;
		float distTx = 0;

		st = 10;
		for (xx = 0; xx <= st; xx++)
		{
			t = (float)xx / (float)st;
			x = Mathf.Pow(1 - t, 3) * GStartX +
				3 * Mathf.Pow(1 - t, 2) * t * GControlX +
				3 * (1 - t) * Mathf.Pow(t, 2) * GControlX2 +
				Mathf.Pow(t, 3) * GEndX;
			y = Mathf.Pow(1 - t, 3) * GStartY +
				3 * Mathf.Pow(1 - t, 2) * t * GControlY +
				3 * (1 - t) * Mathf.Pow(t, 2) * GControlY2 +
				Mathf.Pow(t, 3) * GEndY;
			if (xx > 0) {
				float xDiff = x - precalcX;
				float yDiff = y - precalcY;
				distTx += Mathf.Sqrt(xDiff * xDiff + yDiff * yDiff);
			}
			precalcX = x;
			precalcY = y;
		}
		return distTx;
	}

	private void SetPath(GameObject path) {
		DefPath = path;
	}

	private void SetPath2(GameObject path) {
		DefPath = path;
		phazer = true;
		// Adding 300 to both terms changes nothing. The angle points from the path's first start
		// point toward the enemy, and the later 80-degree check subtracts another 90 below that.
		angle = Mathf.Atan2 (myTransform.position.y + 300 - (DefPath.transform.GetChild (0).GetChild(0).position.y + 300),
			myTransform.position.x + 300 - (DefPath.transform.GetChild (0).GetChild(0).position.x + 300)) * Mathf.Rad2Deg;
		if (angle < 0)
			angle = 360 + angle;

		if (angle >= 90) {
			angle = angle - 90;
		} else {
			angle = 270 + angle;
		}
		if (angle < 80)
			angle -= 90;
		myTransform.rotation = Quaternion.RotateTowards (myTransform.rotation,  Quaternion.Euler (0f, 0f, angle-90), 360);
	}
} 
