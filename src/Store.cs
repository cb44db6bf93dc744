/*
 * Wraps the GoogleIAB plugin for consumable berry purchases. initialize registers the products,
 * subscribes the handlers and starts billing; billingSupportedEvent then queries inventory, and a
 * successful query fills in prices and marks the store initialized. A purchase is tracked in the
 * static ActivePurchase and PurchaseTry, and a failed first attempt consumes the product and buys
 * once more before giving up.
 */
using UnityEngine;
using System.Collections.Generic;

public class Store
{
	public static float InitializeTimeout 					     = 15;
	public static float InitializeTimeoutDuringIntroduction = 5;
	
	public static void registerProducts()
	{
		registerProduct(Products.BerryPackage1);
		registerProduct(Products.BerryPackage2);
		registerProduct(Products.BerryPackage3);
		registerProduct(Products.BerryPackage4);		
	}
	
	public static void initialize() {
		// Stays false until queryInventorySucceededEvent; a failed query leaves it false.
		StoreInitialized = false;
		registerProducts();
		// Handlers are added with += and removed only in terminate, so each initialize should be
		// paired with a terminate before calling it again.
		initializeEvents();
		GoogleIAB.init(AppKey);
	}
	
	public static bool initialized() {	
		return StoreInitialized;
	}	
		
	private static void onStoreInitialized()
	{
		StoreInitialized = true;
	}
	
	public static void terminate() {
		terminateEvents();
	}

	public static void purchase(Product product) {
		// Supported is set only by billingSupportedEvent, so purchases made before it are refused.
		if(!Supported) {
			Dbg.logErr("Billing is not supported");
			return;
		}
		if(product.Consumable) {
            // Only one purchase is tracked; a second call before the first finishes replaces
            // ActivePurchase.
            ActivePurchase = product;
			PurchaseTry = 1;
            GoogleIAB.purchaseProduct(product.ID);
		}
		else {
			Dbg.logErr("Store: Non-consumable products are not handled yet. Not purchasing.");
		}
	}

	private static void purchaseSucceeded() {
		// The product's own handler runs first and credits the purchase, before the log and the
		// reset.
		ActivePurchase.purchaseSucceeded();		
		Dbg.log("Purchase succeeded [" + PurchaseTry + "] " + "(" + ActivePurchase.ID + ")");
		ActivePurchase = null;
		PurchaseTry = 0;
	}
	
	private static void purchaseFailed() {
		Dbg.log("Purchase failed [" + PurchaseTry + "] " + "(" + ActivePurchase.ID + ")");			
		ActivePurchase = null;
		PurchaseTry    = 0;
	}
	
	private static void registerProduct(Product product) {
		ProductList.Add(product);
	}
	
	private static void queryProducts() {
		List<string> idlist = new List<string>();
		foreach(Product product in ProductList) {		
			idlist.Add(product.ID);
			GSceneGame.obj.log.print("Shop: registering '" + product.ID + "'");
		}
		GSceneGame.obj.log.print("Shop: Registered " + idlist.Count + " products");
		GoogleIAB.queryInventory(idlist.ToArray());
	}
 	
	private static void initializeEvents () {  
		GoogleIABManager.billingSupportedEvent 							  += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent 						  += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent 					  += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent 						  += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent 		  += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent 						  += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent 							  += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent 					  += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent 					  += consumePurchaseFailedEvent;
	}


	private static void terminateEvents()
	{  
		GoogleIABManager.billingSupportedEvent 							  -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent 						  -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent 					  -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent 						  -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent 		  -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent 						  -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent 						      -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent 					  -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent 					  -= consumePurchaseFailedEvent;
	}
	
	/// <summary>
	/// Returns the first product with a matching ID, or null.
	/// </summary>
	private static Product getTheProduct(string id)
	{	
		foreach(Product p in ProductList)
		{
			if (p.ID == id)
				return p;
		}
		
		return null;
	}
	
	// Events
	private static void billingSupportedEvent() {
		Supported       = true;
		Dbg.logOk("billingSupportedEvent");
		queryProducts ();
	}
	
	private static void billingNotSupportedEvent(string error) {
		Supported       = false;
		Dbg.logErr("billingNotSupportedEvent: " + error);
	}
	
	private static void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		Dbg.logOk("queryInventorySucceededEvent: [...]");	

		// Store entries with no registered product are ignored.
		foreach(GoogleSkuInfo sku in skus)
		{
			Product product = getTheProduct(sku.productId);
			
			if (product != null)
				product.Price = sku.price;
		}
		
		onStoreInitialized();
	}
	
	private static void queryInventoryFailedEvent(string error) {
		Dbg.logErr("queryInventoryFailedEvent: " + error);
	}
	
	private static void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature) {
	}
	
	private static void purchaseSucceededEvent(GooglePurchase purchase) {
		Dbg.logOk("purchaseSucceededEvent: [...]");
		// Must read ActivePurchase.ID before purchaseSucceeded sets it to null; the consume
		// callback then finds PurchaseTry at 0 and buys nothing more.
		GoogleIAB.consumeProduct(ActivePurchase.ID);
		purchaseSucceeded ();							
	}
	
	private static void purchaseFailedEvent(string error) {
		Dbg.logErr("purchaseFailedEvent: " + error);
		
		// On the first failure the product is consumed and consumePurchaseSucceededEvent retries;
		// a failure on the retry, with PurchaseTry 2, ends the purchase.
		if (PurchaseTry == 1) {
			GoogleIAB.consumeProduct(ActivePurchase.ID);
		} else {
			purchaseFailed ();
		}
	}
	
	private static void consumePurchaseSucceededEvent(GooglePurchase purchase) {
		Dbg.logOk("consumePurchaseSucceededEvent: [...] > Consumed '" + purchase.productId + "'");	
		
		// Example: attempt 1 fails, the consume succeeds, PurchaseTry becomes 2 and the product is
		// bought again. After a success PurchaseTry is already 0, so nothing happens.
		if (PurchaseTry == 1) {
			PurchaseTry = 2;
			GoogleIAB.purchaseProduct(ActivePurchase.ID);
		}
	}
	
	private static void consumePurchaseFailedEvent(string error) {
		Dbg.logErr("consumePurchaseFailedEvent: " + error);				
		
		// If the consume in the retry path fails, the purchase ends without a second attempt.
		if (PurchaseTry == 1) {
			purchaseFailed ();
		}
	}
	
	// Data fields
	private static string AppKey    = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
    private static bool Supported   = false;
	private static Product ActivePurchase = null;
	/// <summary>
	/// 0 when idle, 1 during the first attempt, 2 during the retry after consuming.
	/// </summary>
	private static int PurchaseTry = 0;
	
	/// <summary>
	/// Filled by registerProducts and never cleared here.
	/// </summary>
	private static List<Product> ProductList = new List<Product>();
	
	private static bool StoreInitialized = false;
}
