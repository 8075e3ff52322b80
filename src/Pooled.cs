using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Reuses the copies of the prefabs under a Resources path: a pooled copy comes back before a new
/// one is made.
/// </summary>
public class Pooled : MonoBehaviour
{
	private static Dictionary<string, List<Pooled>> pools = new Dictionary<string, List<Pooled>>();

	private string path;
	private bool inPool;

	public static GameObject instantiate( string path )
	{
		List<Pooled> pool;
		if( pools.TryGetValue( path, out pool ) && pool.Count > 0 )
		{
			Pooled reused = pool[pool.Count - 1];
			pool.RemoveAt( pool.Count - 1 );
			reused.inPool = false;
			reused.gameObject.SetActive( true );
			foreach( IPoolable part in parts( reused.gameObject ) )
				part.similiInit();
			return reused.gameObject;
		}
		GameObject go = (GameObject)Object.Instantiate( Resources.Load( path ) );
		Pooled pooled = go.GetComponent<Pooled>() ?? go.AddComponent<Pooled>();
		pooled.path = path;
		foreach( IPoolable part in parts( go ) )
			part.init();
		return go;
	}

	private static IEnumerable<IPoolable> parts( GameObject go )
	{
		return go.GetComponents<MonoBehaviour>().OfType<IPoolable>();
	}

	/// <summary>
	/// Forgets the pooled copies and destroys them.
	/// </summary>
	public static void clearPool()
	{
		foreach( List<Pooled> pool in pools.Values )
			foreach( Pooled p in pool )
				Destroy( p.gameObject );
		pools.Clear();
	}

	public void pool()
	{
		if( inPool )
			return;
		inPool = true;
		gameObject.SetActive( false );
		if( !pools.ContainsKey( path ) )
			pools[path] = new List<Pooled>();
		pools[path].Add( this );
	}
}
