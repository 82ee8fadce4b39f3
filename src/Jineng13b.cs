/*
 * Moves a skill projectile up its local y axis while shrinking its scale and speed. It hits every
 * layer 8 object it touches through JinengHurt and JinengHurtEffect, and layer 16 turns the
 * collider off and destroys it a second later.
 */
using UnityEngine;

public class Jineng13b : MonoBehaviour {
	public float baseSpeed;
	private float speed;
		
	private int damage;
	
	private float baseScale;
	private float curScale;
	private float scaleRate;
	
	private float lifeTime;
	
	private int num;

	private int id=6;

	
	// Use this for initialization
	void Start () {
		// Example: baseQinAtk 10, QLevel 2 and WLevel 3 give 14; saved level 3 makes it 18.2,
		// truncated to 18.
		damage= PublicData.baseQinAtk+2*(PublicData.QLevel-1)+(PublicData.WLevel-1);
		int level=PlayerPrefs.GetInt("JNLevel6");
		float m=1+0.1f*level;
		if(m>2)
			m=2;
		damage = (int)(m*damage);

		baseScale=transform.localScale.x;
		speed = baseSpeed;
		curScale=baseScale;
		scaleRate=PublicData.SceneScaleRate;

		PublicData.jinengNum+=1;
		num = PublicData.jinengNum;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(0,Time.deltaTime*speed,0);

		// Scale and speed both reach zero after 1 / (20 × scaleRate) seconds, e.g. 0.5 seconds for
		// scaleRate 0.1.
		curScale-=baseScale*Time.deltaTime*scaleRate*20;
		transform.localScale=new Vector3(curScale,curScale,1);
		speed-=baseSpeed*Time.deltaTime*scaleRate*20;
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.layer==8){
			Vector2 v=new Vector2(damage,num);
			other.gameObject.SendMessage("JinengHurt",v);

			Vector2 v2=new Vector2(0,num);
			other.gameObject.SendMessage("JinengHurtEffect",v2);
		}else if(other.gameObject.layer==16){
			gameObject.collider2D.enabled=false;
			Invoke("Die",1f);
		}
	}
	
	void Die(){
		Destroy(gameObject);
	}
}
