/*
 * Takes a new PublicData.jinengNum value and spawns zhaohuan_ice 0.6 units above itself after 0.3
 * seconds. It also sends each layer-8 object it touches JinengHurtEffect with (2, number).
 */
using UnityEngine;

public class ZhaohuanIce : MonoBehaviour {
	
	private int num;
	private Object iceGuai;
	private float lifeTime;
	// Use this for initialization
	void Start () {
		iceGuai=Resources.Load("zhaohuan_ice");
		PublicData.jinengNum++;
		num=PublicData.jinengNum;
		Invoke("AddGuai",0.3f);
	}
	
	void AddGuai()
	{
		Instantiate(iceGuai,this.transform.position+new Vector3(0,0.6f,0),Quaternion.identity);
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
