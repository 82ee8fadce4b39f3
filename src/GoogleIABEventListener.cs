using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Drives the in-app purchase shop. Start puts "Connecting" on the seven price labels. OnEnable and
/// OnDisable attach and detach handlers for every billing event. An inventory result consumes each
/// owned purchase and fills in the price label and static canBuy flag for each known SKU. Only a
/// successful consume grants the reward: it adds gold or crystals through GoldManager, shows the
/// GoldHint popup and sends RefreshL. The "gc" pack also schedules a crystal grant 2 seconds later.
/// </summary>
public class GoogleIABEventListener : MonoBehaviour
{
	[SerializeField]
	private UILabel hintL;
	[SerializeField]
	private TweenAlpha hintLtw;
	[SerializeField]
	private GameObject goldManager;
	[SerializeField]
	private GameObject gHint;
	[SerializeField]
	private GameObject loading_OB;
	
	[SerializeField]
	private UILabel gPriceL1;
	[SerializeField]
	private UILabel gPriceL2;
	[SerializeField]
	private UILabel gPriceL3;
	[SerializeField]
	private UILabel cPriceL1;
	[SerializeField]
	private UILabel cPriceL2;
	[SerializeField]
	private UILabel cPriceL3;
	
	[SerializeField]
	private UILabel gcPriceL;
	/// <summary>
	/// Static flags start false and become true only when the inventory query returns the matching
	/// SKU. They are never reset to false here.
	/// </summary>
	public static bool canBuyG1 = false;
	public static bool canBuyG2;
	public static bool canBuyG3;
	public static bool canBuyC1;
	public static bool canBuyC2;
	public static bool canBuyC3;
	public static bool canBuyGC;

	
	void Start(){
		Connect();
	}
	
	private void Connect(){
		if(Application.systemLanguage==SystemLanguage.Chinese){				
			gPriceL1.text = "Connecting";
			gPriceL2.text = "Connecting";
			gPriceL3.text = "Connecting";
			cPriceL1.text = "Connecting";
			cPriceL2.text = "Connecting";
			cPriceL3.text = "Connecting";
			gcPriceL.text = "Connecting";
		}else{
			gPriceL1.text = "Connecting";
			gPriceL2.text = "Connecting";
			gPriceL3.text = "Connecting";
			cPriceL1.text = "Connecting";
			cPriceL2.text = "Connecting";
			cPriceL3.text = "Connecting";
			gcPriceL.text = "Connecting";
		}
	}

	/// <summary>
	/// Subscribing on enable and unsubscribing on disable keeps the static events from calling
	/// handlers on a disabled or destroyed listener.
	/// </summary>
	void OnEnable()
	{
		// Listen to all events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}


	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}


	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		// Each consume that succeeds raises consumePurchaseSucceededEvent, which grants that
		// product's reward, so owned purchases left unconsumed earlier are credited at this point.
		foreach (GooglePurchase purchase in purchases)
		{
			GoogleIAB.consumeProduct(purchase.productId);
		}
		
		// Product IDs are matched by exact string, and SKUs with any other ID are ignored.
		foreach (GoogleSkuInfo sku in skus)
		{
			if(sku.productId.Equals("elementalstring.g1")){
				canBuyG1 = true;
				gPriceL1.text = sku.price;
			}else if(sku.productId.Equals("elementalstring.g2")){
				canBuyG2 = true;
				gPriceL2.text = sku.price;
			}else if(sku.productId.Equals("elementalstring.g3")){
				canBuyG3 = true;
				gPriceL3.text = sku.price;
			}else if(sku.productId.Equals("elementalstring.c1")){
				canBuyC1 = true;
				cPriceL1.text = sku.price;
			}else if(sku.productId.Equals("elementalstring.c2")){
				canBuyC2 = true;
				cPriceL2.text = sku.price;
			}else if(sku.productId.Equals("elementalstring.c3")){
				canBuyC3 = true;
				cPriceL3.text = sku.price;
			}else if(sku.productId.Equals("elementalstring.gc")){
				canBuyGC = true;
				gcPriceL.text = sku.price;
			}
		}
	}
	
	
	/// <summary>
	/// Both language branches write the same text to every price label.
	/// </summary>
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
		
		Debug.Log( "productListRequestFailed:" );
		
		if(Application.systemLanguage==SystemLanguage.Chinese){
			gPriceL1.text = "Failed";
			gPriceL2.text = "Failed";
			gPriceL3.text = "Failed";
			cPriceL1.text = "Failed";
			cPriceL2.text = "Failed";
			cPriceL3.text = "Failed";
			gcPriceL.text = "Failed";
		}else{
			gPriceL1.text = "Failed";
			gPriceL2.text = "Failed";
			gPriceL3.text = "Failed";
			cPriceL1.text = "Failed";
			cPriceL2.text = "Failed";
			cPriceL3.text = "Failed";
			gcPriceL.text = "Failed";
		}
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	
	/// <summary>
	/// A completed purchase hides the loading panel and is consumed right away. The reward waits
	/// for the consume callback, so a failed consume grants nothing.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
	
		loading_OB.SetActive(false);
	
	
		GoogleIAB.consumeProduct( purchase.productId );
	}
	
	/// <summary>
	/// Runs by name through Invoke from the "gc" branch below, so renaming it would silently stop
	/// the second grant. It adds 2000 crystals (type 2).
	/// </summary>
	private void GCPack2(){
		int typ = 2;
		int num = 2000;

		#region gHint
		// The popup is placed at world origin before it is configured and started.
		gHint.transform.position = new Vector3(0,0,0);
		gHint.SendMessage("SetTyp",typ);
		gHint.SendMessage("SetNum",num);
		gHint.SendMessage("StartHint");
		#endregion gHint	

		#region change
		GoldManager.AddCrystal(num);			
		// The refresh must follow AddCrystal, because RefreshL reads the balances back from
		// PlayerPrefs.
		goldManager.SendMessage("RefreshL");	


		#endregion change
	}
	
	/// <summary>
	/// Shows the billing error text with a restarted fade and hides the loading panel.
	/// </summary>
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
		hintL.text = error;
		hintLtw.ResetToBeginning();
		hintLtw.Play(true);
		
		loading_OB.SetActive(false);
	}
	
	
	/// <summary>
	/// Grants by product ID: g1 5000, g2 40000, g3 1000000 and gc 5000000 gold, and c1 20, c2 160
	/// and c3 400 crystals. Any other ID grants nothing.
	/// </summary>
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
		
		int typ = 1;
		int num = 0;

		if(purchase.productId.Equals("elementalstring.g1")){
			typ = 1;
			num = 5000;

			gHint.transform.position = new Vector3(0,0,0);
			// SetTyp must reach GoldHint before StartHint, since StartHint chooses the gold or
			// crystal sound from the stored type.
			gHint.SendMessage("SetTyp",typ);
			gHint.SendMessage("SetNum",num);
			gHint.SendMessage("StartHint");
				
			// AddGold only writes PlayerPrefs, so the RefreshL message that follows is what
			// updates the on-screen balance.
			GoldManager.AddGold(num);			
			goldManager.SendMessage("RefreshL");	
			ShareAndroid.PIIAP();
			
		}else if(purchase.productId.Equals("elementalstring.g2")){
			
			typ = 1;
			num = 40000;
			
			gHint.transform.position = new Vector3(0,0,0);
			gHint.SendMessage("SetTyp",typ);
			gHint.SendMessage("SetNum",num);
			gHint.SendMessage("StartHint");
				
			GoldManager.AddGold(num);			
			goldManager.SendMessage("RefreshL");	
			ShareAndroid.PIIAP();
			
		}else if(purchase.productId.Equals("elementalstring.g3")){						
			typ = 1;
			num = 1000000;
			
			gHint.transform.position = new Vector3(0,0,0);
			gHint.SendMessage("SetTyp",typ);
			gHint.SendMessage("SetNum",num);
			gHint.SendMessage("StartHint");
				
			GoldManager.AddGold(num);			
			goldManager.SendMessage("RefreshL");	
			ShareAndroid.PIIAP();
			
			
		}else if(purchase.productId.Equals("elementalstring.c1")){			
		
			typ = 2;
			num = 20;
			
			gHint.transform.position = new Vector3(0,0,0);
			gHint.SendMessage("SetTyp",typ);
			gHint.SendMessage("SetNum",num);
			gHint.SendMessage("StartHint");
				
			GoldManager.AddCrystal(num);			
			goldManager.SendMessage("RefreshL");	
			ShareAndroid.PIIAP();
			
		}else if(purchase.productId.Equals("elementalstring.c2")){
			
			
			typ = 2;
			num = 160;
			
			gHint.transform.position = new Vector3(0,0,0);
			gHint.SendMessage("SetTyp",typ);
			gHint.SendMessage("SetNum",num);
			gHint.SendMessage("StartHint");
				
			GoldManager.AddCrystal(num);			
			goldManager.SendMessage("RefreshL");	
			ShareAndroid.PIIAP();	
			
		}else if(purchase.productId.Equals("elementalstring.c3")){			
			
			typ = 2;
			num = 400;

			gHint.transform.position = new Vector3(0,0,0);
			gHint.SendMessage("SetTyp",typ);
			gHint.SendMessage("SetNum",num);
			gHint.SendMessage("StartHint");
				
			GoldManager.AddCrystal(num);			
			goldManager.SendMessage("RefreshL");	
			ShareAndroid.PIIAP();	
		}else if(purchase.productId.Equals("elementalstring.gc")){			
			
			typ = 1;
			num = 5000000;
			
			gHint.transform.position = new Vector3(0,0,0);
			gHint.SendMessage("SetTyp",typ);
			gHint.SendMessage("SetNum",num);
			gHint.SendMessage("StartHint");
				
			GoldManager.AddGold(num);			
			goldManager.SendMessage("RefreshL");	
			ShareAndroid.PIIAP();	
			
			// The crystal half of this pack arrives 2 seconds later, after the gold popup has had
			// time to play.
			Invoke("GCPack2",2f);
		}
		
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}

}
