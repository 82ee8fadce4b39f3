/*
 * Shows one of five menu pages at a time. Pages open through messages: page 1 also refreshes
 * p1Control and page 3 re-inits its level buttons. StartGame picks "TutorialLevel" or "Game",
 * spawns the closing door and loads the scene 1.5 seconds later.
 */
using UnityEngine;

public class MenuControl : MonoBehaviour {

	[SerializeField]
	private GameObject page1, page2, page3, page4, page5;
	[SerializeField]
	private GameObject p1Control;
	[SerializeField]
	private UILabel levelL;
	[SerializeField]
	private UICamera uiCa;
	[SerializeField]
	private GameObject door1_close;

	void Start () {
		OpenMenu1();
	}

	/// <summary>
	/// An n outside 1 to 5 hides every page.
	/// </summary>
	private void OpenMenu(int n){
		NGUITools.SetActive(page1, n == 1);
		NGUITools.SetActive(page2, n == 2);
		NGUITools.SetActive(page3, n == 3);
		NGUITools.SetActive(page4, n == 4);
		NGUITools.SetActive(page5, n == 5);
	}

	private void OpenMenu1(){
		OpenMenu(1);
		p1Control.SendMessage("RefreshAll");
	}

	private void OpenMenu2(){
		OpenMenu(2);
	}

	private void OpenMenu3(){
		OpenMenu(3);
		page3.SendMessage("IniLBs");
	}

	private void OpenMenu4(){
		OpenMenu(4);
	}

	private void OpenMenu5(){
		OpenMenu(5);
	}

	private void SetLevel(){
		levelL.text = PublicData.curLevel.ToString();
	}

	private void StartGame(){
		// Turning the NGUI camera off keeps the menu from taking touches while the door plays.
		uiCa.enabled = false;
		if(PublicData.isTutorial){
			PublicData.loadSceneName = "TutorialLevel";
		}else{
			PublicData.loadSceneName = "Game";
		}
		Instantiate(door1_close,new Vector3(100,0,0),Quaternion.identity);
		// The scene name is kept in PublicData because Load, run by Invoke, takes no arguments.
		Invoke ("Load",1.5f);
	}

	private void Load(){
		Application.LoadLevel(PublicData.loadSceneName);
	}
}
