using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sounds and the music through AudioSources and keeps the category volumes: SFX for
/// the sounds, Music times MasterMusic for the music.
/// </summary>
public static class AudioController
{
	/// <summary>
	/// Musics that share a number continue from each other's position.
	/// </summary>
	public static Dictionary<string, int> assoc = new Dictionary<string, int>();

	private static Dictionary<string, float> volumes = new Dictionary<string, float> { { "SFX", 1 }, { "Music", 1 }, { "MasterMusic", 1 } };
	private static Dictionary<string, ActiveState> fades = new Dictionary<string, ActiveState>();
	private static Dictionary<string, AudioObject> sounds = new Dictionary<string, AudioObject>();
	private static AudioObject music;
	private static GameObject root;

	/// <summary>
	/// Plays a sound from its start; a sound that plays again reuses its object.
	/// </summary>
	public static AudioObject Play( string name )
	{
		AudioObject sound;
		if( !sounds.TryGetValue( name, out sound ) || !sound )
			sounds[name] = sound = create( name, "SFX" );
		sound.audio.Stop();
		sound.audio.Play();
		return sound;
	}

	/// <summary>
	/// The current music goes on if it is that one; otherwise the new one starts, where the old
	/// one was when both share an assoc number.
	/// </summary>
	public static void PlayMusic( string name )
	{
		if( music && music.name == name )
		{
			music.audio.Play();
			return;
		}
		float time = 0;
		int from, to;
		if( music && assoc.TryGetValue( music.name, out from ) && assoc.TryGetValue( name, out to ) && from == to )
			time = music.audio.time;
		StopMusic();
		music = create( name, "Music" );
		music.audio.time = time;
		music.audio.Play();
	}

	public static void PauseMusic()
	{
		if( music )
			music.audio.Pause();
	}

	public static void StopMusic()
	{
		if( music )
		{
			music.audio.Stop();
			Object.Destroy( music.gameObject );
		}
		music = null;
	}

	public static string GetCurrentMusicName()
	{
		return music ? music.name : null;
	}

	/// <summary>
	/// Sets the volume at once, or fades to it over fadeTime seconds of frames in that state.
	/// </summary>
	public static void SetCategoryVolume( string category, float volume, float fadeTime, ActiveState mode )
	{
		string id = "volume" + category;
		ActiveState fading;
		if( fades.TryGetValue( id, out fading ) )
			PuppetMaster.SetUpdate( null, id, fading );
		fades.Remove( id );
		int frames = Mathf.RoundToInt( fadeTime / Time.deltaTime );
		if( frames <= 0 )
		{
			set( category, volume );
			return;
		}
		float from = volumes[category];
		int frame = 0;
		fades[id] = mode;
		PuppetMaster.SetUpdate( () =>
		{
			set( category, from + ( volume - from ) * ++frame / frames );
			if( frame == frames )
			{
				PuppetMaster.SetUpdate( null, id, mode );
				fades.Remove( id );
			}
		}, id, mode );
	}

	private static void set( string category, float volume )
	{
		volumes[category] = volume;
		if( root )
			foreach( AudioObject sound in root.GetComponentsInChildren<AudioObject>( true ) )
				sound.audio.volume = volumeOf( sound );
	}

	private static float volumeOf( AudioObject sound )
	{
		return sound.category == "Music" ? volumes["Music"] * volumes["MasterMusic"] : volumes["SFX"];
	}

	private static AudioObject create( string name, string category )
	{
		if( !root )
		{
			root = new GameObject( "AudioController" );
			Object.DontDestroyOnLoad( root );
		}
		GameObject go = new GameObject( name );
		go.transform.parent = root.transform;
		go.AddComponent<AudioSource>();
		AudioObject sound = go.AddComponent<AudioObject>();
		sound.category = category;
		sound.audio.volume = volumeOf( sound );
		return sound;
	}
}
