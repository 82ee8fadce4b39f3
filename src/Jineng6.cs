/*
 * Moves a skill projectile up its local y axis, growing it during its first half second while its
 * speed decays. It sends JinengHurt and JinengHurtEffect2 to each layer 8 object it touches, and
 * layer 16 turns off the collider and destroys it a second later.
 */
using UnityEngine;

public class Jineng6 : MonoBehaviour {
	public float baseSpeed;
	private float speed;
	
	private int damage;

	private float baseScale;
	private float curScale;
	private float scaleRate;

	private float lifeTime;

	private int num;

	private int id=2;
	
	// Use this for initialization
	void Start () {
		damage=PublicData.baseQinAtk+3*(PublicData.QLevel-1)+3*(PublicData.ELevel-1);
		int level=PlayerPrefs.GetInt("JNLevel2");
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

		lifeTime+=Time.deltaTime;
		// Growth of 4 × baseScale per second for 0.5 seconds ends near three times the starting
		// scale; after that the scale is left alone.
		if(lifeTime<0.5f){
			curScale+=baseScale*Time.deltaTime*4;
			transform.localScale=new Vector3(curScale,curScale,1);
		}
		speed-=baseSpeed*Time.deltaTime*scaleRate*20;
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.layer==8){
			Vector2 v=new Vector2(damage,num);
			other.gameObject.SendMessage("JinengHurt",v);

			Vector3 v2=new Vector3(num,0,1);
			other.gameObject.SendMessage("JinengHurtEffect2",v2);
		}else if(other.gameObject.layer==16){
			gameObject.collider2D.enabled=false;
			Invoke("Die",1f);
		}
	}
	
	void Die(){
		Destroy(gameObject);
	}
}
