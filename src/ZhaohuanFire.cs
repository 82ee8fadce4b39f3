/*
 * Takes a new PublicData.jinengNum value and spawns zhaohuan_fire one unit above itself after 0.3
 * seconds. It also sends each layer-8 object it touches JinengHurtEffect with (2, number).
 */
using UnityEngine;

public class ZhaohuanFire : MonoBehaviour {
	private int num;
	private Object fireGuai;
	private float lifeTime;
	// Use this for initialization
	void Start () {
		fireGuai=Resources.Load("zhaohuan_fire");
		PublicData.jinengNum++;
		num=PublicData.jinengNum;
		Invoke("AddGuai",0.3f);
	}
	
	void AddGuai()
	{
		Instantiate(fireGuai,this.transform.position+new Vector3(0,1f,0),Quaternion.identity);
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.layer==8)//怪物
		{
			Vector2 fv=new Vector2(2,num);
			other.gameObject.SendMessage("JinengHurtEffect",fv);
		}
	}
}
