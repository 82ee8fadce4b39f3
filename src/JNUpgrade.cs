using UnityEngine;

/// <summary>
/// One skill upgrade button whose level is kept in PlayerPrefs under "JNLevel" plus id. The price
/// is stepPrice times the current level, e.g. 100 × 3 = 300. Awake loads the level and price.
/// Upgrade spends gold through GoldManager, then saves the new level and redraws. Past level 9 the
/// price panel upInfo is destroyed.
/// </summary>
public class JNUpgrade : MonoBehaviour {
	
	[SerializeField]
	private UILabel lvL;
	[SerializeField]
	private UILabel priceL;
	
	public int id;
	public int stepPrice;
	private int price;
	private int curLevel;
	
	private UILabel hintL;
	private TweenAlpha hintLtw;
	
	private GameObject goldManager;
	
	[SerializeField]
	private GameObject upInfo;
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	/// <summary>
	/// GameObject.Find needs the active objects named "GoldManager" and "HintL" to exist when Awake
	/// runs, or the later calls hit null.
	/// </summary>
	void Awake(){
		goldManager = GameObject.Find("GoldManager");
		
		hintL = GameObject.Find("HintL").GetComponent<UILabel>();
		hintLtw = GameObject.Find("HintL").GetComponent<TweenAlpha>();
		
		this.Ini();
	}
	
	private void Ini(){
		curLevel = PlayerPrefs.GetInt("JNLevel"+id);
		
		lvL.text = "Lv "+curLevel;
		// Levels 10 and up count as maxed, and then the price is not computed.
		if(curLevel>9){
			Destroy(upInfo);
		}else{
			price = stepPrice * curLevel;
			priceL.text = price.ToString();
		}
	}
	
	public void Upgrade(){
		
		
		// SpendGold has already written the reduced balance by the time it returns true, so only
		// the display refresh is left.
		if(GoldManager.SpendGold(price)){
		
			curLevel ++;
			PlayerPrefs.SetInt("JNLevel"+id,curLevel);
			
			lvL.text = "Lv "+curLevel;
			if(curLevel>9){
				Destroy(upInfo);
			}else{
				price = stepPrice * curLevel;
				priceL.text = price.ToString();
			}
			
			goldManager.SendMessage("RefreshL");
			
			
			hintL.text = "技能伤害和特效增强！";
			
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
			
		}else{
			// The shortage message depends on the system language, and the hint fade is restarted
			// so repeated taps show it again.
			if(Application.systemLanguage==SystemLanguage.Chinese){
				hintL.text = "金币不足！";
			}else{
				hintL.text = "Not Enough Gold！";
			}
			
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
	
}
