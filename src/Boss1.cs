/*
 * Drives one boss from spawn to death. Start scales damage, health and experience by
 * PublicData.curLevel and schedules the first skill. Update counts down status timers and walks
 * the sprite downward while growing it, and trigger contact switches it to timed attacks. A chain
 * of Invoke calls runs a roar that spawns effects and then repeated projectile shots, each one
 * scheduling the next seven seconds after it ends. Other objects reach it by SendMessage through
 * Hurt, Hurt2, the Jineng variants and HurtEffect, which share health, status flags and animator
 * state; Die runs once, drops loot and removes the object after a delay.
 */
using UnityEngine;
public class Boss1 : MonoBehaviour {
	public int baseExp;
	public int levelExp;
	private int exp;
	private int armorTyp;


	public float baseSpeed;
	private float speed;

	public int baseHealth;
	public int levelHealth;
	private int iniHealth;
	private int health;

	public float attackInterval;

	private float scaleRate;
	
	public int baseDamage;
	public int levelDamage;
	private int damage;

	private float hurtCD=-1;
	private bool isHurt;
	private SpriteRenderer spR;
	private Animator anim;
		
	private bool isAttack;
	private float attackCD;
	private bool isWalk=true;
	
	private float baseScale;
	private float curScale;

	[SerializeField] private GameObject BloodBar;

	private GameObject qin;
	private bool isBing;
	private bool isHuo;
	private bool isYun;
	private float bingCD;
	private float huoCD;
	private float yunCD;
	private float huoHurtCD;
	[SerializeField] private GameObject bingFx;
	[SerializeField] private GameObject huoFx;
	[SerializeField] private GameObject yunFx;
	/// <summary>
	/// Multiplier on walking speed: 1 normally, lowered while isBing is active and set back to 1
	/// when bingCD runs out.
	/// </summary>
	private float speedRate=1;
	/// <summary>
	/// Health removed per isHuo tick, set in Start from PublicData.ELevel.
	/// </summary>
	private int huoDamage=1;
	private int curJinengNum=-1;


	void Start () {
		spR=GetComponent<SpriteRenderer>();
		anim=GetComponent<Animator>();
		baseScale=transform.localScale.x;
		curScale=baseScale;
		scaleRate=PublicData.SceneScaleRate;
		// Levels count in integer steps. For curLevel 51, 50/5=10 and (50/120+1)*50/50=1, so
		// damage is baseDamage+11*levelDamage. Levels 1 to 5 keep the base value.
		damage=baseDamage+((PublicData.curLevel-1)/5+((PublicData.curLevel-1)/120+1)*(PublicData.curLevel-1)/50)*levelDamage;
		iniHealth=baseHealth+((PublicData.curLevel-1)/5+((PublicData.curLevel-1)/120+1)*(PublicData.curLevel-1)/50)*levelHealth;
		// health starts equal to iniHealth, which later divides it to give the fraction passed to
		// SetBlood.
		health=iniHealth;

		speed=baseSpeed;

		enhanceA=Resources.Load("Fx_enhanceboss1a");
		enhanceB=Resources.Load("Fx_enhanceboss1b");
		enhanceC=Resources.Load("Fx_enhanceboss1c");

		bullet=Resources.Load("Fx_boss1a");
		// Starts the skill cycle. Skill1 runs after 15 seconds, and each skill end schedules
		// Skill2 again.
		Invoke("Skill1",15f);

		deaths=Resources.Load("Boss1_deaths");
		golds=Resources.Load("golds_L");
		// The division happens before the multiply, so curLevel 51 gives baseExp+10*levelExp.
		exp=baseExp+(PublicData.curLevel-1)/5*levelExp;
		// Equals (ELevel+2)/3 in integers: ELevel 1 gives 1, and ELevel 4 gives 2.
		huoDamage=(3+(PublicData.ELevel-1))/3;
	}
					
	void Update () {
		// Nothing here runs after Die, so timers and movement stop during the death animation.
		if(!isDie){
			#region 效果控制
			if(isBing){
				if(bingCD>0){
					bingCD-=Time.deltaTime;
				}else{
					speedRate=1;
					bingFx.SetActive(false);
					spR.color=Color.white;
					isBing=false;
				}
			}
			// huoHurtCD starts at 1 and huoCD at 2.1, so a burn that is not refreshed deals
			// huoDamage twice, near one and two seconds, before it ends.
			if(isHuo){
				if(huoCD>0){
					huoCD-=Time.deltaTime;
					if(huoHurtCD>0){
						huoHurtCD-=Time.deltaTime;
					}else{
						Hurt2(huoDamage);
						huoHurtCD=1;
					}
				}else{
					huoFx.SetActive(false);
					isHuo=false;
				}
			}
			if(isYun){
				if(yunCD>0){
					yunCD-=Time.deltaTime;
				}else{
					// On recovery the animation matches whichever mode was current before the
					// stun.
					yunFx.SetActive(false);
					if(isWalk){
						anim.Play("walk");
					}else{
						anim.Play("attack");
					}
					isYun=false;
				}
			}
			#endregion
			// Walking moves along negative local y. Scale and speed both grow linearly as the boss
			// moves down.
			if(isWalk&&!isYun){
				transform.Translate(0,-1*Time.deltaTime*speed*speedRate,0);
				// Lower ground positions draw on top: groundT at y=1 gives order 1+50=51.
				spR.sortingOrder=1+(int)((-1*groundT.position.y+6)*10);
				// The factor is 1+(5.6-y)/6. At y=5.6 the boss is at baseScale, and at y=-0.4 it
				// is twice as large and twice as fast.
				curScale=baseScale+baseScale*(-1*transform.position.y+5.6f)/6;
				speed=baseSpeed+baseSpeed*(-1*transform.position.y+5.6f)/6;
				transform.localScale=new Vector3(curScale,curScale,1);
			}
			if(isAttack&&!isYun){
				if(attackCD>0){
					attackCD-=Time.deltaTime;
				}else{
					// Attack resets attackCD, so hits repeat every attackInterval while the target
					// lives.
					Attack();
				}
				// A destroyed target compares equal to null in Unity, which sends the boss back to
				// walking.
				if(qin==null){
					isAttack=false;
					isWalk=true;
					anim.Play("walk");
				}
			}
		}

	}

	void OnTriggerEnter2D (Collider2D other) {
		// Only a walking boss takes a new target, and its first hit waits PublicData.beforeAttack
		// seconds.
		if(other.gameObject.layer==11&&isWalk){
			isWalk=false;
			isAttack=true;
			attackCD=PublicData.beforeAttack;
			anim.Play("idle");
			qin=other.gameObject;
		}
	}

	[SerializeField] private Transform groundT;

	private bool isSkill;
	private Object enhanceA;
	private Object enhanceB;
	private Object enhanceC;
	private GameObject enhanceBGo;
	private Object bullet;
	/// <summary>
	/// Pauses walking and roars 1.5 seconds later. Skill1Effect2 follows 0.3 seconds after the
	/// roar, and Skill1End follows 1.8 seconds after it.
	/// </summary>
	void Skill1 () {
		isSkill=true;
		isWalk=false;
		anim.Play("idle");
		Invoke("Skill1Effect1",1.5f);
	}
	
	void Skill1Effect1 () {
		roars.Play();
		anim.Play("roar");
		Invoke("Skill1Effect2",0.3f);
		Invoke("Skill1End",1.8f);
	}

	void Skill1Effect2 () {
		Instantiate(enhanceA,transform.position+new Vector3(0,-0.7f,0),Quaternion.identity);
		// This instance sits at a fixed world point and is kept so Die2 can destroy it along with
		// the boss.
		enhanceBGo=(GameObject)Instantiate(enhanceB,new Vector3(0,5f,0),Quaternion.identity);
	}

	void Skill1End () {
		isSkill=false;
		if(!isAttack){
			isWalk=true;
			anim.Play("walk");
		}
		// Skill1 runs once per boss; from here the cycle repeats only Skill2.
		Invoke("Skill2",7f);
	}

	void Skill2 () {
		// If the boss is attacking, or groundT is at or below y=-0.5, nothing is scheduled and the
		// skill cycle stops for good.
		if(!isAttack){
			if(groundT.position.y>-0.5f){
				isSkill=true;
				isWalk=false;
				anim.Play("idle");
				Invoke("Skill2Effect1",1.5f);
			}
		}
	}

	void Skill2Effect1 () {
		anim.Play("attack");
		Invoke("Skill2Effect2",0.4f);
		Invoke("Skill2End",1.9f);
	}
	
	void Skill2Effect2 () {
		// Fired 0.4 seconds into the attack animation, just below the boss.
		Instantiate(bullet,transform.position+new Vector3(0,-0.1f,0),Quaternion.identity);
	}

	void Skill2End () {
		isSkill=false;
		isWalk=true;
		anim.Play("walk");
		Invoke("Skill2",7f);
	}
	void Attack () {
		anim.Play("attack");
		attackCD=attackInterval;
		// Damage lands 0.4 seconds later and checks qin again, so a target destroyed in between
		// takes no hit.
		Invoke("Damage",0.4f);
	}

	[SerializeField] private AudioSource attacks;
	void Damage () {
		if(qin!=null){
			attacks.Play();
			qin.SendMessage("Hurt",damage);
		}
	}
	
	[SerializeField] private AudioSource roars;
	/// <summary>
	/// Only h.x is used, as the damage amount. A floating label shows it, and the bar gets
	/// health/iniHealth: 300 of 1000 gives 0.3.
	/// </summary>
	void Hurt (Vector2 h) {
		int dam=(int)h.x;
		GameObject gg=(GameObject)Instantiate(Resources.Load("hurtLabelNormal"),transform.position+new Vector3(0,0,-1),Quaternion.identity);
		gg.SendMessage("SetNum",dam);
		health-=dam;
		float bloodRate=(float)health/iniHealth;
		BloodBar.SendMessage("SetBlood",bloodRate);
		if(health<1){
			Die();
		}
	}
	void JinengHurt (Vector2 j) {
		// j.y identifies the hit source. An id already in jinengList is ignored, so each source
		// damages this boss at most once.
		if(!jinengList.Contains((int)j.y)){
			GameObject gg=(GameObject)Instantiate(Resources.Load("hurtLabelNormal"),transform.position+new Vector3(0,0,-1),Quaternion.identity);
			gg.SendMessage("SetNum",(int)j.x);
			health-=(int)j.x;
			float bloodRate=(float)health/iniHealth;
			BloodBar.SendMessage("SetBlood",bloodRate);
			if(health<1){
				Die();
			}
			jinengList.Add((int)j.y);
		}
	}
	void JinengHurt2 (Vector2 j) {
		if(!jinengList.Contains((int)j.y)){
			GameObject gg=(GameObject)Instantiate(Resources.Load("hurtLabelNormal"),transform.position+new Vector3(0,0,-1),Quaternion.identity);
			gg.SendMessage("SetNum",(int)j.x);
			health-=(int)j.x;
			float bloodRate=(float)health/iniHealth;
			BloodBar.SendMessage("SetBlood",bloodRate);
			if(health<1){
				Die();
			}
			jinengList.Add((int)j.y);
		}
	}
	void EnhanceEffect (int t) {
	}
	private bool isJineng;
	void ResetJineng () {
		isJineng=false;
	}
	/// <summary>
	/// Burn ticks arrive here as a plain int amount.
	/// </summary>
	void Hurt2 (int d) {
		GameObject gg=(GameObject)Instantiate(Resources.Load("hurtLabelNormal"),transform.position+new Vector3(0,0,-1),Quaternion.identity);
		gg.SendMessage("SetNum",d);
		health-=d;
		float bloodRate=(float)health/iniHealth;
		BloodBar.SendMessage("SetBlood",bloodRate);
		if(health<1){
			Die();
		}
	}

	private bool isHeal;
	private bool isArmmor;
	private bool isSpeedUp;
	private bool isRage;
	private bool isShield;

	/// <summary>
	/// Applies one status by type code. Re-applying a running freeze or burn only refreshes its
	/// timer; speedRate and huoHurtCD stay as they were.
	/// </summary>
	void HurtEffect (int typ) {
		switch(typ){
		case 0:
			bingCD=4f;
			if(isBing==false){
				spR.color=new Color (0.4862745f,0.6392157f,1,1);
				bingFx.SetActive(true);
				// At QLevel 1 this is 1-0.25*0.1=0.975. The 0.6 floor is reached only from QLevel
				// 301.
				speedRate=1-0.25f*(0.1f+0.005f*(PublicData.QLevel-1));
				if(speedRate<0.6f){
					speedRate=0.6f;
				}
				isBing=true;
			}
			break;
		case 1:
			huoCD=2.1f;
			if(isHuo==false){
				huoFx.SetActive(true);
				huoHurtCD=1f;
				isHuo=true;
			}
			break;
		case 2:
			// Moves the boss up by 0.2*(0.1+WLevel*levelWEffect), capped at 0.4. Unless a skill is
			// running, it also cancels attacking and resumes walking.
			float juli=0.2f*(0.1f+PublicData.WLevel*PublicData.levelWEffect);
			if(juli>0.4f){
				juli=0.4f;
			}
			transform.Translate(0,juli,0);
			curScale-=baseScale*(juli/speed)*scaleRate;
			spR.sortingOrder=1+(int)((-1*groundT.position.y+6)*10);
			if(!isSkill){
				isWalk=true;
				isAttack=false;
				anim.Play("walk");
			}
			break;
		case 3:
			// With QLevel and ELevel both 1 this lasts 0.25 seconds; the cap is 1.25.
			yunCD=0.25f*(1f+(PublicData.QLevel+PublicData.ELevel-2)*PublicData.yunEffect);
			if(yunCD>1.25f){
				yunCD=1.25f;
			}
			if(isYun==false){
				anim.Play("idle");
				yunFx.SetActive(true);
				isYun=true;
			}
			break;
		// A stronger freeze: 7 seconds and speedRate 0.95 at QLevel 1, floored at 0.4 from QLevel
		// 221.
		case 9:
			bingCD=7f;
			if(isBing==false){
				spR.color=new Color (0.4862745f,0.6392157f,1,1);
				bingFx.SetActive(true);
				speedRate=1-0.5f*(0.1f+0.005f*(PublicData.QLevel-1));
				if(speedRate<0.4f){
					speedRate=0.4f;
				}
				isBing=true;
			}
			break;
		case 17:
			// A longer stun: 0.3 seconds at the base levels, capped at 1.5.
			yunCD=0.3f*(1f+(PublicData.QLevel+PublicData.ELevel-2)*PublicData.yunEffect);
			if(yunCD>1.5f){
				yunCD=1.5f;
			}
			if(isYun==false){
				anim.Play("idle");
				yunFx.SetActive(true);
				isYun=true;
			}
			break;
		}
	}

	private BetterList<int> jinengList=new BetterList<int>();
	/// <summary>
	/// j.x is a type code as in HurtEffect and j.y a source id. jinengEffectList lets each id apply
	/// a status only once.
	/// </summary>
	void JinengHurtEffect (Vector2 j) {
		if(!jinengEffectList.Contains((int)j.y)){
			switch((int)j.x){
			case 0:
				bingCD=4f;
				if(isBing==false){
					spR.color=new Color (0.4862745f,0.6392157f,1,1);
					bingFx.SetActive(true);
					speedRate=1-0.25f*(0.1f+0.005f*(PublicData.QLevel-1));
					if(speedRate<0.6f){
						speedRate=0.6f;
					}
					isBing=true;
				}
				break;
			case 1:
				huoCD=2.1f;
				if(isHuo==false){
					huoFx.SetActive(true);
					huoHurtCD=1f;
					isHuo=true;
				}
				break;
			case 2:
				float juli=0.2f*(0.1f+PublicData.WLevel*PublicData.levelWEffect);
				if(juli>0.4f){
					juli=0.4f;
				}
				transform.Translate(0,juli,0);
				curScale-=baseScale*(juli/speed)*scaleRate;
				spR.sortingOrder=1+(int)((-1*groundT.position.y+6)*10);
				if(!isSkill){
					isWalk=true;
					isAttack=false;
					anim.Play("walk");
				}
				break;
			case 3:
				yunCD=0.25f*(1f+(PublicData.QLevel+PublicData.ELevel-2)*PublicData.yunEffect);
				if(yunCD>1.25f){
					yunCD=1.25f;
				}
				if(isYun==false){
					anim.Play("idle");
					yunFx.SetActive(true);
					isYun=true;
				}
				break;
			case 9:
				bingCD=7f;
				if(isBing==false){
					spR.color=new Color (0.4862745f,0.6392157f,1,1);
					bingFx.SetActive(true);
					speedRate=1-0.5f*(0.1f+0.005f*(PublicData.QLevel-1));
					if(speedRate<0.4f){
						speedRate=0.4f;
					}
					isBing=true;
				}
				break;
			case 17:
				yunCD=0.3f*(1f+(PublicData.QLevel+PublicData.ELevel-2)*PublicData.yunEffect);
				if(yunCD>1.5f){
					yunCD=1.5f;
				}
				if(isYun==false){
					anim.Play("idle");
					yunFx.SetActive(true);
					isYun=true;
				}
				break;
			}
			jinengEffectList.Add((int)j.y);
		}
	}
	
	private BetterList<int> jinengEffectList=new BetterList<int>();
	/// <summary>
	/// j.x is the source id, and j.y and j.z are two type codes passed to HurtEffect. The id shares
	/// jinengEffectList with JinengHurtEffect.
	/// </summary>
	void JinengHurtEffect2 (Vector3 j) {
		if(!jinengEffectList.Contains((int)j.x)){
			HurtEffect((int)j.y);
			HurtEffect((int)j.z);
			jinengEffectList.Add((int)j.x);
		}
	}
	
	/// <summary>
	/// Works like JinengHurtEffect2, with a third type code in j.w.
	/// </summary>
	void JinengHurtEffect3 (Vector4 j) {
		if(!jinengEffectList.Contains((int)j.x)){
			HurtEffect((int)j.y);
			HurtEffect((int)j.z);
			HurtEffect((int)j.w);
			jinengEffectList.Add((int)j.x);
		}
	}
	void CancelEffect (int t) {

	}


	private bool isDie;
	private Object deaths;
	[SerializeField] private AudioSource deadVoice;
	private Object golds;
	void Die () {
		// isDie makes repeated calls do nothing, since several damage methods can push health
		// below 1 again.
		if(!isDie){
			isDie=true;
			isAttack=false;
			// The first camera projects the boss position to the screen, then a 50-unit ray from
			// the third camera through that point looks for layer 14. Gold and crystals spawn only
			// at such a hit point.
			Vector3 screenPos=Camera.allCameras[0].WorldToScreenPoint(transform.position);
			Vector3 hitPoint;
			Ray ray = Camera.allCameras[2].ScreenPointToRay(screenPos);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit,50)){ //射线检测，50是长度 
				if(hit.collider.gameObject.layer==14){
					hitPoint=hit.point;
					Instantiate(golds,hitPoint,Quaternion.identity);
					AddCry(hitPoint);
				}
			} 
			anim.Play("die");
			// Die2 runs 0.3 seconds later, so the die animation starts before the object and its
			// enhanceB instance are destroyed.
			Invoke("Die2",0.3f);
			CancelInvoke("Damage");
			Instantiate(deaths,transform.position,Quaternion.identity);
			PublicData.AddCurGuaiCount(7);
			PublicData.AddExp(exp);
		}
	}
	void Die2 () {
		Instantiate(enhanceC,transform.position+new Vector3(0,-0.7f,0),Quaternion.identity);
		Destroy(enhanceBGo);
		Destroy(gameObject);
	}
	void AddCry (Vector3 po) {
		// a is 0 to 99. Above 75 (24%) drops an L3 and an L1 prefab, 51 to 75 (25%) an L2 and an
		// L1, 31 to 50 (20%) three L1, and the rest (31%) two L1.
		int a=Random.Range(0,100);
		if(a>75){
			Instantiate(Resources.Load("C"+Random.Range(1,4)+"L3"),po,Quaternion.identity);
			// Each index expression yields 1 to 3, since the int overload of Random.Range excludes
			// its upper bound.
			Instantiate(Resources.Load("C"+(Random.Range(5,8)-4)+"L1"),po,Quaternion.identity);
		}else if(a>50){
			Instantiate(Resources.Load("C"+Random.Range(1,4)+"L2"),po,Quaternion.identity);
			Instantiate(Resources.Load("C"+(Random.Range(5,8)-4)+"L1"),po,Quaternion.identity);
		}else if(a>30){
			Instantiate(Resources.Load("C"+Random.Range(1,4)+"L1"),po,Quaternion.identity);
			Instantiate(Resources.Load("C"+(Random.Range(5,8)-4)+"L1"),po,Quaternion.identity);
			Instantiate(Resources.Load("C"+(Random.Range(8,11)-7)+"L1"),po,Quaternion.identity);
		}else{
			Instantiate(Resources.Load("C"+Random.Range(1,4)+"L1"),po,Quaternion.identity);
			Instantiate(Resources.Load("C"+(Random.Range(5,8)-4)+"L1"),po,Quaternion.identity);
		}
	}

}
