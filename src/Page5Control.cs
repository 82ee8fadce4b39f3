/*
 * Switches a bestiary view between a skill list and a monster list. The chosen list is shown and
 * the other hidden; the active tab gets the highlight label color and a white background, and the
 * inactive tab gets a white label and a black background. When the system language is Chinese, the
 * _cn labels are recolored; otherwise the plain ones are. ShowSkill and ShowMonster always apply;
 * OpenSkillList and OpenMonsterList act only when the tab changes.
 */
using UnityEngine;

public class Page5Control : MonoBehaviour {

	[SerializeField]
	private GameObject skillList,monsterList;

	[SerializeField]
	private UILabel skillL, skillL_cn;
	[SerializeField]
	private UISprite skillBack;
	[SerializeField]
	private UILabel monsterL, monsterL_cn;
	[SerializeField]
	private UISprite monsterBack;

	/// <summary>
	/// Starts false because Start sets nothing, so OpenMonsterList has no effect until a skill-tab
	/// call has run.
	/// </summary>
	private bool isSkill;

	// Use this for initialization
	void Start () {
		
	}

	private void ShowMonster(){
		NGUITools.SetActive(skillList,false);
		NGUITools.SetActive(monsterList,true);
		// Only the label set for the current language is recolored; the other set keeps its
		// colors.
		if(Application.systemLanguage == SystemLanguage.Chinese){
			monsterL_cn.color = new Color(152.0f/256.0f,95.0f/256.0f,9.0f/256.0f,1.0f);
			skillL_cn.color = Color.white;
		}else{
			monsterL.color = new Color(152.0f/256.0f,95.0f/256.0f,9.0f/256.0f,1.0f);
			skillL.color = Color.white;
		}
		
		monsterBack.color = Color.white;
		skillBack.color = new Color(0,0,0,1);
		isSkill = false;
	}

	private void ShowSkill(){
		NGUITools.SetActive(skillList,true);
		NGUITools.SetActive(monsterList,false);
		if(Application.systemLanguage == SystemLanguage.Chinese){
			skillL_cn.color = new Color(152.0f/256.0f,95.0f/256.0f,9.0f/256.0f,1.0f);
			monsterL_cn.color = Color.white;
		}else{
			skillL.color = new Color(152.0f/256.0f,95.0f/256.0f,9.0f/256.0f,1.0f);
			monsterL.color = Color.white;
		}
		skillBack.color = Color.white;
		monsterBack.color = new Color(0,0,0,1);
		isSkill = true;
	}

	private void OpenSkillList(){
		// Skipped when the skill tab is already active.
		if(!isSkill){
			NGUITools.SetActive(skillList,true);
			NGUITools.SetActive(monsterList,false);
			if(Application.systemLanguage == SystemLanguage.Chinese){
				monsterL_cn.color = Color.white;
				skillL_cn.color = new Color(152.0f/256.0f,95.0f/256.0f,9.0f/256.0f,1.0f);
			}else{
				monsterL.color = Color.white;
				skillL.color = new Color(152.0f/256.0f,95.0f/256.0f,9.0f/256.0f,1.0f);
			}
			monsterBack.color = new Color(0,0,0,1);
			skillBack.color = Color.white;
			isSkill = true;
			
		}
	}

	private void OpenMonsterList(){

		if(isSkill){
			NGUITools.SetActive(skillList,false);
			NGUITools.SetActive(monsterList,true);
			if(Application.systemLanguage == SystemLanguage.Chinese){
				monsterL_cn.color = new Color(152.0f/256.0f,95.0f/256.0f,9.0f/256.0f,1.0f);
				skillL_cn.color = Color.white;
			}else{
				monsterL.color = new Color(152.0f/256.0f,95.0f/256.0f,9.0f/256.0f,1.0f);
				skillL.color = Color.white;
			}
			
			monsterBack.color = Color.white;
			skillBack.color = new Color(0,0,0,1);
			isSkill = false;
			
		}
	}
}
