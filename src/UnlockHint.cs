/*
 * Shows an unlock banner. SetTyp sets the icon to qintubiao_ plus the type and, for types 2 to 7,
 * a Chinese name with an empty English label. StartShow shows back and slides content to its local
 * origin. Two seconds later, ShowEnd hides back and slides content to local x -580.
 */
using UnityEngine;

public class UnlockHint : MonoBehaviour {

	// Use this for initialization
	[SerializeField] private UILabel nameLCn;
	[SerializeField] private UILabel nameLEn;
	[SerializeField] private UISprite iconS;
	[SerializeField] private GameObject content;
	[SerializeField] private GameObject back;
	void Start () {
		
	}
	
	void SetTyp(int t)
	{
		iconS.spriteName="qintubiao_"+t;
		// Type 1 and unlisted types leave both labels unchanged.
		switch (t)
		{
		case 1:
			break;
		case 2:
			nameLCn.text="昆山玉(二弦琴)";
			nameLEn.text=string.Empty;
			break;
		case 3:
			nameLCn.text="碎霜(二弦琴)";
			nameLEn.text=string.Empty;
			break;
		case 4:
			nameLCn.text="焕日(三弦琴)";
			nameLEn.text=string.Empty;
			break;
		case 5:
			nameLCn.text="真武星雷(三弦琴)";
			nameLEn.text=string.Empty;
			break;
		case 6:
			nameLCn.text="玄天冰结(三弦琴)";
			nameLEn.text=string.Empty;
			break;
		case 7:
			nameLCn.text="天魔琴(三弦琴)";
			nameLEn.text=string.Empty;
			break;
		}
	}
	
	void StartShow()
	{
		NGUITools.SetActive(back,true);
		iTween.MoveTo(content,iTween.Hash("x",0,"y",0,"z",0,"time",0.3f,"islocal",true));
		Invoke("ShowEnd",2);
	}
	
	void ShowEnd()
	{
		NGUITools.SetActive(back,false);
		iTween.MoveTo(content,iTween.Hash("x",-580,"y",0,"z",0,"time",0.3f,"islocal",true));
	}
}
