/*
 * Sells a bundle of 10 crystals of the kind set in typ for gold, at a price that grows with the
 * stored level. A successful purchase refreshes the gold and crystal displays and plays a hint,
 * while a failed one shows a localized message.
 */
using UnityEngine;

public class BuyCrystal : MonoBehaviour {

	[SerializeField]
	private GameObject cryManager;
	[SerializeField]
	private UILabel hintL;
	[SerializeField]
	private TweenAlpha hintLtw;
	[SerializeField]
	private GameObject goldManager;
	[SerializeField]
	private UILabel priceL;
	private int price;
	public int typ;
	private GameObject cryHint;

	// Use this for initialization
	void Start () {
		cryHint = GameObject.Find ("cryHint");

		int level = PlayerPrefs.GetInt ("curLevel");
		// Level 1 costs 2000 and each further level adds 20, so level 6 costs 2100.
		price = 2000 + (level - 1) * 20;
		priceL.text = price.ToString ();
	}

	void Buy(){
		if (GoldManager.SpendGold (price)) {
			goldManager.SendMessage("RefreshL");
			switch (typ) {
			case 1: {
				PublicData.AddCrystal(1, 1, 10);
				
				Vector2 cr = new Vector2(1f, 1f);
				// CryHint builds its icon sprite name from both components of this vector.
				cryHint.SendMessage("SetTyp", cr);
				cryHint.SendMessage("SetNum", 10);
				cryHint.SendMessage("StartHint");

				break;
			}
			case 2:{
				PublicData.AddCrystal(2, 1, 10);
				
				Vector2 cr = new Vector2(2f, 1f);
				cryHint.SendMessage("SetTyp", cr);
				cryHint.SendMessage("SetNum", 10);
				cryHint.SendMessage("StartHint");

				break;
			}
			case 3:{
				PublicData.AddCrystal(3, 1, 10);
				
				Vector2 cr = new Vector2(3f, 1f);
				cryHint.SendMessage("SetTyp", cr);
				cryHint.SendMessage("SetNum", 10);
				cryHint.SendMessage("StartHint");

				break;
			}
			}
			cryManager.SendMessage("IniCL");
		} else {
			if(Application.systemLanguage == SystemLanguage.Chinese) {
				hintL.text = "金币不足！";
			} else {
				hintL.text = "Not Enough Coins！";
			}
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
}
