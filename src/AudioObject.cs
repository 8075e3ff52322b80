using UnityEngine;

/// <summary>
/// A sound or a music that AudioController plays, with the AudioSource on its object.
/// </summary>
public class AudioObject : MonoBehaviour
{
	/// <summary>
	/// "SFX" or "Music": which category volumes it follows.
	/// </summary>
	public string category;
}
