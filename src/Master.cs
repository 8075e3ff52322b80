/*
 * Starts the app-wide services on first use: reading stats or caller runs start once. start sets
 * the 1x tk2d platform and 1280×720 fullscreen, creates the Caller, loads stats through
 * StatsCentral, begins the UI and caps the frame rate at 60.
 */
using System;
using UnityEngine;

public static class Master
{
	public static bool started;

	public static Global global;
	
	private static GameStats _stats;
	
	public static GameStats stats
	{
		get
		{
			if( _caller == null )
				start();
			return _stats;
		}
		set
		{
			_stats = value;
		}
	}

	private static Caller _caller;
	
	public static Caller caller
	{
		get
		{
			if( _caller == null )
				start();
			return _caller;
		}
	}

	public static void setPlatform()
	{
		tk2dSystem.CurrentPlatform = "1x";
		Screen.SetResolution( 1280, 720, true );
	}

	public static void start( bool fromStub = false )
	{
		if( !started )
		{
			setPlatform();
			
			started = true;

			_caller = new Caller();

			//we can't load the UI cuz the scene being loaded is supposed to be the menu (:
			if( !UI.exists && !fromStub )
				Application.LoadLevelAdditive( "UI" );

			StatsCentral central;

			// If the UI scene exists or the call comes from the stub, a new stats object is
			// instantiated and saving is allowed; otherwise the prefab itself is used and saving
			// is off.
			if( UI.exists || fromStub )
			{
				StatsCentral.canSave = true;
				GameObject go = (GameObject)UnityEngine.Object.Instantiate( Resources.Load( "_stats" ) );
				central = go.GetComponent<StatsCentral>();
			}
			else
			{
				StatsCentral.canSave = false;
				central = ( (GameObject)Resources.Load( "_stats" ) ).GetComponent<StatsCentral>();
			}

			central.init();
			StatsCentral.load();

			UI.begin();

			Application.targetFrameRate = 60;
		}
	}

	public static void startGameplay()
	{
		
	}

	public static void startScene( string name )
	{
		Application.LoadLevel( name );
	}

	public static float minX;
	public static float maxX;

	public static float ratio;
}
