/*
 * Runs the start menu: on the first launch it seeds default save data, then loads the tutorial
 * flags, login count, music and crystal state into PublicData and the scene. The static isIni flag
 * survives scene reloads, so the slow intro (StartMove, then ShowLogo) plays once per process.
 * Later loads snap the background into place, fade the menu in and go through StartGame3. Pressing
 * start either fast-forwards the intro or hides the start UI and enables the menu and effect
 * cameras. After that it may open the libao offer or a tutorial hint. Escape quits only while the
 * home screen is showing.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour {
	
	[SerializeField]
	private GameObject p1Control;
	[SerializeField]	
	private UICamera startUICa;
	[SerializeField]
	private GameObject menuControl;
	[SerializeField]
	private Camera fxCamera;
	[SerializeField]
	private UICamera menuCamera;
	[SerializeField]
	private GameObject startUI;
	[SerializeField]
	private GameObject logo;
	[SerializeField]
	private GameObject startB;
	[SerializeField]
	private GameObject otherB;
	[SerializeField]
	private GameObject startBack;
	[SerializeField]
	private GameObject doorOpen;

	/// <summary>
	/// Read and cleared in StartGame3; when set, a reload returns to the start screen instead of
	/// entering the menu.
	/// </summary>
	public static bool isBackHome = false;
	[SerializeField]
	private GameObject libao;
	[SerializeField]
	private GameObject aboutM;
	[SerializeField]
	private GameObject menuTutorial;
	[SerializeField]
	private GameObject menuTutorial3;

	[SerializeField]
	private GameObject musicOnB;
	[SerializeField]
	private GameObject musicOffB;
	[SerializeField]
	private GameObject libaoB;
	[SerializeField]
	private GameObject cryManager;

	/// <summary>
	/// Gates the Escape quit in Update; cleared by StartGame and set again by BackToStart.
	/// </summary>
	private bool isHomeScreen = true;
	/// <summary>
	/// Static, so it keeps its value across scene loads; it becomes true once ShowLogo has run.
	/// </summary>
	static bool isIni = false;

	[SerializeField]
	private GameObject storeCtrl;
	/// 初始化
	void Start () {
		if(PlayerPrefs.GetInt("isTutorial") == 1){
			PublicData.isTutorial = true;
		}
		if(PlayerPrefs.GetInt("isTutorial2") ==1){
			PublicData.isTutorial2 = true;
		}
		// Tutorial 3 also needs the saved curLevel to be above 5.
		if(PlayerPrefs.GetInt("isTutorial3") == 1 && PlayerPrefs.GetInt("curLevel")>5){
			PublicData.isTutorial3 = true;
		}

		// On a reload the intro is skipped: the tweens play forward from the hidden state that
		// Awake set up, and the menu opens 0.6 s later.
		if (isIni) {			
			logo.GetComponent<TweenAlpha>().Play (true);
			otherB.GetComponent<TweenAlpha>().Play (true);
			startB.GetComponent<TweenAlpha>().Play (true);
			startB.GetComponent<TweenScale>().Play (true);
			startBack.GetComponent<TweenPosition>().Play (true);
			startBack.GetComponent<TweenScale>().Play (true);
			Invoke("StartGame3", 0.6f);

		}else{
			Invoke ("StartMove", 2.0f);
		}
		
		//登陆天数
		int loginCount = PlayerPrefs.GetInt ("loginCount");
		// The count rises only on the first Start of a process, so scene reloads do not inflate
		// it.
		if (!isIni) {
			loginCount += 1;
			PlayerPrefs.SetInt ("loginCount", loginCount);
		}
		if (loginCount > 1) {
			// Random.Range on ints excludes the upper bound, giving 0 to 4, so the button shows on
			// 2 of 5 starts, and only from the second login on.
			if(Random.Range(0,5) <2){
				NGUITools.SetActive(libaoB, true);
			}
		}
		
		// Re-arms the Escape quit check in Update.
		PublicData.isReadyExit = false;

		//music
		IniMusic ();

		IniCrystal ();
	}

	private void IniCrystal(){
		// These are reset before the saved crystal is applied, so a zero type, or a type or level
		// outside 1 to 4, leaves nothing equipped.
		PublicData.EquipCrystalTyp = 0;
		PublicData.EquipCrystalLevel = 0;
		
		int curCryTyp = PlayerPrefs.GetInt ("curCryTyp");
		if (curCryTyp == 0) {
			return;
		}
		
		int curCryLevel = PlayerPrefs.GetInt ("curCryLevel");
		switch (curCryTyp) {
		case 1:

			// The message name is built from type and level; type 2 at level 3 sends EquipC2L3.
			switch(curCryLevel){
			case 1:
				cryManager.SendMessage("EquipC1L1");
				break;
			case 2:
				cryManager.SendMessage("EquipC1L2");
				break;
			case 3:
				cryManager.SendMessage("EquipC1L3");
				break;
			case 4:
				cryManager.SendMessage("EquipC1L4");
				break;
			}
			break;
		case 2:

			switch(curCryLevel){
			case 1:
				cryManager.SendMessage("EquipC2L1");
				break;
			case 2:
				cryManager.SendMessage("EquipC2L2");
				break;
			case 3:
				cryManager.SendMessage("EquipC2L3");
				break;
			case 4:
				cryManager.SendMessage("EquipC2L4");
				break;
			}
			break;
		case 3:

			switch(curCryLevel){
			case 1:
				cryManager.SendMessage("EquipC3L1");
				break;
			case 2:
				cryManager.SendMessage("EquipC3L2");
				break;
			case 3:
				cryManager.SendMessage("EquipC3L3");
				break;
			case 4:
				cryManager.SendMessage("EquipC3L4");
				break;
			}
			break;
		case 4:

			switch(curCryLevel){
			case 1:
				cryManager.SendMessage("EquipC4L1");
				break;
			case 2:
				cryManager.SendMessage("EquipC4L2");
				break;
			case 3:
				cryManager.SendMessage("EquipC4L3");
				break;
			case 4:
				cryManager.SendMessage("EquipC4L4");
				break;
			}
			break;
		}
	}

	private void IniMusic(){
		bool isMusicOn;
		// A missing key reads as 0, so music starts off unless the first-run seeding or MusicOn
		// has stored 1.
		if(PlayerPrefs.GetInt("music") ==1){
			isMusicOn = true;
		}else{
			isMusicOn = false;
		}
		if (isMusicOn) {			
			PlayerPrefs.SetInt("music", 1);
			MusicOn();
			
		} else {			
			PlayerPrefs.GetInt("music", 0);
			MusicOff();			
		}
	}

	/// <summary>
	/// After MusicOn or MusicOff, exactly one of the two buttons is active, and the state is saved
	/// for IniMusic on the next Start.
	/// </summary>
	public void MusicOn(){
		NGUITools.SetActive (musicOffB, true);
		NGUITools.SetActive (musicOnB, false);
		PlayerPrefs.SetInt ("music", 1);

	}
	public void MusicOff(){
		NGUITools.SetActive (musicOffB, false);
		NGUITools.SetActive (musicOnB, true);
		PlayerPrefs.SetInt ("music", 0);
		
	}
	private void StartMove(){		
		// The pan ends at local (0, -170, 0), the same spot Awake snaps to on reloads. ShowLogo is
		// timed 0.5 s after the 6 s move ends.
		iTween.MoveTo (startBack, iTween.Hash ("x", 0, "y", -170, "z", 0, "time", 6, "islocal", true, "easetype", "linear"));
		Invoke("ShowLogo", 6.5f);
	}

	/// 退出游戏
	private void QuitGame(){
		// Calls _Quit on the current Android activity through the Unity player class.
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {			
				jo.Call ("_Quit");
			}
		}
	}

	/// 开始游戏
	void StartGame(){
		// Before ShowLogo has run, pressing start only speeds time up six-fold, so the scaled
		// Invoke delays and the pan finish sooner; ShowLogo resets it to 1.
		if(isIni){
			if(PublicData.isTutorial){
				// In tutorial 1 the hand-off goes to menuControl; otherwise the start UI fades out
				// first.
				menuControl.SendMessage("StartGame");
			}else{
				startUI.GetComponent<TweenAlpha>().Play(true);
				Invoke ("StartGame2", 0.6f);
			}
			isHomeScreen = false;
		}else{
			Time.timeScale = 6;
		}
	}

	/// 开始游戏2
	void StartGame2(){
		NGUITools.SetActive(startUI, false);
		menuCamera.enabled = true;
		fxCamera.enabled = true;
		// The libao offer is suppressed while either tutorial 2 or 3 is active.
		if(!PublicData.isTutorial2 && !PublicData.isTutorial3){
			if (PublicData.isTanChuan) {			
				OpenLiBao();			
			}		
		}
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("ShowHint");
		}
		if(PublicData.isTutorial3){
			menuTutorial3.SendMessage("ShowHint");
		}

	}
	/// 开始游戏2-2
	void StartGame3(){
		// Runs 0.6 s after a reload's fade-in. A pending back-home request is consumed here, so it
		// acts only once.
		if (isBackHome) {
			BackToStart();
			isBackHome = false;
		}else{			
			NGUITools.SetActive(startUI, false);
			menuCamera.enabled = true;					
			// Only the menu camera is enabled at once; the effect camera and any popup follow 2.3
			// s later.
			Invoke ("EnableFx", 2.3f);
			
		}
	}


	private void EnableFx(){
		fxCamera.enabled = true;
		if(!PublicData.isTutorial2 && !PublicData.isTutorial3){
			if (PublicData.isTanChuan) {			
				OpenLiBao();			
			}		
		}
		
		//for tutorial 2
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("ShowHint");
		}
		if(PublicData.isTutorial3){
			menuTutorial3.SendMessage("ShowHint");
		}
	}

	/// 回到开场
	void BackToStart(){
		fxCamera.enabled = false;
		NGUITools.SetActive(startUI, true);
		// Playing the alpha tween backwards fades the start UI back in.
		startUI.GetComponent<TweenAlpha>().Play(false);
		isHomeScreen = true;
	}
	/// 显示logo
	void ShowLogo(){
		logo.GetComponent<TweenAlpha>().Play(true);
		otherB.GetComponent<TweenAlpha>().Play(true);
		startB.GetComponent<TweenAlpha>().Play(true);
		startB.GetComponent<TweenScale>().Play(true);
		// From here on, StartGame takes the enter-menu path instead of fast-forwarding.
		isIni = true;
		Time.timeScale = 1;
		startBack.GetComponent<TweenPosition>().Play(true);
		startBack.GetComponent<TweenScale>().Play(true);
	}

	/// 唤醒 初始化参数，更新数据
	void Awake(){
		// isExist marks that defaults were written. Awake runs before Start, so the reads in Start
		// already see these values.
		if(PlayerPrefs.GetInt("isExist") != 1){
			PlayerPrefs.SetInt("isExist",1);
			
			PlayerPrefs.SetInt("curSNum",0);
			

			PlayerPrefs.SetInt("curCryTyp",0);
			PlayerPrefs.SetInt("curCryLevel",0);		
			PlayerPrefs.SetInt("loginCount",0);
			PlayerPrefs.SetInt("dmtotal",0);
			PlayerPrefs.SetInt("dmconsumed",0);
			PlayerPrefs.SetInt("extra_gold",0);
			PlayerPrefs.SetInt("isTutorial",1);
			PlayerPrefs.SetInt("isTutorial2",1);
			PlayerPrefs.SetInt("isTutorial3",1);
			PlayerPrefs.SetInt("isNameInput",1);
			PlayerPrefs.SetString("Name","琴姬");
			PlayerPrefs.SetInt("curLottoCount",-1);
			
			PlayerPrefs.SetInt("curLevel",1);
			PlayerPrefs.SetInt("QLevel",1);
			PlayerPrefs.SetInt("WLevel",1);
			PlayerPrefs.SetInt("ELevel",1);
			PlayerPrefs.SetInt("BLevel",1);
			PlayerPrefs.SetInt("exp",0);
			PlayerPrefs.SetInt("gold",0);
			PlayerPrefs.SetInt("crystal",5);
			
			PlayerPrefs.SetInt("curQin",1);
			// Qin1 starts owned at 1 and the others at -1; GetQinNum treats any value below 1 as
			// not owned.
			PlayerPrefs.SetInt("Qin1",1);
			PlayerPrefs.SetInt("Qin2",-1);
			PlayerPrefs.SetInt("Qin3",-1);
			PlayerPrefs.SetInt("Qin4",-1);
			PlayerPrefs.SetInt("Qin5",-1);			
			PlayerPrefs.SetInt("Qin6",-1);
			PlayerPrefs.SetInt("Qin7",-1);
			PlayerPrefs.SetInt("curQin",1);
			
			PlayerPrefs.SetInt("C1L1",5);
			PlayerPrefs.SetInt("C1L2",0);
			PlayerPrefs.SetInt("C1L3",0);
			PlayerPrefs.SetInt("C1L4",0);
			
			PlayerPrefs.SetInt("C2L1",5);
			PlayerPrefs.SetInt("C2L2",0);
			PlayerPrefs.SetInt("C2L3",0);
			PlayerPrefs.SetInt("C2L4",0);
			
			PlayerPrefs.SetInt("C3L1",5);
			PlayerPrefs.SetInt("C3L2",0);
			PlayerPrefs.SetInt("C3L3",0);
			PlayerPrefs.SetInt("C3L4",0);
			
			PlayerPrefs.SetInt("guai1",0);
			PlayerPrefs.SetInt("guai2",0);
			PlayerPrefs.SetInt("guai3",0);
			PlayerPrefs.SetInt("guai4",0);
			PlayerPrefs.SetInt("guai5",0);
			PlayerPrefs.SetInt("guai6",0);
			
			PlayerPrefs.SetInt("boss1",0);
			PlayerPrefs.SetInt("boss2",0);
			
			PlayerPrefs.SetInt("achvL_g1",0);
			PlayerPrefs.SetInt("achvL_g2",0);
			PlayerPrefs.SetInt("achvL_g3",0);
			PlayerPrefs.SetInt("achvL_g4",0);
			PlayerPrefs.SetInt("achvL_g5",0);
			PlayerPrefs.SetInt("achvL_g6",0);
			PlayerPrefs.SetInt("achvL_b1",0);
			PlayerPrefs.SetInt("achvL_b2",0);
			
			PlayerPrefs.SetInt("achvGetL_g1",0);
			PlayerPrefs.SetInt("achvGetL_g2",0);
			PlayerPrefs.SetInt("achvGetL_g3",0);
			PlayerPrefs.SetInt("achvGetL_g4",0);
			PlayerPrefs.SetInt("achvGetL_g5",0);
			PlayerPrefs.SetInt("achvGetL_g6",0);
			PlayerPrefs.SetInt("achvGetL_b1",0);
			PlayerPrefs.SetInt("achvGetL_b2",0);
			
			PlayerPrefs.SetInt("JNLevel1",1);
			PlayerPrefs.SetInt("JNLevel2",1);
			PlayerPrefs.SetInt("JNLevel3",1);
			PlayerPrefs.SetInt("JNLevel4",1);
			PlayerPrefs.SetInt("JNLevel5",1);
			PlayerPrefs.SetInt("JNLevel6",1);
			PlayerPrefs.SetInt("JNLevel7",1);
			PlayerPrefs.SetInt("JNLevel8",1);
			PlayerPrefs.SetInt("JNLevel9",1);
			PlayerPrefs.SetInt("JNLevel10",1);
			PlayerPrefs.SetInt("JNLevel11",1);
			PlayerPrefs.SetInt("JNLevel12",1);
			PlayerPrefs.SetInt("JNLevel13",1);

			//CDKey
			PlayerPrefs.SetInt("duihuan",0);
			PlayerPrefs.SetInt("V7889J6590",1);
			PlayerPrefs.SetInt("T2775M7142",1);
			PlayerPrefs.SetInt("B3649Y1463",1);
			PlayerPrefs.SetInt("U9700U5046",1);
			PlayerPrefs.SetInt("R6126A3431",1);
			PlayerPrefs.SetInt("W0397P5749",1);
			PlayerPrefs.SetInt("A9544T4713",1);
			PlayerPrefs.SetInt("Y3530Q5606",1);
			PlayerPrefs.SetInt("K4245D3229",1);
			PlayerPrefs.SetInt("M2079D8101",1);
			PlayerPrefs.SetInt("Y4123J1752",1);
			PlayerPrefs.SetInt("D8163E2828",1);
			PlayerPrefs.SetInt("Q7063J7301",1);
			PlayerPrefs.SetInt("Y3594Z3653",1);
			PlayerPrefs.SetInt("Z9389F9407",1);
			PlayerPrefs.SetInt("C8346X4599",1);
			PlayerPrefs.SetInt("M8973S3405",1);
			PlayerPrefs.SetInt("E2889A4027",1);
			PlayerPrefs.SetInt("D8472Q1938",1);
			PlayerPrefs.SetInt("U3038D1637",1);
			PlayerPrefs.SetInt("V0301U7652",1);
			PlayerPrefs.SetInt("L7269Z6387",1);
			PlayerPrefs.SetInt("P2487U0561",1);
			PlayerPrefs.SetInt("U8639E5754",1);
			PlayerPrefs.SetInt("W4013J5183",1);
			PlayerPrefs.SetInt("Z8401X1019",1);
			PlayerPrefs.SetInt("N1435M9573",1);
			PlayerPrefs.SetInt("L9561T4854",1);
			PlayerPrefs.SetInt("A9233D2151",1);
			PlayerPrefs.SetInt("W8640S4441",1);
			PlayerPrefs.SetInt("R8871K7481",1);
			PlayerPrefs.SetInt("T8216R6101",1);
			PlayerPrefs.SetInt("N1726W1875",1);
			PlayerPrefs.SetInt("T5720B1272",1);
			PlayerPrefs.SetInt("R1981J0510",1);
			PlayerPrefs.SetInt("L6181R7350",1);
			PlayerPrefs.SetInt("T9415U6797",1);
			PlayerPrefs.SetInt("G5240T4072",1);
			PlayerPrefs.SetInt("K2354M7895",1);
			PlayerPrefs.SetInt("X3479J8292",1);
			PlayerPrefs.SetInt("C7584F8726",1);
			PlayerPrefs.SetInt("T2455K6048",1);
			PlayerPrefs.SetInt("N7346D1199",1);
			PlayerPrefs.SetInt("X5500K4139",1);
			PlayerPrefs.SetInt("H7711R6689",1);
			PlayerPrefs.SetInt("L4994Y1179",1);
			PlayerPrefs.SetInt("K4507S8427",1);
			PlayerPrefs.SetInt("Q8129N9433",1);
			PlayerPrefs.SetInt("D7497S3818",1);
			PlayerPrefs.SetInt("K9428B3789",1);


			PlayerPrefs.SetInt("music", 1);
			PlayerPrefs.SetInt("isLevelClear", 0);
		}
		
		if(isIni){
			// Places the background at the pan's end point and hides the start panel, so Start's
			// forward tweens fade it in.
			startBack.transform.localPosition = new Vector3(0, -170, 0);
			startUI.GetComponent<UIPanel>().alpha = 0;
		}else{
			Destroy(doorOpen);
		}

		Localize ();
	}

	private void Localize(){
		// Every object tagged en is destroyed on each load.
		GameObject[] gos = GameObject.FindGameObjectsWithTag ("en");
		foreach (GameObject g in gos) {
			
			Destroy(g.gameObject);
		}
	}
	void Update(){
		if(isHomeScreen && ! PublicData.isReadyExit){
			// Quitting is blocked once the menu has been entered or PublicData.isReadyExit is set.
			if(Input.GetKeyDown (KeyCode.Escape)){
				QuitGame();
			}
		}
	}

	/// 打开礼包
	void OpenLiBao(){
		Debug.Log("OpenLiBao");
		int qinNum = GetQinNum ();
		// The number is stored even when it is 0; the libao panel opens and receives it through
		// SetQin only when it is positive.
		PublicData.curLibaoQin = qinNum;
		if (qinNum > 0) {			
			NGUITools.SetActive (libao, true);
			libao.SendMessage ("SetQin", qinNum);

		}
	}

	private int GetQinNum(){
		int result = 0;
		//计算可获得伙伴数量
		//如果大于零则可显示礼包
		//发送可显示数据（琴编号） 进入礼包
		for (int i=2; i<7; i++) {
			// Returns the first index from 2 to 6 whose Qin key is below 1: Qin2 = 1 and Qin3 = -1
			// gives 3. If all of them are owned, the result stays 0.
			if(PlayerPrefs.GetInt("Qin"+i) < 1){
				result = i;
				break;
			}
		}
		return result;
	
	}

	/// 关于
	void About(){
		NGUITools.SetActive (aboutM, true);
	}
	/// 关闭关于
	void CloseAbout(){
		NGUITools.SetActive (aboutM, false);
	}

	/// 更多游戏
	void MoreGames(){
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {			
				// Calls _MoreGames on the current Android activity.
				jo.Call ("_MoreGames");
			}
		}
	}
	
	/// 评价
	void Rate(){
	}

	/// 成就
	void OpenLead(){		
	}
	
	void EnterGameCenter (bool success){
		// Only logs the outcome.
		if (success) {
			print ("enter game center");
			
		}else{
			print("enter game center failed");
		}
	}
	
}
