/*
 * Pages through level buttons. LPages holds up to three button pages (previous, current, next) at
 * local y 500, 0 and -500, and iTween scrolls it by 500 per step. The starting page comes from the
 * saved current level, at 20 levels per page. After each scroll, the matching End method updates
 * curPage and the arrow buttons and spawns the next page beyond the one now shown. isMoving
 * ignores new requests until the tween's completion callback runs, and Reset then broadcasts the
 * container offset to every page.
 */
using UnityEngine;

public class Page3Control : MonoBehaviour {

	[SerializeField]
	private GameObject levelButtons;
	[SerializeField]
	private GameObject LPages;

	/// <summary>
	/// Page number currently shown, counting from 1.
	/// </summary>
	private int curPage;

	[SerializeField]
	private GameObject upB,downB;

	[SerializeField]
	private UILabel sNumL;

	/// <summary>
	/// Set when a tween starts and cleared in its completion callback; while set, MoveUp, MoveDown
	/// and BackToIni do nothing.
	/// </summary>
	private bool isMoving;

	/// <summary>
	/// Level read by Ini; BackToIni compares against the page computed from it.
	/// </summary>
	private int cl;
	// Use this for initialization
	void Start () {
	
	}

	private void IniLBs(){
		// DontRequireReceiver keeps the broadcast from failing when LPages has no children yet.
		LPages.BroadcastMessage("Die",SendMessageOptions.DontRequireReceiver);
		LPages.transform.localPosition = new Vector3(0,0,0);
		int snum = PlayerPrefs.GetInt("curSNum");
		sNumL.text = "已收获" + snum + "个";
		Ini();
	}

	private void Ini(){
		cl = PlayerPrefs.GetInt("curLevel");
		// Twenty levels per page: level 20 gives (19/20)+1 = 1, and level 41 gives (40/20)+1 = 3.
		curPage = ((cl - 1) / 20) + 1;
		GameObject go1 = (GameObject)Instantiate(levelButtons,new Vector3(0,0,0),Quaternion.identity);
		go1.transform.parent = LPages.transform;
		go1.transform.localScale = new Vector3(0.9f,0.9f,1f);
		go1.transform.localPosition = new Vector3(0,0,0);
		go1.SendMessage("SetPage",curPage);
		go1.SendMessage("Ini");
		NGUITools.SetActive(downB,true);
		// A previous page is built only above page 1. Only the current page gets the "Ini"
		// message; the neighbours get just their page number.
		if(curPage > 1){
			NGUITools.SetActive(upB,true);
			GameObject go0 = (GameObject)Instantiate(levelButtons,new Vector3(0,0,0),Quaternion.identity);
			go0.transform.parent = LPages.transform;
			go0.transform.localScale = new Vector3(0.9f,0.9f,1f);
			go0.transform.localPosition = new Vector3(0,500f,0);
			go0.SendMessage("SetPage",curPage - 1);
		}else{
			NGUITools.SetActive(upB,false);
		}
		GameObject go2 = (GameObject)Instantiate(levelButtons,new Vector3(0,0,0),Quaternion.identity);
		go2.transform.parent = LPages.transform;
		go2.transform.localScale = new Vector3(0.9f,0.9f,1f);
		go2.transform.localPosition = new Vector3(0,-500f,0);
		go2.SendMessage("SetPage",curPage+1);
	}


	public void MoveUp(){
		if(!isMoving){
			isMoving = true;
			iTween.MoveTo(LPages,iTween.Hash("x",0,"y",LPages.transform.localPosition.y - 500f,"z",0,"time",0.3f,"islocal",true, "oncomplete", "MoveUpEnd", "oncompletetarget", this.gameObject));
		}
	}

	private void MoveDownEnd(){
		Debug.Log("move down end");
		curPage = curPage + 1;
		isMoving = false;
		if(curPage == 2){
			NGUITools.SetActive(upB,true);
		}
		// Past page 49 the down arrow is hidden and no further page is built.
		if(curPage > 49){
			NGUITools.SetActive(downB,false);
		}else{
			GameObject go0 = (GameObject)Instantiate(levelButtons,new Vector3(0,2000f,0),Quaternion.identity);
			go0.transform.parent = LPages.transform;
			go0.transform.localScale = new Vector3(0.9f,0.9f,1f);
			// After the first scroll down, LPages sits at y 500, so the new page goes to local y
			// -1000, one slot below the page now shown at -500.
			go0.transform.localPosition = new Vector3(0,-(LPages.transform.localPosition.y + 500f),0);
			go0.SendMessage("SetPage",curPage + 1);
		}
		Invoke("Reset",0.2f);
	}



	public void MoveDown(){
		if(!isMoving){
			isMoving = true;
			iTween.MoveTo(LPages,iTween.Hash("x",0,"y",LPages.transform.localPosition.y + 500f,"z",0,"time",0.3f,"islocal",true, "oncomplete", "MoveDownEnd", "oncompletetarget", this.gameObject));
		}
	}

	private void MoveUpEnd(){
		Debug.Log("move up end");
		curPage = curPage - 1;
		isMoving = false;
		if(curPage == 1){
			NGUITools.SetActive(upB,false);
		}
		if(curPage == 49){
			NGUITools.SetActive(downB,true);
		}
		if(curPage > 1){
			GameObject go0 = (GameObject)Instantiate(levelButtons,new Vector3(0,2000f,0),Quaternion.identity);
			go0.transform.parent = LPages.transform;
			go0.transform.localScale = new Vector3(0.9f,0.9f,1f);
			// After the first scroll up, LPages sits at y -500, so the new previous page goes to
			// local y 1000, one slot above the page shown at 500.
			go0.transform.localPosition = new Vector3(0,-(LPages.transform.localPosition.y - 500f),0);
			go0.SendMessage("SetPage",curPage - 1);
		}
		Invoke("Reset",0.2f);
	}


	public void BackToIni(){
		// Does nothing if the page already equals the one derived from cl.
		if(!isMoving && curPage != ((cl - 1) / 20) + 1){
			isMoving = true;
			iTween.MoveTo(LPages,iTween.Hash("x",0,"y",0,"z",0,"time",0.3f,"islocal",true, "oncomplete", "MoveToIniEnd", "oncompletetarget", this.gameObject));
			// At 0.15 s, halfway through the 0.3 s tween, the old pages are destroyed and rebuilt
			// around local 0, while the container is still moving back to y 0.
			Invoke("MoveToIni2",0.15f);
		}
	}


	private void MoveToIni2(){
		LPages.BroadcastMessage("Die");
		Ini();
	}
	
	private void MoveToIniEnd(){
		isMoving = false;
	}

	private void Reset(){
		// Sends each page the negated container offset. After one scroll down, y is 500, so the
		// value sent is -500, the local y of the page in view.
		LPages.BroadcastMessage("Reset",-LPages.transform.localPosition.y);
	}
}
