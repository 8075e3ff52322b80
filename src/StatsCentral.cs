/*
 * Every stat travels as a string under a key from fields: write hands each value to a callback and
 * read parses each text back. init, load, save and reset differ only in where the strings go or
 * come from: the start-value snapshot or PlayerPrefs. init must run before reset, which reads that
 * snapshot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The component of the "_stats" prefab. It holds the stats that a new game starts with and makes
/// them Master.stats; load and save keep them in PlayerPrefs, and only a copy made for the UI
/// (canSave) writes.
/// </summary>
public class StatsCentral : MonoBehaviour
{
	public static bool canSave;

	public GameStats stats = new GameStats();

	private static Dictionary<string, string> startValues;

	public void init()
	{
		stats.mainStats = GetComponent<MainCharStatsVO>();
		startValues = new Dictionary<string, string>();
		write( stats, ( key, value ) => startValues[key] = value );
		Master.stats = stats;
		if( canSave )
			DontDestroyOnLoad( gameObject );
	}

	public static void load()
	{
		if( canSave )
			read( Master.stats, key => PlayerPrefs.HasKey( key ) ? PlayerPrefs.GetString( key ) : null );
	}

	public static void save()
	{
		if( !canSave )
			return;
		write( Master.stats, PlayerPrefs.SetString );
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Back to the values that the game started with.
	/// </summary>
	public static void reset()
	{
		read( Master.stats, key => startValues[key] );
	}

	private static IEnumerable<KeyValuePair<string, FieldInfo>> fields
	{
		get
		{
			foreach( FieldInfo f in typeof( GameStats ).GetFields() )
			{
				// The upgrades object is flattened: each of its own public instance fields gets
				// its own key, such as "stats.mainStats.boots", instead of the object as a whole.
				if( f.FieldType == typeof( MainCharStatsVO ) )
				{
					foreach( FieldInfo upgrade in typeof( MainCharStatsVO ).GetFields( BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly ) )
						yield return new KeyValuePair<string, FieldInfo>( "stats.mainStats." + upgrade.Name, upgrade );
				}
				else
					yield return new KeyValuePair<string, FieldInfo>( "stats." + f.Name, f );
			}
		}
	}

	private static object owner( GameStats stats, FieldInfo f )
	{
		// Fields declared on GameStats are read and set on stats itself; the rest are read and set
		// on its mainStats.
		return f.DeclaringType == typeof( GameStats ) ? (object)stats : stats.mainStats;
	}

	private static void write( GameStats stats, Action<string, string> put )
	{
		foreach( KeyValuePair<string, FieldInfo> f in fields )
		{
			object value = f.Value.GetValue( owner( stats, f.Value ) );
			List<BonusVO> bonuses = value as List<BonusVO>;
			// A bonus list becomes one ';'-joined string. Other values use the invariant culture,
			// so 1.5 is stored as "1.5" whatever the locale.
			put( f.Key, bonuses != null ? string.Join( ";", bonuses ) : Convert.ToString( value, CultureInfo.InvariantCulture ) );
		}
	}

	private static void read( GameStats stats, Func<string, string> get )
	{
		foreach( KeyValuePair<string, FieldInfo> f in fields )
		{
			string text = get( f.Key );
			// A null text, such as a key PlayerPrefs has not saved, leaves the field as it was.
			if( text == null )
				continue;
			Type type = f.Value.FieldType;
			object value;
			// Empty entries are dropped, so an empty saved list reads back as an empty list.
			if( type == typeof( List<BonusVO> ) )
				value = text.Split( new[] { ';' }, StringSplitOptions.RemoveEmptyEntries ).Select( BonusVO.Parse ).ToList();
			else if( type.IsEnum )
				value = Enum.Parse( type, text );
			else
				value = Convert.ChangeType( text, type, CultureInfo.InvariantCulture );
			f.Value.SetValue( owner( stats, f.Value ), value );
		}
	}
}
