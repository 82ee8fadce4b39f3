/*
 * Moves a ball sideways, away from the side it spawned on, and destroys it after 10 units. Once
 * Attached marks it pressed, it stops, and after 0.5 s it sends Shoot to its Ball_m child every
 * frame until that destroys this object.
 */
using UnityEngine;

public class BallTouch : MonoBehaviour {

	private float speed;

	private float pressTime;
	private bool isPress;
	private bool isDrag;

	private float disRate;
	private float dir = 1;

	private float dis;

	GameObject ballm;

	private bool isAttach;

	// Use this for initialization
	void Start () {
		disRate = 10f / Screen.height;
		if (transform.position.x < 0) {
			dir = 1;
		} else {
			dir = -1; 
		}
	}

	void Awake(){
		ballm = transform.FindChild("Ball_m").gameObject;
	}		
		
	// Update is called once per frame
	void Update () {
		if (!PublicData.isGameSus && !PublicData.isShowingTutorial) {
			if (!isPress) {
				//自动释放
				transform.Translate (Time.deltaTime * speed * dir, 0, 0);
				dis += Time.deltaTime * speed;
				if (dis > 10) {
					Destroy (gameObject);
				}
			} else {
				//按压clip
				pressTime += Time.deltaTime;
				if (pressTime > 0.5f) {
					Shoot ();		
				}
			}
		}
	}

	/// <summary>
	/// Telling Ball_m it is dragged blocks it from merging into other balls.
	/// </summary>
	void Attached(){
		isPress = true;
		pressTime = 0;
		ballm.SendMessage ("Drag");
		if (!isDrag) {
			isDrag = true;
		}
		isAttach = true;
		gameObject.collider.enabled = false;
	}

	void SetSpeed(float s){
		speed = s;
	}

		void Shoot(){
			ballm.SendMessage ("Shoot");
		}

	void HitBall(){
		gameObject.collider.enabled = false;
		Invoke ("Vanish", 0.12f);
	}


		void Vanish(){
			Destroy (gameObject);
		}

}
