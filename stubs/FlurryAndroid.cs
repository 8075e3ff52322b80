// Stand-in for the Flurry analytics plug-in (FlurryAndroid), an analytics service: it prints and
// records what it is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FlurryAndroid
{
	public static List<string> received = new List<string>();

	private static void record( string line )
	{
		received.Add( line );
		Debug.Log( "Flurry: " + line );
	}

	/// <summary>
	/// Only the key is recorded: initializeAds and enableTestAds are ignored, and nothing goes to
	/// Flurry's servers as with the real plug-in.
	/// </summary>
	public static void onStartSession( string apiKey, bool initializeAds, bool enableTestAds ) { record( "start session " + apiKey ); }
	public static void onEndSession() { record( "end session" ); }
	public static void logEvent( string eventId, bool isTimed ) { record( "event " + eventId + ( isTimed ? " (timed)" : "" ) ); }
	public static void endTimedEvent( string eventId ) { record( "end event " + eventId ); }
	public static void onError( string errorId, string message, string errorClass ) { record( "error " + errorId + ": " + message + " (" + errorClass + ")" ); }

	public static void logEvent( string eventId, Dictionary<string, string> parameters, bool isTimed )
	{
		record( "event " + eventId + " {" + string.Join( ", ", parameters.Select( p => p.Key + "=" + p.Value ) ) + "}" + ( isTimed ? " (timed)" : "" ) );
	}
}
