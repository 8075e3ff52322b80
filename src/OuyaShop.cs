using System.Collections.Generic;
using UnityEngine;

public class OuyaShop : OuyaSDK.IRequestGamerInfoListener, OuyaSDK.IRequestPurchaseListener, OuyaSDK.IRequestReceiptsListener
{
	
	private static OuyaSDK.Purchasable purchasable;
	
	public static OuyaShop instance;
	
	public OuyaShop(){
		instance = this;
		OuyaSDK.registerRequestPurchaseListener(this);
		OuyaSDK.registerRequestReceiptsListener(this);
		OuyaSDK.registerRequestGamerInfoListener(this);
		
		OuyaSDK.requestGamerInfo();
		
		purchasable = new OuyaSDK.Purchasable();
		purchasable.productId = "kt_game_000";
	}
	
	public static void isGamePurchased(){
		OuyaSDK.requestReceipts();
	}
	
	
	private static bool buyingGame;
	public static void askForBuy(){
		Master.stats.unlockedGame = false;
		buyingGame = true;
		isGamePurchased();
	}
	
	public void RequestPurchaseOnSuccess (OuyaSDK.Product product){
		Debug.Log("RequestPurchaseOnSuccess");
		
		if(product.identifier == "kt_game_000")
			fullGameBought();
	}
	
	public static void fullGameBoughtTest(){
		Master.stats.unlockedGame = true;
		Master.caller.Call("alreadyBought");
	}
	
	public void fullGameBought(){
		Master.stats.unlockedGame = true;
		Master.caller.Call("BoughtGame");
		
		//sono sicuro sia sotto il titolo!
		UI.getPage("unlockGameOnTitle").hide(false);
		
	}
	
	public void RequestPurchaseOnFailure (int errorCode, string errorMessage){
		Debug.Log("RequestPurchaseOnFailure");
		Debug.Log(errorMessage);
		Master.caller.Call("purchaseCancelled");
	}
	
	// User cancelled the purchase
	public void RequestPurchaseOnCancel ()
	{
		Debug.Log("RequestReceiptsOnCancel");
		Master.caller.Call("purchaseCancelled");
	}
	
	public void RequestReceiptsOnSuccess (List<OuyaSDK.Receipt> receipts)
	{
		Debug.Log("RequestReceiptsOnSuccess");
		// Check to make sure this user owns the item
		if (receipts.Count > 0)
		{
			foreach (OuyaSDK.Receipt receipt in receipts) {
				if(receipt.identifier == "kt_game_000"){
					//NON FACCIO NESSUNA PURCHASE, VADO A MOSTRARE LA SCHERMATA DI BENTORNATE!
					
					Master.stats.unlockedGame = true;
					Master.caller.Call("alreadyBought");
					
					return;
				}
				
			}
		}
		//sei qui perche' non l'hai acquistato
		//qui faccio le purchase per acquistare il gioco
		
		if(Master.stats.unlockedGame || buyingGame){
			
			if(Master.stats.unlockedGame){	//caso in cui il device sia scarico di soldi!
				Master.stats.unlockedGame = false;
				StatsCentral.save();	
			}
			
			OuyaSDK.requestPurchase(purchasable);
		}
		buyingGame = false;
	}
	
	// Error attempting to access Receipt server
	public void RequestReceiptsOnFailure (int errorCode, string errorMessage){
		Debug.Log("RequestReceiptsOnFailure");
		
		if(Master.stats.unlockedGame){
			Master.caller.Call("alreadyBought");
		} else if(buyingGame){
			Master.caller.Call("buyFailure");
		}
		
		Debug.Log("HANDLED ERROR: " + errorMessage);
	}
	
	// User cancelled the transaction while waiting for a server response
	public void RequestReceiptsOnCancel ()
	{
		Debug.Log("RequestReceiptsOnCancel");
		Master.caller.Call("purchaseCancelled");
	}
	
	public void RequestGamerInfoOnSuccess(OuyaSDK.GamerInfo gamerInfo)
	{
		gamerID = gamerInfo.uuid;
	}
	// Failed to get Gamer Info
	public void RequestGamerInfoOnFailure (int errorCode, string errorMessage)
	{
	}
	
	// User (gamer) cancelled
	public void RequestGamerInfoOnCancel ()
	{
	}
	
	public string gamerID = string.Empty;
}
