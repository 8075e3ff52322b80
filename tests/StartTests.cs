/*
 * Boots the game from its first scene with stub services and checks the title state: started,
 * saving allowed, English, Title music playing, game locked with its unlock prompt shown, and no
 * main camera.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StubScriptReachesTheTitleWithTheSystemLanguageAndTheGameLocked()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();

		Assert.True( Master.started );
		Assert.True( StatsCentral.canSave );
		Assert.True( TestGame.Page( "sc_title" ).shown );
		Assert.Equal( Language.english, Master.stats.language );
		Assert.Equal( "Title", AudioController.GetCurrentMusicName() );
		Assert.False( Master.stats.unlockedGame );
		Assert.True( TestGame.Page( "unlockGameOnTitle" ).shown );
		Assert.False( GameObject.Find( "Main Camera" ) );
	}
}
