/*
 * Shows a floating crystal change: SetTyp picks the icon and SetNum the signed text. StartHint
 * then restarts the fades, drifts the hint upward and plays the sound.
 */
using UnityEngine;

public class CryHint : MonoBehaviour {

	[SerializeField]
	private GameObject numL;
	[SerializeField]
	private GameObject iconS;
	[SerializeField]
	private AudioSource crys;

	// Use this for initialization
	void Start () {
						
	}
	
	void StartHint(){
		numL.GetComponent<TweenAlpha> ().ResetToBeginning ();
		numL.GetComponent<TweenAlpha> ().Play (true);	
		iconS.GetComponent<TweenAlpha> ().ResetToBeginning ();
		iconS.GetComponent<TweenAlpha> ().Play (true);	

		iTween.MoveBy (gameObject, new Vector3(0f, 0.25f, 0f), 2f);
		crys.Play ();
	}

	void SetTyp(Vector2 cry){
		iconS.GetComponent<UISprite> ().spriteName = "baoshi_" + (int)cry.x + "_" + (int)cry.y;
	}

	void SetNum(int n){
		// Zero falls to the else branch and shows "-0", and -5 shows "-5".
		if (n > 0) {
			numL.GetComponent<UILabel> ().text = "+" + n;
		} else {
			numL.GetComponent<UILabel> ().text = "-" + (-1) * n;
		}
	}
}
