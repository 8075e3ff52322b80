using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game as the engine would: the first scene, then frames until the title screen shows
/// and its start-up checks have run.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Scenes.BuildFirstScene();
		int frames = Engine.RunUntil( () => UI.getPage( "sc_title" ) != null && UI.getPage( "sc_title" ).shown );
		frames += Engine.RunUntil( () => Master.stats.language != Language.undefined || Translator.language != Language.english );
		Engine.RunFrames( 10 );
		Console.WriteLine();
		Console.WriteLine( "Title screen reached after " + frames + " frames." );
		Console.WriteLine( "Language: " + Translator.language + " (system language " + Application.systemLanguage + ")" );
		Console.WriteLine( "Music: " + AudioController.GetCurrentMusicName() );
		Console.WriteLine( "Purchase check: " + ( Master.stats.unlockedGame ? "the full game is owned" : "no receipt, the game is locked" ) );
		Console.WriteLine( "Pages shown: " + string.Join( ", ", Scenes.pageNames.Where( n => UI.getPage( n ).shown ) ) );
	}
}
