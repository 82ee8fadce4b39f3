/*
 * Spawns a coin that is tossed up with spin, then after backT seconds loses gravity, becomes a
 * trigger and is pushed toward x=0, z=0.5 until it touches a layer 15 object, which receives
 * AddGold with a level-scaled amount.
 */
using UnityEngine;
public class Gold : MonoBehaviour {

	private bool isFly;
	private float forceZ;
	private float forceX;
	private Vector3 flyForce;
	public float xV;
	public float zV;
	public float backT;
	private int g;
	void Start () {
		rigidbody.velocity=new Vector3(xV,10+Random.Range(0,4),zV);
		rigidbody.angularVelocity=new Vector3(25,Random.Range(-12,12),0);
		Invoke("Fly",backT);
		// Integer division makes the value rise in steps: curLevel 1 gives 10, and curLevel 26
		// gives 10+3*(5+1)=28.
		g=10+3*((PublicData.curLevel-1)/5+((PublicData.curLevel-1)/100+1)*(PublicData.curLevel-1)/25);
	}

	void Fly () {
		gameObject.rigidbody.useGravity=false;
		gameObject.collider.isTrigger=true;
		rigidbody.angularVelocity=new Vector3(15,5,0);
		forceZ=-1*(transform.position.z-0.5f);
		forceX=-1*transform.position.x;
		flyForce=new Vector3(forceX,0,forceZ);
		flyForce.Normalize();
		flyForce *= 10;
		isFly=true;
	}
	void FixedUpdate () {
		if(isFly){
			rigidbody.AddForce(flyForce);
		}
	}
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.layer==15){
			other.gameObject.SendMessage("AddGold",g+Random.Range(-5,6));
			Destroy(gameObject);
		}
	}
}
