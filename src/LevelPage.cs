using UnityEngine;

/// <summary>
/// One page of four level rows that passes SetPage and Ini to each row.
/// </summary>
public class LevelPage : MonoBehaviour {
	
	public int curPage;
	[SerializeField]
	private GameObject L1;
	[SerializeField]
	private GameObject L2;
	[SerializeField]
	private GameObject L3;
	[SerializeField]
	private GameObject L4;
	

	// Use this for initialization
	void Start () {
	
	}
	
	private void SetPage(int p){
		curPage = p;
		
		L1.SendMessage("SetPage",curPage);
		L2.SendMessage("SetPage",curPage);
		L3.SendMessage("SetPage",curPage);
		L4.SendMessage("SetPage",curPage);
	}
	
	/// <summary>
	/// Sends Ini to each row, which in turn sends Check to each button, so SetPage should come
	/// first for the levels to be set.
	/// </summary>
	private void Ini(){		
		L1.SendMessage("Ini");
		L2.SendMessage("Ini");
		L3.SendMessage("Ini");
		L4.SendMessage("Ini");
	}
	
	
	/// <summary>
	/// The page destroys itself once its local y is more than 600 away from py, e.g. at y 0 with py
	/// 700.
	/// </summary>
	private void Reset(float py){
		if(Mathf.Abs(transform.localPosition.y-py)>600){
			Destroy(gameObject);
		}		
	}
	
	private void Die(){
		Destroy(gameObject);
	}
	
}
