using UnityEngine;

/// <summary>
/// One level button in the level grid. SetLevel stores its number and runs Ini, which compares it
/// with the saved "curLevel". The current level is open and may show a bonus gem, earlier levels
/// are open and show their grade, and later levels are locked. Check selects the current level
/// after a 0.2 s delay unless PublicData.isTutorial2 is set. Select moves the shared "Selected"
/// marker and writes the choice into PublicData before telling MenuControl.
/// </summary>
public class LevelButton : MonoBehaviour {
	
	[SerializeField]
	private GameObject back;
	[SerializeField]
	private GameObject lockedBack;
	[SerializeField]
	private GameObject bonus;
	[SerializeField]
	private UISprite bonusS;
	[SerializeField]
	private UILabel levelL;
	[SerializeField]
	private GameObject lvLock;
	[SerializeField]
	private GameObject bossIcon;
	[SerializeField]
	private GameObject rateIcon;
	[SerializeField]
	private UISprite rateS;
	
	private GameObject selected;
	private bool isUnlock;
	private GameObject menuCtrl;
	
	private int level = 1;
	private int curCryTyp = 1;
	private int curCryLevel = 1;
	
	// Use this for initialization
	void Start () {
		menuCtrl = GameObject.Find("MenuControl");
	
	}
	
	private void SetLevel(int l){
		level = l;
		levelL.text = level.ToString();
		
		
		
		this.Ini();
	}
	
	/// <summary>
	/// Invoke by name delays Check2 by 0.2 seconds, so the name must stay in step with the method.
	/// </summary>
	private void Check(){
		Invoke("Check2",0.2f);
	}
	
	private void Check2(){
		int curLevel = PlayerPrefs.GetInt("curLevel");
		
		if(level == curLevel){
			if(!PublicData.isTutorial2)
				this.Select();
		}
	}
	
	private void Ini(){
		// The marker is looked up three parents above this button under the child name "Selected",
		// so that hierarchy depth is required.
		selected = transform.parent.parent.parent.FindChild("Selected").gameObject;
		
		int curLevel = PlayerPrefs.GetInt("curLevel");
		
		// Every tenth level (10, 20, ...) shows the boss icon.
		if(level%10==0){
			NGUITools.SetActive(bossIcon, true);
		}else{
			NGUITools.SetActive(bossIcon, false);	
		}
		
		
		if(level == curLevel){
			NGUITools.SetActive(back, true);
			NGUITools.SetActive(lockedBack, false);
		
			if(level%2 == 0){
				NGUITools.SetActive(bonus, true);
				
				// The gem type cycles 1, 2, 3 over even levels. Level 2 gives 1%3 = 1, level 4
				// gives 2, and level 6 gives 3%3 = 0, which becomes 3. The gem level is always 1.
				int bonusNum = level/2;
				int cryTyp = bonusNum%3;
				if(cryTyp == 0) cryTyp = 3;
				
				switch(cryTyp){
					case 1:
						curCryTyp = 1;
						curCryLevel = 1;
						bonusS.spriteName = "baoshi_1_1";
						break;
					case 2:
						curCryTyp = 2;
						curCryLevel = 1;
						bonusS.spriteName = "baoshi_2_1";
						break;
					case 3:
						curCryTyp = 3;
						curCryLevel = 1;
						bonusS.spriteName = "baoshi_3_1";
						break;
				}
				
			}else{
				NGUITools.SetActive(bonus, false);
			}
			
			NGUITools.SetActive(lvLock, false);
			NGUITools.SetActive(rateIcon, false);
			
			
			isUnlock = true;
		}else if(level<curLevel){
			NGUITools.SetActive(back, true);
			NGUITools.SetActive(lockedBack, false);
			NGUITools.SetActive(bonus, false);
			NGUITools.SetActive(lvLock, false);
			NGUITools.SetActive(rateIcon, true);
			
			// A grade of 1, 2 or 3 shows B, A or S. Any other value, including 0 for an unsaved
			// key, leaves the sprite unchanged.
			int rate = PlayerPrefs.GetInt("levelRate"+level);
			
			switch(rate){
				case 1:
					rateS.spriteName = "UI_B";
					break;
				case 2:
					rateS.spriteName = "UI_A";
					break;
				case 3:
					rateS.spriteName = "UI_S";
					break;
			}
			
			isUnlock = true;
		}else if(level>curLevel){
			NGUITools.SetActive(back, false);
			NGUITools.SetActive(lockedBack, true);
			NGUITools.SetActive(bonus, false);
			NGUITools.SetActive(lvLock, true);
			NGUITools.SetActive(rateIcon, false);
			
			isUnlock = false;
		}
	}
	
	/// <summary>
	/// Locked buttons ignore selection. The bonus gem is copied to PublicData only for even levels,
	/// so after an odd level it keeps the previous values.
	/// </summary>
	private void Select(){
		if(isUnlock){
			
			selected.transform.position = transform.position;
			PublicData.curLevel = level;
			
			if(level%2==0){
				PublicData.bonusCryTyp = curCryTyp;
				PublicData.bonusCryLevel = curCryLevel;
			}
			
			menuCtrl.SendMessage("SetLevel");
			
			if(PublicData.isTutorial2){
				GameObject.Find("MenuTutorial").SendMessage("CloseHint6");
			}
			
		}
		
	}
	
	
}
