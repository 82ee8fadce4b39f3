/*
 * Tracks one achievement, chosen by typ, whose count, reached level and claimed level live in
 * PlayerPrefs. On start it reads both levels and raises the reached level by at most one when the
 * count meets the next threshold. It then shows a progress, reward or finished panel. Award pays
 * the reward picked by the last refresh, stores the higher claimed level and redraws.
 */
using UnityEngine;

public class Achv : MonoBehaviour {

	/// <summary>
	/// Selects the PlayerPrefs keys the accessors use: 1 to 6 map to the guai counters and 7 and 8
	/// to the boss counters, while any other value reads 0 and writes nothing.
	/// </summary>
	public int typ;
	[SerializeField]
	private GameObject progressInfo;
	[SerializeField]
	private GameObject awardInfo;
	[SerializeField]
	private GameObject finishInfo;
	[SerializeField]
	private UILabel curL1;
	[SerializeField]
	private UILabel totalL;
	[SerializeField]
	private UILabel awardCountL1;
	[SerializeField]
	private UILabel awardCountL2;
	[SerializeField]
	private UILabel curL2;
	/// <summary>
	/// Highest level whose threshold was reached, capped at 3 by CheckAchvLevel; curGetAchvLevel
	/// below is the highest level whose reward has been claimed.
	/// </summary>
	private int curAchvLevel;
	private int curGetAchvLevel;
	private int curCount;
	private int nextCount;
	/// <summary>
	/// Crystal reward for claimed level plus one, set by every RefreshInfo branch except the
	/// finished one and paid out by Award.
	/// </summary>
	private int curAward;
	private GameObject gHint;
	private GameObject goldManager;
	private UISprite dot5S;

	// Use this for initialization
	void Start () {
		gHint = GameObject.Find("goldHint");
		goldManager = GameObject.Find ("GoldManager");
		Ini ();
	}

	void Awake(){
		dot5S = GameObject.Find ("dot5").GetComponent<UISprite> ();
	}

	void Ini(){
		curAchvLevel = GetCurAchvLevel (typ);
		curGetAchvLevel = GetCurAchvGLevel (typ);
		
		// The level check must run first, since it sets curCount and nextCount that RefreshInfo
		// displays.
		CheckAchvLevel ();
		
		RefreshInfo ();
	}

	void RefreshInfo(){
		// A level above 2 means the last threshold is reached: either everything is claimed and
		// the finished panel shows the count, or the next unclaimed reward is offered.
		if (curAchvLevel > 2) {
			if (curGetAchvLevel > 2) {
				NGUITools.SetActive(progressInfo, false);
				NGUITools.SetActive(awardInfo, false);
				NGUITools.SetActive(finishInfo, true);
				curL2.text = curCount.ToString();
			} else {
				NGUITools.SetActive(progressInfo, false);
				NGUITools.SetActive(awardInfo, true);
				NGUITools.SetActive(finishInfo, false);
				curAward = PublicData.GetCurAchvBonus (typ, curGetAchvLevel + 1);
				awardCountL2.text = curAward.ToString();
			}
		} else if (curGetAchvLevel == curAchvLevel) {
			NGUITools.SetActive(progressInfo, true);
			NGUITools.SetActive(awardInfo, false);
			NGUITools.SetActive(finishInfo, false);
			curL1.text = curCount.ToString();
			totalL.text = nextCount.ToString();
			
			curAward = PublicData.GetCurAchvBonus (typ, curGetAchvLevel + 1);
			awardCountL1.text = curAward.ToString();
		} else {
			NGUITools.SetActive (progressInfo, false);
			NGUITools.SetActive (awardInfo, true);
			NGUITools.SetActive (finishInfo, false);
			curAward = PublicData.GetCurAchvBonus (typ, curGetAchvLevel + 1);
			awardCountL2.text = curAward.ToString ();

			dot5S.alpha = 1f;
		}
	}

	void CheckAchvLevel(){
		curCount = GetCurGuaiCount (typ);
		// curCount > nextCount - 1 means curCount >= nextCount, and only one level is gained per
		// call: with thresholds 10 and 30 and a count of 40 at level 0, this call reaches level 1
		// and a later Ini reaches level 2.
		if (curAchvLevel < 3) {
			nextCount = PublicData.GetNextAchvCount (typ, curAchvLevel);
			if (curCount > nextCount - 1) {
				curAchvLevel ++;
				SetCurAchvLevel(typ, curAchvLevel);
				nextCount = PublicData.GetNextAchvCount (typ, curAchvLevel);
			}
		}
	}

	/// <summary>
	/// Unknown typ values return 0, as does a key never written, since PlayerPrefs.GetInt defaults
	/// to 0.
	/// </summary>
	int GetCurAchvLevel(int t){
		int result = 0;
		switch (t) {
		case 1:
			result = PlayerPrefs.GetInt ("achvL_g1"); 
			break;
		case 2:
			result = PlayerPrefs.GetInt ("achvL_g2"); 
			break;
		case 3:
			result = PlayerPrefs.GetInt ("achvL_g3"); 
			break;
		case 4:
			result = PlayerPrefs.GetInt ("achvL_g4"); 
			break;
		case 5:
			result = PlayerPrefs.GetInt ("achvL_g5"); 
			break;
		case 6:
			result = PlayerPrefs.GetInt ("achvL_g6"); 
			break;
		case 7:
			result = PlayerPrefs.GetInt ("achvL_b1"); 
			break;
		case 8:
			result = PlayerPrefs.GetInt ("achvL_b2"); 
			break;
		default: break;
		}
		return result;
	}

	void SetCurAchvLevel(int t, int l){
		switch (t) {
		case 1:
			PlayerPrefs.SetInt ("achvL_g1", l); 
			break;
		case 2:
			PlayerPrefs.SetInt ("achvL_g2", l); 
			break;
		case 3:
			PlayerPrefs.SetInt ("achvL_g3", l); 
			break;
		case 4:
			PlayerPrefs.SetInt ("achvL_g4", l); 
			break;
		case 5:
			PlayerPrefs.SetInt ("achvL_g5", l); 
			break;
		case 6:
			PlayerPrefs.SetInt ("achvL_g6", l); 
			break;
		case 7:
			PlayerPrefs.SetInt ("achvL_b1", l); 
			break;
		case 8:
			PlayerPrefs.SetInt ("achvL_b2", l); 
			break;
		default: break;
		}
	}

	int GetCurAchvGLevel(int t){
		int result = 0;
		switch (t) {
		case 1:
			result = PlayerPrefs.GetInt ("achvGetL_g1"); 
			break;
		case 2:
			result = PlayerPrefs.GetInt ("achvGetL_g2"); 
			break;
		case 3:
			result = PlayerPrefs.GetInt ("achvGetL_g3"); 
			break;
		case 4:
			result = PlayerPrefs.GetInt ("achvGetL_g4"); 
			break;
		case 5:
			result = PlayerPrefs.GetInt ("achvGetL_g5"); 
			break;
		case 6:
			result = PlayerPrefs.GetInt ("achvGetL_g6"); 
			break;
		case 7:
			result = PlayerPrefs.GetInt ("achvGetL_b1"); 
			break;
		case 8:
			result = PlayerPrefs.GetInt ("achvGetL_b2"); 
			break;
		default: break;
		}
		return result;
	}

	void SetCurAchvGLevel(int t, int l){
		switch (t) {
		case 1:
			PlayerPrefs.SetInt ("achvGetL_g1", l); 
			break;
		case 2:
			PlayerPrefs.SetInt ("achvGetL_g2", l); 
			break;
		case 3:
			PlayerPrefs.SetInt ("achvGetL_g3", l); 
			break;
		case 4:
			PlayerPrefs.SetInt ("achvGetL_g4", l); 
			break;
		case 5:
			PlayerPrefs.SetInt ("achvGetL_g5", l); 
			break;
		case 6:
			PlayerPrefs.SetInt ("achvGetL_g6", l); 
			break;
		case 7:
			PlayerPrefs.SetInt ("achvGetL_b1", l); 
			break;
		case 8:
			PlayerPrefs.SetInt ("achvGetL_b2", l); 
			break;
		default: break;
		}
	}

	int GetCurGuaiCount(int t){
		int result = 0;
		switch (t) {
		case 1:
			result = PlayerPrefs.GetInt ("guai1");
			break;
		case 2:
			result = PlayerPrefs.GetInt ("guai2");
			break;
		case 3:
			result = PlayerPrefs.GetInt ("guai3");
			break;
		case 4:
			result = PlayerPrefs.GetInt ("guai4");
			break;
		case 5:
			result = PlayerPrefs.GetInt ("guai5");
			break;
		case 6:
			result = PlayerPrefs.GetInt ("guai6");
			break;
		case 7:
			result = PlayerPrefs.GetInt ("boss1");
			break;
		case 8:
			result = PlayerPrefs.GetInt ("boss2");
			break;
		default: break;
		}
		return result;
	}

	void Award(){
		// Hides the owed-reward indicator before paying; RefreshInfo shows it again if reached is
		// still ahead of claimed.
		dot5S.alpha = 0f;

		gHint.transform.position = gameObject.transform.position;
		gHint.SendMessage("SetTyp", 2);
		gHint.SendMessage("SetNum", curAward);
		gHint.SendMessage("StartHint");

		// Pays curAward as set by the last RefreshInfo, so RefreshInfo must have run before this.
		GoldManager.AddCrystal (curAward);
		goldManager.SendMessage ("RefreshL");
		
		// Raising the claimed level and then refreshing recomputes curAward for the following
		// level, so the next call pays that level.
		curGetAchvLevel++;
		SetCurAchvGLevel (typ, curGetAchvLevel);
		RefreshInfo ();
	}
}
