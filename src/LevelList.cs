using UnityEngine;

/// <summary>
/// Fills one row of five level buttons. SetPage computes the row's first level and sends SetLevel
/// to each button, and Ini forwards Check to them.
/// </summary>
public class LevelList : MonoBehaviour {

	private int curPage;
	public int curList;
	
	[SerializeField]
	private GameObject B1;
	[SerializeField]
	private GameObject B2;
	[SerializeField]
	private GameObject B3;
	[SerializeField]
	private GameObject B4;
	[SerializeField]
	private GameObject B5;
	
	// Use this for initialization
	void Start () {
	}
	
	private void SetPage(int p){
		curPage = p;
		
		this.Ini2();
	}
	
	private void Ini(){
		B1.SendMessage("Check");
		B2.SendMessage("Check");
		B3.SendMessage("Check");
		B4.SendMessage("Check");
		B5.SendMessage("Check");
	}
	
	private void Ini2(){
		// Each page covers 20 levels in rows of 5, e.g. page 2, list 3 gives 1 + 20 + 10 = 31, so
		// the row shows 31 to 35. curList is a public field that this class never sets.
		int ll = 1+20*(curPage-1) + 5*(curList-1);
		
		B1.SendMessage("SetLevel",ll);
		B2.SendMessage("SetLevel",ll+1);
		B3.SendMessage("SetLevel",ll+2);
		B4.SendMessage("SetLevel",ll+3);
		B5.SendMessage("SetLevel",ll+4);
	}
	
}
