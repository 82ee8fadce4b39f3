/*
 * Runs one enemy that walks down the screen, grows and speeds up as it descends, and fires
 * projectiles while in its attack state. Start sets experience and health from
 * PublicData.curLevel. Update counts down the freeze (bing), burn (huo) and stun (yun) timers,
 * then moves, rescales and fires. The damage and effect methods share health, hurtRate and the
 * blood bar, and skill hits are counted once per id through jinengList and jinengEffectList. Die
 * drops loot through a raycast, awards experience and destroys the object 0.3 s later.
 */
using UnityEngine;

public class Guai3 : MonoBehaviour {

	public int baseExp;
	public int levelExp;
	private int exp;
	private int armorTyp;

	public float baseSpeed;
	private float speed;

	public int baseHealth;
	public int levelHealth;
	private int iniHealth;
	private float health;

	public float attackInterval;

	private float hurtCD = -1;
	private float scaleRate;
	private bool isHurt;
	private bool isWalk = true;

	private Animator anim;
	float speedRate = 1;
	float attackRate = 1;
	float speedUp = 1;
	float hurtRate = 1;
	private bool isAttack;
	private float attackCD;
	
	private float baseScale;
	private float curScale;
	
	[SerializeField]
	private GameObject BloodBar;
	private SpriteRenderer spR;
	private GameObject qin;
	
	bool isBing;
	bool isHuo;
	bool isYun;
	float bingCD;
	float huoCD;
	float yunCD;
	float huoHurtCD;
	
	int	huoDamage = 1;
	
	//效果
	[SerializeField]
	private GameObject bingFx;
	[SerializeField]
	private GameObject huoFx;
	[SerializeField]
	private GameObject yunFx;
	
	[SerializeField]	private GameObject healFx;
	[SerializeField]	private GameObject armmorFx;
	[SerializeField]	private GameObject speedUpFx;
	[SerializeField]	private GameObject rageFx1;
	[SerializeField]	private GameObject rageFx2;
	[SerializeField]	private GameObject shieldFx;
	
	[SerializeField]
	private Transform groundT;
	private Object deaths;
	
	bool isHeal;
	bool isArmmor;
	bool isSpeedUp;
	bool isRage;
	bool isShield;
	float healCD = 1;
	
	bool isDie;
	
	bool isJineng;
	BetterList<int> jinengList = new BetterList<int>();
	BetterList<int> jinengEffectList = new BetterList<int>();
	int curJinengNum = -1;
	
	
	// Use this for initialization
	void Start () {
		spR = GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
		
		baseScale = transform.localScale.x;
		curScale = baseScale;
		
		scaleRate = PublicData.SceneScaleRate;
		
		// Integer division steps the bonus every five levels; curLevel 11 gives (10)/5 = 2, so exp
		// = baseExp + 2 * levelExp.
		exp = baseExp + (PublicData.curLevel - 1) / 5 * levelExp;
		// Multiplication runs before the last division. For curLevel 51: 50/5 = 10, (50/100 + 1) *
		// 50 / 25 = 2, so 12 * levelHealth is added. For curLevel 101: 20 + 2 * 100 / 25 = 28.
		iniHealth = baseHealth + ((PublicData.curLevel - 1) / 5 + ((PublicData.curLevel - 1)/100 + 1) * (PublicData.curLevel - 1) / 25) * levelHealth;
		health = (float)iniHealth;
		speed = baseSpeed;
		
		bullet = Resources.Load("Fx_guai3a");
		trigger = transform.FindChild("attackTrigger").gameObject;
		
		deaths = Resources.Load("Guai3_deaths");
		
		// The integer Range returns 0 to 99, so one roll in a hundred marks this enemy to drop a
		// crystal on death.
		if (Random.Range(0, 100) == 2) {
			isCrystal = true;
		}
		
		// Burn damage per tick grows with ELevel; ELevel 1 gives 3.
		huoDamage = 3 + (PublicData.ELevel - 1);
	}
	
	// Update is called once per frame
	void Update () {

		// Everything per frame, timers included, is frozen while dying or while a tutorial is
		// shown.
		if (!isDie && !PublicData.isShowingTutorial) {

		// When the freeze timer runs out, the slow and the blue tint are undone together.
		if (isBing) {
			if (bingCD > 0) {
				bingCD -= Time.deltaTime;
			}else {
				speedRate = 1f;
				bingFx.SetActive(false);
				spR.color = Color.white;
				isBing = false;
			}
		}
		
		if (isHuo) {
			if (huoCD > 0) {
				huoCD -= Time.deltaTime;
				// Burn starts with huoHurtCD = 1, so with huoCD = 2.1 it ticks at about 1 s and 2
				// s, then ends.
				if (huoHurtCD > 0) {
					huoHurtCD -= Time.deltaTime;
				}else {
					Hurt2 (huoDamage);
					huoHurtCD = 1f;
				}
			}else {
				huoFx.SetActive(false);
				isHuo = false;
			}
		}
		
		if (isYun) {
			if (yunCD > 0) {
				yunCD -= Time.deltaTime;
			}else {
				yunFx.SetActive(false);
				// After a stun, the animation matching the current state resumes.
				if (isWalk) {
					anim.Play ("walk");
				}else {
					anim.Play ("attack");
				}
				isYun = false;
			}
		}
		
		
		
		// Movement stacks the freeze slow (speedRate) and the buff multiplier (speedUp); a stun
		// stops movement even while walking.
		if (isWalk && !isYun) {
			transform.Translate(new Vector3(0, -1 * Time.deltaTime * speed * speedRate * speedUp, 0));
			
			// Lower ground positions give a higher order, so nearer enemies draw on top; ground y
			// = 0 gives 61.
			spR.sortingOrder = 1 + (int)((-1 * groundT.position.y + 6) * 10);

			
			// Regeneration is HealEffect times iniHealth per second. The cap is checked before
			// adding, so health can overshoot iniHealth by one frame's gain. The bar refreshes
			// only once a second through SetBlood2.
			if (isHeal) {
				if (health < iniHealth) {
					health += Time.deltaTime * iniHealth * PublicData.HealEffect;
				}
				
				if (healCD > 0) {
					healCD -= Time.deltaTime;
				}else {
					float rate = health / iniHealth;
					BloodBar.SendMessage ("SetBlood2", rate);
					
					healCD = 1f;
				}
				
				// Buff sprites are kept one order above the body, so they stay visible as the
				// body's order changes.
				healFx.GetComponent<SpriteRenderer>().sortingOrder = spR.sortingOrder + 1;
			}
			
			if (isArmmor) {
				armmorFx.GetComponent<SpriteRenderer>().sortingOrder = spR.sortingOrder + 1;
			}
			
			if (isSpeedUp) {
				speedUpFx.GetComponent<SpriteRenderer>().sortingOrder = spR.sortingOrder + 1;
			}
			
			if (isRage) {
				rageFx1.GetComponent<SpriteRenderer>().sortingOrder = spR.sortingOrder + 1;
				rageFx2.GetComponent<SpriteRenderer>().sortingOrder = spR.sortingOrder + 1;
			}
			
			if (isShield) {
				shieldFx.GetComponent<SpriteRenderer>().sortingOrder = spR.sortingOrder + 1;
			}
		
				// Scale and speed are recomputed from y each walking frame: y = 5.6 gives the base
				// values, and y = -0.4 doubles both.
				curScale = baseScale + baseScale * (-1f * transform.position.y + 5.6f)/6f;
				speed = baseSpeed + baseSpeed * (-1f * transform.position.y + 5.6f)/6f;
				transform.localScale = new Vector3(curScale, curScale, 1);
		}
			// The attack timer is outside the walking block, so it counts only in the attack state
			// and pauses during a stun.
			if (isAttack && !isYun) {
			if (attackCD > 0) {
				attackCD -= Time.deltaTime;
			}else {
				Attack();
			}
		}
		}	

	}

	/// <summary>
	/// This only acts from walking, so repeated calls don't restart the timer; the first shot waits
	/// PublicData.beforeAttack.
	/// </summary>
	void StartAttack ()
	{
		if (isWalk) {
			isWalk = false; 
			isAttack = true;
			attackCD = PublicData.beforeAttack;
		}
	}

	void KeepWalk ()
	{
		isAttack = false;
		isWalk = true;
		anim.Play ("walk");
	}

	/// <summary>
	/// The cooldown restarts at once, and rage shrinks it through attackRate. The projectile spawns
	/// 0.3 s later, which Die cancels.
	/// </summary>
	void Attack ()
	{
			anim.Play ("attack");
			attackCD  = attackInterval * attackRate;
			Invoke ("Attack2", 0.3f);
	}

	Object bullet;
	GameObject trigger;
	void Attack2 ()
	{
		// The projectile is spawned 0.8 units below the enemy's position.
		Instantiate (bullet, transform.position + new Vector3(0, -0.8f, 0), Quaternion.identity);
	}

	/// <summary>
	/// h.x is the raw damage and h.y == 1 marks a critical hit. Example: 100 with the shield
	/// (hurtRate 0.5) gives 50, and a critical hit gives (int)62.5 = 62 with a red label.
	/// </summary>
	void Hurt (Vector2 h) {
		int num = (int)(h.x * hurtRate);
		

		
		GameObject gx;
		
		if ((int)h.y == 1) {
			num = (int)(num * 1.25f);
			gx = (GameObject)Instantiate(Resources.Load("hurtLabelRed"), transform.position + new Vector3(0, 0, -1f), Quaternion.identity); 
			
			gx.SendMessage("SetNum", num);
		}else {
			gx = (GameObject)Instantiate(Resources.Load("hurtLabelNormal"), transform.position + new Vector3(0, 0, -1f), Quaternion.identity); 
			
			gx.SendMessage("SetNum", num);
		}
		
		health -= num;
		
		float rate = health / iniHealth;
		
		BloodBar.SendMessage("SetBlood", rate);
		
		// A surviving hit knocks the enemy 0.02 up and out of any attack. The trigger is reset so
		// a new attack can start.
		if (health < 1) {
			Die ();
		}else {
			transform.Translate(0, 0.02f, 0);
			// The shrink matches the upward knockback in proportion to speed.
			curScale -= baseScale * (0.02f / speed) * scaleRate;
			
			spR.sortingOrder = 1 + (int)((-1 * groundT.position.y + 6) * 10);
			isWalk = true;
			isAttack = false;
			anim.Play("walk");
			trigger.SendMessage("Reset");
		}

	}
	
	void JinengHurt (Vector2 j) {
		j = new Vector2(j.x * hurtRate, j.y);
		// j.x is damage and j.y a skill id. Nothing in this class removes ids, so each id hurts
		// this enemy at most once.
		if (!jinengList.Contains((int)j.y)) {
			
			GameObject gx = (GameObject)Instantiate(Resources.Load("hurtLabelNormal"), transform.position + new Vector3(0, 0, -1f), Quaternion.identity); 
			
			gx.SendMessage("SetNum", (int)j.x);
			health -= (int)j.x;
			
			float rate = health / iniHealth;
			
			BloodBar.SendMessage("SetBlood", rate);
			
			if (health < 1) {
				Die ();
			}else {
				transform.Translate(0, 0.02f, 0);
				curScale -= baseScale * (0.02f / speed) * scaleRate;
				
				spR.sortingOrder = 1 + (int)((-1 * groundT.position.y + 6) * 10);
				isWalk = true;
				isAttack = false;
				anim.Play("walk");
				trigger.SendMessage("Reset");
			}
			
			jinengList.Add ((int)j.y);
		}
	}
	
	
	/// <summary>
	/// Same as JinengHurt but without knockback, so an attack in progress keeps going.
	/// </summary>
	void JinengHurt2 (Vector2 j) {
		j = new Vector2(j.x * hurtRate, j.y);
		if (!jinengList.Contains((int)j.y)) {

			GameObject gx = (GameObject)Instantiate(Resources.Load("hurtLabelNormal"), transform.position + new Vector3(0, 0, -1f), Quaternion.identity); 

			gx.SendMessage("SetNum", (int)j.x);

			health -= (int)j.x;

			float rate = health / iniHealth;

			BloodBar.SendMessage("SetBlood", rate);

			if (health < 1) {
				Die ();
			}
			jinengList.Add ((int)j.y);
		}
	}
	
	/// <summary>
	/// Only the flag is cleared; the recorded skill ids stay.
	/// </summary>
	void ResetJineng () {
		isJineng = false;
	}
	
	/// <summary>
	/// Used for flat damage such as burn ticks. It is scaled by hurtRate, shows a normal label and
	/// causes no knockback.
	/// </summary>
	void Hurt2 (int d) {
		d = (int)(d * hurtRate);
		
		GameObject gx;
		
		gx = (GameObject)Instantiate(Resources.Load("hurtLabelNormal"), transform.position + new Vector3(0, 0, -1f), Quaternion.identity); 
		
		gx.SendMessage("SetNum", d);
		
		health -= d;
		
		float rate = health / iniHealth;
		
		BloodBar.SendMessage("SetBlood", rate);
		
		if (health < 1) {
			Die ();
		}
	}
	
	/// <summary>
	/// A shield blocks every status here. Codes are 0 freeze, 1 burn, 2 push back, 3 stun, 9 strong
	/// freeze and 17 long stun; other codes do nothing. Reapplying an effect resets its timer but
	/// doesn't change its strength.
	/// </summary>
	void HurtEffect (int typ) {
		
		if (!isShield) {
		
			if (typ == 0) {
				bingCD = 4f;
				if (!isBing) {
					spR.color = new Color(124f/255f, 163f/255f, 1);
					bingFx.SetActive(true);
					// QLevel 1 gives 0.9, and QLevel 41 gives 0.7. The floor of 0.3 is reached at
					// QLevel 121.
					speedRate = 1 - (0.1f + 0.005f * (PublicData.QLevel - 1));
					if (speedRate < 0.3f) {
						speedRate = 0.3f;
					}
					isBing = true;

				}
			}else if (typ == 1) {
				huoCD = 2.1f;
				if (!isHuo) {
					huoFx.SetActive(true);
					huoHurtCD = 1f;
					isHuo = true;
				}
			}else if (typ == 2) {
				// The push distance grows with WLevel and is capped at 1.5.
				float y = 0.1f + PublicData.WLevel * PublicData.levelWEffect;
				if (y > 1.5f) {
					y = 1.5f;
				}
				
				transform.Translate(0, y, 0);
				curScale -= baseScale * (y / speed) * scaleRate;
				
				spR.sortingOrder = 1 + (int)((-1 * groundT.position.y + 6) * 10);
				isWalk = true;
				isAttack = false;
				anim.Play("walk");
				trigger.SendMessage("Reset");

			}else if (typ == 3) {
				// With QLevel + ELevel = 2 the stun lasts 1 s, and it is capped at 5 s.
				yunCD = 1f + (PublicData.QLevel + PublicData.ELevel - 2) * PublicData.yunEffect;
				if (yunCD > 5) {
					yunCD = 5f;
				}
				if (!isYun) {
					anim.Play("idle");
					yunFx.SetActive(true);
					isYun = true;
				}
			}else if (typ == 9) {
				bingCD = 7f;
				if (!isBing) {
					spR.color = new Color(124f/255f, 163f/255f, 1);
					bingFx.SetActive(true);
					// Doubles the freeze slow: QLevel 1 gives 0.8, with a floor of 0.2.
					speedRate = 1 - 2 * (0.1f + 0.005f * (PublicData.QLevel - 1));
					if (speedRate < 0.2f) {
						speedRate = 0.2f;
					}
					isBing = true;
					
				}
			}else if (typ == 17) {
				// 1.2 times the normal stun, capped at 6 s instead of 5.
				yunCD = 1.2f * (1f + (PublicData.QLevel + PublicData.ELevel - 2) * PublicData.yunEffect);
				if (yunCD > 6) {
					yunCD = 6f;
				}
				if (!isYun) {
					anim.Play("idle");
					yunFx.SetActive(true);
					isYun = true;
				}
			}
		}
	}
	

	
	/// <summary>
	/// j.x is the effect code and j.y the skill id. The id is recorded only when not shielded, so a
	/// blocked hit can still apply its effect later.
	/// </summary>
	void JinengHurtEffect (Vector2 j) {
		if (!jinengEffectList.Contains ((int)j.y) && !isShield) {
			if ((int)j.x == 0) {
				bingCD = 4f;
				if (!isBing) {
					spR.color = new Color(124f/255f, 163f/255f, 1);
					bingFx.SetActive(true);
					speedRate = 1 - (0.1f + 0.005f * (PublicData.QLevel - 1));
					if (speedRate < 0.3f) {
						speedRate = 0.3f;
					}
					isBing = true;
					
					
				}
			}else if ((int)j.x == 1) {
				huoCD = 2.1f;
				if (!isHuo) {
					huoFx.SetActive(true);
					huoHurtCD = 1f;
					isHuo = true;
				}
			}else if ((int)j.x == 2) {
				float y = 0.1f + PublicData.WLevel * PublicData.levelWEffect;
				if (y > 1.5f) {
					y = 1.5f;
				}
				
				transform.Translate(0, y, 0);
				curScale -= baseScale * (y / speed) * scaleRate;
				
				spR.sortingOrder = 1 + (int)((-1 * groundT.position.y + 6) * 10);
				isWalk = true;
				isAttack = false;
				anim.Play("walk");
				trigger.SendMessage("Reset");
				
			}else if ((int)j.x == 3) {
				yunCD = 1f + (PublicData.QLevel + PublicData.ELevel - 2) * PublicData.yunEffect;
				if (yunCD > 5) {
					yunCD = 5f;
				}
				if (!isYun) {
					anim.Play("idle");
					yunFx.SetActive(true);
					isYun = true;
				}
			}else if ((int)j.x == 9) {
				bingCD = 7f;
				if (!isBing) {
					spR.color = new Color(124f/255f, 163f/255f, 1);
					bingFx.SetActive(true);
					speedRate = 1 - 2 * (0.1f + 0.005f * (PublicData.QLevel - 1));
					if (speedRate < 0.2f) {
						speedRate = 0.2f;
					}
					isBing = true;
					
				}
			}else if ((int)j.x == 17) {
				yunCD = 1.2f * (1f + (PublicData.QLevel + PublicData.ELevel - 2) * PublicData.yunEffect);
				if (yunCD > 6) {
					yunCD = 6f;
				}
				if (!isYun) {
					anim.Play("idle");
					yunFx.SetActive(true);
					isYun = true;
				}
			}
			
			jinengEffectList.Add ((int)j.y);
		}
	}
	/// <summary>
	/// j.x is the skill id and y and z are effect codes. The shield is checked inside HurtEffect,
	/// so the id is used up even when both effects are blocked.
	/// </summary>
	void JinengHurtEffect2 (Vector3 j) {
		if (!jinengEffectList.Contains ((int)j.x)) {
			
			HurtEffect((int)j.y);
			HurtEffect((int)j.z);
			
			jinengEffectList.Add ((int)j.x);
		}
	}

	/// <summary>
	/// Like JinengHurtEffect2 but with three effect codes, in y, z and w.
	/// </summary>
	void JinengHurtEffect3 (Vector4 j) {
		if (!jinengEffectList.Contains ((int)j.x)) {
			
			HurtEffect((int)j.y);
			HurtEffect((int)j.z);
			HurtEffect((int)j.w);
			
			jinengEffectList.Add ((int)j.x);
		}
	}
	
	/// <summary>
	/// Armor and shield both write hurtRate, so while both are active the one applied last decides
	/// it. Speed-up and rage share speedUp in the same way.
	/// </summary>
	void EnhanceEffect (int t) {
		switch (t) {
			case 1:{
				if (!isHeal) {
					healFx.SetActive(true);
					isHeal = true;
				}
			}
				break;
			case 2:{
				if (!isArmmor) {
					hurtRate = PublicData.ArmmorEffect;
					armmorFx.SetActive(true);
					isArmmor = true;
				}
			}
				break;
			
			case 3:{
				if (!isSpeedUp) {
					speedUp = PublicData.SpeedUpEffect;
					speedUpFx.SetActive(true);
					isSpeedUp = true;
				}
			}
				break;
			
			case 4:{
				if (!isRage) {
					speedUp = PublicData.RageEffect;
					attackRate = 1 / PublicData.RageEffect;
					rageFx1.SetActive(true);
					rageFx2.SetActive(true);
					isRage = true;
				}
			}
				break;
			
			case 5:{
				if (!isShield) {
					hurtRate = 0.5f;
					shieldFx.SetActive(true);
					isShield = true;
				}
			}
				break;
		}
	}
	
	
	/// <summary>
	/// Each removal recomputes the shared multiplier from the buffs still active; for example,
	/// removing armor while shielded leaves hurtRate at 0.5.
	/// </summary>
	void CancelEffect (int t) {
		switch (t) {
		case 1:{
			if (isHeal) {
				healFx.SetActive(false);
				isHeal = false;
			}
		}
			break;
		case 2:{
			if (isArmmor) {
				hurtRate = isShield ? 0.5f : 1;
				armmorFx.SetActive(false);
				isArmmor = false;
			}
		}
			break;
			
		case 3:{
			if (isSpeedUp) {
				speedUp = isRage ? PublicData.RageEffect : 1;
				speedUpFx.SetActive(false);
				isSpeedUp = false;
			}
		}
			break;
			
		case 4:{
			if (isRage) {
				speedUp = isSpeedUp ? PublicData.SpeedUpEffect : 1;
				attackRate = 1;
				rageFx1.SetActive(false);
				rageFx2.SetActive(false);
				isRage = false;
			}
		}
			break;
			
		case 5:{
			if (isShield) {
				hurtRate = isArmmor ? PublicData.ArmmorEffect : 1;
				shieldFx.SetActive(false);
				isShield = false;
			}
		}
			break;
		}
	}
	
	void Die ()
	{
		if (!isDie) {
			isDie = true;
			isAttack = false;

			// The world position is projected to the screen with the first camera, then cast as a
			// ray from the third camera. Loot drops only where that ray meets a layer 14 collider
			// within 50 units.
			Vector3 screenPos = Camera.allCameras[0].WorldToScreenPoint(transform.position);

			Vector3 hit;
			Ray ray;
			RaycastHit hitInfo;

			ray = Camera.allCameras[2].ScreenPointToRay(screenPos);
			if(Physics.Raycast(ray, out hitInfo, 50f))          
			{
				if(hitInfo.collider.gameObject. layer == 14) {

					hit = hitInfo.point;
					Instantiate(Resources.Load("gold"), hit, Quaternion.identity);

					if (isCrystal) {
						// The integer Range(1, 4) picks 1, 2 or 3 for the prefab name.
						Instantiate(Resources.Load("C" + Random.Range(1, 4) + "L1"), hit, Quaternion.identity);
					}
				}

			}

			anim.Play ("die");

			// The delay lets the die animation play. Cancelling Attack2 stops a projectile that is
			// already queued.
			Invoke ("Die2", 0.3f);
			CancelInvoke ("Attack2");

			Instantiate (deaths, transform.position, Quaternion.identity);

			PublicData.AddCurGuaiCount(3);
			PublicData.AddExp (exp);
		}

	}
	
	/// <summary>
	/// Set only once, in Start, and read when the enemy dies.
	/// </summary>
	bool isCrystal;
	
	void Die2 () {
		Destroy (gameObject);
	}
}
