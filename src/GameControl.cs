/*
 * Runs one level of the game: Awake and Start prepare the scene, and Update then advances the
 * level timer, handles dragging and launching of layer-9 objects by touch, and ends the level.
 * When the timer runs out, PreVictory stops monster spawning and ScanGuai polls until no monster
 * is left, then Victory pays out. Die leads to Reborn or Fail. Victory and Fail both end in
 * ShowExp, which starts an animated experience transfer in Update. When that transfer ends, the
 * victory path continues through ShowRate, ShowRate2 and ShowTrophy, and the fail path goes to
 * ShowRetryB. Progress is shared with other classes through PublicData statics, the static gTime
 * and PlayerPrefs keys.
 */
using UnityEngine;

public class GameControl : MonoBehaviour {
	[SerializeField]
	private AudioSource bgm;
	[SerializeField]
	private AudioSource bgm2;
	[SerializeField]
	private GameObject musicOnB;
	[SerializeField]
	private GameObject musicOffB;

	[SerializeField]
	private AudioSource unlocks;
	[SerializeField]
	private GameObject unlockHint;	
    [SerializeField]
    private GameObject bossHintL;

	[SerializeField]
	private AudioSource rateSound;
	[SerializeField]
	private GameObject rateS;
	[SerializeField]
	private GameObject rateA;
	[SerializeField]
	private GameObject rateB;	
	[SerializeField]
	private GameObject cryInfo1;
	[SerializeField]
	private GameObject cryInfo2;
	[SerializeField]
	private GameObject levelHintL;	
	[SerializeField]
	private GameObject expInfo;	
	[SerializeField]
	private GameObject goldInfo;	
	[SerializeField]
	private UILabel tgoldL;
	[SerializeField]
	private UILabel tcryL;
	[SerializeField]
	private GameObject trophyManager;	
	[SerializeField]
	private AudioSource exps;
	[SerializeField]
	private AudioSource lvups;	
	[SerializeField]
	private UISlider expBar;
	[SerializeField]
	private UILabel expLvL;
	[SerializeField]
	private UILabel lvL;
	/// <summary>
	/// Stands for the star rating (3, 4 or 5) until ShowRate turns it into the number of crystals
	/// actually awarded for that rating.
	/// </summary>
	private int cryCount = 4;
	[SerializeField]
	private GameObject pauseM;	
	[SerializeField]
	private GameObject victoryM;	
	[SerializeField]
	private GameObject failM;	
	[SerializeField]
	private GameObject back;
	[SerializeField]
	private UISlider gameProgress;	
	
	/// <summary>
	/// isPreVictory is set once the timer has run out and spawners are gone, and it stops the timer
	/// block in Update. isVictory is set once no monster remains. isFail is set from Die until
	/// Reborn.
	/// </summary>
	private bool isPreVictory;
	private bool isVictory;
	private bool isFail;
	/// <summary>
	/// Length of the level in seconds. Update compares the elapsed gTime against it to fill the
	/// progress bar and to end the level.
	/// </summary>
	public float gameTime;	
	private bool isGetBall;
	private GameObject curBall;
	/// <summary>
	/// While true, Update moves experience from PublicData.totalExp into curExp every frame.
	/// ShowExp turns it on, and Update turns it off when totalExp is used up.
	/// </summary>
	private bool isShowExp;
	/// <summary>
	/// Crystals earned by level-ups during the experience transfer. On victory ShowRate adds the
	/// rating crystals to it before the total is awarded.
	/// </summary>
	private int totalCry=0;
	private float curExp;
	private int curLv;
	private int levelExp;
	private int curLExp;
	private float addExp;
	/// <summary>
	/// Static so that it stays readable across the scene, so IniData must zero it at every level
	/// load.
	/// </summary>
	public static float gTime=0;

	[SerializeField]
	private GameObject changjing1;
	[SerializeField]
	private GameObject changjing2;
	[SerializeField]
	private GameObject door1;
	[SerializeField]
	private GameObject door2;
	[SerializeField]
	private GameObject door1_close;
	[SerializeField]
	private UICamera uiCa;
	[SerializeField]
	private TweenPosition contiueB;
	[SerializeField]
	private TweenPosition retryB;
	[SerializeField]
	private GameObject libao;
	/// <summary>
	/// Set when a level-up during the experience transfer reaches an entry of unlockLevelList. It
	/// delays the rating or the retry button so the unlock display has time to show.
	/// </summary>
	private bool isShowUnlock;
	private bool isLevelClear;
	[SerializeField]
	private GameObject _audioListener;

	[SerializeField]
	private GameObject rebornM;
	[SerializeField]
	private GameObject crystalM;	
	[SerializeField]
	private UISprite crystalS;
	[SerializeField]
	private UILabel cryfuncL;
	private bool isMid;
	/// <summary>
	/// Unlock index produced by GetUnlock, from 2 to 7. It is sent to unlockHint as SetTyp.
	/// </summary>
	private int unlockTyp=7;
	/// <summary>
	/// Tells Pause, Resume and Reborn which of the two tracks to pause or restart after MidHint2
	/// has switched to bgm2.
	/// </summary>
	private bool isBGM2;
    private bool isNewLevel;

    [SerializeField]
    private GameObject storeCtrl;
    [SerializeField]
    private GameObject dazhaoB;
    [SerializeField]
    private GameObject dzFx;

	/// <summary>
	/// Player levels that unlock something. GetUnlock maps the position of a level in this list to
	/// an unlock index.
	/// </summary>
	private int[] unlockLevelList = new int[]{10,20,35,55,85,120};
	/// <summary>
	/// Runs after Awake, so the scene variant and the reset data are already in place. The level
	/// banner appears at 3 s, the boss banner at 4 s on every tenth level, and the music starts at
	/// 3.5 s. If music is off, the paused AudioListener keeps that delayed start silent.
	/// </summary>
	private void Start(){
		NGUITools.SetActive(failM,false);
		NGUITools.SetActive(victoryM,false);
		IniMusic();
		LoadQin(PublicData.curQinTyp);
		Invoke("ShowLvHint",3f);
		if(PublicData.curLevel%10==0){
			Invoke("BossHint",4f);
		}
        bgm.PlayDelayed(3.5f);
	}

    /// <summary>
    /// Returns 2 plus the index of l in unlockLevelList, so 10 gives 2, 35 gives 4 and 120 gives 7.
    /// A level not in the list runs through the whole loop and gives 8, which the caller rejects
    /// with UT&lt;8.
    /// </summary>
    private int GetUnlock(int l)
	{
		int re=2;
		for(int i=0;i<unlockLevelList.Length;i++){
			if(l==unlockLevelList[i]){
				break;
			}else{
				re++;
			}
		}
		return re;
	}

    /// <summary>
    /// Must run before IniData, because IniData zeroes EquipCrystalTyp and EquipCrystalLevel. The
    /// other order would always leave crystalM hidden. The type picks the sprite family and the
    /// level picks the sprite and label text. A type or level outside 1 to 4 leaves the sprite and
    /// the label unchanged.
    /// </summary>
    private void IniCrystalInfo()
    {
        if (PublicData.EquipCrystalTyp != 0)
        {
            NGUITools.SetActive(crystalM, true);
            switch (PublicData.EquipCrystalTyp)
            {
                case 1:
                    switch (PublicData.EquipCrystalLevel)
                    {
                        case 1:
                            crystalS.spriteName = "baoshi_1_1";
                            cryfuncL.text = "增加金钱10%";
                            break;
                        case 2:
                            crystalS.spriteName = "baoshi_1_2";
                            cryfuncL.text = "增加金钱20%";
                            break;
                        case 3:
                            crystalS.spriteName = "baoshi_1_3";
                            cryfuncL.text = "增加金钱50%";
                            break;
                        case 4:
                            crystalS.spriteName = "baoshi_1_4";
                            cryfuncL.text = "增加金钱90%";
                            break;
                    }
                    break;
                case 2:
                    switch (PublicData.EquipCrystalLevel)
                    {
                        case 1:
                            crystalS.spriteName = "baoshi_2_1";
                            cryfuncL.text = "增加血量10%";
                            break;
                        case 2:
                            crystalS.spriteName = "baoshi_2_2";
                            cryfuncL.text = "增加血量20%";
                            break;
                        case 3:
                            crystalS.spriteName = "baoshi_2_3";
                            cryfuncL.text = "增加血量30%";
                            break;
                        case 4:
                            crystalS.spriteName = "baoshi_2_4";
                            cryfuncL.text = "增加血量40%";
                            break;
                    }
                    break;
                case 3:
                    switch (PublicData.EquipCrystalLevel)
                    {
                        case 1:
                            crystalS.spriteName = "baoshi_3_1";
                            cryfuncL.text = "增加攻击10%";
                            break;
                        case 2:
                            crystalS.spriteName = "baoshi_3_2";
                            cryfuncL.text = "增加攻击20%";
                            break;
                        case 3:
                            crystalS.spriteName = "baoshi_3_3";
                            cryfuncL.text = "增加攻击30%";
                            break;
                        case 4:
                            crystalS.spriteName = "baoshi_3_4";
                            cryfuncL.text = "增加攻击40%";
                            break;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Three-step banner: show the label and play its scale tween forward, reverse the tween 2 s
    /// later, then hide it after the 0.4 s reverse.
    /// </summary>
    private void BossHint()
    {
        bossHintL.GetComponent<UILabel>().text = "Boss关";
        bossHintL.GetComponent<UILabel>().alpha = 1;
        bossHintL.GetComponent<TweenScale>().Play(true);
        Invoke("BossHint2", 2f);
    }
    private void BossHint2()
    {
        bossHintL.GetComponent<TweenScale>().Play(false);
        Invoke("BossHint3", 0.4f);
    }
    private void BossHint3()
    {
        bossHintL.GetComponent<UILabel>().alpha = 0;
    }

	/// <summary>
	/// Reached once per level from Update, when the timer passes the mid-level threshold. It uses
	/// the same three-step banner as BossHint and picks the text by whether the level is a multiple
	/// of ten.
	/// </summary>
	private void MidHint()
    {
		if(PublicData.curLevel%10==0){
			bossHintL.GetComponent<UILabel>().text = "Boss来了!";
		}else{
			bossHintL.GetComponent<UILabel>().text = "一大波怪物来袭！";
		}
        bossHintL.GetComponent<UILabel>().alpha = 1;
        bossHintL.GetComponent<TweenScale>().Play(true);
        Invoke("MidHint2", 2f);
	}
	private void MidHint2()
    {
        bossHintL.GetComponent<TweenScale>().Play(false);
        Invoke("MidHint3", 0.4f);
		// Switching to bgm2 here and recording it in isBGM2 keeps later pause and resume calls on
		// the track that is actually playing.
		bgm.Stop();
		bgm2.Play();
		isBGM2 = true;
	}
    private void MidHint3()
    {
        bossHintL.GetComponent<UILabel>().alpha = 0;
    }
	
	/// <summary>
	/// Slides the level label in to local position (0,160) over 0.5 s, and 3 s later ShowLvHint2
	/// slides it out to x=480. In the tutorial it also clears the boss label text.
	/// </summary>
	private void ShowLvHint()
    {
		if(PublicData.isTutorial){
			levelHintL.GetComponent<UILabel>().text = "Level X";
			bossHintL.GetComponent<UILabel>().text = string.Empty;
		}else{
			levelHintL.GetComponent<UILabel>().text = "Level "+PublicData.curLevel;
		}
		iTween.MoveTo(levelHintL,iTween.Hash("x",0,"y",160,"z",0,"time",0.5f,"islocal",true));
		Invoke ("ShowLvHint2",3f);
	}
	private void ShowLvHint2()
    {
		iTween.MoveTo(levelHintL,iTween.Hash("x",480,"y",160,"z",0,"time",0.5f,"islocal",true));
	}
	
	/// <summary>
	/// Spawns prefab "Qin1" to "Qin7" at (0,-2.7,0). Any other value of t spawns nothing.
	/// </summary>
	private void LoadQin(int t)
    {
		switch(t){
		case 1:
			Instantiate(Resources.Load("Qin1"),new Vector3(0,-2.7f,0),Quaternion.identity);
			break;
		case 2:
			Instantiate(Resources.Load("Qin2"),new Vector3(0,-2.7f,0),Quaternion.identity);
			break;
		case 3:
			Instantiate(Resources.Load("Qin3"),new Vector3(0,-2.7f,0),Quaternion.identity);
			break;
		case 4:
			Instantiate(Resources.Load("Qin4"),new Vector3(0,-2.7f,0),Quaternion.identity);
			break;
		case 5:
			Instantiate(Resources.Load("Qin5"),new Vector3(0,-2.7f,0),Quaternion.identity);
			break;
		case 6:
			Instantiate(Resources.Load("Qin6"),new Vector3(0,-2.7f,0),Quaternion.identity);
			break;
		case 7:
			Instantiate(Resources.Load("Qin7"),new Vector3(0,-2.7f,0),Quaternion.identity);
			break;
		}
	}
	
	/// <summary>
	/// Awake runs before any Start, so the scene is cleaned, reset and scaled before the level
	/// starts its timers.
	/// </summary>
	private void Awake(){
        IniCrystalInfo();
		IniData();
		Localize();
		Scale();
	}

	/// <summary>
	/// Music counts as on only when the stored value is exactly 1. A missing key reads as 0, which
	/// means off.
	/// </summary>
	private void IniMusic(){
		if(PlayerPrefs.GetInt("music") == 1){
			MusicOn ();
		}else{
			MusicOff ();
		}
	}

	/// <summary>
	/// The off button is shown while music plays, and the other way round. AudioListener.pause
	/// silences every audio source in the scene at once.
	/// </summary>
	private void MusicOn()
    {
		NGUITools.SetActive(musicOffB,true);
		NGUITools.SetActive(musicOnB,false);
		AudioListener.pause = false;
		PlayerPrefs.SetInt("music",1);
	}
	private void MusicOff()
    {
		NGUITools.SetActive(musicOffB,false);
		NGUITools.SetActive(musicOnB,true);
		AudioListener.pause = true;
		PlayerPrefs.SetInt("music",0);
	}

	/// <summary>
	/// All gameplay, touch input included, is skipped while PublicData.isGameSus is set. The
	/// experience transfer further down runs in any case, so it keeps going after Victory or Fail
	/// has set that flag.
	/// </summary>
	private void Update(){
		if(!PublicData.isGameSus){
		if(!isPreVictory && !PublicData.isShowingTutorial){
		if(gTime<gameTime){
			gTime+=Time.deltaTime;
			gameProgress.value = gTime/gameTime;
			if(!isMid){
				// Levels that are multiples of 100 bring the wave at 55 s, all others at 65 s.
				// isMid makes sure MidHint fires only once.
				if(PublicData.curLevel%100==0){
					if(gTime>55){
						isMid=true;
						MidHint();
					}
				}else{
					if(gTime>65){
						isMid=true;
						MidHint();
					}
				}
			}
		}else{
			// PreVictory sets isPreVictory, so it runs only once unless Die or Reborn clear that
			// flag again.
			PreVictory();
		}
		}
		// Only the first touch is read. An object can be grabbed on Began, or on Moved if nothing
		// is held yet.
		if(Input.touchCount>0){
			if(Input.GetTouch(0).phase==TouchPhase.Began && !isGetBall){
				Vector3 v = new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0);
				// Casts up to 50 units from the first camera in Camera.allCameras. Only a hit on
				// layer 9 counts as a grab.
				Ray ray = Camera.allCameras[0].ScreenPointToRay(v);
				RaycastHit hit;
				if(Physics.Raycast(ray,out hit,50)){
					if(hit.collider.gameObject.layer==9){
						curBall = hit.collider.gameObject;
						curBall.SendMessage("Attached");
						isGetBall=true;
					}
				}
			}
			if(Input.GetTouch(0).phase==TouchPhase.Moved){
				if(!isGetBall){
					Vector3 v = new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0);
					Ray ray = Camera.allCameras[0].ScreenPointToRay(v);
					RaycastHit hit;
					if(Physics.Raycast(ray,out hit,50)){
						if(hit.collider.gameObject.layer==9){
							curBall = hit.collider.gameObject;
							curBall.SendMessage("Attached");
							isGetBall=true;
						}
					}
				}else{
					if(curBall!=null){
						// Only the y of the held object follows the finger. Its x is kept and its
						// z is forced to 0.
						curBall.transform.position = new Vector3(curBall.transform.position.x,Camera.allCameras[0].ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, 
						     					   Input.GetTouch(0).position.y,0)).y,0);
						// Dragging above y=-1.15 launches the object on its own and releases the
						// hold, so a long drag fires without lifting the finger.
						if(curBall.transform.position.y>-1.15f){
							curBall.SendMessage("Shoot");
							isGetBall=false;
						}
					}
				}
			}
			// Lifting the finger sends Shoot to the last grabbed object and always clears the
			// hold.
			if(Input.GetTouch(0).phase==TouchPhase.Ended){
				if(curBall!=null){
					curBall.SendMessage("Shoot");
				}
				isGetBall = false;
			}
		}
		}

		if(isShowExp){
		if(PublicData.totalExp>0){
			// addExp is totalExp/2.5, so the transfer takes about 2.5 seconds whatever the amount.
			// The last frame can push totalExp slightly below zero, and curExp keeps that
			// overshoot.
			PublicData.totalExp-=addExp*Time.deltaTime;
			curExp += addExp*Time.deltaTime;
			int thisLv = PublicData.GetLv((int)curExp);
			// Each frame that finds a higher level earns one crystal. The label and the level-up
			// sound are updated on that same frame.
			if(thisLv>curLv){
				curLv = thisLv;
				expLvL.text = "Lv"+curLv;
				lvups.Play ();
				totalCry ++;
				int UT = GetUnlock(curLv);
				if(UT<8){
					unlockTyp = UT;
					isShowUnlock = true;
				}
			}
			// The bar shows progress inside the current level. For example, if LvExp(curLv)=100,
			// LvExp(curLv+1)=300 and curExp=150, the bar is at 50/200 = 0.25.
			levelExp = PublicData.LvExp(curLv+1)-PublicData.LvExp(curLv);
			curLExp = (int)curExp - PublicData.LvExp(curLv);
			expBar.value = (float)curLExp/(float)levelExp;
		}else{
			exps.Stop ();
			if(totalCry>0){
				cryInfo2.SendMessage("ShowCry",totalCry);
			}
			if(isShowUnlock){
				Invoke("ShowUnlock",0.8f);
			}
			isShowExp = false;
			PlayerPrefs.SetInt("exp",(int)curExp);
			if(isVictory){
				// After an unlock the rating waits 3.5 s instead of 1 s, so the two displays do
				// not overlap.
				if(isShowUnlock){
					Invoke("ShowRate",3.5f);
				}else{
					Invoke("ShowRate",1f);
				}
			}else{
				// On failure the level-up crystals are awarded here. On victory ShowRate awards
				// them together with the rating crystals.
				GoldManager.AddCrystal(totalCry);
				if(isShowUnlock){
					Invoke("ShowRetryB",3f);
				}else{
					ShowRetryB();
				}
			}
		}
		}
	}

	private void Localize()
	{
		// Removes every object tagged "en" at level start.
		GameObject[] lms = GameObject.FindGameObjectsWithTag("en");
		foreach(GameObject go in lms){
			Destroy(go);
		}
	}

	/// <summary>
	/// rate is 1.5 times the width-to-height ratio. A 640x960 screen gives exactly 1, so offX is 0.
	/// A 720x1280 screen gives 0.84375, so every "scale" object shrinks to that factor.
	/// </summary>
	private void Scale(){
		float rate = 960f*Screen.width/(640f*Screen.height);
		if(rate<1){
			GameObject[] scaleObjs = GameObject.FindGameObjectsWithTag("scale");
			foreach(GameObject go in scaleObjs){
				go.transform.localScale = new Vector3(rate,rate,1);
			}
		}else{
			// offX is 320*(rate-1). The localPosition assignments also reset y and z of those
			// objects to 0.
			float offX = (640*rate-640)/2;
			GameObject[] leftObjs = GameObject.FindGameObjectsWithTag("leftmove");
			foreach(GameObject go in leftObjs){
				go.transform.localPosition = new Vector3(offX,0,0);
			}
			GameObject[] rightObjs = GameObject.FindGameObjectsWithTag("rightmove");
			foreach(GameObject go in rightObjs){
				go.transform.localPosition = new Vector3(-1*offX,0,0);
			}
		}
	}

	private void IniData(){
		gTime = 0;
		// Levels that are multiples of ten keep the second door and background, all other levels
		// keep the first. The unused pair is destroyed.
		if(PublicData.curLevel%10==0){
			Destroy(door1);
			Destroy(changjing1);
		}else{
			Destroy(door2);
			Destroy(changjing2);
		}
		if(!PublicData.isTutorial){
			lvL.text = PublicData.curLevel.ToString();
		}
		
		// Per-level statics start again from zero, so the counters that Victory flushes hold only
		// this level's kills and drops. qinBloodRate starts at 1, and ShowRate reads it to give
		// the rating.
		PublicData.isGameSus = false;
		PublicData.jinengNum=0;
		PublicData.totalExp = 0;

		PublicData.C1L1Count=0;
		PublicData.C1L2Count=0;
		PublicData.C1L3Count=0;
        PublicData.C2L1Count = 0; 
		PublicData.C2L2Count=0;
		PublicData.C2L3Count=0;
        PublicData.C3L1Count = 0; 
		PublicData.C3L2Count=0;
		PublicData.C3L3Count=0;
		
		PublicData.guai1Count=0;
        PublicData.guai2Count = 0;
		PublicData.guai3Count=0;
		PublicData.guai4Count=0;
        PublicData.guai5Count = 0;
		PublicData.guai6Count=0;
        PublicData.boss1Count = 0;
		PublicData.boss2Count=0;
		
		GoldRec.goldCount = 0;

        PublicData.EquipCrystalLevel = 0;
        PublicData.EquipCrystalTyp=0;

        PublicData.qinBloodRate = 1f;
	}
	
	/// <summary>
	/// Setting Time.timeScale to 0 also stops pending Invoke calls, because Invoke runs on scaled
	/// time.
	/// </summary>
	private void Pause(){
		if(isBGM2){
			bgm2.Pause();
		}else{
			bgm.Pause();
		}
		NGUITools.SetActive(pauseM,true);
        ShowAd();
		Time.timeScale = 0;
	}
	
	private void Resume(){
		NGUITools.SetActive(pauseM,false);
		Time.timeScale = 1f;
		if(isBGM2){
			bgm2.Play();
		}else{
			bgm.Play();
		}
	}
	
	/// <summary>
	/// Disabling the UI camera blocks further UI input. isGameSus freezes Update while the
	/// door-closing object plays, and Load follows 1.5 s later.
	/// </summary>
	private void Home(){
		StartMenu.isBackHome=true;
		PublicData.isGameSus = true;
		Time.timeScale = 1f;
		uiCa.enabled = false;
		PublicData.loadSceneName = "Menu";
		Instantiate(door1_close,new Vector3(100,0,0),Quaternion.identity);
		Invoke ("Load",1.5f);
	}
	
	private void GoToMenu(){
		PublicData.isGameSus = true;
		Time.timeScale = 1f;
		uiCa.enabled = false;
		PublicData.loadSceneName = "Menu";
		Instantiate(door1_close,new Vector3(100,0,0),Quaternion.identity);
		Invoke ("Load",1.5f);
	}
	
	/// <summary>
	/// In the tutorial Retry reloads the tutorial level. Otherwise it goes back to the menu.
	/// </summary>
	private void Retry(){
		uiCa.enabled = false;
		if(PublicData.isTutorial){
			PublicData.loadSceneName = "TutorialLevel";
		}else{
			PublicData.loadSceneName = "Menu";
		}
		Instantiate(door1_close,new Vector3(100,0,0),Quaternion.identity);
		Invoke ("Load",1.5f);
	}

	/// <summary>
	/// Destroying the "monsterFactory" objects ends spawning. Victory is then left to ScanGuai,
	/// which waits for the remaining monsters.
	/// </summary>
	private void PreVictory(){
		GameObject[] monsterFactorys = GameObject.FindGameObjectsWithTag("monsterFactory");
		foreach(GameObject go in monsterFactorys){
			Destroy(go);
		}
		isPreVictory = true;
		Invoke ("ScanGuai",2f);
	}
	/// <summary>
	/// Polls every 2 s. Die clears isPreVictory and so stops this polling. Once no monster is left,
	/// isVictory is set at once so no second poll starts, and Victory follows 3 s later.
	/// </summary>
	private void ScanGuai(){
		if(!isVictory && isPreVictory){
		GameObject[] monsters = GameObject.FindGameObjectsWithTag("monster");
		Debug.Log (monsters.Length.ToString());
		if(monsters.Length==0){
			isVictory=true;
			Invoke ("Victory",3f);
		}else{
			Invoke ("ScanGuai",2f);
		}
		}
	}
	private void Victory(){
		// Die may happen during the 3 s delay, so a failed run gets no payout.
		if(!isFail){
		bgm2.Stop();
			int level = PlayerPrefs.GetInt("curLevel");
			// The bonus crystal is given only on even levels, and only when the level played
			// equals the stored "curLevel". bonusCryTyp picks its kind, and any other value gives
			// nothing.
			if(PublicData.curLevel%2==0 && PublicData.curLevel==level){
                switch (PublicData.bonusCryTyp)
                {
                    case 1:
                        PublicData.C1L1Count++;
                        break;
                    case 2:
                        PublicData.C2L1Count++;
                        break;
                    case 3:
                        PublicData.C3L1Count++;
                        break;
                    default:
                        break;
                }
			}
			// Pushes this level's kill and crystal counters into PublicData's totals.
			PublicData.AddGuaiCount(1,PublicData.guai1Count);
			PublicData.AddGuaiCount(2,PublicData.guai2Count);
            PublicData.AddGuaiCount(3, PublicData.guai3Count);
			PublicData.AddGuaiCount(4,PublicData.guai4Count);
            PublicData.AddGuaiCount(5, PublicData.guai5Count);
			PublicData.AddGuaiCount(6,PublicData.guai6Count);
            PublicData.AddGuaiCount(7, PublicData.boss1Count);
			PublicData.AddGuaiCount(8,PublicData.boss2Count);
			
			PublicData.AddCrystal(1,1,PublicData.C1L1Count);
			PublicData.AddCrystal(1,2,PublicData.C1L2Count);
			PublicData.AddCrystal(1,3,PublicData.C1L3Count);
            PublicData.AddCrystal(2, 1, PublicData.C2L1Count);
			PublicData.AddCrystal(2,2,PublicData.C2L2Count);
			PublicData.AddCrystal(2,3,PublicData.C2L3Count);
            PublicData.AddCrystal(3, 1, PublicData.C3L1Count);
			PublicData.AddCrystal(3,2,PublicData.C3L2Count);
			PublicData.AddCrystal(3,3,PublicData.C3L3Count);

			// Victory pays the full gold, GoldRec.curGold times goldRate. Fail pays half of it.
			GoldManager.AddGold((int)(GoldRec.curGold*PublicData.goldRate));

			PublicData.isGameSus = true;
			NGUITools.SetActive(expInfo,true);
			NGUITools.SetActive(goldInfo,true);
			NGUITools.SetActive(victoryM,true);
			tgoldL.text = GoldRec.goldCount.ToString();
			tcryL.text = "2";
			// The bar starts from the saved experience. ShowExp and Update then animate it up by
			// the amount earned.
			curExp = PlayerPrefs.GetInt("exp");
			curLv = PublicData.GetLv((int)curExp);
			expLvL.text = "Lv"+curLv;
			levelExp = PublicData.LvExp(curLv+1)-PublicData.LvExp(curLv);
			curLExp = (int)curExp - PublicData.LvExp(curLv);
			expBar.value = (float)curLExp/(float)levelExp;
			isVictory = true;
			if(!PublicData.isTutorial){
                // Clearing level 1000 wraps back to level 1 and marks the game as complete.
                // ShowRate and Continue both read isLevelClear.
                if (PublicData.curLevel == 1000)
                {
					isLevelClear = true;
					PublicData.curLevel = 1;
					PlayerPrefs.SetInt("isLevelClear",1);
					ShareBanding.PlComplete();
				}else{
					PublicData.curLevel ++;
				}
				// The stored highest level only ever rises. Replaying an older level leaves it
				// unchanged.
				int level2 = PlayerPrefs.GetInt("curLevel");
                if (PublicData.curLevel > level2)
                {
                    PlayerPrefs.SetInt("curLevel", PublicData.curLevel);
                    isNewLevel = true;
				}
			}
			
			Invoke("ShowExp",1f);
		}
	}

	/// <summary>
	/// curLevel is not incremented on failure, so this condition tests the level that was just
	/// lost.
	/// </summary>
	private void ShowRetryB(){
		retryB.Play(true);
		if(!PublicData.isTutorial && PublicData.curLevel%10==0){
			Invoke("ShowLiBao",1f);
		}
		if(!PublicData.isTutorial){
			Invoke ("ShowAd",1f);
		}
	}

	/// <summary>
	/// Records the result even when it is 0. The gift panel opens only if some Qin from 2 to 6 is
	/// not yet owned.
	/// </summary>
	private void ShowLiBao(){
		int qinnum = GetQinNum();
		PublicData.curLibaoQin = qinnum;
		if(qinnum>0){
			NGUITools.SetActive(libao,true);
			libao.SendMessage("SetQin",qinnum);
		}
	}
	
	private void ShowUnlock(){
		NGUITools.SetActive(unlockHint,true);
		unlockHint.SendMessage("SetTyp",unlockTyp);
		unlockHint.SendMessage("StartShow");
		unlocks.Play();
	}
	
	private void ShowExp(){
		if(!isVictory){
			// On failure only half of the earned experience is transferred.
			PublicData.totalExp/=2f;
		}
		isShowExp = true;
		addExp = PublicData.totalExp/2.5f;
		exps.Play ();
	}
	
	/// <summary>
	/// Full health gives 5 (S), above 0.7 gives 4 (A), anything lower gives 3 (B).
	/// </summary>
	private void ShowRate(){
		if(PublicData.qinBloodRate==1){
			cryCount=5;
		}else if(PublicData.qinBloodRate>0.7f){
			cryCount = 4;
		}else{
			cryCount = 3;
		}
		rateSound.Play();
		// Victory has already advanced curLevel, so the level just played is curLevel-1. After the
		// wrap to 1 it is 1000.
		int rateLevel = isLevelClear ? 1000 : PublicData.curLevel-1;
		int qrate = PlayerPrefs.GetInt("levelRate"+rateLevel);
		// Outside the tutorial a rating pays only its gain over the stored best: 3, 4 or 5 the
		// first time, 1 or 2 for an improvement, 0 otherwise. For example, a stored A (2) and a
		// new S give 1 crystal, store 3 and add 1 to "curSNum". A lower rating never overwrites a
		// higher stored one.
		switch(cryCount){
		case 3:
			rateB.GetComponent<TweenPosition>().Play(true);
			rateB.GetComponent<TweenScale>().Play(true);
			if(!PublicData.isTutorial){
				if(qrate==1){
					cryCount=0;
				}else if(qrate==2){
					cryCount=0;
				}else if(qrate==3){
					cryCount=0;
				}else{
					PlayerPrefs.SetInt("levelRate"+rateLevel,1);
				}
			}
			break;
		case 4:
			rateA.GetComponent<TweenPosition>().Play(true);
			rateA.GetComponent<TweenScale>().Play(true);
			if(!PublicData.isTutorial){
				if(qrate==1){
					cryCount=1;
					PlayerPrefs.SetInt("levelRate"+rateLevel,2);
				}else if(qrate==2){
					cryCount=0;
				}else if(qrate==3){
					cryCount=0;
				}else{
					PlayerPrefs.SetInt("levelRate"+rateLevel,2);
				}
			}
			break;
		case 5:
			rateS.GetComponent<TweenPosition>().Play(true);
			rateS.GetComponent<TweenScale>().Play(true);
			if(!PublicData.isTutorial){
				if(qrate==1){
					cryCount=2;
					PlayerPrefs.SetInt("levelRate"+rateLevel,3);
					int numS = PlayerPrefs.GetInt("curSNum");
					numS++;
					PlayerPrefs.SetInt("curSNum",numS);
				}else if(qrate==2){
					cryCount=1;
					PlayerPrefs.SetInt("levelRate"+rateLevel,3);
					int numS = PlayerPrefs.GetInt("curSNum");
					numS++;
					PlayerPrefs.SetInt("curSNum",numS);
				}else if(qrate==3){
					cryCount=0;
				}else{
					PlayerPrefs.SetInt("levelRate"+rateLevel,3);
					int numS = PlayerPrefs.GetInt("curSNum");
					numS++;
					PlayerPrefs.SetInt("curSNum",numS);
				}
			}
			break;
		}
		Invoke("ShowRate2",0.6f);
		// The award includes the level-up crystals gathered during the experience transfer.
		totalCry += cryCount;
		GoldManager.AddCrystal(totalCry);
	}
	
	/// <summary>
	/// Starts 0.6 s after the rating tween. The crystal display is skipped when nothing was earned,
	/// and the trophies follow 0.3 s later.
	/// </summary>
	private void ShowRate2(){
		if(cryCount>0){
			cryInfo1.SendMessage("ShowCry",cryCount);
		}
		Invoke("ShowTrophy",0.3f);
	}
	
	/// <summary>
	/// The tutorial ends with a hint shown by the object named "TutorialManager" and gets no
	/// continue button.
	/// </summary>
	private void ShowTrophy(){
		trophyManager.SendMessage("ShowTrophy");
		if(!PublicData.isTutorial){
			ShowContiueB();
			Invoke ("ShowAd",1f);
		}else{
			GameObject.Find("TutorialManager").SendMessage("ShowEndHint");
		}
	}
	
	private void ShowContiueB(){
		contiueB.Play(true);
	}
		
	/// <summary>
	/// Clearing isPreVictory stops ScanGuai's polling, and isFail blocks a Victory that is already
	/// scheduled.
	/// </summary>
	private void Die(){
		bgm2.Stop();
		isFail = true;
		isPreVictory = false;
		dazhaoB.collider.enabled=false;
		// Non-boss levels offer a revive and freeze time while its menu is open. Boss levels fail
		// immediately.
		if(PublicData.curLevel%10!=0)
        {
			NGUITools.SetActive(rebornM,true);
			Time.timeScale = 0;
		}else{
			Fail ();
		}
	}

    private void HalfBlood()
    {
        dzFx.SetActive(true);
    }

	/// <summary>
	/// Every "qin"-tagged object receives Reborn. The flags are reset so the timer in Update
	/// resumes. If the time had already run out, PreVictory starts again on the next frame.
	/// </summary>
	private void Reborn(){
		NGUITools.SetActive(rebornM,false);
        dzFx.SetActive(false);
        dazhaoB.collider.enabled=true;
		GameObject[] qins = GameObject.FindGameObjectsWithTag("qin");
		foreach(GameObject go in qins){
			go.SendMessage("Reborn");
		}
		if(isBGM2){
			bgm2.Play();
		}else{
			bgm.Play();
		}
		isFail = false;
		isPreVictory = false;
		PublicData.isGameSus = false;
		Time.timeScale = 1;
	}
	
	private void Fail()
    {
		// Time must run normally again, or the ShowExp invoke below would never fire after the
		// revive menu froze the game.
		Time.timeScale = 1;
		NGUITools.SetActive(rebornM,false);

		// Monsters are removed so nothing keeps acting behind the result screen.
		GameObject[] monsters = GameObject.FindGameObjectsWithTag("monster");
		foreach(GameObject go in monsters){
			Destroy(go);
		}

		GoldManager.AddGold((int)(PublicData.goldRate*GoldRec.curGold/2f));
		NGUITools.SetActive(expInfo,true);
		NGUITools.SetActive(goldInfo,true);
		NGUITools.SetActive(failM,true);
		tgoldL.text = GoldRec.goldCount.ToString()+"(50%)";
		
		curExp = PlayerPrefs.GetInt("exp");
		curLv = PublicData.GetLv((int)curExp);
		expLvL.text = "Lv"+curLv;
		levelExp = PublicData.LvExp(curLv+1)-PublicData.LvExp(curLv);
		curLExp = (int)curExp - PublicData.LvExp(curLv);
		expBar.value = (float)curLExp/(float)levelExp;
		Invoke("ShowExp",1f);
	}
	
	private void ShakeBack(){
		iTween.ShakePosition(back,new Vector3(0.1f,0.1f,0),2f);
	}

	/// <summary>
	/// After the final level a "FinalM" object is spawned instead of loading the menu.
	/// </summary>
	private void Continue(){
		if(isLevelClear){
			Instantiate(Resources.Load("FinalM"),new Vector3(100,0,0),Quaternion.identity);
		}else{
			uiCa.enabled = false;
			PublicData.loadSceneName = "Menu";
			Instantiate(door1_close,new Vector3(100,0,0),Quaternion.identity);
			Invoke ("Load",1.5f);
		}
	}
	private void Continue2(){
		uiCa.enabled = false;
		PublicData.loadSceneName = "Menu";
		Instantiate(door1_close,new Vector3(100,0,0),Quaternion.identity);
		Invoke ("Load",1.5f);
	}
	
	/// <summary>
	/// Clears isGameSus before loading, so the next scene starts unpaused.
	/// </summary>
	private void Load(){
		PublicData.isGameSus = false;
		Application.LoadLevel(PublicData.loadSceneName);
	}
	
	private void ShowAd(){
        if (Random.Range(0, 3) == 0)
        {
        }
	}
	
	/// <summary>
	/// Returns the first i from 2 to 6 whose "Qin"+i key is below 1, so owning Qin2 but not Qin3
	/// gives 3. If all are owned it returns 0.
	/// </summary>
	private int GetQinNum(){
		int num = 0;
		for(int i=2;i<7;i++){
			if(PlayerPrefs.GetInt("Qin"+i)<1){
				num = i;
				break;
			}
		}
		return num;
	}
}
