/*
 * Tells the parent, by SendMessage, to StartAttack when a layer 11 object enters or stays in this
 * trigger, and to KeepWalk once that object has been destroyed.
 */
using UnityEngine;

public class AttackTrigger : MonoBehaviour {
	private GameObject qin;
	private bool isArrive;

	void Start () {
		
	}
	
	void Update () {
		if(isArrive&&qin==null){
			transform.parent.gameObject.SendMessage("KeepWalk");
			isArrive=false;
		}
	}
	
	void Reset () {
		isArrive=false;
	}

	void OnTriggerEnter2D (Collider2D other) {
		if(other.gameObject.layer==11&&!isArrive){
			qin=other.gameObject;
			isArrive=true;
			transform.parent.gameObject.SendMessage("StartAttack");
		}
	}

	/// <summary>
	/// Stay catches a target that was already inside when isArrive was cleared, since Enter does
	/// not fire again for it.
	/// </summary>
	void OnTriggerStay2D (Collider2D other) {
		if(!isArrive&&other.gameObject.layer==11){
			qin=other.gameObject;
			isArrive=true;
			transform.parent.gameObject.SendMessage("StartAttack");
		}
	}
}
