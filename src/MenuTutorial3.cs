/*
 * Shows hint1; closing it hides it and sets isTutorial3 to 0 in PlayerPrefs and false in
 * PublicData.
 */
using UnityEngine;

public class MenuTutorial3 : MonoBehaviour {

	[SerializeField]
	private GameObject hint1;

	private void ShowHint(){
		NGUITools.SetActive(hint1,true);
	}

	private void CloseHint1(){
		NGUITools.SetActive(hint1,false);
		PlayerPrefs.SetInt("isTutorial3",0);
		PublicData.isTutorial3 = false;
	}
}
