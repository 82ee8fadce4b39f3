/*
 * Steps the menu hints: ShowHint starts at 0, and each CloseHint message advances only at its own
 * step (0, 1, 3, 4, 6), swapping hints; the last clears the tutorial flag.
 */
using UnityEngine;

public class MenuTutorial : MonoBehaviour {

	[SerializeField]
	private GameObject hint0, hint1, hint3, hint4, hint6;

	/// <summary>
	/// At -1 every CloseHint message is ignored until ShowHint runs.
	/// </summary>
	private int step = -1;

	private void ShowHint(){
		step = 0;
		NGUITools.SetActive(hint0,true);
	}

	/// <summary>
	/// A message out of order, such as CloseHint3 at step 1, changes nothing.
	/// </summary>
	private void Next(int s, GameObject closing, GameObject next, int n){
		if(step != s){
			return;
		}
		NGUITools.SetActive(closing,false);
		NGUITools.SetActive(next,true);
		step = n;
	}

	private void CloseHint0(){
		Next(0, hint0, hint1, 1);
	}

	private void CloseHint1(){
		Next(1, hint1, hint3, 3);
	}

	private void CloseHint3(){
		Next(3, hint3, hint4, 4);
	}

	private void CloseHint4(){
		Next(4, hint4, hint6, 6);
	}

	private void CloseHint6(){
		if(step != 6){
			return;
		}
		NGUITools.SetActive(hint6,false);
		step = -1;
		PlayerPrefs.SetInt("isTutorial2",0);
		PublicData.isTutorial2 = false;
	}
}
