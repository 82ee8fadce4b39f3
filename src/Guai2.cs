/*
 * A Unity enemy that walks toward negative local Y, growing larger and faster as it goes down. It
 * stops to attack an object on layer 11 and takes damage and status effects through private
 * one-argument methods reached by message name. Start derives experience, damage and health from
 * PublicData.curLevel. Update then runs the freeze, burn, stun, heal and attack timers, but not
 * once dead or while a tutorial shows. Every damage path lowers health, refreshes the blood bar
 * and calls Die below 1 health. Skill ids are kept in two lists so each skill damages or affects
 * this creature only once.
 */
using UnityEngine;

public class Guai2 : MonoBehaviour {
	
	public int baseExp;
	public int levelExp;
	int exp;

	/// <summary>
	/// The type of the armor.
	/// </summary>
	int armorTyp; //怪物类型，声明盔甲的种类  
	/// <summary>
	/// The base speed.
	/// </summary>
	public float baseSpeed;//怪物的基础速度
	float speed; //怪物的速度

	public int baseHealth; //怪物的基础血量
	public int levelHealth; //每级增长增长血量
	int iniHealth; // 怪物当前基础血量
	float health; //怪物当前血量
	/// <summary>
	/// The attack interval.
	/// </summary>
	public float attackInterval;//怪物攻击时间间隔
	float scaleRate; //缩放比率
	public int baseDamage;
	public int levelDamage;

	int damage; //伤害大小
	bool isHurt = false; //是否受到伤害
	Animator anim; //动画器
	bool isAttack = false; //判断怪物是否攻击
	/// <summary>
	/// Counts down to the next Attack; contact seeds it with PublicData.beforeAttack so the first
	/// blow is delayed.
	/// </summary>
	float attackCD; //怪物攻击中的倒计时
	float baseScale; //初始Scale，当怪物透视点变远的时候缩小
	float curScale; //当前Scale

	[SerializeField]
	GameObject BloodBar; //血条
	SpriteRenderer spR; //怪物SpriteRenderer
	/// <summary>
	/// Set on contact with a layer-11 object; Update and Damage test it for null, which is how a
	/// destroyed target is noticed.
	/// </summary>
	GameObject qin; //攻击目标
	bool isBing, isHuo, isYun; //冰冻，燃烧，眩晕
	float bingCD, huoCD, yunCD, huoHurtCD; //冰冻，燃烧，眩晕倒计时
	[SerializeField]
	GameObject bingFx, huoFx, yunFx; //冰冻，燃烧，眩晕特效
	[SerializeField]
	GameObject healFx, armmorFx, speedUpFx, rageFx1, rageFx2, shieldFx; //辅助效果特效
	[SerializeField]
	AudioSource attacks; //攻击声音
	[SerializeField]
	Transform groundT; //ground游戏对象，判断怪物XZ轴平面的层次
	Object deaths; // 怪物死亡预设
	bool isHeal, isArmmor, isSpeedUp, isRage, isShield; //辅助效果判断变量
	bool isDie; //判断是否死亡
	bool isJineng; //技能抵挡判断
	bool isCrystal; //是否掉落装备碎片
	float hurtCD = -1f;

	void Start ()
	{
		spR = transform.GetComponent<SpriteRenderer> ();
		anim = transform.GetComponent<Animator> ();
		baseScale = transform.localScale.x;
		curScale = baseScale;
		scaleRate = PublicData.SceneScaleRate;
		// Integer division steps experience every 5 levels: curLevel 11 gives (10)/5 = 2, so exp =
		// baseExp + 2 * levelExp.
		exp = baseExp + (PublicData.curLevel - 1) / 5 * levelExp;
		// With n = curLevel - 1 the multiplier is n/5 + ((n/100 + 1) * n)/25, all integer. For n =
		// 50 that is 10 + 2 = 12, and for n = 150 it is 30 + 300/25 = 42, so growth speeds up past
		// level 100.
		damage = baseDamage + ((PublicData.curLevel - 1) / 5 + ((PublicData.curLevel - 1) / 100 + 1) * (PublicData.curLevel - 1) / 25) * levelDamage;
		// Health uses the same multiplier as damage, scaled by levelHealth.
		iniHealth = baseHealth + ((PublicData.curLevel - 1) / 5 + ((PublicData.curLevel - 1) / 100 + 1) * (PublicData.curLevel - 1) / 25) * levelHealth;
		health = iniHealth;
		speed = baseSpeed;
		deaths = Resources.Load ("Guai2_deaths");
		// The integer Range excludes 150, so one roll in 150 marks this creature to drop a crystal
		// on death.
		if (Random.Range (0, 150) == 2) {
			isCrystal = true;
		}
		// Burn damage per tick is 2 + ELevel, so 3 at ELevel 1.
		huoDamage = 3 + PublicData.ELevel - 1;
	}
	/// <summary>
	/// The is walk.
	/// </summary>
	bool isWalk = true; //判断是否可以移动
	/// <summary>
	/// The speed rate.
	/// </summary>
	float speedRate = 1f; //速度比率
	/// <summary>
	/// The attack rate.
	/// </summary>
	float attackRate = 1f; //攻击比率
	/// <summary>
	/// The speed up.
	/// </summary>
	float speedUp = 1f; //加速比率
	/// <summary>
	/// The hurt rate.
	/// </summary>
	float hurtRate = 1f; //受伤比率
	/// <summary>
	/// The heal CD.
	/// </summary>
	float healCD = 1f; //回血倒计时
	/// <summary>
	/// The hu o damage.
	/// </summary>
	int huoDamage = 1; //火伤害
	/// <summary>
	/// The cur jineng number.
	/// </summary>
	int curJinengNum = -1; //当前技能数量
	/// <summary>
	/// The jineng list.
	/// </summary>
	BetterList<int> jinengList = new BetterList<int> (); //受到技能伤害记录List
	/// <summary>
	/// The jineng effect list.
	/// </summary>
	BetterList<int> jinengEffectList = new BetterList<int> (); //技能效果记录list

	/// <summary>
	/// Each timer is decremented per frame, and an effect ends on the first frame its timer is at
	/// or below zero.
	/// </summary>
	void Update()
	{
		if (!isDie && !PublicData.isShowingTutorial) {
			if (isBing) { //冰冻处理过程
				if (bingCD > 0f) {
					bingCD -= Time.deltaTime;
				} else {
					speedRate = 1f;
					bingFx.SetActive (false);
					spR.color = Color.white;
					isBing = false;
				}
			}
			if (isHuo) {//燃烧处理过程
				if (huoCD > 0f) {
					huoCD -= Time.deltaTime;
					// Burn starts with huoHurtCD = 1 and huoCD = 2.1, so an unrefreshed burn ticks
					// Hurt2 at about 1 s and 2 s, then stops.
					if (huoHurtCD > 0f) {
						huoHurtCD -= Time.deltaTime;
					} else {
						Hurt2(huoDamage);
						huoHurtCD = 1f;
					}
				} else {
					huoFx.SetActive (false);
					isHuo = false;
				}
			}
			if (isYun) {//眩晕处理过程
				if (yunCD > 0f) {
					yunCD -= Time.deltaTime;
				} else {
					yunFx.SetActive (false);
					// On leaving stun, play the animation for whichever state (walking or
					// attacking) was active when the stun began.
					if(isWalk){
						anim.Play("guai2_walk");
					}else{
						anim.Play("guai2_attack");
					}
					isYun = false;
				}
			}
			// A stunned creature does not move. Movement multiplies speed by speedRate (freeze
			// slow) and speedUp (speed or rage buff).
			if (isWalk && !isYun) {
				transform.Translate (0, -1 * Time.deltaTime * speed * speedRate * speedUp, 0);
				// Lower ground means a higher order, so nearer creatures draw on top: ground y = 0
				// gives 61 and y = -1 gives 71.
				spR.sortingOrder = 1 + (int)((-1 * (groundT.position.y) + 6) * 10);//保证怪物可以挡住大门攻击
				if (isHeal) { //辅助效果，回血
					if (health < iniHealth) {
						// Regains iniHealth * HealEffect per second until back at iniHealth, but
						// the bar is refreshed only once a second below.
						health += Time.deltaTime * iniHealth * PublicData.HealEffect;
					}
					if (healCD > 0f) {
						healCD -= Time.deltaTime;
					} else {
						float bl = health / (float)iniHealth;
						BloodBar.SendMessage ("SetBlood2", bl);
						healCD = 1f;
					}
					((SpriteRenderer)healFx.GetComponent<Renderer> ()).sortingOrder = spR.sortingOrder + 1;
				}
				if (isArmmor) { //辅助效果，护甲
					((SpriteRenderer)armmorFx.GetComponent<Renderer> ()).sortingOrder = spR.sortingOrder + 1;
				}
				if (isSpeedUp) { //辅助效果，加速
					((SpriteRenderer)speedUpFx.GetComponent<Renderer> ()).sortingOrder = spR.sortingOrder + 1;
				}
				if (isRage) { //辅助效果，狂暴
					((SpriteRenderer)rageFx1.GetComponent<Renderer> ()).sortingOrder = spR.sortingOrder + 1;
					((SpriteRenderer)rageFx2.GetComponent<Renderer> ()).sortingOrder = spR.sortingOrder + 1;
				}
				if (isShield) { //辅助效果，护盾
					((SpriteRenderer)shieldFx.GetComponent<Renderer> ()).sortingOrder = spR.sortingOrder + 1;
				}
				// Scale and speed are recomputed from height each walking frame: at y = 5.6 both
				// equal the base value, and at y = -0.4 both are doubled.
				curScale = baseScale + baseScale * (-1 * transform.position.y + 5.6f) / 6;
				speed = baseSpeed + baseSpeed * (-1 * transform.position.y + 5.6f) / 6;
				transform.localScale = new Vector3 (curScale, curScale, 1f);
			}
			if (isAttack && !isYun) {
				if (attackCD > 0f) {
					attackCD -= Time.deltaTime;
				} else {
					Attack ();
				}
				// If the target has been destroyed, go back to walking.
				if (qin == null) { //攻击目标死亡判断
					isAttack = false;
					isWalk = true;
					anim.Play("guai2_walk");
				}
			}
		}
	}

	/// <summary>
	/// Guarded by isWalk, so only the first layer-11 contact sets the target and starts the
	/// pre-attack delay.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 11 && isWalk) {
			isWalk = false;
			isAttack = true;
			attackCD = PublicData.beforeAttack;
			anim.Play("guai2_idle");
			qin = other.gameObject;
		}
	}

	/// <summary>
	/// Enter does not fire again for a collider already overlapping. This catches a creature
	/// knocked back into walking while still touching its target.
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		if (isWalk && other.gameObject.layer == 11) {
			isWalk = false;
			isAttack = true;
			attackCD = PublicData.beforeAttack;
			anim.Play("guai2_idle");
			qin = other.gameObject;
		}
	}

	/// <summary>
	/// Rage sets attackRate below 1, shortening the interval. The hit lands 0.4 s later, and Die
	/// cancels a pending Damage.
	/// </summary>
	void Attack(){
		anim.Play("guai2_attack");
		attackCD = attackInterval * attackRate;
		Invoke ("Damage", 0.4f);
	}

	/// <summary>
	/// The target may be destroyed during the 0.4 s delay, hence the null check.
	/// </summary>
	void Damage(){
		if (qin != null) {
			attacks.Play (); //音效播放
			qin.SendMessage ("Hurt", damage);
		}
	}

	/// <summary>
	/// h.x is raw damage and h.y a flag; y == 0 adds 25% and shows the red label. For example, 40
	/// damage under shield (0.5) gives 20, then 25 on the red path.
	/// </summary>
	void Hurt(Vector2 h){ //受到伤害
		int hI = (int)(h.x * hurtRate);
		GameObject obj;
		if((int)h.y == 0){
			hI = (int)((float)hI * 1.25f);
			obj = (GameObject)Instantiate(Resources.Load("hurtLabelRed"), transform.position + new Vector3(0f,0f,-1f), Quaternion.identity);
			obj.SendMessage("SetNum", hI);
		}else{
			obj = (GameObject)Instantiate(Resources.Load("hurtLabelNormal"), transform.position + new Vector3(0f,0f,-1f), Quaternion.identity);
			obj.SendMessage("SetNum", hI);
		}
		health -= hI;
		float blood = health / (float)iniHealth;
		BloodBar.SendMessage ("SetBlood", blood);
		// Health is a float that healing raises fractionally, so death is tested as below 1 rather
		// than at 0.
		if (health < 1f) {
			Die ();
		} else {
			// Any surviving hit nudges the creature back 0.02 and forces it to walk again,
			// interrupting an attack; OnTriggerStay2D can then restart it.
			transform.Translate(0, 0.02f, 0);
			curScale -= baseScale * (0.02f/speed) * scaleRate;
			spR.sortingOrder = 1 + (int)((-1 * (groundT.position.y) + 6) * 10);
			isWalk = true;
			isAttack = false;
			anim.Play("guai2_walk");
		}
	}

	/// <summary>
	/// j.x is damage and j.y a skill id. An id is recorded after its first hit and the list is
	/// never cleared, so each id damages this creature at most once.
	/// </summary>
	void JinengHurt(Vector2 j){
		j = new Vector2(j.x * hurtRate, j.y);
		if (!jinengList.Contains ((int)j.y)) {
			GameObject obj = (GameObject)Instantiate(Resources.Load("hurtLabelNormal"), transform.position + new Vector3(0f,0f,-1f), Quaternion.identity);
			obj.SendMessage("SetNum", (int)j.x);
			health -= (int)j.x;
			float blood = health / (float)iniHealth;
			BloodBar.SendMessage ("SetBlood", blood);
			if (health < 1f) {
				Die ();
			} else {
				transform.Translate(0, 0.02f, 0);
				curScale -= baseScale * (0.02f/speed) * scaleRate;
				spR.sortingOrder = 1 + (int)((-1 * (groundT.position.y) + 6) * 10);
				isWalk = true;
				isAttack = false;
				anim.Play("guai2_walk");
			}
			jinengList.Add ((int)j.y);
		}
	}

	/// <summary>
	/// Same once-per-id damage as JinengHurt, but without knockback or interrupting an attack.
	/// </summary>
	void JinengHurt2(Vector2 j){
		j = new Vector2(j.x * hurtRate, j.y);
		if (!jinengList.Contains ((int)j.y)) {
			GameObject obj = (GameObject)Instantiate(Resources.Load("hurtLabelNormal"), transform.position + new Vector3(0f,0f,-1f), Quaternion.identity);
			obj.SendMessage("SetNum", (int)j.x);
			health -= (int)j.x;
			float blood= health / (float)iniHealth;
			BloodBar.SendMessage ("SetBlood", blood);
			if (health < 1f) {
				Die ();
			}
			jinengList.Add ((int)j.y);
		}
	}

	void ResetJineng(){
		isJineng = false;
	}

	/// <summary>
	/// Used by burn ticks: no red bonus, no knockback.
	/// </summary>
	void Hurt2(int d){ //受到伤害
		int hI = (int)(d * hurtRate);
		GameObject obj = (GameObject)Instantiate(Resources.Load("hurtLabelNormal"), transform.position + new Vector3(0f,0f,-1f), Quaternion.identity);
		obj.SendMessage("SetNum", hI);
		health -= hI;
		float blood = health / (float)iniHealth;
		BloodBar.SendMessage ("SetBlood", blood);
		if (health < 1f) {
			Die ();
		}
	}

	/// <summary>
	/// An active shield blocks every type, and unknown types do nothing. Timers are overwritten
	/// rather than extended, so a later type 0 (4 s) shortens a running type 9 freeze (7 s).
	/// </summary>
	void HurtEffect(int typ){ //受伤效果接收，0为冰冻，1为燃烧，2为后退，3为眩晕
		if ( ! isShield) {
			switch (typ) {
			case 0:
				bingCD = 4f;
				if (!isBing) {
					spR.color = new Color (124f / 255f, 163f / 255f, 1f, 1f);
					bingFx.SetActive (true);
					// QLevel 1 gives 0.9 of normal speed, and QLevel 121 reaches the 0.3 floor.
					// Only the first freeze sets the slow; later ones just reset the timer.
					speedRate = 1f - (0.1f + 0.005f * (PublicData.QLevel - 1));
					if (speedRate < 0.3f) {
						speedRate = 0.3f;
					}
					isBing = true;
				}
				break;
			case 1:
				huoCD = 2.1f;
				if (!isHuo) {
					huoFx.SetActive (true);
					huoHurtCD = 1f;
					isHuo = true;
				}
				break;
			case 2:
				// The push distance grows with WLevel and is capped at 1.5 units.
				float scaleV = 0.1f + PublicData.WLevel * PublicData.levelWEffect;
				if (scaleV > 1.5f) {
					scaleV = 1.5f;
				}
				transform.Translate (0, scaleV, 0);
				curScale -= baseScale * (scaleV / speed) * scaleRate;
				spR.sortingOrder = 1 + (int)((-1 * (groundT.position.y) + 6) * 10);
				isWalk = true;
				isAttack = false;
				anim.Play ("guai2_walk");
				break;
			case 3:
				// Stun lasts 1 s plus (QLevel + ELevel - 2) * yunEffect, capped at 5 s.
				yunCD = (1f + (PublicData.QLevel + PublicData.ELevel - 2) * PublicData.yunEffect);
				if(yunCD > 5f){
					yunCD = 5f;
				}
				if (!isYun) {
					anim.Play ("guai2_idle");
					yunFx.SetActive (true);
					isYun = true;
				}
				break;
			case 9: //二级冰冻
				bingCD = 7f;
				if (!isBing) {
					spR.color = new Color (124f / 255f, 163f / 255f, 1f, 1f);
					bingFx.SetActive (true);
					// The slow is doubled: QLevel 1 gives 0.8, and QLevel 61 hits the 0.2 floor.
					// If a type 0 freeze is already active, only the timer changes.
					speedRate = 1f - 2 * (0.1f + 0.005f * (PublicData.QLevel - 1));
					if (speedRate < 0.2f) {
						speedRate = 0.2f;
					}
					isBing = true;
				}
				break;
			case 17: //二级晕圈
				// Stun is 1.2 times the type 3 duration, capped at 6 s.
				yunCD = 1.2f * (1f + (PublicData.QLevel + PublicData.ELevel - 2) * PublicData.yunEffect);
				if (yunCD > 6f) {
					yunCD = 6f;
				}
				if (!isYun) {
					anim.Play ("guai2_idle");
					yunFx.SetActive (true);
					isYun = true;
				}
				break;
			}
		}
	}

	/// <summary>
	/// j.x is the effect type and j.y the skill id. While shielded nothing is recorded, so the same
	/// id can still apply once the shield drops.
	/// </summary>
	void JinengHurtEffect(Vector2 j){ //只作用于技能的受伤效果处理
		if (!jinengEffectList.Contains ((int)j.y) && !isShield) {
			switch ((int)j.x) {
			case 0:
				bingCD = 4f;
				if (!isBing) {
					spR.color = new Color (124f / 255f, 163f / 255f, 1f, 1f);
					bingFx.SetActive (true);
					speedRate = 1f - (0.1f + 0.005f * (PublicData.QLevel - 1));
					if (speedRate < 0.3f) {
						speedRate = 0.3f;
					}
					isBing = true;
				}
				break;
			case 1:
				huoCD = 2.1f;
				if (!isHuo) {
					huoFx.SetActive (true);
					huoHurtCD = 1f;
					isHuo = true;
				}
				break;
			case 2:
				float scaleV = 0.1f + PublicData.WLevel * PublicData.levelWEffect;
				if (scaleV > 1.5f) {
					scaleV = 1.5f;
				}
				transform.Translate (0, scaleV, 0);
				curScale -= baseScale * (scaleV / speed) * scaleRate;
				spR.sortingOrder = 1 + (int)((-1 * (groundT.position.y) + 6) * 10);
				isWalk = true;
				isAttack = false;
				anim.Play ("guai2_walk");
				break;
			case 3:
				yunCD = (1f + (PublicData.QLevel + PublicData.ELevel - 2) * PublicData.yunEffect);
				if(yunCD > 5f){
					yunCD = 5f;
				}
				if (!isYun) {
					anim.Play ("guai2_idle");
					yunFx.SetActive (true);
					isYun = true;
				}
				break;
			case 9: //二级冰冻
				bingCD = 7f;
				if (!isBing) {
					spR.color = new Color (124f / 255f, 163f / 255f, 1f, 1f);
					bingFx.SetActive (true);
					speedRate = 1f - 2 * (0.1f + 0.005f * (PublicData.QLevel - 1));
					if (speedRate < 0.2f) {
						speedRate = 0.2f;
					}
					isBing = true;
				}
				break;
			case 17: //二级晕圈
				yunCD = 1.2f * (1f + (PublicData.QLevel + PublicData.ELevel - 2) * PublicData.yunEffect);
				if (yunCD > 6f) {
					yunCD = 6f;
				}
				if (!isYun) {
					anim.Play ("guai2_idle");
					yunFx.SetActive (true);
					isYun = true;
				}
				break;
			}
			jinengEffectList.Add ((int)j.y);
		}
	}

	/// <summary>
	/// j.x is the skill id and y, z are effect types passed to HurtEffect. The id is recorded even
	/// when a shield blocked both effects. It shares jinengEffectList with the other skill-effect
	/// methods.
	/// </summary>
	void JinengHurtEffect2(Vector3 j){ //两个效果
		if (!jinengEffectList.Contains ((int)j.x)) {
			HurtEffect ((int)j.y);
			HurtEffect ((int)j.z);
			jinengEffectList.Add ((int)j.x);
		}
	}

	/// <summary>
	/// Same as JinengHurtEffect2 with a third effect in w.
	/// </summary>
	void JinengHurtEffect3(Vector4 j){ //三个效果
		if (!jinengEffectList.Contains ((int)j.x)) {
			HurtEffect ((int)j.y);
			HurtEffect ((int)j.z);
			HurtEffect((int)j.w);
			jinengEffectList.Add ((int)j.x);
		}
	}

	/// <summary>
	/// Each buff applies only once while active. Armor and shield both write hurtRate, and speed-up
	/// and rage both write speedUp, so the later one wins.
	/// </summary>
	void EnhanceEffect(int t){//辅助效果，1为回血，2为护甲提升，3为加速，4为狂暴，5为护盾
		switch(t){
		case 1:
			if(!isHeal){
				healFx.SetActive(true);
				isHeal = true;
			}
			break;
		case 2:
			if(!isArmmor){
				hurtRate = PublicData.ArmmorEffect;
				armmorFx.SetActive(true);
				isArmmor = true;
			}
			break;
		case 3:
			if(!isSpeedUp){
				speedUp = PublicData.SpeedUpEffect;
				speedUpFx.SetActive(true);
				isSpeedUp = true;
			}
			break;
		case 4:
			if(!isRage){
				speedUp = PublicData.RageEffect;
				attackRate = 1f/PublicData.RageEffect;
				rageFx1.SetActive(true);
				rageFx2.SetActive(true);
				isRage = true;
			}
			break;
		case 5:
			if(!isShield){
				hurtRate = 0.5f;
				shieldFx.SetActive(true);
				isShield = true;
			}
			break;
		}
	}

	/// <summary>
	/// Removing a buff restores the value from a partner buff still active: dropping armor while
	/// shielded keeps hurtRate at 0.5.
	/// </summary>
	void CancelEffect(int t){
		switch(t){
		case 1:
			if(isHeal){
				healFx.SetActive(false);
				isHeal = false;
			}
			break;
		case 2:
			if(isArmmor){
				hurtRate = isShield ? 0.5f : 1f;
				armmorFx.SetActive(false);
				isArmmor = false;
			}
			break;
		case 3:
			if(isSpeedUp){
				speedUp = isRage ? PublicData.RageEffect : 1f;
				speedUpFx.SetActive(false);
				isSpeedUp = false;
			}
			break;
		case 4:
			if(isRage){
				speedUp = isSpeedUp ? PublicData.SpeedUpEffect : 1f;
				attackRate = 1f;
				rageFx1.SetActive(false);
				rageFx2.SetActive(false);
				isRage = false;
			}
			break;
		case 5:
			if(isShield){
				hurtRate = isArmmor ? PublicData.ArmmorEffect : 1f;
				shieldFx.SetActive(false);
				isShield = false;
			}
			break;
		}
	}

	void Die(){
		// Burn and a hit can both bring health below 1 in one frame; this guard makes rewards and
		// the death sequence happen once.
		if (!isDie) {
			isDie = true;
			isAttack = false;
			// The creature's screen position under camera 0 is cast as a ray from camera 2. Loot
			// spawns only where that ray hits a layer-14 collider within 50 units.
			Vector3 screenPos = Camera.allCameras[0].WorldToScreenPoint(transform.position);
			Vector3 hitPoint;
			Ray ray = Camera.allCameras[2].ScreenPointToRay(screenPos);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 50f) && hit.collider.gameObject.layer == 14){
				hitPoint = hit.point;
				Instantiate(Resources.Load("gold"), hitPoint, Quaternion.identity);
				if(isCrystal){
					// The integer Range yields 1, 2 or 3, choosing one of three crystal prefabs.
					Instantiate(Resources.Load("C" + Random.Range(1, 4) + "L1"), hitPoint, Quaternion.identity);
				}
			}
			anim.Play ("guai2_die");
			// Destruction waits 0.3 s so the death animation can start; isDie already halts
			// Update.
			Invoke ("Die2", 0.3f);
			CancelInvoke ("Damage");
			Instantiate (deaths, transform.position, Quaternion.identity);
			PublicData.AddCurGuaiCount (2);
			// Grants the experience computed in Start.
			PublicData.AddExp (exp);
		}
	}

	void Die2(){
		Destroy (gameObject);
	}
}
