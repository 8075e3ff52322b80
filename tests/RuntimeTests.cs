/*
 * Tests the runtime machinery by running the engine frame by frame: a screen transition,
 * pause-aware scheduling in PuppetMaster, reuse of pooled objects, and music volume fades and
 * track switching. Each test first calls TestGame.Isolated. In the outer run that call returns
 * true after a fresh copy of the test has already run, so the early return skips the body there.
 * Statics such as the pause state and pools therefore start clean for every test.
 */
using UnityEngine;
using Xunit;

public class RuntimeTests
{
	[Fact]
	public void TheTransitionClosesRunsItsTodoAtTransitThenOpensAndHides()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		TestGame.Press( "bt_start" );
		Transform rail = TestGame.Page( "Transition" ).transform.FindChild( "leftRail" );

		// After 20 frames the title is still up. Once it hides, the transition page must be shown
		// with its left rail at x 177.22, checked to two decimals.
		Engine.RunFrames( 20 );
		Assert.True( TestGame.Page( "sc_title" ).shown );
		Engine.RunUntil( () => !TestGame.Page( "sc_title" ).shown );
		Assert.True( TestGame.Page( "Transition" ).shown );
		Assert.Equal( 177.22f, rail.localPosition.x, 2 );
		Engine.RunUntil( () => !TestGame.Page( "Transition" ).shown, 30 );
	}

	[Fact]
	public void PauseHoldsThePlayWaitsAndUpdatesButNotTheGenericOnesUntilResume()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Fresh();
		int updates = 0;
		bool played = false, generic = false;
		GameMaster.resume();
		// The counter and the wait below are registered with ActiveState.Play before the pause.
		// The generic wait is registered after it.
		PuppetMaster.SetUpdate( () => updates++, "count", ActiveState.Play );
		PuppetMaster.WaitToDo( () => played = true, 3, "play", ActiveState.Play );
		GameMaster.pause();
		PuppetMaster.WaitToDo( () => generic = true, 3 );

		// After 10 paused frames only the generic wait has fired, and the counter is still 0.
		// After resuming, 5 frames set played and give exactly 5 updates, so the counter ran only
		// on unpaused frames.
		Engine.RunFrames( 10 );
		Assert.True( generic );
		Assert.False( played );
		Assert.Equal( 0, updates );

		GameMaster.resume();
		Engine.RunFrames( 5 );
		Assert.True( played );
		Assert.Equal( 5, updates );
	}

	[Fact]
	public void APooledCopyComesBackThroughSimiliInit()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Fresh();
		// A factory for "popup": an object with Timeline and bomb_poppup and a child text mesh.
		Engine.RegisterResource( "popup", () =>
		{
			GameObject go = new GameObject( "popup" );
			go.AddComponent<Timeline>();
			go.AddComponent<bomb_poppup>();
			new GameObject( "text" ).AddComponent<tk2dTextMesh>().transform.parent = go.transform;
			return go;
		} );
		GameMaster.resume();

		GameObject first = Pooled.instantiate( "popup" );
		Engine.RunFrames( 20 );
		Assert.True( first.GetComponent<Puppet>().visible );
		// pool() deactivates the copy, and the next instantiate hands back that same object,
		// hidden until frames run again. A third call made while it is active gets a new object.
		first.GetComponent<Pooled>().pool();
		Assert.False( first.activeInHierarchy );

		GameObject again = Pooled.instantiate( "popup" );
		Assert.Same( first, again );
		Assert.False( again.GetComponent<Puppet>().visible );
		Engine.RunFrames( 20 );
		Assert.True( again.GetComponent<Puppet>().visible );
		Assert.NotSame( first, Pooled.instantiate( "popup" ) );
	}

	[Fact]
	public void AVolumeFadeTakesItsFramesAndMusicOfTheSameNumberKeepsItsPlace()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		AudioSource title = GameObject.Find( "AudioController/Title" ).GetComponent<AudioSource>();
		// The test expects the volume to pass .6 after 15 frames and reach .2 after 45.
		AudioController.SetCategoryVolume( "Music", .2f, .5f, ActiveState.Generic );
		Engine.RunFrames( 15 );
		Assert.Equal( .6f, title.volume, 2 );
		Engine.RunFrames( 30 );
		Assert.Equal( .2f, title.volume, 2 );

		// Shop starts at the time Title had reached, while Level 1 Normal starts at 0.
		float time = title.time;
		AudioController.PlayMusic( "Shop" );
		Assert.Equal( time, GameObject.Find( "AudioController/Shop" ).GetComponent<AudioSource>().time );
		Engine.RunFrames( 1 );
		AudioController.PlayMusic( "Level 1 Normal" );
		Assert.Equal( 0, GameObject.Find( "AudioController/Level 1 Normal" ).GetComponent<AudioSource>().time );
	}
}
