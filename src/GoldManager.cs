using UnityEngine;

/// <summary>
/// Keeps the gold and crystal balances in PlayerPrefs and draws them on two labels. Spendable gold
/// is "gold" plus "extra_gold", and spendable crystals are "crystal" plus ("dmtotal" minus
/// "dmconsumed"). The static Add, Set and Spend methods only write PlayerPrefs, so callers send
/// RefreshL afterwards to redraw. The private string handlers overwrite the externally fed totals.
/// </summary>
public class GoldManager : MonoBehaviour {
	
	[SerializeField]
	private UILabel gLabel;
	[SerializeField]
	private UILabel cLabel;

	// Use this for initialization
	void Start () {
		RefreshL();
	}
	
	private void RefreshL(){
		int g = GetCurGold();
		int c = GetCurCry();
		
		gLabel.text = g.ToString();
		cLabel.text = c.ToString();
	}
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install shows 0.
	/// </summary>
	private int GetCurGold(){
		int eg = PlayerPrefs.GetInt("extra_gold");
		return PlayerPrefs.GetInt("gold") + eg;
	}
	
	private int GetCurCry(){
		int total = PlayerPrefs.GetInt("dmtotal");
		int consumed = PlayerPrefs.GetInt("dmconsumed");
		
		// Extra crystals are what remains of the external total after consumption, e.g. total 50,
		// consumed 20 gives 30.
		int ec = total - consumed;
		return PlayerPrefs.GetInt("crystal")+ec;
	}
	
	public static void AddGold(int g){
		int current = PlayerPrefs.GetInt("gold");
			current += g;
		PlayerPrefs.SetInt("gold", current);
	}
	
	public static void SetGold(int g){
		PlayerPrefs.SetInt("gold", g);
	}
	
	public static void AddCrystal(int c){
		int current = PlayerPrefs.GetInt("crystal");
			current += c;
		PlayerPrefs.SetInt("crystal", current);
	}
	
	public static void SetCrystal(int c){
		PlayerPrefs.SetInt("crystal", c);
	}
	
	/// <summary>
	/// Spends the stored gold first and takes any shortfall from extra gold. For example, with gold
	/// 30, extra 50 and cost 50: 80 &gt; 49 passes, gold becomes 0, extra becomes 30, and
	/// SpendTapPoints(20) reports the 20 taken. Returns false and changes nothing when the sum is
	/// below the cost.
	/// </summary>
	public static bool SpendGold(int g){
		bool can = false;
		int currentG = PlayerPrefs.GetInt("gold");
		int eg = PlayerPrefs.GetInt("extra_gold");
	
		// x > g-1 is the integer form of x >= g.
		if((currentG+eg) > (g-1)){
			can = true;
			if(currentG > (g-1)){
				currentG -= g;
				PlayerPrefs.SetInt("gold", currentG);
			}else{
				PlayerPrefs.SetInt("gold", 0);
				eg -= g - currentG;
				PlayerPrefs.SetInt("extra_gold", eg);
				
				TapjoyPluginAndroid.SpendTapPoints(g-currentG);
			}
		}
		
		return can;
	}
	
	public static bool SpendCrystal(int c){
		bool can = false;
		
		int total = PlayerPrefs.GetInt("dmtotal");
		int consumed = PlayerPrefs.GetInt("dmconsumed");
		int ec = total - consumed;
		
		int currentC = PlayerPrefs.GetInt("crystal");
		
		// Same rule as SpendGold. The shortfall is added to "dmconsumed", which lowers the extra
		// crystals, and is reported through SpendDMPoints.
		if((currentC+ec) > (c-1)){
			can = true;
			if(currentC > (c-1)){
				currentC -= c;
				PlayerPrefs.SetInt("crystal", currentC);
			}else{
				PlayerPrefs.SetInt("crystal", 0);
				int curConsumed = PlayerPrefs.GetInt("dmconsumed");
				PlayerPrefs.SetInt("dmconsumed", curConsumed + (c-currentC));
				ShareAndroid.SpendDMPoints(c-currentC);
			}
		}
		
		
		return can;
	}
	
	private void DMTotalPoint(string sg){
		// int.Parse throws FormatException on a non-numeric string, before anything is stored.
		int tp = int.Parse(sg);
		PlayerPrefs.SetInt("dmtotal", tp);
		
		Debug.Log("dmtotal points="+tp);
	}
	
	private void DMConsumedPoint(string sg){
		int cp = int.Parse(sg);
		
		// A higher reported value replaces the local count. A lower one leaves the local count and
		// calls SpendDMPoints for the difference, e.g. local 15 and reported 10 spends 5.
		if(PlayerPrefs.GetInt("dmconsumed")<cp){
			PlayerPrefs.SetInt("dmconsumed", cp);
		}else if(PlayerPrefs.GetInt("dmconsumed")>cp){
			ShareAndroid.SpendDMPoints(PlayerPrefs.GetInt("dmconsumed")-cp);
		}
		
		Debug.Log("dmconsumed points="+cp);
		
		RefreshL();
	}
	
	private void UpdateWapsPoints(string sg)
	{
		// Replaces "extra_gold" outright rather than adding to it.
		int adtotal = int.Parse(sg);
		PlayerPrefs.SetInt("extra_gold", adtotal);
	}
	
}
