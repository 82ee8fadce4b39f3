/*
 * Spawns Fx_QQW2 at a random x offset of -2.5 to 2.4 every 0.2 to 0.5 seconds and destroys itself
 * after the seventh spawn.
 */
using UnityEngine;

public class Jineng13a : MonoBehaviour {
	private int shootCount;
	private float shootCD=0.3f;

	// Use this for initialization
	void Start () {

	}

	void Update () {
		if(shootCD>0){
			shootCD-=Time.deltaTime;
		}else{
			Shoot();
		}
	}

	void Shoot(){
		Instantiate(Resources.Load("Fx_QQW2"),transform.position+new Vector3(Random.Range(-25,25)/10f,0,0),Quaternion.identity);
		shootCount+=1;
		shootCD=Random.Range(2,6)/10f;
		if(shootCount>6)
			Destroy(gameObject);
	}
}
