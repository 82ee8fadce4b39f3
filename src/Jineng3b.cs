/*
 * Creates a 2.1-second skill hit whose collider works only for its first 0.1 seconds. Each layer 8
 * object touched then gets JinengHurt and JinengHurtEffect with code 0.
 */
using UnityEngine;

public class Jineng3b : MonoBehaviour {
	private int damage;

	private int num;

	private float lifeTime;
	
	// Use this for initialization
	void Start () {
		// Example: baseQinAtk 10 and QLevel 3 give (10 + 6) × 2 = 32.
		damage=(PublicData.baseQinAtk+3*(PublicData.QLevel-1))*2;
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
			Vector2 v2=new Vector2(0,num);
			other.gameObject.SendMessage("JinengHurtEffect",v2);
		}
	}
}
