// Stand-in for the Unity engine, part two: the frame loop, coroutines, scenes and Resources,
// and the engine's static services (Time, Input, Debug, Application, PlayerPrefs...).
// Engine is the host's part: the example and the tests register scenes and prefabs and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Stand-in API for the host: what Unity's player does around the game's scripts.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		internal static List<Object> doomed = new List<Object>();
		internal static int loading;
		internal static int buildingAsset;
		private static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		private static List<AsyncOperation> operations = new List<AsyncOperation>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>();
		private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		private static List<KeyValuePair<string, bool>> levels = new List<KeyValuePair<string, bool>>();

		/// <summary>
		/// The scene that Application.LoadLevel* builds under that name.
		/// </summary>
		public static void RegisterScene( string name, Action build )
		{
			scenes[name] = build;
		}

		/// <summary>
		/// What Resources.Load returns for that path: the builder makes the prefab or asset.
		/// </summary>
		public static void RegisterResource( string path, Func<Object> build )
		{
			resources[path] = build;
		}

		/// <summary>
		/// Builds objects as a scene load does: every Awake runs once all of them exist.
		/// </summary>
		public static Object Build( Func<Object> build )
		{
			loading++;
			Object built;
			try
			{
				built = build();
			}
			finally
			{
				loading--;
			}
			AwakePending();
			return built;
		}

		public static void LoadScene( string name )
		{
			Action build;
			if( scenes.TryGetValue( name, out build ) )
				Build( () => { build(); return null; } );
			else
				Debug.LogError( "Level '" + name + "' is not registered" );
		}

		internal static void AwakePending()
		{
			if( loading > 0 )
				return;
			foreach( MonoBehaviour b in pendingAwake.ToArray() )
			{
				if( b.destroyed )
					pendingAwake.Remove( b );
				else if( b.gameObject.activeInHierarchy && pendingAwake.Remove( b ) )
				{
					b.awoken = true;
					Invoke( b, "Awake", null );
				}
			}
		}

		internal static Object Load( string path )
		{
			Object asset;
			Func<Object> build;
			if( !loaded.TryGetValue( path, out asset ) && resources.TryGetValue( path, out build ) )
			{
				buildingAsset++;
				try
				{
					asset = build();
				}
				finally
				{
					buildingAsset--;
				}
				if( asset is GameObject )
					( (GameObject)asset ).source = build;
				loaded[path] = asset;
			}
			return asset;
		}

		/// <summary>
		/// As in Unity, the level loads at the end of the frame; a level that replaces the scene
		/// destroys the objects that are not kept through loads.
		/// </summary>
		internal static void LoadLevel( string name, bool additive )
		{
			if( scenes.ContainsKey( name ) )
				levels.Add( new KeyValuePair<string, bool>( name, additive ) );
		}

		internal static AsyncOperation LoadAsync( string name )
		{
			AsyncOperation op = new AsyncOperation();
			op.activate = () => { if( scenes.ContainsKey( name ) ) LoadScene( name ); };
			operations.Add( op );
			return op;
		}

		/// <summary>
		/// One frame of the player: scene activations, Start, Update, coroutines, then the objects
		/// destroyed during the frame and the levels to load.
		/// </summary>
		public static void Frame()
		{
			foreach( AsyncOperation op in operations.ToArray() )
			{
				if( op.allowSceneActivation )
				{
					operations.Remove( op );
					op.activate();
					op.isDone = true;
				}
			}
			foreach( MonoBehaviour b in running() )
			{
				if( !b.started )
				{
					b.started = true;
					Invoke( b, "Start", null );
				}
			}
			foreach( MonoBehaviour b in running() )
				if( b.started )
					Invoke( b, "Update", null );
			foreach( KeyValuePair<MonoBehaviour, IEnumerator> co in coroutines.ToArray() )
			{
				AsyncOperation wait = co.Value.Current as AsyncOperation;
				if( wait != null && !wait.isDone )
					continue;
				if( !co.Key || !co.Value.MoveNext() )
					coroutines.Remove( co );
			}
			foreach( AudioSource source in objects.SelectMany( o => o.GetComponents<AudioSource>() ).Where( s => s.isPlaying ).ToArray() )
				source.time += Time.deltaTime * source.pitch;
			foreach( Object o in doomed.ToArray() )
				o.destroy();
			doomed.Clear();
			foreach( KeyValuePair<string, bool> level in levels.ToArray() )
			{
				levels.Remove( level );
				if( !level.Value )
					foreach( GameObject go in objects.Where( o => o.transform.parent == null && !o.keep ).ToArray() )
						go.destroy();
				LoadScene( level.Key );
			}
		}

		/// <summary>
		/// Runs frames until the condition holds; returns how many ran, or throws past the limit.
		/// </summary>
		public static int RunUntil( Func<bool> condition, int limit = 5000 )
		{
			int count = 0;
			while( !condition() )
			{
				if( count++ == limit )
					throw new TimeoutException( "still waiting after " + limit + " frames" );
				Frame();
			}
			return count;
		}

		public static void RunFrames( int count )
		{
			for( int i = 0; i < count; i++ )
				Frame();
		}

		private static MonoBehaviour[] running()
		{
			behaviours.RemoveAll( b => b.destroyed );
			return behaviours.Where( b => b.awoken && b.enabled && b.gameObject.activeInHierarchy ).ToArray();
		}

		/// <summary>
		/// Calls a magic method or a message by name on a component, searching its base classes, as
		/// Unity does. An IEnumerator result runs as a coroutine. Returns whether it had one.
		/// </summary>
		internal static bool Invoke( Component target, string method, object value )
		{
			for( Type t = target.GetType(); t != null && t != typeof( Component ); t = t.BaseType )
			{
				MethodInfo m = t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly )
					.Where( mi => mi.Name == method && mi.GetParameters().Length <= 1 )
					.OrderBy( mi => mi.GetParameters().Length == ( value == null ? 0 : 1 ) ? 0 : 1 )
					.FirstOrDefault();
				if( m == null )
					continue;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { value ?? ( ps[0].HasDefaultValue ? ps[0].DefaultValue : null ) };
				object result;
				try
				{
					result = m.Invoke( target, args );
				}
				catch( TargetInvocationException e )
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture( e.InnerException ).Throw();
					throw;
				}
				IEnumerator routine = result as IEnumerator;
				if( routine != null && routine.MoveNext() )
					coroutines.Add( new KeyValuePair<MonoBehaviour, IEnumerator>( (MonoBehaviour)target, routine ) );
				return true;
			}
			return false;
		}
	}

	public sealed class Time
	{
		public static float deltaTime = 1f / 60;
		public static float timeScale = 1;
	}

	/// <summary>
	/// The host sets the controller and the tilt that the game reads.
	/// </summary>
	public sealed class Input
	{
		private static Dictionary<string, float> axes = new Dictionary<string, float>();
		private static HashSet<string> buttons = new HashSet<string>();

		public static Vector3 acceleration { get; set; }

		public static float GetAxis( string axisName )
		{
			float value;
			axes.TryGetValue( axisName, out value );
			return value;
		}

		public static bool GetButton( string buttonName )
		{
			return buttons.Contains( buttonName );
		}

		/// <summary>
		/// Stand-in API: the host moves an axis of the controller.
		/// </summary>
		public static void SetAxis( string axisName, float value )
		{
			axes[axisName] = value;
		}

		/// <summary>
		/// Stand-in API: the host presses or releases a button of the controller.
		/// </summary>
		public static void SetButton( string buttonName, bool pressed )
		{
			if( pressed )
				buttons.Add( buttonName );
			else
				buttons.Remove( buttonName );
		}
	}

	public sealed class Debug
	{
		public static void Log( object message )
		{
			Console.WriteLine( message );
		}

		public static void LogError( object message )
		{
			Console.WriteLine( "Error: " + message );
		}

		public static void LogWarning( object message )
		{
			Console.WriteLine( "Warning: " + message );
		}
	}

	public sealed class Resources
	{
		/// <summary>
		/// What the host registered under that path, or null, as for a missing asset.
		/// </summary>
		public static Object Load( string path )
		{
			return Engine.Load( path );
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { isDone = true };
		}
	}

	public sealed class Application
	{
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; }
		public static string openedURL { get; private set; }
		public static bool quitting { get; private set; }

		/// <summary>
		/// Where saved data goes; the host may point it elsewhere.
		/// </summary>
		public static string persistentDataPath = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "unity3d" );

		/// <summary>
		/// The system's language, read from the user's culture (English where it sets none); the
		/// host may set it.
		/// </summary>
		public static SystemLanguage systemLanguage = language( System.Globalization.CultureInfo.CurrentUICulture );

		private static SystemLanguage language( System.Globalization.CultureInfo culture )
		{
			SystemLanguage lang;
			if( culture.Name == "" )
				return SystemLanguage.English;
			return Enum.TryParse( culture.Parent.EnglishName, out lang ) ? lang : SystemLanguage.Unknown;
		}

		public static void LoadLevel( string name )
		{
			Engine.LoadLevel( name, false );
		}

		public static void LoadLevelAdditive( string name )
		{
			Engine.LoadLevel( name, true );
		}

		public static AsyncOperation LoadLevelAdditiveAsync( string levelName )
		{
			return Engine.LoadAsync( levelName );
		}

		public static void OpenURL( string url )
		{
			openedURL = url;
			Debug.Log( "Open URL: " + url );
		}

		public static void Quit()
		{
			quitting = true;
			Debug.Log( "Application.Quit" );
		}
	}

	public sealed class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen;

		public static void SetResolution( int width, int height, bool fullscreen )
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public sealed class Handheld
	{
		/// <summary>
		/// Shows nothing: notes the movie and returns at once.
		/// </summary>
		public static bool PlayFullScreenMovie( string path, Color bgColor, FullScreenMovieControlMode controlMode )
		{
			Debug.Log( "Movie: " + path );
			return true;
		}
	}

	/// <summary>
	/// Saved values, kept in a file under Application.persistentDataPath.
	/// </summary>
	public sealed class PlayerPrefs
	{
		private static Dictionary<string, string> values;
		private static string file { get { return Path.Combine( Application.persistentDataPath, "PlayerPrefs.txt" ); } }

		private static Dictionary<string, string> all
		{
			get
			{
				if( values == null )
				{
					values = new Dictionary<string, string>();
					if( File.Exists( file ) )
						foreach( string line in File.ReadAllLines( file ) )
						{
							string[] kv = line.Split( '\t' );
							values[Uri.UnescapeDataString( kv[0] )] = Uri.UnescapeDataString( kv[1] );
						}
				}
				return values;
			}
		}

		public static bool HasKey( string key )
		{
			return all.ContainsKey( key );
		}

		public static string GetString( string key, string defaultValue = "" )
		{
			string value;
			return all.TryGetValue( key, out value ) ? value : defaultValue;
		}

		public static void SetString( string key, string value )
		{
			all[key] = value;
		}

		public static void Save()
		{
			Directory.CreateDirectory( Application.persistentDataPath );
			File.WriteAllLines( file, all.Select( kv => Uri.EscapeDataString( kv.Key ) + "\t" + Uri.EscapeDataString( kv.Value ) ) );
		}
	}
}
