/*
 * Shows a floating reward popup. SetTyp picks the icon sprite and remembers the reward kind in t.
 * SetNum writes the signed amount into the label. StartHint then replays both fades, drifts the
 * object upward and plays the sound that matches t, so SetTyp and SetNum must be sent before
 * StartHint.
 */
using UnityEngine;

public class GoldHint : MonoBehaviour {
	
	[SerializeField]
	private GameObject numL;
	[SerializeField]
	private GameObject iconS;
	[SerializeField]
	private AudioSource golds;
	[SerializeField]
	private AudioSource crys;
	private int t;
	
	void Start () {
	
	}
	
	private void StartHint(){
		numL.GetComponent<TweenAlpha>().ResetToBeginning();	
		numL.GetComponent<TweenAlpha>().Play(true);
		
		iconS.GetComponent<TweenAlpha>().ResetToBeginning();	
		iconS.GetComponent<TweenAlpha>().Play(true);
		
		
		// Moves the popup up by 0.25 units over 2 seconds relative to wherever the caller placed
		// it.
		iTween.MoveBy(gameObject,new Vector3(0,0.25f,0),2f);
		
		// t stays 0 until SetTyp receives 1 or 2, and then no sound plays.
		switch(t){
		case 1:
			golds.Play();
			break;
		case 2:
			crys.Play();
			break;
		}
		
		
		
	}
	
	private void SetTyp(int typ){
		switch(typ){
		case 1:
			iconS.GetComponent<UISprite>().spriteName = "UI_jinbi_1";
			t = 1;
			break;
		case 2:
			iconS.GetComponent<UISprite>().spriteName = "UI_jinbi_2";
			t = 2;
			break;
		}
	}
	
	private void SetNum(int n){
		// For example 5000 becomes "+5000" and -30 becomes "-30".
		if(n>0) numL.GetComponent<UILabel>().text = "+"+n;
		else numL.GetComponent<UILabel>().text = "-"+(n*-1);
	}
}
