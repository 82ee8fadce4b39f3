/*
 * Keeps a stationary damage area alive for 2.6 seconds. It closes its collider 0.08 seconds after
 * spawn and reopens it for 0.08 seconds every 0.5 seconds, so overlapping layer 8 objects get
 * JinengHurt2 again on each opening.
 */
using UnityEngine;

public class Jineng16 : MonoBehaviour {
	private int damage;

	private float lifeTime;
	private float hurtCD=0.5f;

	private int num;

	private int id=11;
	
	// Use this for initialization
	void Start () {
		damage=(int)((PublicData.baseQinAtk+1*(PublicData.QLevel-1)+2*(PublicData.WLevel-1))*1.1f);
		int level=PlayerPrefs.GetInt("JNLevel11");
		float m=1+0.1f*level;
		if(m>2)
			m=2;
		damage = (int)(m*damage);

		Invoke("DisableCo",0.08f);

		PublicData.jinengNum+=1;
		num = PublicData.jinengNum;
	}

	void DisableCo(){
		gameObject.collider2D.enabled=false;
	}
	
	// Update is called once per frame
	void Update () {

		lifeTime+=Time.deltaTime;
		if(lifeTime>2.6f)
			Destroy(gameObject);

		if(hurtCD>0){
			hurtCD-=Time.deltaTime;
		}else{
			// Each pulse takes a fresh value from the shared counter, so its hits carry a value
			// different from the previous pulse.
			PublicData.jinengNum+=1;
			num = PublicData.jinengNum;

			gameObject.collider2D.enabled=true;
			Invoke("DisableCo",0.08f);
			hurtCD=0.5f;
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.layer==8){
			Vector2 v=new Vector2(damage,num);
			other.gameObject.SendMessage("JinengHurt2",v);
		}
	}
}
