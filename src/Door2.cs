/*
 * Door2's private Scale sets a uniform x/y scale of (960·width)/(640·height), e.g. 1.0 on a
 * 960×640 screen.
 */
using UnityEngine;

public class Door2 : MonoBehaviour {
	
	void Start () {
	}
	
	void Awake () {
		
	}
	
	private void Scale(){
		float wh  = ((float)960 * (float)Screen.width)/((float)640 * (float)Screen.height);
		gameObject.transform.localScale = new Vector3(wh,wh,1);
	}
	
}
