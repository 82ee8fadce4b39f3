/*
 * Declares native functions bound to "__Internal", the name Unity uses for code linked statically
 * into the player. Each has a public static wrapper that compares Application.platform with the
 * macOS editor.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class DMOffer {

	[DllImport ("__Internal")]
	private static extern void _ShowOffer();
	[DllImport ("__Internal")]
	private static extern void _GetTotalPoints();
	[DllImport ("__Internal")]
	private static extern void _ConsumPointsWithNum(int num);
	[DllImport ("__Internal")]
	private static extern void _LoadOffer();
	[DllImport ("__Internal")]
	private static extern void _ShowAd();
	[DllImport ("__Internal")]
	private static extern void _CheckPoints();

	static public void ShowOffer () {
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
		}
	}

	static public void GetTotalPoints(){
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
		}
	}

	static public void ConsumPointsWithNum(int num){
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
		}
	}

	static public void LoadOffer(){
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
		}
	}

	static public void ShowAd(){
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
		}
	}

	static public void CheckPoints(){
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
		}
	}
}
