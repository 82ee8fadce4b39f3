/*
 * Flies along negative local y; on touching a layer-11 object it spawns the hit effect chosen by
 * typ, sends Hurt with level-scaled damage and destroys itself.
 */
using UnityEngine;

public class GuaiBullet : MonoBehaviour {
	public float baseSpeed;
	float speed;
	
	public int baseDamage;
	public int levelDamage;
	int damage;

	public int typ=0;
	Object fxOb;
	
	// Use this for initialization
	void Start ()
	{
		speed=-1*baseSpeed;

		// At curLevel 101: 20+(1*100)/50=22, so damage=baseDamage+22*levelDamage.
		damage=baseDamage+((PublicData.curLevel-1)/5+((PublicData.curLevel-1)/120+1)*(PublicData.curLevel-1)/50)*levelDamage;

		switch(typ)
		{
		case 0:
			fxOb=Resources.Load("Fx_guai3b");
			break;
		case 1:
			fxOb=Resources.Load("Fx_guai4b");
			break;
		case 2:
			fxOb=Resources.Load("Fx_boss1b");
			break;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Translate(0,Time.deltaTime*speed,0);
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.layer==11)
		{
			Instantiate(fxOb,transform.position+new Vector3(0,-0.8f,0),Quaternion.identity);
			other.gameObject.SendMessage("Hurt",damage);
			Destroy(this.gameObject);
		}
	}
}
