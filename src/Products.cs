/*
 * Defines the purchasable berry packages as shared static instances whose IDs the store matches
 * against its inventory results.
 */
using UnityEngine;

public class Products
{
	public static BerryPackage BerryPackage1       = new BerryPackage("shop.berries.pack1", 75);
	public static BerryPackage BerryPackage2       = new BerryPackage("shop.berries.pack2", 150);
	public static BerryPackage BerryPackage3       = new BerryPackage("shop.berries.pack3", 225);
	public static BerryPackage BerryPackage4       = new BerryPackage("shop.berries.pack5", 450);
}

public class BerryPackage : Product
{
	public int BerriesAmount;
	
	public BerryPackage(string id, int amount)
	{
		ID 				 = id;
		Consumable 		 = true;
		BerriesAmount    = amount;
	}
	
	/// <summary>
	/// Credits the berries, refreshes both shop dialogs, flashes the berry count, then saves the
	/// settings.
	/// </summary>
	public override void purchaseSucceeded()
	{
		GSceneGame.addBerries(BerriesAmount);
		GSceneGame.obj.dialogShopCommon.updateUI();
		GSceneGame.obj.dialogShopCommon.flashBerriesCount();
		GSceneGame.obj.dialogShopBerries.updateUI();
        App.saveSettings();
	}
	
	public override void purchaseFailed()
	{
		Dbg.logErr("Purchase failed: '" + ID + "'");
	}
}

public class Product
{
	public string ID;
	public bool Consumable;
	/// <summary>
	/// Shown until a successful inventory query replaces it with the store's price string.
	/// </summary>
	public string Price = "...";	
	
	public virtual void purchaseSucceeded(){}
	public virtual void purchaseFailed(){}
}
