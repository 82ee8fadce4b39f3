/*
 * Runs one enemy unit, driven by Unity's Start and Update callbacks plus messages that other
 * objects send by method name. Start fixes the level-scaled stats, loads prefabs and schedules
 * Skill 12 seconds ahead, which chains SkillEffect1, SkillEffect2 and SkillEnd through timed
 * Invoke calls. Each frame Update counts down the isBing, isHuo and isYun timers, then either
 * walks and rescales by screen height or attacks qin, the layer-11 object caught by the trigger
 * callbacks. Every damage path lowers the shared health field and calls Die, which grants loot and
 * rewards once and removes the object 0.3 seconds later.
 */
using UnityEngine;

public class Guai5 : MonoBehaviour {

	public int baseExp;
	public int levelExp;
	private int exp;

	private int armorTyp=0;
	public float baseSpeed;
	private float speed;
	public int baseHealth;
	public int levelHealth;
	private int iniHealth;
	private int health;
	private float hurtCD=-1f;
	public float attackInterval;
	private float scaleRate;
	public int baseDamage;
	public int levelDamage;
	private int damage;
	private bool isHurt;
	private Animator anim;
	private bool isAttack;
	private bool isWalk=true;
	private float attackCD=0f;
	
	private float baseScale;
	private float curScale;

	[SerializeField]
	private GameObject BloodBar;
	private SpriteRenderer spR;

	/// <summary>
	/// Target found by the trigger callbacks; Update resumes walking once Unity reports it
	/// destroyed.
	/// </summary>
	private GameObject qin;

	//状态
	private bool isBing;
	private bool isHuo;
	/// <summary>
	/// Multiplies speed in Update's Translate; only isBing cases set it below 1, and Update
	/// restores it to 1 when bingCD runs out.
	/// </summary>
	private float speedRate=1f;
	private bool isYun;

	private float bingCD=0f;
	private float huoCD=0f;
	private float yunCD=0f;
	private float huoHurtCD=0f;
	private int huoDamage=1;

	[SerializeField]
	private GameObject bingFx;
	[SerializeField]
	private GameObject huoFx;
	[SerializeField]
	private GameObject yunFx;
	[SerializeField]
	private Transform groundT;

	private Object deaths;
	private bool isDie;
	private int curJinengNum=-1;
	private bool isJineng;
	
	private Object enhanceA;
	private Object enhanceB;
	private Object enhanceC;

	/// <summary>
	/// Kept so Die2 can destroy the effect spawned by SkillEffect2, which is placed at a fixed
	/// world point and not parented to this object.
	/// </summary>
	private GameObject enhanceBGo;

	private Object golds;

	/// <summary>
	/// Skill ids that have already dealt damage here; entries are never removed, so each id hurts
	/// this enemy at most once.
	/// </summary>
	private BetterList<int> jinengList=new BetterList<int>();
	/// <summary>
	/// Same one-shot rule for status effects, shared by all three JinengHurtEffect variants.
	/// </summary>
	private BetterList<int> jinengEffectList=new BetterList<int>();

	private bool isSkill;
	private Object skills;

	// Use this for initialization
	void Start () {
		spR=this.GetComponent<SpriteRenderer>();
		anim=this.GetComponent<Animator>();
		baseScale=this.transform.localScale.x;
		curScale=baseScale;
		scaleRate=PublicData.SceneScaleRate;
		// Integer division makes rewards step every 5 levels: curLevel 12 gives 11/5=2, so
		// baseExp+2*levelExp.
		exp=baseExp+((PublicData.curLevel-1)/5)*levelExp;
		// Extra steps come in every 50 levels, doubled from level 121. For curLevel 131: 130/5=26,
		// (130/120+1)=2, 130/50=2, so 26+2*2=30 steps of levelDamage. Health below uses the same
		// multiplier.
		damage=baseDamage+((PublicData.curLevel-1)/5+((PublicData.curLevel-1)/120+1)*((PublicData.curLevel-1)/50))*levelDamage;
		iniHealth=baseHealth+((PublicData.curLevel-1)/5+((PublicData.curLevel-1)/120+1)*((PublicData.curLevel-1)/50))*levelHealth;
		health=iniHealth;
		speed=baseSpeed;
		enhanceA=Resources.Load("Fx_enhance5a");
		enhanceB=Resources.Load("Fx_enhance5b");
		enhanceC=Resources.Load("Fx_enhance5c");

		skills=Resources.Load("Guai_skills");

		Invoke("Skill",12f);

		deaths=Resources.Load("Guai5_deaths");
		golds=Resources.Load("golds_L");
		// Integer division: ELevel 1 gives 3/2=1 per tick, and ELevel 4 gives 6/2=3.
		huoDamage=(3+(PublicData.ELevel-1))/2;
	}
	
	// Update is called once per frame
	void Update () {
		// Death or a tutorial freezes everything, including the status timers, so effects do not
		// expire while paused.
		if(!isDie&&!PublicData.isShowingTutorial){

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
			if(isHuo){
				if(huoCD>0){
					huoCD-=Time.deltaTime;
					// huoHurtCD starts at 1 and huoCD at 2.1, so one application deals about two
					// ticks; reapplying only refreshes huoCD.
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
					yunFx.SetActive(false);
					// Restores the animation that the stun replaced with idle.
					if(isWalk){
						anim.Play("walk");
					}else{
						anim.Play("attack");
					}
					isYun=false;
				}
			}
			

			if(isWalk&&!isYun){
				this.transform.Translate(0, -1 * Time.deltaTime * speed*speedRate, 0);
				// Lower ground positions draw in front: groundT at y=-1 gives 1+(1+6)*10=71.
				spR.sortingOrder=1+(int)((-1*groundT.position.y+6)*10);
				// Scale and speed grow linearly as y falls. At y=5.6 they equal the base values,
				// and at y=-0.4 they are doubled, since (0.4+5.6)/6=1.
				curScale=baseScale+baseScale*(-1*this.transform.position.y+5.6f)/6;
				speed=baseSpeed+baseSpeed*(-1*this.transform.position.y+5.6f)/6;
				this.transform.localScale=new Vector3(curScale, curScale, 1);
			}
			if(isAttack&&!isYun){				
				if(attackCD>0F){
					attackCD-=Time.deltaTime;
				}else{
					// Attack resets attackCD itself, so this fires once per attackInterval.
					Attack();
				}
				if(qin==null){
					isAttack=false;
					isWalk=true;
					anim.Play("walk");
				}
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.layer==11){
			if(isWalk){
				isWalk=false;
				isAttack=true;
				attackCD=PublicData.beforeAttack;
				anim.Play("idle");
				qin=other.gameObject;
			}
		}
	}
	
	void OnTriggerStay2D(Collider2D other) {
		// Also needed because a knockback sets isWalk true while the enemy may still overlap the
		// same object, and Enter will not fire again.
		if (isWalk&&other.gameObject.layer==11) {
			isWalk=false;
			isAttack=true;
			attackCD=PublicData.beforeAttack;
			anim.Play("idle");
			qin=other.gameObject;
		}
	}

	void Skill(){
		isSkill=true;
		// Stops movement for the whole chain: idle at 12s, attack at 13.5s, effects at 13.8s,
		// walking again at 15.3s unless it is attacking.
		isWalk=false;
		anim.Play("idle");
		Invoke("SkillEffect1",1.5f);
	}

	void SkillEffect1(){
		anim.Play("attack");
		Invoke("SkillEffect2",0.3f);
		Invoke("SkillEnd",1.8f);
	}

	void SkillEffect2(){
		Instantiate(skills, this.transform.position, Quaternion.identity);
		Instantiate(enhanceA, this.transform.position + new Vector3(0f, -0.7f, 0f), Quaternion.identity);
		enhanceBGo=(GameObject)Instantiate(enhanceB, new Vector3(0f, 5f, 0f), Quaternion.identity);
	}

	void SkillEnd(){
		isSkill=false;
		if(!isAttack){
			isWalk=true;
			anim.Play("walk");
		}
	}

	void Attack(){
		anim.Play("attack");
		attackCD=attackInterval;
		// Damage runs 0.4s later to match the animation and checks qin again, since the target may
		// be gone by then.
		Invoke("Damage", 0.4f);
	}
	
	void Damage(){
		if(qin!=null){
			qin.SendMessage("Hurt", damage);	
		}
	}
	
	void Hurt(Vector2 h){		
		// Only the x component is used as the damage amount.
		int hurt=(int)(h.x);
		GameObject hurtGo=(GameObject)Instantiate(Resources.Load("hurtLabelNormal"), this.transform.position + new Vector3(0, 0, -1f), Quaternion.identity);
		hurtGo.SendMessage("SetNum", hurt);		
		health-=hurt;
		float blood=(float)health/(float)iniHealth;
		BloodBar.SendMessage("SetBlood", blood);
		if (health<1) {
			Die();
		}
	}

	void JinengHurt(Vector2 j){
		// j.x is the damage and j.y the skill id used to ignore repeat hits from the same skill.
		if(!jinengList.Contains((int)(j.y))){
			GameObject hurtGo=(GameObject)Instantiate(Resources.Load("hurtLabelNormal"), this.transform.position + new Vector3(0, 0, -1f), Quaternion.identity);
			hurtGo.SendMessage("SetNum", (int)(j.x));		
			health-=(int)(j.x);
			float blood=(float)health/(float)iniHealth;
			BloodBar.SendMessage("SetBlood", blood);
			if (health<1) {
				Die();
			}
			jinengList.Add((int)(j.y));
		}
	}

	void JinengHurt2(Vector2 j){
		if(!jinengList.Contains((int)(j.y))){
			GameObject hurtGo=(GameObject)Instantiate(Resources.Load("hurtLabelNormal"), this.transform.position + new Vector3(0, 0, -1f), Quaternion.identity);
			hurtGo.SendMessage("SetNum", (int)(j.x));		
			health-=(int)(j.x);
			float blood=(float)health/(float)iniHealth;
			BloodBar.SendMessage("SetBlood", blood);
			if (health<1) {
				Die();
			}
			jinengList.Add((int)(j.y));
		}
	}

	void ResetJineng(){
		isJineng=false;
	}
	
	void Hurt2(int d)
	{
		GameObject hurtGo=(GameObject)Instantiate(Resources.Load("hurtLabelNormal"), this.transform.position + new Vector3(0, 0, -1f), Quaternion.identity);
		hurtGo.SendMessage("SetNum", d);		
		health-=d;
		float blood=(float)health/(float)iniHealth;
		BloodBar.SendMessage("SetBlood", blood);
		if (health<1) {
			Die();
		}
	}

	void HurtEffect(int typ){
		switch(typ){
		case 0:
			// The timer is refreshed on every hit, but speedRate is set only on first application,
			// so a later hit of another slow type extends the slow without changing its strength.
			bingCD=4f;
			if(!isBing){
				spR.color=new Color(124f/255f, 163f/255f, 1f, 1f);
				bingFx.SetActive(true);
				// QLevel 1 gives 1-0.5*0.1=0.95; the 0.5 floor is reached only when the bracket
				// reaches 1, at QLevel 181.
				speedRate=1f-0.5f*(0.1f+0.005f*(PublicData.QLevel-1));
				if(speedRate<0.5f){
					speedRate=0.5f;
				}
				isBing=true;
			}
			break;
		case 1:
			huoCD=2.1f;
			if(!isHuo){
				huoFx.SetActive(true);
				huoHurtCD=1f;
				isHuo=true;
			}
			break;
		case 2:
			// The knockback distance grows with WLevel and is capped at 0.8 units.
			float juli=0.4f*(0.1f+PublicData.WLevel*PublicData.levelWEffect);
			if(juli>0.8f){
				juli=0.8f;
			}
			this.transform.Translate(0,juli, 0);
			// Update recomputes curScale from position on the next walking frame.
			curScale-=baseScale*(juli/speed)*scaleRate;
			spR.sortingOrder=1+(int)((-1*groundT.position.y+6)*10);
			// During a skill the walk state is left to SkillEnd, so a knockback cannot cut the
			// skill short.
			if(!isSkill){
				isWalk=true;	
				isAttack=false;
				anim.Play("walk");
			}
			break;
		case 3:
			// QLevel=ELevel=1 gives a 0.5s stun; higher levels add yunEffect per level, up to
			// 2.5s.
			yunCD=0.5f*(1+(PublicData.QLevel+PublicData.ELevel-2)*PublicData.yunEffect);
			if(yunCD>2.5f){
				yunCD=2.5f;
			}
			if(!isYun){
				anim.Play("idle");
				yunFx.SetActive(true);
				isYun=true;
			}
			break;

		case 9:
			bingCD=7f;
			if(!isBing){
				spR.color=new Color(124f/255f, 163f/255f, 1f, 1f);
				bingFx.SetActive(true);
				// Stronger slow than case 0: QLevel 1 gives 0.9, with a floor of 0.3 reached at
				// QLevel 121.
				speedRate=1f-(0.1f+0.005f*(PublicData.QLevel-1));
				if(speedRate<0.3f){
					speedRate=0.3f;
				}
				isBing=true;
			}
			break;
		case 17:
			yunCD=0.6f*(1+(PublicData.QLevel+PublicData.ELevel-2)*PublicData.yunEffect);
			if(yunCD>3f){
				yunCD=3f;
			}
			if(!isYun){
				anim.Play("idle");
				yunFx.SetActive(true);
				isYun=true;
			}
			break;
		}	
	}

	void JinengHurtEffect(Vector2 j){
		if(!jinengEffectList.Contains((int)j.y)){
			// The cases match HurtEffect but are gated by the skill id in j.y; unlisted types
			// still record the id.
			switch((int)(j.x)){
			case 0:
				bingCD=4f;
				if(!isBing){
					spR.color=new Color(124f/255f, 163f/255f, 1f, 1f);
					bingFx.SetActive(true);
					speedRate=1f-0.5f*(0.1f+0.005f*(PublicData.QLevel-1));
					if(speedRate<0.5f){
						speedRate=0.5f;
					}
					isBing=true;
				}
				break;
			case 1:
				huoCD=2.1f;
				if(!isHuo){
					huoFx.SetActive(true);
					huoHurtCD=1f;
					isHuo=true;
				}
				break;
			case 2:
				float juli=0.4f*(0.1f+PublicData.WLevel*PublicData.levelWEffect);
				if(juli>0.8f){
					juli=0.8f;
				}
				this.transform.Translate(0,juli, 0);
				curScale-=baseScale*(juli/speed)*scaleRate;
				spR.sortingOrder=1+(int)((-1*groundT.position.y+6)*10);
				if(!isSkill){
					isWalk=true;	
					isAttack=false;
					anim.Play("walk");
				}
				break;
			case 3:
				yunCD=0.5f*(1+(PublicData.QLevel+PublicData.ELevel-2)*PublicData.yunEffect);
				if(yunCD>2.5f){
					yunCD=2.5f;
				}
				if(!isYun){
					anim.Play("idle");
					yunFx.SetActive(true);
					isYun=true;
				}
				break;
				
			case 9:
				bingCD=7f;
				if(!isBing){
					spR.color=new Color(124f/255f, 163f/255f, 1f, 1f);
					bingFx.SetActive(true);
					speedRate=1f-(0.1f+0.005f*(PublicData.QLevel-1));
					if(speedRate<0.3f){
						speedRate=0.3f;
					}
					isBing=true;
				}
				break;
			case 17:
				yunCD=0.6f*(1+(PublicData.QLevel+PublicData.ELevel-2)*PublicData.yunEffect);
				if(yunCD>3f){
					yunCD=3f;
				}
				if(!isYun){
					anim.Play("idle");
					yunFx.SetActive(true);
					isYun=true;
				}
				break;		
			}
			jinengEffectList.Add((int)(j.y));
		}
	}

	void JinengHurtEffect2(Vector3 j){
		// The x component is the skill id, and y, z (and w below) are effect types passed to
		// HurtEffect.
		if(!jinengEffectList.Contains((int)(j.x))){
			HurtEffect((int)(j.y));
			HurtEffect((int)(j.z));
			jinengEffectList.Add((int)(j.x));
		}
	}

	void JinengHurtEffect3(Vector4 j){
		if(!jinengEffectList.Contains((int)(j.x))){
			HurtEffect((int)(j.y));
			HurtEffect((int)(j.z));
			HurtEffect((int)(j.w));
			jinengEffectList.Add((int)(j.x));
		}
	}

	void EnhanceEffect(int t){
	}

	void CancelEffect(int t){
	}
	
	void Die() {
		// Several damage sources can leave health below 1 repeatedly, and this flag keeps rewards
		// and loot to a single grant.
		if (!isDie) {
			isDie=true;
			isAttack=false;
			// Maps the world position to screen space through the first camera, then casts from
			// the third camera. Loot drops only when the first hit within 50 units is on layer 14.
			Vector3 screenPos=Camera.allCameras[0].WorldToScreenPoint(this.transform.position);
			Ray rayCoin=Camera.allCameras[2].ScreenPointToRay(screenPos);
			RaycastHit hitCoin;
			Vector3 hitPoint=new Vector3();
			if(Physics.Raycast(rayCoin, out hitCoin, 50f)){
				if(hitCoin.collider.gameObject.layer==14){
					hitPoint=hitCoin.point;
					Instantiate(golds, hitPoint, Quaternion.identity);
					AddCry(hitPoint);
				}
			}

			anim.Play("die");	
			Invoke("Die2", 0.3f);
			CancelInvoke("Damage");
			Instantiate(deaths, this.transform.position, Quaternion.identity);
			PublicData.AddCurGuaiCount(5);
			PublicData.AddExp(exp);
		}
	}

	void Die2(){
		Instantiate(enhanceC, this.transform.position + new Vector3(0f, -0.7f, 0f), Quaternion.identity);
		Destroy(enhanceBGo);
		Destroy(this.gameObject);
	}

	void AddCry(Vector3 po){
		// a is 0..99: 98-99 (2%) drops an L3 item, 93-97 (5%) an L2 item, 51-92 (42%) three L1
		// items, and 0-50 (51%) two L1 items.
		int a=Random.Range(0, 100);
		if(a>97){
			Instantiate(Resources.Load("C"+Random.Range(1,4)+"L3"), po, Quaternion.identity);
			// The integer Random.Range excludes its maximum, so each of these expressions yields 1
			// to 3.
			Instantiate(Resources.Load("C"+(Random.Range(5,8)-4)+"L1"), po, Quaternion.identity);
		}else if(a>92){
			Instantiate(Resources.Load("C"+Random.Range(1,4)+"L2"), po, Quaternion.identity);
			Instantiate(Resources.Load("C"+(Random.Range(5,8)-4)+"L1"), po, Quaternion.identity);
		}else if(a>50){
			Instantiate(Resources.Load("C"+Random.Range(1,4)+"L1"), po, Quaternion.identity);
			Instantiate(Resources.Load("C"+(Random.Range(5,8)-4)+"L1"), po, Quaternion.identity);
			Instantiate(Resources.Load("C"+(Random.Range(8,11)-7)+"L1"), po, Quaternion.identity);
		}else{
			Instantiate(Resources.Load("C"+Random.Range(1,4)+"L1"), po, Quaternion.identity);
			Instantiate(Resources.Load("C"+(Random.Range(5,8)-4)+"L1"), po, Quaternion.identity);
		}
	}
}
