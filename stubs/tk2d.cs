// Stand-in for the 2D Toolkit sprite library (tk2d), a renderer: sprites, animated sprites and
// text meshes keep their state and draw nothing.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent( typeof( Renderer ) )]
public class tk2dBaseSprite : MonoBehaviour
{
	private static Dictionary<string, int> ids = new Dictionary<string, int>();

	public int spriteId { get; set; }
	public Color color { get; set; } = Color.white;
	public Vector3 scale { get; set; } = new Vector3( 1, 1, 1 );

	/// <summary>
	/// One id a name, given in the order the names are first asked for.
	/// </summary>
	public int GetSpriteIdByName( string name )
	{
		int id;
		if( !ids.TryGetValue( name, out id ) )
			ids[name] = id = ids.Count;
		return id;
	}

	public static string GetSpriteName( int id )
	{
		foreach( KeyValuePair<string, int> kv in ids )
			if( kv.Value == id )
				return kv.Key;
		return null;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate( tk2dAnimatedSprite sprite, int clipId );
	public AnimationCompleteDelegate animationCompleteDelegate;

	/// <summary>
	/// Stand-in: how many frames a clip lasts.
	/// </summary>
	public int clipFrames = 8;
	public string clip = "default";
	private int left;

	public void Play()
	{
		Play( clip );
	}

	public void Play( string name )
	{
		clip = name;
		left = clipFrames;
	}

	private void Update()
	{
		if( left > 0 && --left == 0 && animationCompleteDelegate != null )
			animationCompleteDelegate( this, GetSpriteIdByName( clip ) );
	}
}

public class tk2dSpriteAnimation : MonoBehaviour { }

[RequireComponent( typeof( Renderer ) )]
public class tk2dTextMesh : MonoBehaviour
{
	public string text { get; set; } = string.Empty;
	public Vector3 scale { get; set; } = new Vector3( 1, 1, 1 );
	public tk2dFontData font { get; set; }

	/// <summary>
	/// The project's own addition to tk2d: set while Translator edits the text.
	/// </summary>
	public bool translating;

	/// <summary>
	/// Stand-in: the text as last committed, and its size at 16 by 32 units a character.
	/// </summary>
	public string committed { get; private set; }

	public void Commit()
	{
		committed = text;
		string[] lines = text.Split( '\n' );
		int longest = 0;
		foreach( string line in lines )
			longest = Mathf.Max( longest, line.Length );
		renderer.size = new Vector3( longest * 16 * scale.x, lines.Length * 32 * scale.y, 0 );
	}
}

public class tk2dFontData : MonoBehaviour { }

public class tk2dCamera : MonoBehaviour
{
	public float zoomScale = 1;
}

public class tk2dSystem
{
	public static string CurrentPlatform { get; set; }
}
