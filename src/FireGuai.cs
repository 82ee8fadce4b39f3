/*
 * Summoned unit that fades in, attacks while a layer-8 object stays near it, and dies after 20
 * seconds or once health drops below 1. A layer-8 trigger entry arms isAttack, Update counts
 * attackCD down, and Attack rechecks proximity with isStay before playing the attack animation and
 * spawning Fx_FireA 0.3 seconds later. Die runs once and destroys the object 0.3 seconds after.
 */
using UnityEngine;

public class FireGuai : MonoBehaviour {
	
	private int iniHealth;

	public float attackInterval;
	public float attackCD;
	
	private int health;
	
	private SpriteRenderer spR;
	
	[SerializeField] private GameObject BloodBar;
	
	private Animator anim;
	
	private float curA;
	
	public bool isAttack;
	
	private Object attackFx;
	
	private bool isDie;
	
	private float lifeTime;
	
	private int id = 7;
	void Start () {
		attackCD = attackInterval;
		spR = GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
		// Health scales with both levels and the saved level of skill 7, ratio capped at 2; e.g.
		// QLevel 2, ELevel 3 and level 5 give 50 * 1.5 = 75.
		iniHealth = (PublicData.QLevel + PublicData.ELevel) * 10;
		
		int j = PlayerPrefs.GetInt("JNLevel" + id);
		float ratio = 1 + 0.1f * j;
		if (ratio > 2) {
			ratio = 2;	
		}
		iniHealth = (int)(ratio * iniHealth);
		health = iniHealth;
		float bloodP = (float)health / (float)iniHealth;
		BloodBar.SendMessage("SetBlood", bloodP);
	
		attackFx = Resources.Load("Fx_FireA");
		
		
	}
	
	void Update () {
		lifeTime += Time.deltaTime;
		if (lifeTime > 20) {
			Die();	
		}
		if (spR.color.a < 1) {
			curA += 5 * Time.deltaTime;
			spR.color = new Color(1,1,1,curA);
		}
		if (isAttack) {
			if (attackCD > 0) {
				attackCD -= Time.deltaTime;
			} else {
				Attack();
			}
		}
	}
	
	void Hurt(int d) {
		health -= d;
		float bloodP = (float)health / (float)iniHealth;
		BloodBar.SendMessage("SetBlood", bloodP);
		if (health < 1) {
			Die();	
		}
	}
	
	void Attack() {
		
		// With nothing on layer 8 nearby, attacking stops until another trigger entry; attackCD is
		// then already at or below zero, so re-arming attacks on the next frame.
		isAttack = isStay();
		if (isAttack) {
			attackCD = attackInterval;
			anim.Play("attack");
			Invoke("AttackFx", 0.3f);
		}
	}
	
	void AttackFx() {
		 Instantiate(attackFx, transform.position + new Vector3(0,0.7f,0), Quaternion.identity);	
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.layer == 8) {
			if (!isAttack && !isDie) {
				isAttack = true;	
			}
		}
	}
	
	
	bool isStay() {
		bool isS = false;
		Collider2D[] colliders = Physics2D.OverlapCircleAll(new Vector2(transform.position.x,transform.position.y) + new Vector2(0,0.7f), 0.6f);
		foreach(Collider2D collider in colliders) {
			if (collider.gameObject.layer == 8) {
				isS = true;
				break;
			}
		}
		return isS;
	} 
	
	void Die() {
		if (!isDie) {
			isDie = true;
			isAttack = false;
			anim.Play("die");
			Invoke("Die2", 0.3f);
		}
	}
	
	
	void Die2() {
		Destroy(gameObject);	
	}
	
}
