/*
 * Spawns element balls at the emitter's position. While the game is neither suspended nor showing
 * a tutorial, Update counts a random cooldown down, and Emit then picks an ice, fire or lightning
 * prefab with odds set by qintyp. Emit sends baseSpeed to the new ball through SetSpeed and rearms
 * the cooldown.
 */
using UnityEngine;

public class BallEmitter : MonoBehaviour {

	public int qintyp;
	public float baseSpeed;
	private float speed;
	[SerializeField]
	private GameObject Ball_ice;
	[SerializeField]
	private GameObject Ball_fire;
	[SerializeField]
	private GameObject Ball_lightning;
	private int curBallTyp;

	public float baseEmitCD;
	private float emitCD;

	// Use this for initialization
	void Start () {
		curBallTyp = GetBallTyp ();
		// Integer Random.Range excludes its top, so the first emission comes 0 to 0.49 s after
		// start.
		emitCD = Random.Range (0, 50) / 100f;
	}
	
	// Update is called once per frame
	void Update () {
		if (!PublicData.isGameSus && !PublicData.isShowingTutorial) {
			if (emitCD > 0) {
				emitCD -= Time.deltaTime;
			} else {
				Emit ();
			}
		}
	}

	void Emit(){
		curBallTyp = GetBallTyp ();
		speed = baseSpeed;
		switch (curBallTyp) {
		case 0:
			GameObject go = (GameObject)Instantiate (Ball_ice, transform.position, Quaternion.identity);
			go.SendMessage ("SetSpeed", speed);
			break;
		case 1:
			go = (GameObject)Instantiate (Ball_fire, transform.position, Quaternion.identity);
			go.SendMessage ("SetSpeed", speed);
			break;
		case 2:
			go = (GameObject)Instantiate (Ball_lightning, transform.position, Quaternion.identity);
			go.SendMessage ("SetSpeed", speed);
			break;
		}
		// Next delay is baseEmitCD plus -0.10 to 0.59 s; with baseEmitCD 1 it falls between 0.9
		// and 1.59 s.
		emitCD = baseEmitCD + Random.Range(-10, 60) / 100f;
	}

	/// <summary>
	/// Returns 0 ice, 1 fire, 2 lightning. Mode 1 is uniform; modes 2–7 split a draw into bands.
	/// For example, mode 2 gives ice on 241–350 (110 of 350), lightning on 101–240 (140) and fire
	/// on 1–100 (100). Any other qintyp gives ice.
	/// </summary>
	int GetBallTyp(){
		int r = 0;
		switch (qintyp) {
		case 1:
			r = Random.Range (0, 3);
			break;
		case 2:
			int i = Random.Range(1, 351);
			if(i > 240){
				r = 0;
			}else if(i > 100){
				r = 2;
			}else{
				r = 1;
			}
			break;
		case 3:
			i = Random.Range(1, 351);
			if(i > 200){
				r = 0;
			}else if(i > 100){
				r = 2;
			}else{
				r = 1;
			}
			break;
		case 4:
			i = Random.Range(1, 361);
			if(i > 250){
				r = 0;
			}else if(i > 140){
				r = 2;
			}else{
				r = 1;
			}
			break;
		case 5:
			i = Random.Range(1, 391);
			if(i > 270){
				r = 0;
			}else if(i > 120){
				r = 2;
			}else{
				r = 1;
			}
			break;
		case 6:
			i = Random.Range(1, 411);
			if(i > 260){
				r = 0;
			}else if(i > 130){
				r = 2;
			}else{
				r = 1;
			}
			break;
		case 7:
			i = Random.Range(1, 451);
			if(i > 300){
				r = 0;
			}else if(i > 150){
				r = 2;
			}else{
				r = 1;
			}
			break;
		}
		return r;
	}
}
