/*
 * Tosses a crystal upward with random spin. After 1.5 s it stops gravity and pushes the crystal
 * with a constant force of 10 toward x 0, z 0.5, a direction fixed once at Fly. On meeting a
 * layer-15 trigger it sends AddCrystal2 with (typ, level, 1) and destroys itself.
 */
using UnityEngine;

public class Crystal : MonoBehaviour {

	bool isFly;

	float forceZ;
	float forceX;
	Vector3 flyForce;
	public int typ;
	public int level;
	// Use this for initialization
	void Start () {
		rigidbody.velocity = new Vector3(Random.Range(-2, 3), 10 + Random.Range(0,4), Random.Range(-2, 3));
		rigidbody.angularVelocity = new Vector3(25, Random.Range(-12, 12), Random.Range (-12, 12));
		Invoke ("Fly", 1.5f);

		c = new Vector3 ((float)typ, (float)level, 1);
	}

	void Fly(){
		gameObject.rigidbody.useGravity = false;
		gameObject.collider.isTrigger = true;
		rigidbody.angularVelocity = new Vector3 (15, 5, 0);
		forceZ = -1 * (transform.position.z - 0.5f);
		forceX = -1 * transform.position.x;
		flyForce = new Vector3(forceX, 0, forceZ);
		flyForce.Normalize ();
		flyForce *= 10;
		isFly = true;
	}

	// Update is called once per frame
	void FixedUpdate () {
			if (isFly) {
				rigidbody.AddForce (flyForce);
			}
	
	}

	Vector3 c;

	void OnTriggerEnter(Collider other){
		if (other.gameObject.layer == 15) {
			other.gameObject.SendMessage("AddCrystal2", c);
			Destroy(gameObject);
		}
	}
}
