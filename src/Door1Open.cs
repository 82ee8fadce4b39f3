/*
 * Holds only empty Start and Update methods and keeps no state.
 */
using UnityEngine;

public class Door1Open : MonoBehaviour {
	
	void Start () {
	
	}
	

	void Update () {
	}
}
