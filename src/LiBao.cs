using UnityEngine;

/// <summary>
/// Shows one of five qin objects for a gift pack and records the choice in PublicData.curLibaoQin.
/// </summary>
public class LiBao : MonoBehaviour {
	
	[SerializeField]
	private GameObject qin2;
	[SerializeField]
	private GameObject qin3;
	[SerializeField]
	private GameObject qin4;
	[SerializeField]
	private GameObject qin5;
	[SerializeField]
	private GameObject qin6;
	[SerializeField]
	private UILabel qinNameL;
	

	// Use this for initialization
	void Start () {
	
	}
	
	private void SetQin(int n){
	
		// Each case turns on exactly one of qin2 to qin6 and turns off the rest. A value outside 2
		// to 6 leaves them all as they were.
		switch(n){
			case 2:
				NGUITools.SetActive(qin2,true);
				NGUITools.SetActive(qin3,false);
				NGUITools.SetActive(qin4,false);
				NGUITools.SetActive(qin5,false);
				NGUITools.SetActive(qin6,false);
				break;
			case 3:
				NGUITools.SetActive(qin2,false);
				NGUITools.SetActive(qin3,true);
				NGUITools.SetActive(qin4,false);
				NGUITools.SetActive(qin5,false);
				NGUITools.SetActive(qin6,false);
				break;
			case 4:
				NGUITools.SetActive(qin2,false);
				NGUITools.SetActive(qin3,false);
				NGUITools.SetActive(qin4,true);
				NGUITools.SetActive(qin5,false);
				NGUITools.SetActive(qin6,false);
				break;
			case 5:
				NGUITools.SetActive(qin2,false);
				NGUITools.SetActive(qin3,false);
				NGUITools.SetActive(qin4,false);
				NGUITools.SetActive(qin5,true);
				NGUITools.SetActive(qin6,false);
				break;
			case 6:
				NGUITools.SetActive(qin2,false);
				NGUITools.SetActive(qin3,false);
				NGUITools.SetActive(qin4,false);
				NGUITools.SetActive(qin5,false);
				NGUITools.SetActive(qin6,true);
				break;
		}
		
		// The value is stored even when it matched no case above.
		PublicData.curLibaoQin = n;
	}
}
