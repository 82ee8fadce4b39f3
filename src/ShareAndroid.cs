/*
 * Forwards each request to the running Android activity. Every method looks up UnityPlayer's
 * static currentActivity through JNI and calls a method on it by name, with no return value. The
 * Java side must define a method with that exact name, and these calls only work in an Android
 * build.
 */
using UnityEngine;

public class ShareAndroid {

	/// <summary>
	/// Share1 and Share2 call activity methods with the same names, so renaming either side breaks
	/// the link.
	/// </summary>
	public static void Share1(){
		
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("Share1");
		
	}


	public static void Share2(){

		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("Share2");

	}

	/// <summary>
	/// Calls the activity method GoRate, whose name differs from this wrapper's.
	/// </summary>
	public static void Rate(){

		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("GoRate");


	}


	public static void ShowAd(){
		
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("ShowAd");
		
	}

	public static void ShowDMOffer(){
		
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("ShowDMOffer");
		
	}

	/// <summary>
	/// The request only goes one way; nothing comes back to the caller from this call.
	/// </summary>
	public static void CheckDMPoints(){
		
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("CheckDMPoints");
		
	}

	/// <summary>
	/// num is passed as a Java int, so the activity's SpendDMPoints must take a single int
	/// parameter.
	/// </summary>
	public static void SpendDMPoints(int num){
		
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("SpendDMPoints" , num);
		
	}


	public static void ShowVideoWarn(){
		
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("ShowVideoWarn");
		
	}


	/// <summary>
	/// PIIAP, PIOffer and PIVideo map to the activity methods IAP, Offer and Video.
	/// </summary>
	public static void PIIAP(){
		
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("IAP");
		
	}

	public static void PIOffer(){
		
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("Offer");
		
	}

	public static void PIVideo(){
		
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("Video");
		
	}


	public static void ShowStoreWarn(){
		
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("ShowStoreWarn");
		
	}

}
