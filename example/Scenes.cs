/*
 * Registers the UI scene, the _stats resource and the gameplay part with Engine, builds the first
 * scene, and holds the small builders that every Scenes part shares. obj, add and page make named
 * objects, optionally parented, and page also records each name in pageNames, which Program walks
 * to list the shown pages. font is only set partway through buildUI, so text items and mission
 * stripes must be built after that point. set writes fields by reflection, private ones included.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part of the game: blank placeholders for the scenes and prefabs, with the objects
/// that the scripts look up by name and their components, and no art. Fields that the editor would
/// fill are set as the engine's loader sets them.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Pages with nothing in them that the scripts need.
	/// </summary>
	public static readonly string[] plainPages =
	{
		"sc_blackFade", "sc_darkBG", "sc_kitten", "sc_adjustScreen", "unlockGameOnTitle", "arrowsForInfinite",
		"MissionOverviewForLaunch", "launcher", "time", "sc_mainMenu", "sc_allMissions", "sc_debrief_killedBoss",
		"bossKilledContinueButton", "bt_restartOnKilledBoss", "normalButtons", "goldRecord", "distRecord", "timeRecord",
		"sc_pause", "sc_pause2", "keyContinueButton", "princessContinueButton"
	};

	/// <summary>
	/// Each name gives a settings button "bt_" + name with the action name + "Language", so
	/// "bt_french" calls "frenchLanguage".
	/// </summary>
	public static readonly string[] languages = { "english", "french", "german", "spanish", "italian", "portuguese", "chinese" };

	/// <summary>
	/// Filled by page, by missionPage and by the names added by hand in buildUI; Program looks each
	/// one up with UI.getPage.
	/// </summary>
	public static List<string> pageNames = new List<string>();

	/// <summary>
	/// Null until buildUI sets it; text and stripe copy it into their meshes.
	/// </summary>
	private static tk2dFontData font;

	public static void Register()
	{
		Engine.RegisterScene( "UI", buildUI );
		// Each call of this factory makes a new _stats object with both components.
		Engine.RegisterResource( "_stats", () =>
		{
			GameObject stats = new GameObject( "_stats" );
			stats.AddComponent<MainCharStatsVO>();
			stats.AddComponent<StatsCentral>();
			return stats;
		} );
		registerGameplay();
	}

	/// <summary>
	/// The first scene: a camera, the intro's sprite and StubScript.
	/// </summary>
	public static StubScript BuildFirstScene()
	{
		return (StubScript)Engine.Build( () =>
		{
			GameObject cam = new GameObject( "Main Camera" );
			cam.AddComponent<Camera>();
			add<tk2dSprite>( "Clipped Sprite0" );
			StubScript stub = add<StubScript>( "Stub" );
			stub.cam = cam;
			return stub;
		} );
	}

	private static void buildUI()
	{
		GameObject cam = obj( "UI Camera" );
		cam.AddComponent<Camera>();
		cam.AddComponent<tk2dCamera>();
		// AdjustmentCamera fetches tk2dCamera with GetComponent, so both must stay on this one
		// object.
		cam.AddComponent<AdjustmentCamera>();

		font = add<tk2dFontData>( "font" );
		TranslatorIndex index = add<TranslatorIndex>( "TranslatorIndex" );
		// translations.xml is read from a Resources folder beside the program; File.ReadAllText
		// throws if the file is missing.
		index.xml = new TextAsset( File.ReadAllText( Path.Combine( AppContext.BaseDirectory, "Resources", "translations.xml" ) ) );
		index.alternates = new[] { new TranslatorIndex.FontReplacement { original = font, replacement = add<tk2dFontData>( "font_chinese" ) } };

		foreach( string name in plainPages )
			page( name );
		page( "bossMarker" ).group = "beatBoss";
		page( "hudGauge" ).group = "hud";
		page( "missionsToLaunch" ).group = "missionForLaunch";
		page( "questsMarker" ).group = "canBuy_quests";

		// These three are built with obj, not page, so their names are added by hand for the
		// pageNames walk.
		pageNames.AddRange( new[] { "Transition", "sc_newKey", "sc_newPrincess" } );
		GameObject transition = obj( "Transition" );
		transition.AddComponent<timeline_transition>();
		transition.AddComponent<Transition>();
		foreach( string part in new[] { "bottomPannel", "topPannel", "leftRail", "rightRail", "dark_bg" } )
			add<tk2dSprite>( part, transition.transform );

		Transform title = page( "sc_title" ).transform;
		// An empty but non-null key still adds a Translator; only a null key leaves the text
		// untranslated.
		text( "OnPressU", title, "" );
		button( "Unlock", "showUnlock", title ).gameObject.AddComponent<ScaleTween>();
		button( "bt_start", "showMainMenu", title );

		Transform menu = page( "sc_mainMainMenu" ).transform;
		button( "bt_play", "beginGameplay", menu );
		button( "bt_infinite", "beginGameplayInfinite", menu );
		button( "bt_shopMenu", "beginStartGame", menu );
		button( "bt_settings", "showVolumeControl", menu );
		button( "bt_newGame", "newGameAsk", menu );
		button( "bt_privacy", "privacyPolicy", menu );
		button( "bt_exit", "exitGame", menu );

		Transform sounds = page( "sc_sounds" ).transform;
		slider( "bgm slider", "changeBGMVolume", sounds );
		slider( "sfx slider", "changeSFXVolume", sounds );
		foreach( string action in new[] { "BGM_left", "BGM_right", "SFX_left", "SFX_right", "closeSoundControls" } )
			button( action, action, sounds ).gameObject.tag = "settings";
		foreach( string language in languages )
		{
			Button bt = button( "bt_" + language, language + "Language", sounds );
			bt.gameObject.tag = "settings";
			bt.gameObject.AddComponent<MainMenuButtonSelect>();
		}

		Page unlock = page( "pop_unlock" );
		Button later = button( "bt_unlockLater", "hideUnlock", unlock.transform );
		// The order of items is the navigation order: bt_unlockLater is index 0, and bt_buy,
		// inside unlockContinueButton, is index 1.
		controlled( unlock, later.gameObject, button( "bt_buy", "tryToBuyGame", page( "unlockContinueButton", unlock.transform ).transform ).gameObject );
		// continued makes the pop-up its own only item, so Confirm sends select to it and
		// Button.select invokes closeMeGameplay.
		continued( "pop_tuto", "tutoContinueButton", "closeMeGameplay" );
		continued( "pop_roof", "roofContinueButton", "closeMeGameplayRoof" );
		Page newGame = page( "pop_newGame" );
		controlled( newGame, button( "bt_newGameYes", "newGame", page( "newGameContinueButton", newGame.transform ).transform ).gameObject );

		foreach( string name in new[] { "armory", "accessories", "potions", "potions2" } )
			tab( name, "shopTabs" );
		// sc_shop shares the menuSections group with the mission pages, which MissionScenes puts
		// in that group.
		tab( "sc_shop", "menuSections" );

		Transform debrief = page( "sc_debrief" ).transform;
		add<UI>( "debriefInfo", debrief );
		add<UI>( "timeInfo", debrief );
		foreach( string name in new[] { "distInput", "goldInput", "distRecordInput", "goldRecordInput", "timeInput", "timeRecordInput" } )
			text( name, debrief, null );
		for( int i = 1; i <= 10; i++ )
		{
			// ToString("00") pads to two digits, giving princessOutline01 to princessOutline10 and
			// circle01 to circle10.
			add<DebriefItem>( "princessOutline" + i.ToString( "00" ), debrief );
			add<DebriefItem>( "circle" + i.ToString( "00" ), debrief );
		}

		GameObject key = obj( "sc_newKey" );
		key.AddComponent<Timeline>();
		key.AddComponent<NewKeyScreen>();
		key.AddComponent<ControllerInterface>();
		add<tk2dAnimatedSprite>( "swipe", key.transform );

		GameObject princess = obj( "sc_newPrincess" );
		princess.AddComponent<Timeline>();
		NewPrincessScreen screen = princess.AddComponent<NewPrincessScreen>();
		princess.AddComponent<ControllerInterface>();
		// Ten strings, "item 1" to "item 10"; the same array object goes into both itemNames and
		// itemDesc.
		string[] numbers = new string[10];
		for( int i = 0; i < 10; i++ )
			numbers[i] = "item " + ( i + 1 );
		set( screen, "itemNames", numbers );
		set( screen, "itemDesc", numbers );
		add<tk2dSprite>( "savedPrincess", princess.transform );
		add<tk2dAnimatedSprite>( "swipe", princess.transform );
		Transform item = obj( "newItem", princess.transform ).transform;
		add<tk2dSprite>( "pic", item );
		text( "itemName", item, null );
		text( "description", item, null );

		// Built last, since the stripes read font, which is set above.
		buildMissionPages();
	}

	private static GameObject obj( string name, Transform parent = null )
	{
		GameObject go = new GameObject( name );
		// A null parent leaves the object at the scene root.
		go.transform.parent = parent;
		return go;
	}

	private static T add<T>( string name, Transform parent = null ) where T : Component
	{
		return obj( name, parent ).AddComponent<T>();
	}

	private static Page page( string name, Transform parent = null )
	{
		pageNames.Add( name );
		return add<Page>( name, parent );
	}

	private static Button button( string name, string action, Transform parent )
	{
		Button bt = add<Button>( name, parent );
		bt.action = action;
		// The sprite sits on the button's own object, not on a child.
		bt.gameObject.AddComponent<tk2dSprite>();
		return bt;
	}

	private static Slider slider( string name, string action, Transform parent )
	{
		Slider s = add<Slider>( name, parent );
		s.action = action;
		add<tk2dSprite>( "knob", s.transform );
		return s;
	}

	/// <summary>
	/// A text item; a key makes it translated.
	/// </summary>
	private static tk2dTextMesh text( string name, Transform parent, string key )
	{
		// The mesh shares its object with a UI component and takes the shared font.
		tk2dTextMesh mesh = add<UI>( name, parent ).gameObject.AddComponent<tk2dTextMesh>();
		mesh.font = font;
		if( key != null )
		{
			mesh.text = key;
			mesh.gameObject.AddComponent<Translator>();
		}
		return mesh;
	}

	/// <summary>
	/// Gives the page controller navigation over its items.
	/// </summary>
	private static void controlled( Page page, params GameObject[] items )
	{
		// ControllerPage moves the selection one index at a time through items, skipping
		// unavailable ones, so array order is navigation order.
		page.gameObject.AddComponent<ControllerPage>().items = items;
		page.gameObject.AddComponent<ControllerInterface>();
	}

	/// <summary>
	/// A pop-up that the controller's press closes through the action, with its continue button.
	/// </summary>
	private static void continued( string name, string continueButton, string action )
	{
		Page pop = page( name );
		page( continueButton, pop.transform );
		// The pop-up's own Button carries the action that its Confirm press calls.
		pop.gameObject.AddComponent<Button>().action = action;
		controlled( pop, pop.gameObject );
	}

	/// <summary>
	/// A page that slides in and out, and takes the place of the others of its group.
	/// </summary>
	private static void tab( string name, string group )
	{
		Page tab = page( name );
		tab.group = group;
		tab.gameObject.AddComponent<Tween2PhasesPageAddon>();
	}

	private static void set( object target, string field, object value )
	{
		// GetField returns null for a name it cannot find, which throws here, and it does not see
		// private fields declared on a base class. SetValue throws if the type of the value does
		// not fit the field.
		target.GetType().GetField( field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public ).SetValue( target, value );
	}
}
