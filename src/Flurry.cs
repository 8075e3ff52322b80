/*
 * Static wrapper that sends analytics calls to FlurryAndroid. Parameters added with addParam
 * collect in one shared dictionary, which is attached to the next logEvent and then cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class Flurry
{
	static Dictionary<string, string> dict=null;
	
	public static void addParam( string key, string value )
	{
		if( dict == null )
			dict = new Dictionary<string, string>();
		// Adding a key twice before the next logEvent throws, because Dictionary.Add rejects
		// duplicates.
		dict.Add( key, value );
	}
	
	public static void startSession( string apiKey, bool initializeAds = false, bool enableTestAds = false )
	{
		FlurryAndroid.onStartSession( apiKey, initializeAds, enableTestAds );
	}
	
	public static void endSession()
	{
		FlurryAndroid.onEndSession();
	}
	
	public static void logEvent( string eventName, bool isTimed = false )
	{
		if( dict != null )
		{
			FlurryAndroid.logEvent( eventName, dict, isTimed );
			dict = null;
		}
		else
			FlurryAndroid.logEvent( eventName, isTimed );
	}
	
	public static void logError( string errorID, string message )
	{
		FlurryAndroid.onError( errorID, message, "Error" );
	}
	
	public static void endTimedEvent( string eventName )
	{
		FlurryAndroid.endTimedEvent( eventName );
	}
	
}
