/*
 * Drives one enemy that walks downward, growing in scale and speed as its y falls, until its
 * trigger touches a layer-11 object, which it then strikes every attackInterval seconds while that
 * object exists. Start scales its stats with PublicData.curLevel and schedules a one-off skill
 * sequence, chained through Invoke calls, 12 seconds later. Damage messages lower health, refresh
 * BloodBar and call Die. Effect messages set timed slow, burn, stun or knockback states that
 * Update counts down. Die pays rewards once and destroys the object 0.3 seconds later.
 */
using UnityEngine;

public class Guai6 : MonoBehaviour {
	public int baseExp;
	public int levelExp;
	int exp;

	int armorTyp;

	public float baseSpeed;
	float speed;

	public int baseHealth;
	public int levelHealth;
	int iniHealth;
	float health;

	public float attackInterval;
	float scaleRate;

	public int baseDamage;
	public int levelDamage;
	int damage;

	bool isWalk = true;
	bool isHurt;
	Animator anim;

	bool isAttack;
	float attackCD;

	float baseScale;
	float curScale;

	[SerializeField]
	GameObject BloodBar;

	SpriteRenderer spR;
	GameObject qin;

	//炫目技能用
	bool isBing;
	bool isHuo;
	bool isYun;

	float bingCD;
	float huoCD;
	float yunCD;
	float huoHurtCD;

	/// <summary>
	/// Multiplier on walking speed; bing lowers it and Update sets it back to 1 when bingCD runs
	/// out.
	/// </summary>
	float speedRate=1f;

	[SerializeField]
	GameObject bingFx;

	[SerializeField]
	GameObject huoFx;

	[SerializeField]
	GameObject yunFx;
	
	[SerializeField]
	Transform groundT;

	Object deaths;
	bool isDie;

	bool isJineng;

	Object enhanceA;
	Object enhanceB;
	Object enhanceC;
	GameObject enhanceBGo;

	int huoDamage=1;

	Object golds;

	bool isSkill;
	Object skills;
	int curJinengNum=-1;

	/// <summary>
	/// Ids (the y of a JinengHurt vector) of skill hits already taken, so one id damages only once;
	/// the shown code never clears it.
	/// </summary>
	BetterList<int> jinengList=new BetterList<int>();
	/// <summary>
	/// Ids already used by the JinengHurtEffect messages, so each id applies its effects once.
	/// </summary>
	BetterList<int> jinengEffectList=new BetterList<int>();

	float hurtCD=-1f;
	float healCD=1f;
	
	// Use this for initialization
	void Start ()
	{
		spR=GetComponent<SpriteRenderer>();
		anim=GetComponent<Animator>();
		baseScale=this.transform.localScale.x;
		curScale=baseScale;
		scaleRate=PublicData.SceneScaleRate;

		// Exp rises by levelExp every 5 levels: at curLevel 11, 10/5=2 gives baseExp+2*levelExp.
		exp=baseExp+((PublicData.curLevel-1)/5)*levelExp;

		// Integer division makes the multiplier step: at curLevel 101, 100/5=20, 100/120+1=1 and
		// 100/50=2, so damage=baseDamage+22*levelDamage; health uses the same multiplier.
		damage=baseDamage+((PublicData.curLevel-1)/5+((PublicData.curLevel-1)/120+1)*((PublicData.curLevel-1)/50))*levelDamage;
		iniHealth=baseHealth+((PublicData.curLevel-1)/5+((PublicData.curLevel-1)/120+1)*((PublicData.curLevel-1)/50))*levelHealth;

		health=iniHealth;
		speed=baseSpeed;

		enhanceA=Resources.Load("Fx_enhance6a");
		enhanceB=Resources.Load("Fx_enhance6b");
		enhanceC=Resources.Load("Fx_enhance6c");
		skills=Resources.Load("Guai_skills");

		Invoke("Skill",12f);

		deaths=Resources.Load("Guai6_deaths");
		golds=Resources.Load("golds_L");

		// Integer division: ELevel 1 gives 3/2=1 burn damage per tick, ELevel 4 gives 6/2=3.
		huoDamage=(3+(PublicData.ELevel-1))/2;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Regeneration and all timers freeze after death or while the tutorial shows.
		if(!isDie && !PublicData.isShowingTutorial)
		{
			if(health<iniHealth)
			{
				// Regenerates 1% of iniHealth per second; the last step may carry health slightly
				// past iniHealth.
				health+=Time.deltaTime*iniHealth*0.01f;
			}

			if(healCD>0)
			{
				healCD-=Time.deltaTime;
			}else
			{
				float blood=health/(float)iniHealth;
				// SetBlood2 resizes the bar without making it visible, so regeneration does not
				// pop the bar up the way damage does.
				BloodBar.SendMessage("SetBlood2",blood);
				healCD=1f;
			}

			if(isBing)
			{
				if(bingCD>0)
				{
					bingCD-=Time.deltaTime;
				}
				else
				{
					speedRate=1f;
					bingFx.SetActive(false);
					spR.color=Color.white;
					isBing=false;
				}
			}

			if(isHuo)
			{
				if(huoCD>0)
				{
					huoCD-=Time.deltaTime;
					// Burn deals huoDamage once per second while huoCD lasts; with huoCD 2.1 that
					// is normally two ticks, the first one second after ignition.
					if(huoHurtCD>0)
					{
						huoHurtCD-=Time.deltaTime;
					}
					else
					{
						Hurt2(huoDamage);
						huoHurtCD=1f;
					}
				}
				else
				{
					huoFx.SetActive(false);
					isHuo=false;
				}
			}

			if(isYun)
			{
				if(yunCD>0)
				{
					yunCD-=Time.deltaTime;
				}
				else
				{
					// The stun switched to idle, so the animation matching the state left before
					// it is replayed.
					yunFx.SetActive(false);
					if(isWalk)
					{
						anim.Play("walk");
					}
					else
					{
						anim.Play("attack");
					}
					isYun=false;
				}
			}

			// A stunned enemy neither walks nor attacks, but its state flags are kept.
			if(isWalk && !isYun)
			{
				transform.Translate(0,-1f*Time.deltaTime*speed*speedRate,0);
				// Draw order grows as the ground point goes lower: groundT y 0 gives 1+60=61, y -1
				// gives 71.
				spR.sortingOrder=1+(int)((-1*groundT.position.y+6f)*10);

				// Scale and speed grow linearly as y drops below 5.6: at y 5.6 both equal their
				// base, at y -0.4 both are doubled.
				curScale=baseScale+baseScale*(-1*transform.position.y+5.6f)/6f;
				speed=baseSpeed+baseSpeed*(-1*transform.position.y+5.6f)/6f;

				transform.localScale=new Vector3(curScale,curScale,1);
			}

			if(isAttack && !isYun)
			{
				if(attackCD>0)
				{
					attackCD-=Time.deltaTime;
				}
				else
				{
					Attack();
				}

				// Once the attacked object is destroyed, the enemy returns to walking.
				if(qin==null)
				{
					isAttack=false;
					isWalk=true;
					anim.Play("walk");
				}
			}
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.layer==11 && isWalk)
		{
			isWalk=false;
			isAttack=true;
			attackCD=PublicData.beforeAttack;
			anim.Play("idle");
			qin=other.gameObject;
		}
	}

	/// <summary>
	/// Repeats the Enter check each frame so an enemy that starts walking again while still
	/// overlapping a layer-11 object re-enters the attack state without a new Enter event.
	/// </summary>
	void OnTriggerStay2D(Collider2D other)
	{
		if(isWalk && other.gameObject.layer==11)
		{
			isWalk=false;
			isAttack=true;
			attackCD=PublicData.beforeAttack;
			anim.Play("idle");
			qin=other.gameObject;
		}

	}

	//技能攻击===========
	void Skill()
	{
		// Stands idle 1.5 s, then SkillEffect1 plays attack, SkillEffect2 spawns effects 0.3 s
		// later and SkillEnd clears the state 1.8 s after SkillEffect1; isAttack is left as is, so
		// an ongoing attack keeps ticking.
		isSkill=true;
		isWalk=false;
		anim.Play("idle");

		Invoke("SkillEffect1",1.5f);
	}

	void SkillEffect1()
	{
		anim.Play("attack");

		Invoke("SkillEffect2",0.3f);
		Invoke("SkillEnd",1.8f);
	}

	void SkillEffect2()
	{
		Instantiate(skills,transform.position,Quaternion.identity);
		Instantiate(enhanceA,transform.position+new Vector3(0,-0.7f,0),Quaternion.identity);
		// Kept in enhanceBGo so Die2 can destroy it with the enemy; it is placed at a fixed world
		// point, not at the enemy.
		enhanceBGo=(GameObject)Instantiate(enhanceB,new Vector3(0,5f,0),Quaternion.identity);
	}

	void SkillEnd()
	{
		isSkill=false;
		// Walking resumes only if no attack began meanwhile.
		if(!isAttack)
		{
			isWalk=true;
			anim.Play("walk");
		}
	}



	void Attack()
	{
		anim.Play("attack");
		// Each hit lands 0.4 s after the attack animation starts.
		attackCD=attackInterval;
		
		Invoke("Damage",0.4f);
	}
	
	void Damage()
	{
		if(qin!=null)
		{
			qin.SendMessage("Hurt",damage);
		}
	}

	void Hurt(Vector2 h)
	{
		// Only the x component carries damage, truncated to an int.
		int hurtNum=(int)h.x;
		GameObject nn=(GameObject)Instantiate(Resources.Load("hurtLabelNormal"),transform.position+new Vector3(0,0,-1),Quaternion.identity);
		nn.SendMessage("SetNum",hurtNum);
		
		health-=hurtNum;
		float blood=health/(float)iniHealth;
		BloodBar.SendMessage("SetBlood",blood);
		
		// Death triggers below 1 rather than at 0, since regeneration can leave health fractional.
		if(health<1f)
		{
			Die();
		}
	}

	void JinengHurt(Vector2 j)
	{
		// The hit's id in y is checked first, so repeated contacts from one skill instance deal
		// damage once.
		if(!jinengList.Contains((int)j.y))
		{
			GameObject nn=(GameObject)Instantiate(Resources.Load("hurtLabelNormal"),transform.position+new Vector3(0,0,-1),Quaternion.identity);
			nn.SendMessage("SetNum",(int)j.x);
			
			health-=(int)j.x;
			float blood=health/(float)iniHealth;
			BloodBar.SendMessage("SetBlood",blood);
			
			if(health<1f)
			{
				Die();
			}

			jinengList.Add((int)j.y);
		}
	}

	void JinengHurt2(Vector2 j)
	{
		if(!jinengList.Contains((int)j.y))
		{
			GameObject nn=(GameObject)Instantiate(Resources.Load("hurtLabelNormal"),transform.position+new Vector3(0,0,-1),Quaternion.identity);
			nn.SendMessage("SetNum",(int)j.x);
			
			health-=(int)j.x;
			float blood=health/(float)iniHealth;
			BloodBar.SendMessage("SetBlood",blood);
			
			if(health<1f)
			{
				Die();
			}
			
			jinengList.Add((int)j.y);
		}
	}

	void ResetJineng()
	{
		isJineng=false;
	}

	/// <summary>
	/// Takes plain integer damage; Update's burn ticks use it.
	/// </summary>
	void Hurt2(int d)
	{
		GameObject nn=(GameObject)Instantiate(Resources.Load("hurtLabelNormal"),transform.position+new Vector3(0,0,-1),Quaternion.identity);
		nn.SendMessage("SetNum",d);
		
		health-=d;
		float blood=health/(float)iniHealth;
		BloodBar.SendMessage("SetBlood",blood);
		
		if(health<1f)
		{
			Die();
		}
	}

	/// <summary>
	/// Effect codes: 0 and 9 slow, 1 burns, 2 knocks back, 3 and 17 stun; other codes do nothing.
	/// Reapplying an active effect only refreshes its timer.
	/// </summary>
	void HurtEffect(int typ)
	{
		switch(typ)
		{
		case 0:
			bingCD=4f;
			if(!isBing)
			{
				spR.color=new Color(124f/255f,163f/255f,1f,1f);
				bingFx.SetActive(true);
				
				// QLevel 1 gives 1-0.5*0.1=0.95; the 0.5 floor is reached at QLevel 181.
				speedRate=1f-0.5f*(0.1f+0.005f*(PublicData.QLevel-1));
				if(speedRate<0.5f)
				{
					speedRate=0.5f;
				}
				
				isBing=true;
			}
			break;
		case 1:
			huoCD=2.1f;
			if(!isHuo)
			{
				huoFx.SetActive(true);
				huoHurtCD=1f;
				isHuo=true;
			}
			break;
		case 2:
			// Knockback distance grows with WLevel and is capped at 0.8 units, applied upward
			// against the walking direction.
			float juli=0.4f*(0.1f+PublicData.WLevel*PublicData.levelWEffect);
			if(juli>0.8f)
			{
				juli=0.8f;
			}
			
			transform.Translate(0,juli,0);
			// The reduced curScale is not applied here; the next walking frame recomputes scale
			// from position.
			curScale-=baseScale*(juli/speed)*scaleRate;
			
			spR.sortingOrder=1+(int)((-1*groundT.position.y+6f)*10);
			
			// During a skill the enemy is not sent walking; otherwise the knockback breaks off any
			// attack.
			if(!isSkill)
			{
				isWalk=true;
				isAttack=false;
				anim.Play("walk");
			}
			break;
		case 3:
			// QLevel and ELevel both 1 give a 0.5 s stun, capped at 2.5 s.
			yunCD=0.5f*(1f+(PublicData.QLevel+PublicData.ELevel-2)*PublicData.yunEffect);
			
			if(yunCD>2.5f)
			{
				yunCD=2.5f;
			}
			
			if(!isYun)
			{
				anim.Play("idle");
				yunFx.SetActive(true);
				isYun=true;
			}
			break;
		case 9:
			bingCD=7f;
			if(!isBing)
			{
				spR.color=new Color(124f/255f,163f/255f,1f,1f);
				bingFx.SetActive(true);
				
				// Stronger slow than code 0: QLevel 1 gives 0.9, and the 0.3 floor is reached at
				// QLevel 121.
				speedRate=1f-(0.1f+0.005f*(PublicData.QLevel-1));
				if(speedRate<0.3f)
				{
					speedRate=0.3f;
				}
				
				isBing=true;
			}
			break;
		case 17:
			// Like code 3 but with a 0.6 s base and a 3 s cap.
			yunCD=0.6f*(1f+(PublicData.QLevel+PublicData.ELevel-2)*PublicData.yunEffect);
			
			if(yunCD>3f)
			{
				yunCD=3f;
			}
			
			if(!isYun)
			{
				anim.Play("idle");
				yunFx.SetActive(true);
				isYun=true;
			}
			break;
		}
	}

	/// <summary>
	/// Same effect table as HurtEffect, with the code in x and a once-only id in y.
	/// </summary>
	void JinengHurtEffect(Vector2 j)
	{
		if(!jinengEffectList.Contains((int)j.y))
		{
			switch((int)j.x)
			{
			case 0:
				bingCD=4f;
				if(!isBing)
				{
					spR.color=new Color(124f/255f,163f/255f,1f,1f);
					bingFx.SetActive(true);
					
					speedRate=1f-0.5f*(0.1f+0.005f*(PublicData.QLevel-1));
					if(speedRate<0.5f)
					{
						speedRate=0.5f;
					}
					
					isBing=true;
				}
				break;
			case 1:
				huoCD=2.1f;
				if(!isHuo)
				{
					huoFx.SetActive(true);
					huoHurtCD=1f;
					isHuo=true;
				}
				break;
			case 2:
				float juli=0.4f*(0.1f+PublicData.WLevel*PublicData.levelWEffect);
				if(juli>0.8f)
				{
					juli=0.8f;
				}
				
				transform.Translate(0,juli,0);
				curScale-=baseScale*(juli/speed)*scaleRate;
				
				spR.sortingOrder=1+(int)((-1*groundT.position.y+6f)*10);
				
				if(!isSkill)
				{
					isWalk=true;
					isAttack=false;
					anim.Play("walk");
				}
				break;
			case 3:
				yunCD=0.5f*(1f+(PublicData.QLevel+PublicData.ELevel-2)*PublicData.yunEffect);
				
				if(yunCD>2.5f)
				{
					yunCD=2.5f;
				}
				
				if(!isYun)
				{
					anim.Play("idle");
					yunFx.SetActive(true);
					isYun=true;
				}
				break;
			case 9:
				bingCD=7f;
				if(!isBing)
				{
					spR.color=new Color(124f/255f,163f/255f,1f,1f);
					bingFx.SetActive(true);
					
					speedRate=1f-(0.1f+0.005f*(PublicData.QLevel-1));
					if(speedRate<0.3f)
					{
						speedRate=0.3f;
					}
					
					isBing=true;
				}
				break;
			case 17:
				yunCD=0.6f*(1f+(PublicData.QLevel+PublicData.ELevel-2)*PublicData.yunEffect);
				
				if(yunCD>3f)
				{
					yunCD=3f;
				}
				
				if(!isYun)
				{
					anim.Play("idle");
					yunFx.SetActive(true);
					isYun=true;
				}
				break;

			}
			
			jinengEffectList.Add((int)j.y);
		}
	}

	/// <summary>
	/// Applies the effect codes in y and z (and w in the Vector4 form) once per id in x.
	/// </summary>
	void JinengHurtEffect2(Vector3 j)
	{
		if(!jinengEffectList.Contains((int)j.x))
		{
			HurtEffect((int)j.y);
			HurtEffect((int)j.z);
			jinengEffectList.Add((int)j.x);
		}
	}

	void JinengHurtEffect3(Vector4 j)
	{
		if(!jinengEffectList.Contains((int)j.x))
		{
			HurtEffect((int)j.y);
			HurtEffect((int)j.z);
			HurtEffect((int)j.w);
			jinengEffectList.Add((int)j.x);
		}
	}
	void EnhanceEffect(int t)
	{
	}
	void CancelEffect(int t)
	{
	}

	/// <summary>
	/// The isDie guard makes rewards and counters run only once, and stops Update.
	/// </summary>
	void Die()
	{
		if(!isDie)
		{
			isDie=true;
			isAttack=false;
			// Maps the enemy's screen point under camera 0 to a ray from camera 2; golds and
			// AddCry prefabs drop only where it hits a layer-14 collider within 50 units.
			Vector3 screenPos=Camera.allCameras[0].WorldToScreenPoint(transform.position);
			Vector3 hitPoint;
			Ray ray=Camera.allCameras[2].ScreenPointToRay(screenPos);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 50f))
			{
				if(hit.collider.gameObject.layer==14)
				{
					hitPoint=hit.point;
					Instantiate(golds,hitPoint,Quaternion.identity);
					AddCry(hitPoint);
				}
			}

			anim.Play("die");
			Invoke("Die2",0.3f);
			// Stops a hit scheduled by Attack from landing after death.
			CancelInvoke("Damage");
			Instantiate(deaths,transform.position,Quaternion.identity);
			PublicData.AddCurGuaiCount(6);
			PublicData.AddExp(exp);
		}
	}

	void Die2()
	{
		Instantiate(enhanceC,transform.position+new Vector3(0,-0.7f,0),Quaternion.identity);
		Destroy(enhanceBGo);
		Destroy(this.gameObject);
	}

	void AddCry(Vector3 po)
	{
		// Integer Range excludes 100: 98–99 (2%) spawns an L3 prefab, 93–97 (5%) an L2, 51–92
		// (42%) three L1 and 0–50 (51%) two L1, each picking an index 1 to 3.
		int cryRandomNum=UnityEngine.Random.Range(0,100);
		
		if(cryRandomNum>97)
		{
			Instantiate(Resources.Load("C"+UnityEngine.Random.Range(1,4)+"L3"),po,Quaternion.identity);
			Instantiate(Resources.Load("C"+(UnityEngine.Random.Range(5,8)-4)+"L1"),po,Quaternion.identity);
		}
		else if(cryRandomNum>92)
		{
			Instantiate(Resources.Load("C"+UnityEngine.Random.Range(1,4)+"L2"),po,Quaternion.identity);
			Instantiate(Resources.Load("C"+(UnityEngine.Random.Range(5,8)-4)+"L1"),po,Quaternion.identity);
		}
		else if(cryRandomNum>50)
		{
			Instantiate(Resources.Load("C"+UnityEngine.Random.Range(1,4)+"L1"),po,Quaternion.identity);
			Instantiate(Resources.Load("C"+(UnityEngine.Random.Range(5,8)-4)+"L1"),po,Quaternion.identity);
			Instantiate(Resources.Load("C"+(UnityEngine.Random.Range(8,11)-7)+"L1"),po,Quaternion.identity);
		}
		else
		{
			Instantiate(Resources.Load("C"+UnityEngine.Random.Range(1,4)+"L1"),po,Quaternion.identity);
			Instantiate(Resources.Load("C"+(UnityEngine.Random.Range(5,8)-4)+"L1"),po,Quaternion.identity);
		}
	}
}
