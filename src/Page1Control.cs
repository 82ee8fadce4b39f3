/*
 * Fills a character page: Start highlights the first skill tab, loads the levels and item type
 * into PublicData, then writes the name, health, damage, level and experience widgets. RefreshData
 * takes fixed values during the tutorial and saved PlayerPrefs values otherwise. QinManager sends
 * it the "RefreshData" message after each equip, so PublicData is reloaded, but the on-screen
 * labels are rewritten only by RefreshLabel. The Skill methods are private and are reached by
 * message name; each one shows one highlight and one info panel.
 */
using UnityEngine;

public class Page1Control : MonoBehaviour {

	[SerializeField]
	private GameObject selectedS1, selectedS2, selectedS3, selectedS4;

	[SerializeField]
	private GameObject skillInfo1, skillInfo2, skillInfo3, skillInfo4;

	[SerializeField]
	private UILabel nameL, lvL, healthL, damageL;

	[SerializeField]
	private UISlider expBar;

	[SerializeField]
	private UIInput nameInput;

	[SerializeField]
	private GameObject nameIn;

	[SerializeField]
	private GameObject inputBack;

	// Use this for initialization
	void Start () {
		SelectSkill(1);
		// RefreshData must run before RefreshLabel, because the labels read qinHealth and
		// baseQinAtk, which RefreshData writes into PublicData.
		RefreshData();
		RefreshLabel();
		RefreshExpBar();
		Destroy(nameIn);
	}

	public void NameSubmited(){
		// Saves the typed name, shows it at once, sets the "isNameInput" flag to 0 and removes the
		// entry object.
		PlayerPrefs.SetString("Name" , nameInput.value);
		nameL.text = nameInput.value;
		PlayerPrefs.SetInt("isNameInput",0);
		Destroy(nameIn);
	}

	private void IniNameInput(){
		Debug.Log("IniNameInput");
		// If the platform user is not signed in, the field keeps its current text. A 25-character
		// user name is cut to its first 20 characters.
		if(Social.localUser.authenticated){
			if(Social.localUser.userName.Length > 20){
				nameInput.value = Social.localUser.userName.Substring(0,20);
			}
			else{
				nameInput.value = Social.localUser.userName;
			}
			
		}
		nameInput.isSelected = true;
	}

	private void RefreshData(){
		// The tutorial branch ignores PlayerPrefs, so an equip made through QinManager still
		// leaves curQinTyp at 6 while the tutorial runs.
		if(PublicData.isTutorial){
			PublicData.QLevel = 5;
			PublicData.WLevel = 5;
			PublicData.ELevel = 5;
			PublicData.BLevel = 20;
			PublicData.curQinTyp = 6;
			PublicData.baseQinAtk = PublicData.GetQinBasicDamage();
			PublicData.qinHealth = PublicData.GetQinBasicHealth();
		}
		else{
			// PlayerPrefs.GetInt returns 0 for a key that was never saved, so a fresh profile
			// loads every level and the item type as 0.
			PublicData.QLevel = PlayerPrefs.GetInt("QLevel");
			PublicData.WLevel = PlayerPrefs.GetInt("WLevel");
			PublicData.ELevel = PlayerPrefs.GetInt("ELevel");
			PublicData.BLevel = PlayerPrefs.GetInt("BLevel");
			PublicData.curQinTyp = PlayerPrefs.GetInt("curQin");
			PublicData.baseQinAtk = PublicData.GetQinBasicDamage();
			PublicData.qinHealth = PublicData.GetQinBasicHealth();
			PublicData.InitialGoldRate();
		}
	}

	private void RefreshLabel(){
		nameL.text = PlayerPrefs.GetString("Name");
		healthL.text = PublicData.qinHealth.ToString();
		damageL.text = PublicData.baseQinAtk.ToString();
	}

	// refresh the exp bar
	private void RefreshExpBar(){
		// calc the level
		int exp = PlayerPrefs.GetInt("exp");
		int lv = PublicData.GetLv(exp);
		// levelLabel
		lvL.text = "Lv" + lv;
		// For example, with LvExp(3)=100, LvExp(4)=250 and exp=160, lv is 3, the margin is 150 and
		// curExp is 60, so the bar shows 0.4.
		int curlevelExpMargin = PublicData.LvExp(lv + 1) - PublicData.LvExp(lv);
		int curExp = exp - PublicData.LvExp(lv);
		expBar.value = (float)curExp / (float)curlevelExpMargin;
	}

	/// <summary>
	/// Does not update the experience bar.
	/// </summary>
	private void RefreshAll(){
		RefreshData();
		RefreshLabel();
	}


	private void Skill1(){
		SelectSkill(1);
	}

	private void Skill2(){
		SelectSkill(2);
		// During the second tutorial, this needs an active object named "MenuTutorial";
		// GameObject.Find returns null otherwise.
		if(PublicData.isTutorial2){
			GameObject.Find("MenuTutorial").SendMessage("CloseHint0");
		}
	}

	private void Skill3(){
		SelectSkill(3);
	}

	private void Skill4(){
		SelectSkill(4);
	}

	/// <summary>
	/// Shows exactly one selection marker and its matching info panel. Any value outside 1 to 4
	/// changes nothing.
	/// </summary>
	private void SelectSkill(int s){
		switch(s){
		case 1:
			NGUITools.SetActive(selectedS1,true);
			NGUITools.SetActive(selectedS2,false);
			NGUITools.SetActive(selectedS3,false);
			NGUITools.SetActive(selectedS4,false);
			NGUITools.SetActive(skillInfo1,true);
			NGUITools.SetActive(skillInfo2,false);
			NGUITools.SetActive(skillInfo3,false);
			NGUITools.SetActive(skillInfo4,false);
			break;
		case 2:
			NGUITools.SetActive(selectedS1,false);
			NGUITools.SetActive(selectedS2,true);
			NGUITools.SetActive(selectedS3,false);
			NGUITools.SetActive(selectedS4,false);
			NGUITools.SetActive(skillInfo1,false);
			NGUITools.SetActive(skillInfo2,true);
			NGUITools.SetActive(skillInfo3,false);
			NGUITools.SetActive(skillInfo4,false);
			break;
		case 3:
			NGUITools.SetActive(selectedS1,false);
			NGUITools.SetActive(selectedS2,false);
			NGUITools.SetActive(selectedS3,true);
			NGUITools.SetActive(selectedS4,false);
			NGUITools.SetActive(skillInfo1,false);
			NGUITools.SetActive(skillInfo2,false);
			NGUITools.SetActive(skillInfo3,true);
			NGUITools.SetActive(skillInfo4,false);
			break;
		case 4:
			NGUITools.SetActive(selectedS1,false);
			NGUITools.SetActive(selectedS2,false);
			NGUITools.SetActive(selectedS3,false);
			NGUITools.SetActive(selectedS4,true);
			NGUITools.SetActive(skillInfo1,false);
			NGUITools.SetActive(skillInfo2,false);
			NGUITools.SetActive(skillInfo3,false);
			NGUITools.SetActive(skillInfo4,true);
			break;
		}
	}
}
