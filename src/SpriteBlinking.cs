/*
 * Ping-pongs the sprite's alpha, on white, between fromAlpha and toAlpha, taking duration seconds
 * for each leg. At the end of each leg the alpha snaps to the exact endpoint and the direction
 * flips.
 */
using UnityEngine;

public class SpriteBlinking : MonoBehaviour {
	public float duration;
	public float fromAlpha;
	public float toAlpha;
	private SpriteRenderer _spR;
	private float aRate;
	private bool isIncrease=true;
	private float cd;
	private float curA;
	// Use this for initialization
	void Start () {
		_spR=GetComponent<SpriteRenderer>();
		// For example, going from 0.2 to 1 over 0.5 seconds changes the alpha by 1.6 per second.
		aRate=(toAlpha-fromAlpha)/duration;
		cd=duration;
		curA=fromAlpha;
		_spR.color=new Color(1,1,1,curA);
	}
	
	// Update is called once per frame
	void Update () {
		if(cd>0)
		{
			cd-=Time.deltaTime;
			if(isIncrease)
			{
				curA+=Time.deltaTime*aRate;
			}
			else{
				curA-=Time.deltaTime*aRate;
			}
			_spR.color=new Color(1,1,1,curA);
		}
		else{
			if(isIncrease)
			{
				curA=toAlpha;
				_spR.color=new Color(1,1,1,curA);
				isIncrease=false;
			}
			else{
				curA=fromAlpha;
				_spR.color=new Color(1,1,1,curA);
				isIncrease=true;
			}
			cd=duration;
		}
	}
}
