/*
 * One shop entry for the item of type typ. On Start it shows one of three states: owned ("Qin"+typ
 * saved as 1), locked (player level below unlockLevel), or buyable. Buy spends crystals through
 * GoldManager, saves ownership and asks the GoldManager object to refresh its display.
 */
using UnityEngine;

public class QinItem : MonoBehaviour {

	public int unlockLevel,price;

	public int typ;

	[SerializeField]
	private GameObject LockInfo,LockS,BuyInfo,BuyedInfo;

	[SerializeField]
	private UILabel unlockL,priceL;

	private GameObject goldManager;
	private UILabel hintL;
	private TweenAlpha hintLtw;

	[SerializeField]
	private GameObject showFx;
	// Use this for initialization
	void Start () {
		hintL = GameObject.Find("HintL").GetComponent<UILabel>();
		hintLtw = GameObject.Find("HintL").GetComponent<TweenAlpha>();
		Ini();
		goldManager = GameObject.Find("GoldManager");
		priceL.text = price + "";
	}

	void Awake(){

	}

	private void Ini(){
		int curLv = PublicData.GetLv(PlayerPrefs.GetInt("exp"));
		// Ownership wins over the level check, so an owned item never shows as locked.
		if(PlayerPrefs.GetInt("Qin" + typ) == 1){
			Buyed();
		}else if(curLv < unlockLevel){
			NGUITools.SetActive(LockS,true);
			NGUITools.SetActive(LockInfo,true);
			NGUITools.SetActive(BuyInfo,false);
			NGUITools.SetActive(BuyedInfo,false);
			unlockL.text = "" + unlockLevel;
			// The effect marks the entry whose typ equals the first unowned type from 2 to 6.
			if(typ == GetQinNum()){
				showFx.SetActive(true);
			}
		}else{
			NGUITools.SetActive(LockS,false);
			NGUITools.SetActive(LockInfo,false);
			NGUITools.SetActive(BuyInfo,true);
			NGUITools.SetActive(BuyedInfo,false);
			if(typ == GetQinNum()){
				showFx.SetActive(true);
			}
		}
	}
	private void Buy(){
		// If spending fails, a localized "not enough crystal" hint is shown, and its fade tween
		// restarts from the beginning.
		if(GoldManager.SpendCrystal(price)){
			Buyed();
			PlayerPrefs.SetInt("Qin" + typ,1);
			goldManager.SendMessage("RefreshL");
		}else{
			if(Application.systemLanguage == SystemLanguage.Chinese){
				hintL.text = "水晶不足！";
			}else{
				hintL.text = "Not Enough Crystal！";
			}
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}

	private void Buyed(){
		NGUITools.SetActive(LockS,false);
		NGUITools.SetActive(LockInfo,false);
		NGUITools.SetActive(BuyInfo,false);
		NGUITools.SetActive(BuyedInfo,true);
		showFx.SetActive(false);
	}

	private int GetQinNum(){
		int rt = 0;
		// Checks types 2 to 6 only. If Qin2 and Qin3 are saved as 1 and Qin4 is not, the result is
		// 4; if all five are owned, it returns 0.
		for(int i = 2; i < 7; i++){
			if(PlayerPrefs.GetInt("Qin" + i) < 1){
				rt = i;
				break;
			}
		}
		return rt;
	}


}
