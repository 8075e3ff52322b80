using System.Collections.Generic;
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
			foreach( MonoBehaviour b in reused.GetComponents<MonoBehaviour>() )
				if( b is IPoolable )
					( (IPoolable)b ).similiInit();
			return reused.gameObject;
		}
		GameObject go = (GameObject)Object.Instantiate( Resources.Load( path ) );
		Pooled pooled = go.GetComponent<Pooled>() ?? go.AddComponent<Pooled>();
		pooled.path = path;
		foreach( MonoBehaviour b in go.GetComponents<MonoBehaviour>() )
			if( b is IPoolable )
				( (IPoolable)b ).init();
		return go;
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
