/*
 * Picks one support effect and sends EnhanceEffect with it to every object tagged "monster" at
 * start, then after lastTime seconds sends CancelEffect with the same type and destroys itself.
 */
using UnityEngine;

public class GuaiSkills : MonoBehaviour {

	public float lastTime=6f;
	private int effectTyp;
	private GameObject[] monsters;

	void Start () {
		// Random.Range with int arguments excludes the upper bound, so the type is 1 to 5.
		effectTyp=Random.Range(1,6);//辅助效果，1为回血，2为护甲提升，3为加速，4为狂暴，5为护盾
		monsters=GameObject.FindGameObjectsWithTag("monster");
		foreach(GameObject go in monsters){
			go.SendMessage("EnhanceEffect",effectTyp);
		}
		Invoke("Cancel",lastTime);
	}

	void Cancel () {
		// Monsters killed meanwhile are null here; monsters spawned after Start are never
		// enhanced.
		foreach(GameObject go in monsters){
			if(go!=null){
				go.SendMessage("CancelEffect",effectTyp);
			}
		}
		Destroy(gameObject);
	}
}
