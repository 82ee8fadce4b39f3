/*
 * Plays the attached sound and shows "+count" with fade and icon scale tweens when ShowCry runs.
 */
using UnityEngine;

public class CryBonus : MonoBehaviour {

	[SerializeField]
	private UILabel countL;
	[SerializeField]
	private TweenAlpha countA;
	[SerializeField]
	private TweenScale iconS;

	void Start(){
						
	}

	void ShowCry(int c){
		GetComponent<AudioSource> ().Play ();

		countL.text = "+" + c;
		countA.Play (true);
		iconS.Play (true);
	}
}
