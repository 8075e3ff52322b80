using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each test runs as a new program would: its own copies of the game, the engine and the host,
/// loaded afresh with every static at its start, and saved data in a folder of its own.
/// </summary>
public static class TestGame
{
	private class Program : AssemblyLoadContext
	{
		public Program() : base( true ) { }

		protected override Assembly Load( AssemblyName name )
		{
			string own = Path.Combine( AppContext.BaseDirectory, name.Name + ".dll" );
			return Array.IndexOf( new[] { "Game", "Stubs", "Example", "Tests" }, name.Name ) >= 0 ? LoadFromAssemblyPath( own ) : null;
		}
	}

	/// <summary>
	/// Called first in a test: runs the test again in a new program and returns true; in that
	/// program it returns false and the test goes on.
	/// </summary>
	public static bool Isolated( object test, [CallerMemberName] string method = null )
	{
		if( AssemblyLoadContext.GetLoadContext( typeof( TestGame ).Assembly ) != AssemblyLoadContext.Default )
			return false;
		InNewProgram( test, method );
		return true;
	}

	/// <summary>
	/// Runs a method of the test in a new program, as after a restart.
	/// </summary>
	public static void InNewProgram( object test, string method, params object[] args )
	{
		Program program = new Program();
		try
		{
			Type copy = program.LoadFromAssemblyPath( typeof( TestGame ).Assembly.Location ).GetType( test.GetType().FullName );
			copy.GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ).Invoke( Activator.CreateInstance( copy ), args );
		}
		catch( TargetInvocationException e )
		{
			ExceptionDispatchInfo.Capture( e.InnerException ).Throw();
		}
		finally
		{
			program.Unload();
		}
	}

	public static void Fresh( string saveFolder = null )
	{
		Application.persistentDataPath = saveFolder ?? Path.Combine( Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString() );
		Application.systemLanguage = SystemLanguage.English;
		Scenes.Register();
	}

	/// <summary>
	/// From the first scene to the title screen with its start-up checks done.
	/// </summary>
	public static void Start( string saveFolder = null )
	{
		Fresh( saveFolder );
		Boot();
	}

	public static void Boot()
	{
		Scenes.BuildFirstScene();
		Engine.RunUntil( () => UI.getPage( "sc_title" ) != null && UI.getPage( "sc_title" ).shown );
		Engine.RunFrames( 15 );
	}

	/// <summary>
	/// From the title to the main menu, as a player who has seen the intro.
	/// </summary>
	public static void ToMainMenu()
	{
		Master.stats.alreadyPlayed = true;
		Press( "bt_start" );
		Engine.RunUntil( () => UI.getPage( "sc_mainMainMenu" ).shown && !UI.getPage( "Transition" ).shown );
	}

	/// <summary>
	/// From the main menu, a button starts a run; returns the knight.
	/// </summary>
	public static MainChar Play( string button = "bt_play" )
	{
		Press( button );
		Engine.RunUntil( () => GameMaster.helper != null );
		return MainChar.instance;
	}

	/// <summary>
	/// The saved data, its escapes undone.
	/// </summary>
	public static string Saved
	{
		get { return Uri.UnescapeDataString( File.ReadAllText( Path.Combine( Application.persistentDataPath, "PlayerPrefs.txt" ) ) ); }
	}

	public static Page Page( string name )
	{
		return UI.getPage( name );
	}

	public static void Press( string item )
	{
		UI.getItem( item ).GetComponent<Button>().invoke();
	}
}
