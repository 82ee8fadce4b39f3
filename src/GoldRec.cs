/*
 * Keeps gold and crystal totals and shows them in two labels; SendMessage calls to AddGold or
 * AddCrystal add to a total and redraw it, and AddCrystal also stores crystal through GoldManager.
 */
using UnityEngine;
public class GoldRec : MonoBehaviour {
	public static int curGold=0;
	[SerializeField] private UILabel gLabel;
	[SerializeField] private UILabel cLabel;
	private int curCrystal;

	public static int goldCount;


	void Start () {
		Ini();
	}
	
	void Ini () {
		curGold=0;
		curCrystal=PlayerPrefs.GetInt("crystal");
		RefreshCryL();
		RefreshGoldL();
	}

	void RefreshGoldL () {
		gLabel.text=curGold.ToString();
	}

	void RefreshCryL () {
		cLabel.text=curCrystal.ToString();
	}

	void AddGold (int g) {
		goldCount+=g;
		curGold+=g;
		RefreshGoldL();
	}

	void AddCrystal (int c) {
		curCrystal+=c;
		GoldManager.SetCrystal(curCrystal);
		RefreshCryL();
	}

	void AddCrystal2 (Vector3 c) {
		PublicData.AddCrystalCount((int)c.x,(int)c.y);
	}
}
