/*
 * A pulsing damage area that destroys itself after 2.6 seconds. Its trigger collider is on for
 * 0.08 seconds at start and again every 0.5 seconds. Each pulse takes a new PublicData.jinengNum
 * value and clears guaiList. As a result, any layer-8 object gets JinengHurt2 with (damage, that
 * number) and an Fx_E2 effect at most once per pulse.
 */
using UnityEngine;

public class Jineng8 : MonoBehaviour {

	// Use this for initialization
	private int damage;
	private Object fxOb;
	private float lifeTime;
	private int id=1;
	private float hurtCD=0.5f;
	private BetterList<int> guaiList=new BetterList<int>();
	private int num;
	
	void Start () {
		damage=(PublicData.baseQinAtk+3*(PublicData.WLevel-1)+(PublicData.baseQinAtk+3*(PublicData.ELevel-1)))/3;
		int jnLevel=PlayerPrefs.GetInt("JNLevel1");
		float jnV=1+0.1f*jnLevel;
		if(jnV>2)
		{
			jnV=2;
		}
		// For example, baseQinAtk 10, WLevel 2 and ELevel 1 give 23/3 = 7 in integer division;
		// JNLevel1 3 then makes 1.3 × 7, cut to 9.
		damage=(int)(jnV*damage);
		fxOb=Resources.Load("Fx_E2");
		Invoke("DisableCo",0.08f);
		PublicData.jinengNum++;
		num=PublicData.jinengNum;
	}
	
	void DisableCo()
	{
		gameObject.collider2D.enabled=false;
	}
	
	// Update is called once per frame
	void Update () {
		lifeTime+=Time.deltaTime;
		if(lifeTime>2.6f)
		{
			Destroy(this.gameObject);
		}
		if(hurtCD>0)
		{
			hurtCD-=Time.deltaTime;
		}
		else{
			PublicData.jinengNum++;
			num=PublicData.jinengNum;
			guaiList.Clear();
			gameObject.collider2D.enabled=true;
			Invoke("DisableCo",0.08f);
			hurtCD=0.5f;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.layer==8)//怪物
		{
			int guaiCode=other.gameObject.GetHashCode();
			if(!guaiList.Contains(guaiCode))
			{
				Instantiate(fxOb,other.transform.position,Quaternion.identity);
				Vector2 fv=new Vector2(damage,num);
				other.gameObject.SendMessage("JinengHurt2",fv);
				guaiList.Add(guaiCode);
			}
		}
	}
}
