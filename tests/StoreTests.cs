/*
 * Tests buying the game through the stubbed store: an unpaid purchase is cancelled, a paid one
 * unlocks, saves and shows the kitten, and an existing receipt counts as bought. Also checks that
 * settings survive a restart, that stats are not written before the UI starts, and the order of
 * Flurry calls. Store stub lists are filled between Fresh and Boot, so they are in place when the
 * game starts.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StoreTests
{
	[Fact]
	public void BuyingFromAnUnpaidStoreIsCancelledAndTheGameStaysLocked()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		TestGame.Press( "Unlock" );
		// 32 frames pass between opening the unlock popup and pressing buy.
		Engine.RunFrames( 32 );
		TestGame.Press( "bt_buy" );

		Assert.False( Master.stats.unlockedGame );
		Assert.False( TestGame.Page( "pop_unlock" ).shown );
		Assert.False( TestGame.Page( "sc_kitten" ).shown );
		Assert.True( TestGame.Page( "unlockGameOnTitle" ).shown );
		Assert.Contains( "event purchase_cancelled", FlurryAndroid.received );
	}

	[Fact]
	public void APaidPurchaseUnlocksAndSavesTheGameAndShowsTheKittenUntilItIsHidden()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Fresh();
		// The product is marked paid before Boot, so the purchase below goes through.
		OuyaSDK.paid.Add( "kt_game_000" );
		TestGame.Boot();
		bool afterKitten = false;
		// The listener should fire only after the kitten is hidden.
		Master.caller.Listen( "BoughtGame2", () => afterKitten = true );
		TestGame.Press( "Unlock" );
		Engine.RunFrames( 32 );
		TestGame.Press( "bt_buy" );

		Assert.True( Master.stats.unlockedGame );
		Assert.Contains( "stats.unlockedGame\tTrue", TestGame.Saved );
		Assert.True( TestGame.Page( "sc_kitten" ).shown );
		Assert.False( TestGame.Page( "pop_unlock" ).shown );
		Assert.False( TestGame.Page( "unlockGameOnTitle" ).shown );
		Assert.Contains( "event bought_game {context=popup}", FlurryAndroid.received );

		// Hiding the kitten sets unlockedGame2 at once. The BoughtGame2 listener has run by 31
		// frames later.
		FPI.instance.hideKitten( null );
		Assert.False( TestGame.Page( "sc_kitten" ).shown );
		Assert.True( Master.stats.unlockedGame2 );
		Engine.RunFrames( 31 );
		Assert.True( afterKitten );
	}

	[Fact]
	public void AReceiptForTheGameMeansItIsAlreadyBought()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Fresh();
		OuyaSDK.receipts.Add( new OuyaSDK.Receipt { identifier = "kt_game_000" } );
		TestGame.Boot();

		Assert.True( Master.stats.unlockedGame );
		Assert.False( TestGame.Page( "unlockGameOnTitle" ).shown );
		Assert.Equal( "Press U to see your kitten", UI.getItem( "OnPressU" ).GetComponent<tk2dTextMesh>().committed );
		Assert.False( UI.getItem( "Unlock" ).GetComponent<ScaleTween>().enabled );
		TestGame.Press( "bt_buy" );
		Assert.True( TestGame.Page( "sc_kitten" ).shown );
	}

	[Fact]
	public void SavedStatsComeBackAfterARestart()
	{
		if( TestGame.Isolated( this ) )
			return;
		// One folder is shared by both programs: this run writes to it and the restarted one reads
		// from it.
		string folder = Path.Combine( Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString() );
		TestGame.Start( folder );
		TestGame.Press( "bt_settings" );
		// One press lowers music to the .9 expected after the restart.
		TestGame.Press( "BGM_left" );
		TestGame.Press( "bt_italian" );
		TestGame.Press( "closeSoundControls" );

		// Runs restarted in a new program on the same folder, so only saved data carries over.
		TestGame.InNewProgram( this, nameof( restarted ), folder );
	}

	private void restarted( string folder )
	{
		TestGame.Start( folder );
		Assert.Equal( Language.italian, Translator.language );
		Assert.Equal( .9f, Master.stats.bgmPercent, 3 );
		Assert.Equal( .9f, GameObject.Find( "AudioController/Title" ).GetComponent<AudioSource>().volume, 3 );
	}

	[Fact]
	public void StatsStartedWithoutTheUIAreNeverWritten()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Fresh();
		// Fresh without Boot leaves canSave false, so this save writes no file.
		Master.stats.golds = 10;
		StatsCentral.save();

		Assert.False( StatsCentral.canSave );
		Assert.False( File.Exists( Path.Combine( Application.persistentDataPath, "PlayerPrefs.txt" ) ) );
	}

	[Fact]
	public void FlurrySendsSessionsEventsWithTheirPendingParametersErrorsAndTimedEvents()
	{
		if( TestGame.Isolated( this ) )
			return;
		Flurry.startSession( "key" );
		Flurry.addParam( "a", "1" );
		Flurry.logEvent( "first" );
		Flurry.logEvent( "second", true );
		Flurry.endTimedEvent( "second" );
		Flurry.logError( "oops", "it broke" );
		Flurry.endSession();

		// The parameter added before "first" is attached to that event only, and "second" goes out
		// without it.
		Assert.Equal( new[] { "start session key", "event first {a=1}", "event second (timed)", "end event second", "error oops: it broke (Error)", "end session" }, FlurryAndroid.received );
	}
}
