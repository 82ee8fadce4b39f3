/*
 * Short-lived hit area whose damage scales with ELevel and the saved level of skill 7, tagging
 * each hit with a number from the shared PublicData.jinengNum counter.
 */
using UnityEngine;

public class FireA : MonoBehaviour {
	
	private int damage;
	private int num;
	
	private float lifeTime;
	
	private int id = 7;
	void Start () {
		damage = PublicData.ELevel * 5;
		int j = PlayerPrefs.GetInt("JNLevel" + id);
		float ratio = 1 + 0.1f * j;
		if (ratio > 2) {
			ratio = 2;	
		}
		// The ratio caps at 2, reached at saved level 10; e.g. ELevel 3 and level 4 give 15 * 1.4
		// = 21.
		damage = (int)(ratio * damage);
		PublicData.jinengNum++;
		num = PublicData.jinengNum;
		Invoke("DisableCo", 0.1f);
	}
	
	void DisableCo() {
		collider2D.enabled = false;	
	}
	
	void Update () {
		lifeTime += Time.deltaTime;
		if (lifeTime > 2.1f) {
			Destroy(gameObject);	
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.layer == 8) {
			Vector2 m = new Vector2(damage, num);
			other.gameObject.SendMessage("JinengHurt2", m);
			Vector2 n = new Vector2(1, num);
			other.gameObject.SendMessage("JinengHurtEffect", n);
		}
	}
}
