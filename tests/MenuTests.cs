/*
 * Checks the menus through pages and buttons: language buttons retranslate committed texts and
 * swap the font, sound controls change the saved volumes, popups hold back their continue button,
 * shop pages slide in from the pressed side, and ControllerPage moves its selection among
 * available items. Each test starts the game through TestGame and drives it with presses, direct
 * calls and input axes between frames.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ALanguageButtonRetranslatesTheTextsMarksItselfAndChineseSwapsTheFont()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		tk2dTextMesh text = UI.getItem( "OnPressU" ).GetComponent<tk2dTextMesh>();
		// committed changes only on Commit, so matching it proves setText committed the translated
		// line.
		UI.setText( "OnPressU", "misc_ouya_see_kitten" );
		Assert.Equal( "Press U to see your kitten", text.committed );
		tk2dTextMesh gone = UI.getItem( "missionPopupDescription" ).GetComponent<tk2dTextMesh>();
		UI.setText( "missionPopupDescription", "misc_ouya_see_kitten" );
		// This mesh is destroyed after getting a translation; after the French press it still
		// holds the English, so destroyed texts are skipped.
		Object.Destroy( gone.gameObject );
		Engine.Frame();

		TestGame.Press( "bt_french" );
		Assert.Equal( "Appuie sur U pour voir ton chaton", text.committed );
		Assert.Equal( "Press U to see your kitten", gone.committed );
		Assert.Equal( Language.french, Master.stats.language );
		Assert.Equal( "font", text.font.name );

		// Chinese swaps the mesh's font to font_chinese, and the French button loses its selected
		// mark.
		TestGame.Press( "bt_chinese" );
		Assert.Equal( "按 U 查看你的小猫", text.committed );
		Assert.Equal( "font_chinese", text.font.name );
		Assert.True( UI.getItem( "bt_chinese" ).GetComponent<MainMenuButtonSelect>().selectedForLang );
		Assert.False( UI.getItem( "bt_french" ).GetComponent<MainMenuButtonSelect>().selectedForLang );

		// A UI scene loaded afterwards also gets font_chinese, so newly loaded meshes take the
		// current language's font too.
		Application.LoadLevelAdditive( "UI" );
		Engine.RunFrames( 2 );
		Assert.Equal( "font_chinese", UI.getItem( "OnPressU" ).GetComponent<tk2dTextMesh>().font.name );
	}

	[Fact]
	public void TheSoundSettingsMoveTheVolumesAndClosingSavesAndReportsALanguageChange()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		TestGame.Press( "bt_settings" );
		Assert.True( TestGame.Page( "sc_sounds" ).shown );
		// While the sound page is open the play button is disabled; closing the page enables it
		// again.
		Assert.False( UI.getItem( "bt_play" ).GetComponent<Button>().enabled );

		// Two BGM_left presses end at .8, and SFX_right later takes .3 to .4, a step of .1; each
		// change reaches the matching AudioSource at once.
		TestGame.Press( "BGM_left" );
		TestGame.Press( "BGM_left" );
		Assert.Equal( .8f, Master.stats.bgmPercent, 3 );
		Assert.Equal( .8f, GameObject.Find( "AudioController/Title" ).GetComponent<AudioSource>().volume, 3 );
		UI.getItem( "sfx slider" ).GetComponent<Slider>().changeValue( .3f );
		Assert.Equal( .3f, Master.stats.sfxPercent, 3 );
		Assert.Equal( .3f, GameObject.Find( "AudioController/enemy_projectile" ).GetComponent<AudioSource>().volume, 3 );
		TestGame.Press( "SFX_right" );
		Assert.Equal( .4f, Master.stats.sfxPercent, 3 );

		// The language change made on this page is reported when the page closes, with the old and
		// new language and the death count, and the new language is saved.
		TestGame.Press( "bt_german" );
		TestGame.Press( "closeSoundControls" );
		Assert.False( TestGame.Page( "sc_sounds" ).shown );
		Assert.Contains( "event change_language {from=english, to=german, num_died=0}", FlurryAndroid.received );
		Assert.Contains( "stats.language\tgerman", TestGame.Saved );
		Assert.True( UI.getItem( "bt_play" ).GetComponent<Button>().enabled );
	}

	[Fact]
	public void APopupWaitsBeforeItsContinueButtonAndNewGameStartsOverFromTheIntro()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		TestGame.ToMainMenu();
		Master.stats.golds = 500;
		TestGame.Press( "bt_newGame" );
		ControllerPage pop = TestGame.Page( "pop_newGame" ).GetComponent<ControllerPage>();
		// A confirm before the continue button shows, 32 frames in, changes nothing; the confirm
		// after it resets gold to 0, saves it and leaves the menu.
		pop.onInput( "Confirm", 1 );
		Assert.Equal( 500, Master.stats.golds );
		Engine.RunFrames( 32 );
		Assert.True( TestGame.Page( "newGameContinueButton" ).shown );

		pop.onInput( "Confirm", 1 );
		Assert.Equal( 0, Master.stats.golds );
		Assert.Contains( "stats.golds\t0", TestGame.Saved );
		Assert.False( TestGame.Page( "pop_newGame" ).shown );
		Assert.False( TestGame.Page( "sc_mainMainMenu" ).shown );
		Assert.True( Master.stats.alreadyPlayed );
	}

	[Fact]
	public void ShopPagesAndTabsSlideInFromTheSideThatWasPressed()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		Tween2PhasesPageAddon armory = TestGame.Page( "armory" ).GetComponent<Tween2PhasesPageAddon>();
		Tween2PhasesPageAddon potions = TestGame.Page( "potions2" ).GetComponent<Tween2PhasesPageAddon>();
		FPI.instance.showAchievements( null );
		Assert.Equal( "Defeat the evil that holds the princesses", TestGame.Page( "sc_achievements" ).transform.FindChild( "stripe0/description" ).GetComponent<tk2dTextMesh>().committed );
		// lastPressed picks the side: left makes the incoming page start at x -900 and the
		// outgoing one leave to 900, and right does the reverse.
		ControllerPage.lastPressed = "left";
		FPI.instance.showShop();
		Assert.True( TestGame.Page( "sc_shop" ).shown );
		Assert.Equal( -900, TestGame.Page( "sc_shop" ).GetComponent<Tween2PhasesPageAddon>().showStartPosition.x );
		Assert.Equal( 900, TestGame.Page( "sc_achievements" ).GetComponent<Tween2PhasesPageAddon>().hidePosition.x );

		ControllerPage.lastPressed = "left";
		FPI.instance.showPotions( null );
		Assert.Equal( -900, potions.showStartPosition.x );
		Assert.Equal( 900, armory.hidePosition.x );
		Assert.Equal( -900, potions.transform.localPosition.x );

		ControllerPage.lastPressed = "right";
		FPI.instance.showArmory( null );
		Assert.Equal( 900, armory.showStartPosition.x );
		Assert.Equal( -900, potions.hidePosition.x );
		// After 30 frames the armory sits at 0, and the potions page, parked at -900, is
		// deactivated.
		Engine.RunFrames( 30 );
		Assert.Equal( 0, armory.transform.localPosition.x );
		Assert.Equal( -900, potions.transform.localPosition.x );
		Assert.False( potions.gameObject.activeInHierarchy );
	}

	[Fact]
	public void TheScreenAdjustmentKeepsTheZoomAndTheSmallHandlersReachTheEngine()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		Assert.True( TestGame.Page( "sc_adjustScreen" ).shown );
		// Holding LY up for 10 frames raises camRatio to 1.05, which is kept once the adjustment
		// is confirmed.
		Input.SetAxis( "LY", 1 );
		Engine.RunFrames( 10 );
		Input.SetAxis( "LY", 0 );
		FPI.instance.confirmScrenAdjust();
		Assert.Equal( 1.05f, Master.stats.camRatio, 3 );
		Assert.False( TestGame.Page( "sc_adjustScreen" ).shown );

		TestGame.Press( "bt_privacy" );
		Assert.StartsWith( "http", Application.openedURL );
		TestGame.Press( "bt_exit" );
		Assert.True( Application.quitting );
	}

	[Fact]
	public void TheControllerMovesAmongTheAvailableItemsAndConfirmPressesTheSelectedOne()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		TestGame.Press( "Unlock" );
		ControllerPage pop = TestGame.Page( "pop_unlock" ).GetComponent<ControllerPage>();
		// Input before the popup's 32 frames have passed leaves the selection at 0.
		pop.onInput( "Horizontal", 1 );
		Assert.Equal( 0, pop.selected );
		Engine.RunFrames( 32 );
		move( "DX", 1 );
		Assert.Equal( "right", ControllerPage.lastPressed );
		Assert.Equal( 1, pop.selected );
		move( "LX", -1 );
		Assert.Equal( 0, pop.selected );

		// Confirm on item 0 closes the popup without a purchase_cancelled event.
		Input.SetButton( "A", true );
		Engine.RunFrames( 2 );
		Assert.False( TestGame.Page( "pop_unlock" ).shown );
		Assert.DoesNotContain( "event purchase_cancelled", FlurryAndroid.received );
	}

	[Fact]
	public void ASelectedItemThatIsNoLongerAvailableGivesWayToTheNextOneElseThePrevious()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Fresh();
		ControllerPage page = new GameObject( "page" ).AddComponent<ControllerPage>();
		page.items = new GameObject[3];
		for( int i = 0; i < 3; i++ )
			page.items[i] = new GameObject( "item" + i ).AddComponent<Button>().gameObject;
		page.selected = 1;
		page.items[1].GetComponent<Button>().available = false;
		// From item 1, now unavailable, the selection moves on to the next item, 2; when 2 is
		// unavailable too, it falls back past 1 to 0.
		page.checkIfSelectedButtonIsAvailable();
		Assert.Equal( 2, page.selected );
		page.items[2].GetComponent<Button>().available = false;
		page.checkIfSelectedButtonIsAvailable();
		Assert.Equal( 0, page.selected );
	}

	/// <summary>
	/// Holds the axis for two frames and returns it to 0 for one, so each call is a single move.
	/// </summary>
	private static void move( string axis, float value )
	{
		Input.SetAxis( axis, value );
		Engine.RunFrames( 2 );
		Input.SetAxis( axis, 0 );
		Engine.RunFrames( 1 );
	}
}
