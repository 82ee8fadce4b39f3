/*
 * Moves along its local y axis at speed, and num is fixed at Start. Every layer-8 object it
 * touches gets JinengHurt with (damage, num) and JinengHurtEffect with (9, num). Touching layer 16
 * turns its collider off and destroys it a second later.
 */
using UnityEngine;

public class Jineng9 : MonoBehaviour {
	public float speed;
	private int damage;
	private int num;
	private int id=8;
	// Use this for initialization
	void Start () {
		damage=(int)((PublicData.baseQinAtk+3*(PublicData.QLevel-1))*1.5f);
		int jnLevel=PlayerPrefs.GetInt("JNLevel"+id);
		float jnV=1+0.1f*jnLevel;
		if(jnV>2)
		{
			jnV=2;
		}
		// For example, baseQinAtk 10 and QLevel 3 give 16 × 1.5 = 24; JNLevel8 2 makes 28.8, cut
		// to 28.
		damage=(int)(jnV*damage);
		PublicData.jinengNum++;
		num=PublicData.jinengNum;
	}
	
	void Update()
	{
		transform.Translate(0,Time.deltaTime*speed,0);
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.layer==8)//怪物
		{
			Vector2 fv=new Vector2(damage,num);
			other.gameObject.SendMessage("JinengHurt",fv);
			Vector2 fv2=new Vector2(9,num);
			other.gameObject.SendMessage("JinengHurtEffect",fv2);
		}
		else if(other.gameObject.layer==16)
		{
			gameObject.collider2D.enabled=false;
			Invoke("Die",1);
		}
	}
	
	void Die()
	{
		Destroy(this.gameObject);
	}
}
