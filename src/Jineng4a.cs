/*
 * Moves a shrinking, slowing projectile up its local y axis. On the first layer 8 object it
 * touches it spawns Fx_EE2 0.3 above itself, sends Hurt with the damage field and 4, and destroys
 * itself, so it hits one target. Layer 16 turns off the collider and destroys it a second later.
 */
using UnityEngine;

public class Jineng4a : MonoBehaviour {
	public float baseSpeed;
	private float speed;
	
	/// <summary>
	/// Never computed here; whatever value is assigned from outside is what Hurt receives.
	/// </summary>
	public int damage;

	private Object fxOb;

	
	private float baseScale;
	private float curScale;
	private float scaleRate;

	// Use this for initialization
	void Start () {
		baseScale=transform.localScale.x;
		speed = baseSpeed;
		curScale=baseScale;
		scaleRate=PublicData.SceneScaleRate;

		fxOb=Resources.Load("Fx_EE2");
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(0,Time.deltaTime*speed,0);

		curScale-=baseScale*Time.deltaTime*scaleRate*20;
		transform.localScale=new Vector3(curScale,curScale,1);
		speed-=baseSpeed*Time.deltaTime*scaleRate*20;
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.layer==8){
			Instantiate(fxOb,transform.position+new Vector3(0,0.3f,0),Quaternion.identity);
			Vector2 v=new Vector2(damage,4);
			other.gameObject.SendMessage("Hurt",v);
			Destroy(gameObject);
		}else if(other.gameObject.layer==16){
			gameObject.collider2D.enabled=false;
			Invoke("Die",1f);
		}
	}

	void Die(){
		Destroy(gameObject);
	}
}
