/*
 * Shows the saved Name on a label and, after Ready, passes one Continue on to GameControl as
 * Continue2.
 */
using UnityEngine;

public class Finale : MonoBehaviour {

	[SerializeField] UILabel nameL;		//応募者の名前を表示
	bool isReady;						//タップ可能であるかどうか
	GameObject gameControl;

	void Start () {
		gameControl = GameObject.Find ("GameControl");
		nameL.text = PlayerPrefs.GetString ("Name");	//取り出した名前を応募者の名前に出力
	}

	public void Ready(){
		isReady = true;
	}

	void Continue(){
		if (isReady) {
			gameControl.SendMessage ("Continue2");	//GameControlに通知
			// Later Continue calls do nothing until Ready runs again.
			isReady = false;
		}
	}
}
