/*
 * Moves a skill object up its local y axis while it slows, then stops it with the collider off.
 * While stopped it pulses the collider every 0.25 seconds for half-damage hits. After 1.9 seconds
 * it sends the object back down until it passes y = -1.5 and is destroyed. Layer 8 targets get
 * SendMessage("JinengHurt2") with the damage and a value from the shared PublicData.jinengNum
 * counter.
 */
using UnityEngine;

public class Jineng11 : MonoBehaviour {
	public float baseSpeed;
	private float speed;

	private int damage;

	private Object fxOb;
	private Object fxOb2;

	private bool isBack;
	private bool isForward = true;
	private bool isStop;
	private float hurtCD=0.2f;

	/// <summary>
	/// Hash codes of targets already hit; cleared at each pulse so a target takes one hit per
	/// pulse.
	/// </summary>
	BetterList<int> guaiList=new BetterList<int>();

	private int num;

	private int id=9;


	// Use this for initialization
	void Start () {
		// Example: baseQinAtk 10, WLevel 3 and saved level 4 give 28 × 1.4 = 39.2, truncated to
		// 39.
		damage= PublicData.baseQinAtk+9*(PublicData.WLevel-1);
		int level=PlayerPrefs.GetInt("JNLevel9");
		float m=1+0.1f*level;
		if(m>2)
			m=2;
		damage = (int)(m*damage);
		speed = baseSpeed;

		PublicData.jinengNum+=1;
		num = PublicData.jinengNum;
		
		fxOb = Resources.Load("Fx_WWW2");
		fxOb2 = Resources.Load("Fx_WWW3");
	}

	void DisableCo(){
		gameObject.collider2D.enabled=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isForward){
			transform.Translate(0,Time.deltaTime*speed,0);
			speed-=baseSpeed*Time.deltaTime*1.5f;
			// With baseSpeed 10 the speed loses 15 per second and drops below 1 after about 0.6
			// seconds.
			if(speed<1){
				isStop=true;
				isForward=false;

				Invoke("Back",1.9f);
				DisableCo();
			}
		}else if(isBack){
			transform.Translate(0,Time.deltaTime*speed,0);
			speed-=baseSpeed*Time.deltaTime*6;
			if(transform.position.y<-1.5f){
				Destroy(gameObject);
			}
		}

		if(isStop){
			if(hurtCD>0){
				hurtCD-=Time.deltaTime;
			}else{
				PublicData.jinengNum+=1;
				num = PublicData.jinengNum;

				guaiList.Clear();

				gameObject.collider2D.enabled=true;
				Invoke("DisableCo",0.05f);
				hurtCD=0.25f;
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.layer==8){
			int hash=other.gameObject.GetHashCode();
			if(!guaiList.Contains(hash)){
				if(isStop){
					Instantiate(fxOb2,other.transform.position,Quaternion.identity);
					Vector2 v=new Vector2(damage*0.5f,num);
					other.gameObject.SendMessage("JinengHurt2",v);
				}else{
					Instantiate(fxOb,other.transform.position,Quaternion.identity);
					Vector2 v=new Vector2(damage,num);
					other.gameObject.SendMessage("JinengHurt2",v);
				}
				guaiList.Add(hash);
			}

		}
	}

	void Back(){
		speed=-1;
		isBack=true;
		isStop=false;
		Invoke("EnableCo",0.06f);
	}

	void EnableCo(){
		gameObject.collider2D.enabled=true;
	}

}
