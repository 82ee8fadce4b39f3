/*
 * Shows and upgrades one of four skills selected by typ, with the level saved in PlayerPrefs.
 * Start finds the tutorial hint objects, then Ini reads the saved level and sets the price and
 * labels from it. Upgrade spends gold through GoldManager, saves the new level and tells p1Control
 * and goldManager to refresh, or plays a hint when gold is short.
 */
using UnityEngine;

public class SkillInfo : MonoBehaviour {
	[SerializeField]
	private UILabel curDamageL;
	[SerializeField]
	private UILabel curSkillEffectL;
	/// <summary>
	/// Values 1 to 4 map to the ELevel, QLevel, WLevel and BLevel keys; any other value keeps level
	/// 1 and leaves the effect label untouched.
	/// </summary>
	public int typ;
	public int basePrice;
	public int levelPrice;
	[SerializeField]
	private GameObject  p1Control;
	[SerializeField]
	private GameObject  goldManager;
	[SerializeField]
	private UILabel lvL;
	[SerializeField]
	private UILabel priceL;
	private int curPrice;
	private int curLevel;

	//for tutorial 2
	UILabel hintL;
	TweenAlpha hintLtw;
	GameObject menuTutorial;
	
	// Use this for initialization
	void Start () {
		menuTutorial = GameObject.Find("MenuTutorial");
		hintL = GameObject.Find("HintL").GetComponent<UILabel>();
		hintLtw = GameObject.Find("HintL").GetComponent<TweenAlpha>();
		Ini();
	}
	
	void Awake () {
	}

	private void Ini(){
		curLevel = GetCurLevel();
		// Price grows linearly from level 1: basePrice 100 and levelPrice 50 at level 3 give 100 +
		// 50*2 = 200.
		curPrice = basePrice + levelPrice *(curLevel-1);
		RefreshL();
	}



	private void RefreshL(){
		SetCurEffectL();
		// Level 1 shows 0 and level 4 shows 9.
		curDamageL.text = (3 * (curLevel-1)).ToString();
		lvL.text = "Lv" + curLevel;
		priceL.text = curPrice.ToString ();
	}

	private void SetCurEffectL(){
		switch (typ) {
		case 1:
			curSkillEffectL.text = (3+curLevel - 1).ToString();
			break;
		case 2:
			int num1 = 10 + (curLevel -1);
			// The cap is first reached at level 71 (10 + 70).
			if(num1>80){
				num1 = 80;
			}
			curSkillEffectL.text = num1 + "%";
			break;
		case 3:
			int num2 = 100 + 15*(curLevel -1);
			// Level 94 gives 1495; level 95 would give 1510, so it is held at 1500.
			if(num2>1500){
				num2 = 1500;
			}
			curSkillEffectL.text = num2.ToString();
			break;
		case 4:
			curSkillEffectL.text = (200 + 100*(curLevel -1)).ToString();
			break;
		}
	}

	private int GetCurLevel(){
		int result = 1;
		switch (typ) {
		case 1:
			// A missing key reads as 0, so a level of 1 depends on StartMenu's first-run seeding.
			result = PlayerPrefs.GetInt ("ELevel");
			break;
		case 2:
			 result = PlayerPrefs.GetInt ("QLevel");
			break;
		case 3:
			 result = PlayerPrefs.GetInt ("WLevel");
			break;
		case 4:
			 result = PlayerPrefs.GetInt ("BLevel");
			break;
		}
		return result;
	}
	private void SetCurLevel(int l){
		switch (typ) {
		case 1:
			PlayerPrefs.SetInt("ELevel", l);
			p1Control.SendMessage("RefreshData");
			break;
		case 2:
			PlayerPrefs.SetInt("QLevel", l);
			p1Control.SendMessage("RefreshData");
			break;
		case 3:
			PlayerPrefs.SetInt("WLevel", l);
			p1Control.SendMessage("RefreshData");
			break;
		case 4:
			PlayerPrefs.SetInt("BLevel", l);
			// Only the B skill sends RefreshAll rather than RefreshData.
			p1Control.SendMessage("RefreshAll");
			break;
		}
	}

	private void Upgrade(){
		// Level, price and labels change only when the spend succeeds; the tutorial hint below
		// closes either way.
		if (GoldManager.SpendGold (curPrice)) {
			curLevel += 1;
			SetCurLevel(curLevel);
			curPrice = basePrice + levelPrice *(curLevel-1);
			RefreshL();
			goldManager.SendMessage("RefreshL");
		} else {
			
			if(Application.systemLanguage == SystemLanguage.Chinese){
				hintL.text = "金币不足！";
			}else{
				hintL.text = "Not Enough Gold！";
			}
			// Rewinding first lets the fade replay on every failed attempt.
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
		//for tutorial2
		if (PublicData.isTutorial2) {
			menuTutorial.SendMessage("CloseHint1");
		}
	}


}
