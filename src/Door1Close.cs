using UnityEngine;

public class Door1Close : MonoBehaviour {
	
	[SerializeField]
	private TweenAlpha icon1;
	[SerializeField]
	private TweenAlpha icon2;
	[SerializeField]
	private TweenAlpha icon3;
	[SerializeField]
	private TweenAlpha icon4;
	
	[SerializeField]
	private TweenRotation coreR;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
