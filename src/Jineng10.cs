/*
 * Lingering hit area that pulses for 8 seconds: its collider is live for 0.08 seconds at start,
 * again 0.3 seconds later and every 0.5 seconds after, each pulse taking a fresh
 * PublicData.jinengNum number.
 */
using UnityEngine;

public class Jineng10 : MonoBehaviour {
	
	
	private int damage;
	
	private float lifeTime;
	
	private int num;
	
	private float hurtCD = 0.3f;
	
	private int id = 4;
	void Start () {
		// Integer division halves the sum; e.g. baseQinAtk 20 and ELevel 3 give 22 / 2 = 11, and
		// saved level 5 of skill 4 truncates 16.5 to 16.
		damage = (PublicData.baseQinAtk + 1 * (PublicData.ELevel - 1)) / 2;
		int j = PlayerPrefs.GetInt("JNLevel" + id);
		float ratio = 1 + 0.1f * j;
		if (ratio > 2) {
			ratio = 2;	
		}
		damage = (int)(ratio * damage);
		
		Invoke("DisableCo", 0.08f);
		PublicData.jinengNum++;
		num = PublicData.jinengNum;
	}
	
	void DisableCo() {
		collider2D.enabled = false;	
	}
	
	void Update () {
		lifeTime += Time.deltaTime;
		if (lifeTime > 8) {
			Destroy(gameObject);	
		}
		if (hurtCD > 0) {
			hurtCD -= Time.deltaTime;
		} else {
			PublicData.jinengNum++;
			num = PublicData.jinengNum;
			collider2D.enabled = true;
			Invoke("DisableCo", 0.08f);
			hurtCD = 0.5f;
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
