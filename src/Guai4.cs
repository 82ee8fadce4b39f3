/*
 * Drives one enemy from spawn to death: Start scales its experience and health to the current
 * level and loads its prefabs. Update then walks it down the screen, growing its size and speed as
 * it descends, and counts down its attack and status timers. Other objects reach it through Unity
 * messages: StartAttack and KeepWalk switch between walking and firing, the Hurt and JinengHurt
 * methods subtract health, and HurtEffect and the JinengHurtEffect methods start slow,
 * damage-over-time, knockback and stun states that Update later expires. The flags isWalk,
 * isAttack, isSkill, isYun and isDie are shared by all of these and decide what Update does each
 * frame. Die runs once, spawns rewards and schedules Die2 to destroy the object.
 */
using UnityEngine;

public class Guai4 : MonoBehaviour
{

    private float hurtCD = -1f;
    private bool isWalk = true;
    /// <summary>
    /// Multiplier on walking speed. It is 1 normally, lowered by the slow effects in HurtEffect,
    /// and set back to 1 when bingCD runs out.
    /// </summary>
    private float speedRate = 1f;
    public int baseExp;
    public int levelExp;
    private int exp;
    private int armorTyp; //盔甲类型 无为0 盾为1 重为2
    public float baseSpeed;
    private float speed;
    public int baseHealth;
    public int levelHealth;
    private int iniHealth;
    private int health;
    public float attackInterval; //攻击间隔
    private float scaleRate;
    /// <summary>
    /// Damage per burn tick, recomputed from ELevel in Start.
    /// </summary>
    private int huoDamage = 1;
    private bool isHurt;
    private Animator anim;
    private bool isAttack;
    private float attackCD;
    private float baseScale;
    /// <summary>
    /// Set each walking frame from the vertical position. Knockback lowers it, but the next walking
    /// frame recomputes it from position.
    /// </summary>
    private float curScale;
    [SerializeField]
    private GameObject BloodBar;
    private SpriteRenderer spR;
    private GameObject qin;
    private bool isBing;
    private bool isHuo;
    private bool isYun;
    private float bingCD;
    private float huoCD;
    private float yunCD;
    private float huoHurtCD;
    [SerializeField]
    private GameObject bingFx;
    [SerializeField]
    private GameObject huoFx;
    [SerializeField]
    private GameObject yunFx;
    [SerializeField]
    private Transform groundT;
    private int curJinengNum = -1;
    /// <summary>
    /// Ids of skill hits that have already dealt damage. Entries are only ever added, so each id
    /// hurts this enemy once.
    /// </summary>
    private BetterList<int> jinengList = new BetterList<int>();
    /// <summary>
    /// Ids of skill hits that have already applied effects. It is kept apart from jinengList so one
    /// id can both deal damage and apply effects, once each.
    /// </summary>
    private BetterList<int> jinengEffectList = new BetterList<int>();
    private Object deaths;
    private GameObject trigger;
    private bool isDie;
    private bool isJineng;
    private Object bullet;
    private Object enhanceA;
    private Object enhanceB;
    private Object enhanceC;
    /// <summary>
    /// Instance spawned by SkillEffect2 and destroyed in Die2.
    /// </summary>
    private GameObject enhanceBGo;
    private Object golds;
    private bool isSkill;
    private Object skills;

    // Use this for initialization
    void Start()
    {
        spR = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        baseScale = transform.localScale.x;
        curScale = baseScale;
        scaleRate = PublicData.SceneScaleRate;
        // Integer division steps experience every 5 levels: curLevel 11 gives (10 / 5) = 2, so exp
        // = baseExp + 2 * levelExp.
        exp = baseExp + ((PublicData.curLevel - 1) / 5) * levelExp;
        // All terms are integer divisions. curLevel 51 gives 10 + 1 * 1 = 11 levelHealth steps,
        // and curLevel 121 gives 24 + 2 * 2 = 28, because the every-50 term doubles from level
        // 121.
        iniHealth = baseHealth + ((PublicData.curLevel - 1) / 5 + ((PublicData.curLevel - 1) / 120 + 1) * ((PublicData.curLevel - 1) / 50)) * levelHealth;
        health = iniHealth;
        speed = baseSpeed;
        bullet = Resources.Load("Fx_guai4a");
        // trigger is told to Reset whenever knockback forces a walk.
        trigger = transform.FindChild("attackTrigger").gameObject;
        enhanceA = Resources.Load("Fx_enhance4a");
        enhanceB = Resources.Load("Fx_enhance4b");
        enhanceC = Resources.Load("Fx_enhance4c");
        skills = Resources.Load("Guai_skills");
        golds = Resources.Load("golds_L");
        // Schedules one Skill call 12 seconds after Start; Skill itself schedules no further call.
        Invoke("Skill", 12f);
        deaths = Resources.Load("Guai4_deaths");
        // Integer division: ELevel 1 gives 3 / 2 = 1, and ELevel 4 gives 6 / 2 = 3.
        huoDamage = (3 + (PublicData.ELevel - 1)) / 2;
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing runs once dead or while a tutorial shows, so every countdown below pauses
        // meanwhile.
        if (!isDie && !PublicData.isShowingTutorial)
        {
            if (isBing)
            {
                if (bingCD > 0f)
                {
                    bingCD -= Time.deltaTime;
                }
                else
                {
                    // When bingCD runs out, the speed multiplier, tint and effect object all
                    // revert together.
                    speedRate = 1f;
                    bingFx.SetActive(false);
                    spR.color = Color.white;
                    isBing = false;
                }
            }
            if (isHuo)
            {
                if (huoCD > 0f)
                {
                    huoCD -= Time.deltaTime;
                    // The first tick comes 1 s after ignition and then every second while huoCD
                    // lasts. The 2.1 s duration set in HurtEffect gives two ticks, and reapplying
                    // renews huoCD without resetting this tick timer.
                    if (huoHurtCD > 0f)
                    {
                        huoHurtCD -= Time.deltaTime;
                    }
                    else
                    {
                        Hurt2(huoDamage);
                        huoHurtCD = 1f;
                    }
                }
                else
                {
                    huoFx.SetActive(false);
                    isHuo = false;
                }
            }
            if (isYun)
            {
                if (yunCD > 0)
                {
                    yunCD -= Time.deltaTime;
                }
                else
                {
                    yunFx.SetActive(false);
                    // Ending a stun replays the animation for whichever state isWalk says the
                    // enemy is in.
                    if (isWalk)
                    {
                        anim.Play("walk");
                    }
                    else
                    {
                        anim.Play("attack");
                    }
                    isYun = false;
                }
            }


            // Walking stops while stunned or when isWalk is cleared by an attack or skill.
            // Movement is along local -y.
            if (isWalk && !isYun)
            {
                transform.Translate(0, -1 * Time.deltaTime * speed * speedRate, 0);
                // A lower ground point draws in front: groundT at y = -1 gives 1 + (1 + 6) * 10 =
                // 71.
                spR.sortingOrder = 1 + (int)((-1f * groundT.position.y + 6f) * 10f);
                // Size and speed share one factor from height: at y = 5.6 both equal their base,
                // and at y = -0.4 both are doubled.
                curScale = baseScale + (baseScale * (-1f * transform.position.y + 5.6f) / 6);
                speed = baseSpeed + (baseSpeed * (-1f * transform.position.y + 5.6f) / 6);
                transform.localScale = new Vector3(curScale, curScale, 1);
            }
            // Attacks count down only while not stunned, so a stun delays the next shot by its
            // length.
            if (isAttack && !isYun)
            {
                if (attackCD > 0f)
                {
                    attackCD -= Time.deltaTime;
                }
                else
                {
                    //攻击处理
                    Attack();
                }
            }
        }
    }

    void StartAttack()
    {
        // Acts only from the walking state, so a repeat call, or one during a skill when isWalk is
        // false, is ignored. The first shot waits PublicData.beforeAttack seconds.
        if(isWalk)
        {
            isWalk = false;
            isAttack = true;
            attackCD = PublicData.beforeAttack;
        }
        
    }
    /// <summary>
    /// Returns to walking unconditionally and clears isAttack.
    /// </summary>
    void KeepWalk()
    {
        isAttack = false;
        isWalk = true;
        anim.Play("walk");
    }
    /// <summary>
    /// Starts the timed skill sequence. The enemy idles for 1.5 s, then SkillEffect1 plays the
    /// attack animation. SkillEffect2 spawns the effects 0.3 s later, and SkillEnd resumes walking
    /// (unless attacking) 1.8 s after SkillEffect1, 3.3 s after Skill. While it runs, isWalk false
    /// stops movement and isSkill keeps knockback from forcing a walk.
    /// </summary>
    void Skill()
    {
        isSkill = true;
        isWalk = false;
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
        Instantiate(skills, transform.position, Quaternion.identity);
        Instantiate(enhanceA, transform.position + new Vector3(0, -0.7f, 0), Quaternion.identity);
        // Spawned at a fixed world point and kept so Die2 can destroy it.
        enhanceBGo = (GameObject)Instantiate(enhanceB, new Vector3(0, 5, 0), Quaternion.identity);
    }
    void SkillEnd()
    {
        isSkill = false;
        if (!isAttack)
        {
            isWalk = true;
            anim.Play("walk");
        }
    }
    /// <summary>
    /// Resets attackCD at once and fires the projectile 0.3 s later in Attack2, timed to the
    /// animation.
    /// </summary>
    void Attack()
    {
        anim.Play("attack");
        attackCD = attackInterval;
        Invoke("Attack2",0.3f);
    }
    void Attack2()
    {
        Instantiate(bullet, transform.position + new Vector3(0, -0.8f, 0), Quaternion.identity);
    }

    /// <summary>
    /// Only h.x is used, truncated to int, as the damage. The label shows it, the bar gets health
    /// as a fraction of iniHealth, and Die is called once health drops below 1.
    /// </summary>
    void Hurt(Vector2 h)
    {
        int hh = (int)h.x;
        GameObject go = (GameObject)Instantiate(Resources.Load("hurtLabelNormal"), transform.position + new Vector3(0, 0, -1), Quaternion.identity);
        go.SendMessage("SetNum", hh);
        health -= hh;
        float percent = (float)health / (float)iniHealth;
        BloodBar.SendMessage("SetBlood", percent);
        if (health < 1)
        {
            Die();
        }
    }
    void JinengHurt(Vector2 j)
    {
        // j.x is the damage and j.y an id. A repeated id is ignored, so one skill instance hurts
        // this enemy once even if it touches it again.
        if (!jinengList.Contains((int)j.y))
        {
            GameObject go = (GameObject)Instantiate(Resources.Load("hurtLabelNormal"), transform.position + new Vector3(0, 0, -1), Quaternion.identity);
            go.SendMessage("SetNum", (int)j.x);
            health -= (int)j.x;
            float percent = (float)health / (float)iniHealth;
            BloodBar.SendMessage("SetBlood", percent);
            if (health < 1)
            {
                Die();
            }
            jinengList.Add(((int)j.y));
        }
    }
    /// <summary>
    /// Same as JinengHurt and shares its list, so an id seen by either method is ignored by both.
    /// </summary>
    void JinengHurt2(Vector2 j)
    {
        if (!jinengList.Contains((int)j.y))
        {
            GameObject go = (GameObject)Instantiate(Resources.Load("hurtLabelNormal"), transform.position + new Vector3(0, 0, -1), Quaternion.identity);
            go.SendMessage("SetNum", (int)j.x);
            health -= (int)j.x;
            float percent = (float)health / (float)iniHealth;
            BloodBar.SendMessage("SetBlood", percent);
            if (health < 1)
            {
                Die();
            }
            jinengList.Add((int)j.y);
        }
    }
    void ResetJineng()
    {
        isJineng = false;
    }
    /// <summary>
    /// Damage by a plain integer with the same label, bar and death handling as Hurt. Update uses
    /// it for burn ticks.
    /// </summary>
    void Hurt2(int d)
    {
        GameObject go = (GameObject)Instantiate(Resources.Load("hurtLabelNormal"), transform.position + new Vector3(0, 0, -1), Quaternion.identity);
        go.SendMessage("SetNum", d);
        health -= d;
        float percent = (float)health / (float)iniHealth;
        BloodBar.SendMessage("SetBlood", percent);
        if (health < 1)
        {
            Die();
        }
    }

    void HurtEffect(int typ)
    {
        // typ selects the effect; any value without a case does nothing.
        switch (typ)
        {
            case 0:
                {
                    // Reapplying only renews the timer; while already slowed, colour and speedRate
                    // are left as they are.
                    bingCD = 4f;
                    if (!isBing)
                    {

                        spR.color = new Color(124f / 255, 163f / 255, 1f);
                        bingFx.SetActive(true);
                        // QLevel 1 gives 1 - 0.5 * 0.1 = 0.95. Each further level cuts another
                        // 0.0025, and the 0.5 floor is reached only at QLevel 181.
                        speedRate = 1f - 0.5f * (0.1f + 0.005f * (PublicData.QLevel - 1));
                        if (speedRate < 0.5f)
                        {
                            speedRate = 0.5f;
                        }
                        isBing = true;

                    }

                    break;
                }
            case 1:
                {
                    // Burn lasts 2.1 s from the latest application.
                    huoCD = 2.1f;

                    if (!isHuo)
                    {
                        huoFx.SetActive(true);
                        huoHurtCD = 1f;
                        isHuo = true;
                    }

                    break;
                }
            case 2:
                {
                    // Pushes the enemy up by upHigh, capped at 0.8. With WLevel * levelWEffect at
                    // 0.4, upHigh is 0.4 * 0.5 = 0.2.
                    float upHigh = 0.4f * (0.1f + PublicData.WLevel * PublicData.levelWEffect);
                    if (upHigh > 0.8f)
                    {
                        upHigh = 0.8f;
                    }
                    transform.Translate(0, upHigh, 0);
                    // Only curScale changes here; localScale is rewritten from position on the
                    // next walking frame.
                    curScale -= baseScale * (upHigh / speed) * scaleRate;
                    spR.sortingOrder = 1 + (int)((-1f * groundT.position.y + 6f) * 10f);
                    // During a skill the walk and attack flags are left alone so the skill
                    // sequence stays in control. Otherwise the attack is dropped and trigger is
                    // told to Reset.
                    if (!isSkill)
                    {
                        isWalk = true;
                        isAttack = false;
                        anim.Play("walk");
                        trigger.SendMessage("Reset");
                    }

                    break;
                }
            case 3:
                {
                    // With QLevel + ELevel = 2 the stun lasts 0.5 s, growing by 0.5 * yunEffect
                    // for each combined level above that, capped at 2.5 s. A new stun replaces the
                    // remaining time.
                    yunCD = 0.5f * (1f + (PublicData.QLevel + PublicData.ELevel - 2) * PublicData.yunEffect);
                    if (yunCD > 2.5f)
                    {
                        yunCD = 2.5f;
                    }
                    if (!isYun)
                    {
                        anim.Play("idle");
                        yunFx.SetActive(true);
                        isYun = true;
                    }
                    break;
                }


            case 9:
                {
                    // Stronger slow: 7 s, and QLevel 1 gives 0.9, floored at 0.3. If the enemy is
                    // already slowed, only the timer changes and the earlier speedRate stays.
                    bingCD = 7f;
                    if (!isBing)
                    {
                        spR.color = new Color(124f / 255, 163f / 255, 1f);
                        bingFx.SetActive(true);
                        speedRate = 1f - (0.1f + 0.005f * (PublicData.QLevel - 1));
                        if (speedRate < 0.3f)
                        {
                            speedRate = 0.3f;
                        }
                        isBing = true;
                    }

                    break;
                }
            case 17:
                {
                    // Longer stun: 0.6 s base and a 3 s cap.
                    yunCD = 0.6f * (1f + (PublicData.QLevel + PublicData.ELevel - 2) * PublicData.yunEffect);
                    if (yunCD > 3f)
                    {
                        yunCD = 3f;
                    }
                    if (!isYun)
                    {
                        anim.Play("idle");
                        yunFx.SetActive(true);
                        isYun = true;
                    }
                    break;
                }
        }
    }
    void JinengHurtEffect(Vector2 j)
    {
        // j.x is the effect type, with the same cases as HurtEffect, and j.y an id recorded in
        // jinengEffectList, so one id applies its effect once.
        if (!jinengEffectList.Contains((int)j.y))
        {
            switch ((int)j.x)
            {
                case 0:
                    {
                        bingCD = 4f;
                        if (!isBing)
                        {

                            spR.color = new Color(124f / 255, 163f / 255, 1f);
                            bingFx.SetActive(true);
                            speedRate = 1f - 0.5f * (0.1f + 0.005f * (PublicData.QLevel - 1));
                            if (speedRate < 0.5f)
                            {
                                speedRate = 0.5f;
                            }
                            isBing = true;

                        }

                        break;
                    }
                case 1:
                    {
                        huoCD = 2.1f;

                        if (!isHuo)
                        {
                            huoFx.SetActive(true);
                            huoHurtCD = 1f;
                            isHuo = true;
                        }

                        break;
                    }
                case 2:
                    {
                        float upHigh = 0.4f * (0.1f + PublicData.WLevel * PublicData.levelWEffect);
                        if (upHigh > 0.8f)
                        {
                            upHigh = 0.8f;
                        }
                        transform.Translate(0, upHigh, 0);
                        curScale -= baseScale * (upHigh / speed) * scaleRate;
                        spR.sortingOrder = 1 + (int)((-1f * groundT.position.y + 6f) * 10f);
                        if (!isSkill)
                        {
                            isWalk = true;
                            isAttack = false;
                            anim.Play("walk");
                            trigger.SendMessage("Reset");
                        }

                        break;
                    }
                case 3:
                    {
                        yunCD = 0.5f * (1f + (PublicData.QLevel + PublicData.ELevel - 2) * PublicData.yunEffect);
                        if (yunCD > 2.5f)
                        {
                            yunCD = 2.5f;
                        }
                        if (!isYun)
                        {
                            anim.Play("idle");
                            yunFx.SetActive(true);
                            isYun = true;
                        }
                        break;
                    }


                case 9:
                    {
                        bingCD = 7f;
                        if (!isBing)
                        {
                            spR.color = new Color(124f / 255, 163f / 255, 1f);
                            bingFx.SetActive(true);
                            speedRate = 1f - (0.1f + 0.005f * (PublicData.QLevel - 1));
                            if (speedRate < 0.3f)
                            {
                                speedRate = 0.3f;
                            }
                            isBing = true;
                        }

                        break;
                    }
                case 17:
                    {
                        yunCD = 0.6f * (1f + (PublicData.QLevel + PublicData.ELevel - 2) * PublicData.yunEffect);
                        if (yunCD > 3f)
                        {
                            yunCD = 3f;
                        }
                        if (!isYun)
                        {
                            anim.Play("idle");
                            yunFx.SetActive(true);
                            isYun = true;
                        }
                        break;
                    }
            }
            // The id is recorded even when j.x matches no case.
            jinengEffectList.Add((int)j.y);
        }

    }
    void JinengHurtEffect2(Vector3 j)
    {
        // j.x is the id and j.y, j.z two effect types, both passed to HurtEffect under that single
        // id.
        if (!jinengEffectList.Contains((int)j.x))
        {
            HurtEffect((int)j.y);
            HurtEffect((int)j.z);
            jinengEffectList.Add((int)j.x);
        }
    }
    void JinengHurtEffect3(Vector4 j)
    {
        // Three effect types in y, z and w under the id in x.
        if (!jinengEffectList.Contains((int)j.x))
        {
            HurtEffect((int)j.y);
            HurtEffect((int)j.z);
            HurtEffect((int)j.w);
            jinengEffectList.Add((int)j.x);

        }
    }

    void EnhanceEffect(int t)
    {
        switch (t)
        {
            case 0:
                {
                    break;
                }
        }
    }
    void CancelEffect(int t)
    {
        switch (t)
        {
            case 0:
                {

                    break;
                }
        }
    }
    void Die()
    {
        // Every damage path calls Die while health is below 1, so this guard makes the rewards,
        // experience and Die2 happen once.
        if (!isDie)
        {
            isDie = true;
            isAttack = false;
			// Projects the position to screen space through the first camera, then casts a ray of
			// up to 50 units from the third camera. Gold and crystals drop at the hit point only
			// if the hit object is on layer 14.
			Vector3 screenPos = Camera.allCameras [0].WorldToScreenPoint (this.transform.position);
			Vector3 hitPoint;
			Ray ray = Camera.allCameras [2].ScreenPointToRay (screenPos);
			RaycastHit hit;
            if (Physics.Raycast(ray, out hit,50f))
            {
                if (hit.collider.gameObject.layer == 14)
                {
                    hitPoint = hit.point;
                    Instantiate(golds, hitPoint, Quaternion.identity);
                    AddCry(hitPoint);
                }
            }
            // Die2 runs 0.3 s later, giving the die animation time before the object is destroyed;
            // Update has already stopped because isDie is set.
            anim.Play("die");
            Invoke("Die2", 0.3f);
            CancelInvoke("Attack2");
            Instantiate(deaths, transform.position, Quaternion.identity);
            // Reports the kill with 4 and grants the exp worked out in Start.
            PublicData.AddCurGuaiCount(4);
            PublicData.AddExp(exp);
        }
    }
    void Die2()
    {
        Instantiate(enhanceC, transform.position + new Vector3(0, -0.7f, 0), Quaternion.identity);
        // Removes the skill instance from SkillEffect2 along with this object.
        Destroy(enhanceBGo);
        Destroy(gameObject);
    }
    void AddCry(Vector3 po)
    {
        // goodIndex runs 0 to 99. 98-99 (2%) drops an L3 and an L1, 93-97 (5%) an L2 and an L1,
        // 51-92 (42%) three L1, and 0-50 (51%) two L1.
        int goodIndex = Random.Range(0, 100);
        if (goodIndex > 97)
        {
            // Integer Random.Range excludes its maximum, so every expression here gives 1 to 3.
            // Range(5,8)-4 and Range(8,11)-7 are the same span drawn separately, so two drops may
            // share a number.
            Instantiate(Resources.Load("C" + Random.Range(1, 4) + "L3"), po, Quaternion.identity);
            Instantiate(Resources.Load("C" + (Random.Range(5, 8) - 4) + "L1"), po, Quaternion.identity);

        }
        else if (goodIndex > 92)
        {
            Instantiate(Resources.Load("C" + Random.Range(1, 4) + "L2"), po, Quaternion.identity);
            Instantiate(Resources.Load("C" + (Random.Range(5, 8) - 4) + "L1"), po, Quaternion.identity);

        }
        else if (goodIndex > 50)
        {
            Instantiate(Resources.Load("C" + Random.Range(1, 4) + "L1"), po, Quaternion.identity);
            Instantiate(Resources.Load("C" + (Random.Range(5, 8) - 4) + "L1"), po, Quaternion.identity);
            Instantiate(Resources.Load("C" + (Random.Range(8, 11) - 7) + "L1"), po, Quaternion.identity);
        }
        else
        {
            Instantiate(Resources.Load("C" + Random.Range(1, 4) + "L1"), po, Quaternion.identity);
            Instantiate(Resources.Load("C" + (Random.Range(5, 8) - 4) + "L1"), po, Quaternion.identity);
        }
    }
}
