/*
 * Declares native functions resolved from the app binary itself, as Unity does for statically
 * linked iOS plugins, together with static methods for sharing, full-screen ads, rating, video,
 * purchases, offers and warning prompts.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ShareBanding {

	/// <summary>
	/// "__Internal" makes the runtime look for each symbol in the linked executable rather than in
	/// a separate library.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _Share();

	[DllImport("__Internal")]
	private static extern void _ShowFullscreenAd();

	[DllImport("__Internal")]
	private static extern void _ShowRate();

	[DllImport("__Internal")]
	private static extern void _PlVideo();

	[DllImport("__Internal")]
	private static extern void _PlIAP();

	[DllImport("__Internal")]
	private static extern void _PlOffer();

	[DllImport("__Internal")]
	private static extern void _PlComplete();


	[DllImport("__Internal")]
	private static extern void _ShowShopWarn();

	[DllImport("__Internal")]
	private static extern void _ShowVideoWarn();

	[DllImport("__Internal")]
	private static extern void _ShowRestoreWarn();


	public static void Share(){

	}


	public static void ShowFullscreenAd(){
	}


	public static void ShowRate(){
	}
	
	public static void PlVideo(){
		
	}
	
	public static void PlIAP(){
		
	}
	
	public static void PlOffer(){
		
	}

	public static void PlComplete(){
		
	}



	public static void ShowShopWarn(){
		
	}

	public static void ShowVideoWarn(){
		
	}

	public static void ShowRestoreWarn(){
		
	}



}
