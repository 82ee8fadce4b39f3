/*
 * Floating damage number: SetNum shows the value at full opacity and tweens it up, Move2 tweens it
 * down, and Move3 starts a fade of 4 alpha per second that destroys the label after about 0.25
 * seconds.
 */
using UnityEngine;

public class HurtLabel : MonoBehaviour {
	
	
	private tk2dTextMesh textMesh;
	
	private bool isFade;
	
	void Start () {
	
	}
	
	void Move2() {
		TweenPosition.Begin(gameObject, 0.05f, transform.position + new Vector3(0,-0.1f,0));
		Invoke("Move3", 0.15f);
	}
	
	void Move3() {
		isFade = true;	
	}
	
	void Awake () {
		// Cached in Awake so SetNum works when called before Start.
		textMesh = GetComponent<tk2dTextMesh>();
	}
	
	void Update() {
		if (isFade) {
			Color color = textMesh.color;
			if (color.a > 0) {
				color.a -= Time.deltaTime * 4;
				textMesh.color = new Color(color.r, color.g, color.b, color.a);
				textMesh.Commit();
			} else {
				Destroy(gameObject);
			}
		}
	}
	
	void SetNum(int h) {
		textMesh.text = "" + h;
		textMesh.Commit();
		Color color = textMesh.color;
		textMesh.color = new Color(color.r, color.g, color.b, 1);
		textMesh.Commit();
		TweenPosition.Begin(gameObject, 0.05f, transform.position + new Vector3(0,0.3f,0));
		Invoke("Move2", 0.06f);
	}
}
