using UnityEngine;

public class TrophyItem : MonoBehaviour {

	// Use this for initialization
	[SerializeField] private UILabel numL;
	void Start () {
	
	}
	
	void SetNum(int n)
	{
		numL.text="x"+n;
	}
	
}
