using UnityEngine;

public class BulletDestroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void Hurt(Vector2 d){}
	void JinengHurt(Vector2 d){}

	void HurtEffect(int t){}
}
