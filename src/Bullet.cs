/*
 * Flies an element bullet upward while it shrinks and slows. Its damage is baseQinAtk plus 3 for
 * each level above 1 of its element, so level 4 adds 9. On hitting layer 8 it sends Hurt with
 * (damage, typ) and HurtEffect, then vanishes.
 */
using UnityEngine;
//0 q
//1 e
//2 w
public class Bullet : MonoBehaviour {

	public float baseSpeed;
	private float speed;
	private int damage;

	public int typ;

	Object fxOb;
	private float baseScale;
	private float curScale;
	private float scaleRate;



	// Use this for initialization
	void Start () {
		baseScale = transform.localScale.x;
		speed = baseSpeed;
		curScale = baseScale;

		scaleRate = PublicData.SceneScaleRate;

		switch (typ) {
		case 0:
			fxOb = Resources.Load("Fx_Q");
			damage = PublicData.baseQinAtk + 3 * (PublicData.QLevel - 1);
			break;
		case 1:
			fxOb = Resources.Load("Fx_E");
			damage = PublicData.baseQinAtk + 3 * (PublicData.ELevel - 1);
			break;
		case 2:
			fxOb = Resources.Load("Fx_W");
			damage = PublicData.baseQinAtk + 3 * (PublicData.WLevel - 1);
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (0, Time.deltaTime * speed, 0);
		// Scale and speed each fall by base × 20 × scaleRate per second, so both reach zero after
		// 1/(20·scaleRate) s, for example 1 s at a rate of 0.05.
		curScale -= baseScale * Time.deltaTime * scaleRate * 20;
		transform.localScale = new Vector3 (curScale, curScale, 1);
		speed -= baseSpeed * Time.deltaTime * scaleRate * 20;
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 8) {
			Instantiate (fxOb, transform.position + new Vector3 (0, 0.4f, 0), Quaternion.identity);
			Vector2 v = new Vector2 (damage, typ);
			other.gameObject.SendMessage ("Hurt", v);
			other.gameObject.SendMessage ("HurtEffect", typ);
			Destroy (gameObject);
		} else if (other.gameObject.layer == 16) {
			gameObject.collider2D.enabled = false;
			Invoke ("Die", 1);
		}
	}

	void Die(){
		Destroy (gameObject);
	}
}
