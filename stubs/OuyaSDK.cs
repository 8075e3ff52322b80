// Stand-in for the OUYA console's store (OuyaSDK), a billing service: it answers at once, holds
// no receipts (the game is unpaid) and completes no purchase unless a test pays for it.
using System.Collections.Generic;

public static class OuyaSDK
{
	public interface IRequestGamerInfoListener
	{
		void RequestGamerInfoOnSuccess( GamerInfo gamerInfo );
		void RequestGamerInfoOnFailure( int errorCode, string errorMessage );
		void RequestGamerInfoOnCancel();
	}

	public interface IRequestPurchaseListener
	{
		void RequestPurchaseOnSuccess( Product product );
		void RequestPurchaseOnFailure( int errorCode, string errorMessage );
		void RequestPurchaseOnCancel();
	}

	public interface IRequestReceiptsListener
	{
		void RequestReceiptsOnSuccess( List<Receipt> receipts );
		void RequestReceiptsOnFailure( int errorCode, string errorMessage );
		void RequestReceiptsOnCancel();
	}

	public class Purchasable { public string productId; }
	public class Product { public string identifier; }
	public class Receipt { public string identifier; }
	public class GamerInfo { public string uuid; }

	/// <summary>
	/// The receipts that the store holds for this gamer: none.
	/// </summary>
	public static List<Receipt> receipts = new List<Receipt>();

	/// <summary>
	/// The products whose purchase goes through: none, unless a test adds one.
	/// </summary>
	public static List<string> paid = new List<string>();

	private static IRequestGamerInfoListener gamerInfoListener;
	private static IRequestPurchaseListener purchaseListener;
	private static IRequestReceiptsListener receiptsListener;

	public static void registerRequestGamerInfoListener( IRequestGamerInfoListener listener ) { gamerInfoListener = listener; }
	public static void registerRequestPurchaseListener( IRequestPurchaseListener listener ) { purchaseListener = listener; }
	public static void registerRequestReceiptsListener( IRequestReceiptsListener listener ) { receiptsListener = listener; }

	public static void requestGamerInfo()
	{
		gamerInfoListener.RequestGamerInfoOnSuccess( new GamerInfo { uuid = "local-gamer" } );
	}

	public static void requestReceipts()
	{
		receiptsListener.RequestReceiptsOnSuccess( new List<Receipt>( receipts ) );
	}

	public static void requestPurchase( Purchasable purchasable )
	{
		if( paid.Contains( purchasable.productId ) )
			purchaseListener.RequestPurchaseOnSuccess( new Product { identifier = purchasable.productId } );
		else
			purchaseListener.RequestPurchaseOnFailure( 1, "no billing here: " + purchasable.productId + " was not bought" );
	}
}
