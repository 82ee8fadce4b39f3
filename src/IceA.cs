/*
 * Short-lived hit area sending its damage with a number from PublicData.jinengNum to layer-8
 * colliders entered in its first 0.1 seconds; destroyed after 1.5 seconds.
 */
using UnityEngine;

public class IceA : MonoBehaviour {
	
	private int damage;
	private int num;
	
	private float lifeTime;
	
	private int id = 12;
	
	void Start () {
		// E.g. QLevel 2 and ELevel 3 give 10, and saved level 3 of skill 12 makes it 13.
		damage = (PublicData.QLevel + PublicData.ELevel) * 2;	
		int j = PlayerPrefs.GetInt("JNLevel" + id);
		float ratio = 1 + 0.1f * j;
		if (ratio > 2) {
			ratio = 2;	
		}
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
		if (lifeTime > 1.5f) {
			Destroy(gameObject);	
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.layer == 8) {
			Vector2 m = new Vector2(damage, num);
			other.gameObject.SendMessage("JinengHurt2", m);
		}
	}
}
