/*
 * Moves upward at 10 units per second in its own local space and sends Hurt2 with 800 to each
 * layer-8 collider it enters.
 */
using UnityEngine;

public class DaZhaoHurt : MonoBehaviour {
	
	private float speed = 10;
	
	private int damage = 800;
	
	void Start () {
	
	}
	
	void Update () {
		transform.Translate(0,Time.deltaTime * speed,0);
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.layer == 8) {
			other.gameObject.SendMessage("Hurt2",damage);
		}
	}
}
