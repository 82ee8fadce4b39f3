using UnityEngine;

public class BulletDestroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void Hurt(int d){}
	void JinengHurt(int d){}

	void HurtEffect(int t){}
}
