/*
 * Runs a short-lived skill hit. The collider opens 0.3 seconds after spawn for 0.1 seconds, and
 * layer 8 objects touching it get JinengHurt and JinengHurtEffect2. The object is destroyed after
 * 3.5 seconds counted only while PublicData.isGameSus is false.
 */
using UnityEngine;

public class Jineng17 : MonoBehaviour {
	private int damage;
	/// <summary>
	/// A value of 1 or 2 spawns a follow-up effect at a fixed height 0.25 seconds after start;
	/// other values spawn none.
	/// </summary>
	public int typ;

	private int num;

	private float lifeTime;

	private int id=10;
	
	// Use this for initialization
	void Start () {
		// Example: baseQinAtk 10 with WLevel and ELevel 1 gives 12 + 4 = 16.
		damage=(int)((PublicData.baseQinAtk+(PublicData.WLevel-1)*3)*1.2f+(PublicData.baseQinAtk+(PublicData.ELevel-1)*3)*0.4f);
		int level=PlayerPrefs.GetInt("JNLevel10");
		float m=1+0.1f*level;
		if(m>2)
			m=2;
		damage = (int)(m*damage);

		PublicData.jinengNum+=1;
		num = PublicData.jinengNum;

		Invoke("EnableCo",0.3f);
		if(typ==1){
			Invoke("WEE2",0.25f);
		}else if(typ==2){
			Invoke("WEE3",0.25f);
		}
	}

	void WEE2(){
		Instantiate(Resources.Load("Fx_WWE2"),new Vector3(transform.position.x,2.96f,0),Quaternion.identity);
	}

	void WEE3(){
		Instantiate(Resources.Load("Fx_WWE3"),new Vector3(transform.position.x,4.6f,0),Quaternion.identity);
	}

	void EnableCo(){
		gameObject.collider2D.enabled=true;
		Invoke("DisableCo",0.1f);
	}

	void DisableCo(){
		gameObject.collider2D.enabled=false;
	}

	// Update is called once per frame
	void Update () {

		if(!PublicData.isGameSus){
			lifeTime+=Time.deltaTime;
			if(lifeTime>3.5f)
				Destroy(gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.layer==8){
			Vector2 v=new Vector2(damage,num);
			other.gameObject.SendMessage("JinengHurt",v);
			
			Vector3 v2=new Vector3(num,1,17);
			other.gameObject.SendMessage("JinengHurtEffect2",v2);
		}
	}
}
