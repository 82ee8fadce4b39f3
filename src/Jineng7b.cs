/*
 * Creates a 2.1-second skill hit whose collider works only for the first 0.1 seconds. It sends
 * JinengHurt and JinengHurtEffect with code 3 to the layer 8 objects it touches.
 */
using UnityEngine;

public class Jineng7b : MonoBehaviour {
	private int damage;
	
	private int num;
	
	private float lifeTime;

	private int id=3;
	
	// Use this for initialization
	void Start () {
		// Example: baseQinAtk 10, QLevel 2 and WLevel 2 give 26; saved level 5 makes it 26 × 1.5 =
		// 39.
		damage=PublicData.baseQinAtk+3*(PublicData.QLevel-1)+(PublicData.baseQinAtk+3*(PublicData.WLevel-1));
		int level=PlayerPrefs.GetInt("JNLevel3");
		float m=1+0.1f*level;
		if(m>2)
			m=2;
		damage = (int)(m*damage);

		PublicData.jinengNum+=1;
		num = PublicData.jinengNum;
		Invoke("DisableCo",0.1f);
	}
	
	void DisableCo(){
		gameObject.collider2D.enabled=false;
	}

	// Update is called once per frame
	void Update () {
		lifeTime+=Time.deltaTime;
		if(lifeTime>2.1f)
			Destroy(gameObject);
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.layer==8){
			Vector2 v=new Vector2(damage,num);
			other.gameObject.SendMessage("JinengHurt",v);

			Vector2 v2=new Vector2(3,num);
			other.gameObject.SendMessage("JinengHurtEffect",v2);
		}
	}
}
