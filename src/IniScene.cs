/*
 * Loads the Menu scene additively in the background, setting the loadS fill from the load progress
 * before and after it completes, then destroys ui and this object 0.3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class IniScene : MonoBehaviour {

	// Use this for initialization
	[SerializeField] private UISprite loadS;
	[SerializeField] private GameObject ui;
	AsyncOperation async;
	void Start () {
		StartCoroutine(loadScene());
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	IEnumerator loadScene()
	{
		async=Application.LoadLevelAdditiveAsync("Menu");
		loadS.fillAmount=async.progress;
		yield return async;
		loadS.fillAmount=async.progress;
		Debug.Log("loading"+async.progress);
		Invoke("Die",0.3f);
	}
	
	void Die()
	{
		Destroy(ui);
		Destroy(this.gameObject);
	}
}
