/*
 * Drives the core of one element ball and its merges. Start gives each base element a code (q 3, e
 * 11, w 23) and a bullet prefab. A ball that is not held passes its code through AddBall to the
 * layer-2 object it touches. The receiver sums the codes, maps the total to a combo type, and lets
 * ChangeBall update its look. Shoot, sent by the parent's touch handler, spawns the bullet or
 * combo effect and destroys the whole parent ball.
 */
using UnityEngine;

public class BallM : MonoBehaviour {

	public int ballTyp;
	Object bullet;
	private int curCount;
	private int curLv = 1;
	private bool isDrag;

	GameObject qiu;

	// Use this for initialization
	void Start () {
		// Every sum of two or three of the codes 3, 11 and 23 is distinct, so GetTyp2 and GetTyp3
		// identify a combination by its total alone, whatever the order.
		switch (ballTyp) {
		case 0:
			//q
			bullet = Resources.Load("jinengQ");
			curCount = 3;
			break;
		case 1:
			//e
			bullet = Resources.Load("jinengE");
			curCount = 11;
			break;
		case 2:
			//w
			bullet = Resources.Load("jinengW");
			curCount = 23;
			break;
		}
	}

	void Awake(){
		qiu = transform.FindChild ("qiu").gameObject;
	}

	void OnTriggerEnter2D(Collider2D other){
		// Disabling this collider first keeps the contact from firing again. The code then goes to
		// the target, this ball glides over 0.02 s by the offset between them, and the parent's
		// HitBall removes it 0.12 s later.
		if (other.gameObject.layer == 2 && !isDrag) {
			gameObject.collider2D.enabled = false;
			other.gameObject.SendMessage("AddBall", curCount);

			TweenPosition.Begin(gameObject, 0.02f, other.transform.position - transform.position);

			transform.parent.gameObject.SendMessage("HitBall");
		}
	}

	void Drag(){
		isDrag = true;
	}

	void Shoot(){
		// Types 3–18 spawn a named effect. Types 9, 10, 12 and 13 use fixed positions, and 15 and
		// 17 also request ShakeBack. Random.Range(-1,3)/10f shifts a height by -0.1 to 0.2. The
		// parent is always destroyed, so a ball shoots once.
		if (ballTyp > 2) {
			switch (ballTyp){
			case 3:
				Instantiate(Resources.Load("Fx_QQ1"), transform.position, Quaternion.identity);
				break;
			case 4:
				Instantiate(Resources.Load("Fx_EE1"), transform.position, Quaternion.identity);
				break;
			case 5:
				Instantiate(Resources.Load("Fx_WW1"), transform.position, Quaternion.identity);
				break;
			case 6:
				Instantiate(Resources.Load("Fx_QE"), transform.position, Quaternion.identity);
				break;
			case 7:
				Instantiate(Resources.Load("Fx_QW1"), transform.position, Quaternion.identity);
				break;
			case 8:
				Instantiate(Resources.Load("Fx_WE"), new Vector3(transform.position.x, -0.87f, 0), Quaternion.identity);
				break;
			case 9:
				Instantiate(Resources.Load("Fx_QQQ"), new Vector3(0, -1.17f, 0), Quaternion.identity);
				Instantiate(Resources.Load("Fx_QQQ2"), new Vector3(0, -1f, 0), Quaternion.identity);
				break;
			case 10:
				Instantiate(Resources.Load("Fx_EEE"), new Vector3(0, 2.4f, 0), Quaternion.identity);
				break;
			case 11:
				Instantiate(Resources.Load("Fx_WWW"), new Vector3(transform.position.x, -1.2f, 0), Quaternion.identity);
				break;
			case 12:
				//寒冰
				Instantiate(Resources.Load("Fx_zhIce"), new Vector3(-1.6f, -0.6f + Random.Range(-1,3)/10f, 0), Quaternion.identity);
				Instantiate(Resources.Load("Fx_zhIce"), new Vector3(0, -0.6f + Random.Range(-1,3)/10f, 0), Quaternion.identity);
				Instantiate(Resources.Load("Fx_zhIce"), new Vector3(1.6f, -0.6f + Random.Range(-1,3)/10f, 0), Quaternion.identity);
				break;
			case 13:
				//雨
				Instantiate(Resources.Load("Fx_QQW1"), new Vector3(0, -1.2f, 0), Quaternion.identity);
				Instantiate(Resources.Load("Fx_QQW1"), new Vector3(0, -1.2f, 0), Quaternion.identity);
				Instantiate(Resources.Load("Fx_QQW1"), new Vector3(0, -1.2f, 0), Quaternion.identity);
				break;
			case 14:
				//炎
				Instantiate(Resources.Load("Fx_zhFire"), new Vector3(transform.position.x, -0.6f + Random.Range(-1,3)/10f, 0), Quaternion.identity);
				break;
			case 15:
				//激光
				Instantiate(Resources.Load("Fx_EEW"), new Vector3(transform.position.x, -1.5f, 0), Quaternion.identity);
				GameObject.Find("GameControl").SendMessage("ShakeBack");
				break;
			case 16:
				//水
				Instantiate(Resources.Load("Fx_QWW"), new Vector3(transform.position.x, -0.22f, 0), Quaternion.identity);
				break;
			case 17:
				//雷
				Instantiate(Resources.Load("Fx_WWE1"), new Vector3(transform.position.x, 0.46f, 0), Quaternion.identity);
				GameObject.Find("GameControl").SendMessage("ShakeBack");
				break;
			case 18:
				//生命
				Instantiate(Resources.Load("Fx_QWE"), transform.position, Quaternion.identity);
				break;
			}

			if (PublicData.isTutorial) {
				TutorialManager.skillCount ++;
			}
		} else {
			Instantiate (bullet, transform.position, Quaternion.identity);
			if (PublicData.isTutorial) {
				TutorialManager.elementalCount ++;
			}
		}
		Destroy (transform.parent.gameObject);
	}

	void AddBall(int c){
		// For example, a q ball (3) receiving e (11) reaches level 2 with 14, and GetTyp2 maps
		// that to type 6. From level 3 the collider is off, so three elements is the limit.
		curLv ++;
		curCount += c;
		if(curLv > 2){
			gameObject.collider2D.enabled = false;
		}

		if (curLv < 4) {
			//变身
			if(curLv == 2){
				ballTyp = GetTyp2(curCount);
				GameObject.Find("balls1").GetComponent<AudioSource>().Play();
			}else{
				ballTyp = GetTyp3(curCount);
				GameObject.Find("balls2").GetComponent<AudioSource>().Play();
			}
			Instantiate(Resources.Load("Fx_shan"), transform.position, Quaternion.identity);

			Invoke("ChangeBall", 0.03f);
		}
	}

	/// <summary>
	/// Types 3–5 only grow qiu to 1.2; types 6–8 replace qiu with a new prefab parented here. Other
	/// types keep the current look.
	/// </summary>
	void ChangeBall(){
		switch (ballTyp) {
		case 3:
			TweenScale.Begin(qiu, 0.1f, new Vector3(1.2f, 1.2f, 0));
			break;
		case 4:
			TweenScale.Begin(qiu, 0.1f, new Vector3(1.2f, 1.2f, 0));
			break;
		case 5:
			TweenScale.Begin(qiu, 0.1f, new Vector3(1.2f, 1.2f, 0));
			break;
		case 6:
			Destroy(qiu);
			qiu = (GameObject)Instantiate(Resources.Load("qiuQE"), transform.position, Quaternion.identity);
			qiu.transform.parent = gameObject.transform;
			break;
		case 7:
			Destroy(qiu);
			qiu = (GameObject)Instantiate(Resources.Load("qiuQW"), transform.position, Quaternion.identity);
			qiu.transform.parent = gameObject.transform;
			break;
		case 8:
			Destroy(qiu);
			qiu = (GameObject)Instantiate(Resources.Load("qiuWE"), transform.position, Quaternion.identity);
			qiu.transform.parent = gameObject.transform;
			break;
		}

	}

	/// <summary>
	/// Maps 6, 22, 46, 14, 26 and 34 to types 3–8; any other total gives 0.
	/// </summary>
	int GetTyp2(int n){
		int r = 0;
		if (n == 6) {
			r = 3;
		}else if(n == 22){
			r = 4;
		}else if(n == 46){
			r = 5;
		}else if(n == 14){
			r = 6;
		}else if(n == 26){
			r = 7;
		}else if(n == 34){
			r = 8;
		}

		return r;
	}

	/// <summary>
	/// For example, 9 (3+3+3) gives 9 and 37 (3+11+23) gives 18. An unmatched total gives 0, which
	/// Shoot handles as a base element.
	/// </summary>
	int GetTyp3(int n){
		int r = 0;
		if (n == 9) {
			r = 9;
		}else if(n == 33){
			r = 10;
		}else if(n == 69){
			r = 11;
		}else if(n == 17){
			r = 12;
		}else if(n == 29){
			r = 13;
		}else if(n == 25){
			r = 14;
		}else if(n == 45){
			r = 15;
		}else if(n == 49){
			r = 16;
		}else if(n == 57){
			r = 17;
		}else if(n == 37){
			r = 18;
		}
		return r;
	}
}
