/*
 * Plays one randomly chosen special-attack effect sequence. DaZhao raises the static isDaZhao
 * flag, which all instances share, then spawns that variant's effect prefabs and schedules
 * DaZhao2. DaZhao2 lowers the flag and spawns the closing Fx_DaZhao effect, so other code can read
 * the flag to tell whether a sequence is running.
 */
using UnityEngine;

public class DaZhaoControl : MonoBehaviour {
	
	public static bool isDaZhao = false;
	void Start () {
		
	}
	
	void DaZhao() {
		isDaZhao = true;
		// Random.Range with ints excludes the upper bound, so the variant is 0 to 4; each Invoke
		// delay sets how long the flag stays raised, from 0.7 to 2.5 seconds.
		switch (Random.Range(0,5)) {
		case 0:
			Instantiate(Resources.Load("Fx_QQQ"), new Vector3(0,-1.17f,0), Quaternion.identity);
			Instantiate(Resources.Load("Fx_QQQ2"), new Vector3(0,-1,0), Quaternion.identity);
			Invoke("DaZhao2", 2.2f);
			break;
		case 1:
			Instantiate(Resources.Load("Fx_QQW1"), new Vector3(0,-1.2f,0), Quaternion.identity);
			Instantiate(Resources.Load("Fx_QQW1"), new Vector3(0,-1.2f,0), Quaternion.identity);
			Instantiate(Resources.Load("Fx_QQW1"), new Vector3(0,-1.2f,0), Quaternion.identity);
			Invoke("DaZhao2", 2.5f);
			break;
		case 2:
			Instantiate(Resources.Load("Fx_EEW"), new Vector3(transform.position.x,-1.5f,0), Quaternion.identity);
			GameObject.Find("GameControl").SendMessage("ShakeBack");
			Invoke("DaZhao2", 1.8f);
			break;
		case 3:
			Instantiate(Resources.Load("Fx_WWE1"), new Vector3(transform.position.x,0.46f,0), Quaternion.identity);
			GameObject.Find("GameControl").SendMessage("ShakeBack");
			Invoke("DaZhao2", 0.9f);
			break;
		case 4:
			Instantiate(Resources.Load("Fx_QWE"), new Vector3(0,-1.17f,0), Quaternion.identity);
			Invoke("DaZhao2", 0.7f);
			break;
		}
		
	
	}
	
	void DaZhao2() {
		isDaZhao = false;
		Instantiate(Resources.Load("Fx_DaZhao"), new Vector3(0,-1,0), Quaternion.identity);
	}
}
