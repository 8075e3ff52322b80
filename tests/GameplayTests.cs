/*
 * Plays whole runs frame by frame through TestGame and Engine and checks pages, stats, saved lines
 * and scene objects. Most tests call run, which boots the game, reaches the main menu, lets a
 * callback change stats there and returns the knight of the started run. spawn, touch and text
 * then place pooled objects, send a trigger contact to the knight's body and read text meshes.
 * Inputs are set before Engine.Frame, RunFrames or RunUntil advance time, so each press gets at
 * least one frame before its effect is checked.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// From the title through the main menu's play button to a running game; before runs on the
	/// main menu.
	/// </summary>
	private static MainChar run( Action before = null )
	{
		TestGame.Start();
		TestGame.ToMainMenu();
		// before runs after ToMainMenu and before Play, so stats changed there are already in
		// place when the run builds the knight.
		if( before != null )
			before();
		return TestGame.Play();
	}

	private static GameObject spawn( string path, Vector3 position )
	{
		// instantiate can return an object that was pooled before, as the rocket test shows, so
		// the position is set and init2 runs on every spawn.
		GameObject go = Pooled.instantiate( path );
		go.transform.position = position;
		go.GetComponent<BasicEnemy>().init2();
		return go;
	}

	/// <summary>
	/// Sends the knight's body child the OnTriggerEnter message a physics contact would send, with
	/// the other object's collider, so pickups and hits run without moving anything.
	/// </summary>
	private static void touch( MainChar knight, GameObject other )
	{
		knight.transform.FindChild( "body" ).SendMessage( "OnTriggerEnter", other.GetComponent<Collider>() );
	}

	private static string text( string item )
	{
		return GameObject.Find( item ).GetComponent<tk2dTextMesh>().text;
	}

	[Fact]
	public void APlayedRunClimbsPausesOnStartDiesIntoTheCountedDebriefAndRestarts()
	{
		if( TestGame.Isolated( this ) )
			return;
		MainChar knight = run();
		// vY 5 for 60 frames gives the 300 m asserted below; the paused frames and the last frame
		// at vY 0 add nothing.
		knight.vY = 5;
		Engine.RunFrames( 60 );
		Input.SetButton( "START", true );
		Engine.Frame();
		Assert.True( TestGame.Page( "sc_pause" ).shown );
		int time = GameMaster.helper.realTime;
		Engine.RunFrames( 10 );
		Assert.Equal( time, GameMaster.helper.realTime );
		Input.SetButton( "START", false );
		FPI.instance.resume( null );
		Assert.False( TestGame.Page( "sc_pause" ).shown );
		knight.vY = 0;
		Engine.Frame();
		Assert.Equal( 300, GameMaster.helper.currentDist );

		GameMaster.died();
		Engine.RunUntil( () => TestGame.Page( "sc_debrief" ).shown );
		// The distance text, record marker, gold and saved lines are checked only once
		// bestDistanceNormal is positive; TestGame.Saved holds key, tab, value lines.
		Engine.RunUntil( () => Master.stats.bestDistanceNormal > 0 );
		Assert.Equal( "300 m", text( "distInput" ) );
		Assert.True( TestGame.Page( "distRecord" ).shown );
		Assert.Equal( 300, Master.stats.golds );
		Assert.Contains( "stats.bestDistanceNormal\t300", TestGame.Saved );
		Assert.Contains( "stats.numdied\t1", TestGame.Saved );

		FPI.instance.restartGO();
		// Waits for both a new helper and a new knight so the old run's values are never read.
		Engine.RunUntil( () => GameMaster.helper != null && MainChar.instance != knight );
		Assert.Equal( 0, GameMaster.helper.currentDist );
		Assert.Equal( ActiveState.Play, GameMaster.gameState );
	}

	[Fact]
	public void StartOrSysPausesOnItsPressOnlyAndNotBeforeTheRunCanPause()
	{
		if( TestGame.Isolated( this ) )
			return;
		// START held on the main menu must not pause, and it is released before play so that press
		// never reaches the run.
		run( () =>
		{
			Input.SetButton( "START", true );
			Engine.RunFrames( 3 );
			Assert.False( TestGame.Page( "sc_pause" ).shown );
			Input.SetButton( "START", false );
		} );
		Input.SetButton( "SYS", true );
		Engine.RunFrames( 2 );
		Assert.True( GameMaster.paused );
		FPI.instance.resume( null );
		// With SYS still held after resume, the game stays unpaused for five frames, so only a new
		// press pauses; START then pauses after being up for one frame.
		Engine.RunFrames( 5 );
		Assert.False( GameMaster.paused );
		Input.SetButton( "SYS", false );
		Engine.Frame();
		Input.SetButton( "START", true );
		Engine.Frame();
		Assert.True( TestGame.Page( "sc_pause" ).shown );
	}

	[Fact]
	public void OnlyTheBeatenRecordsShowAndChangeAndTheTimeCountsOnceTheBossIsBeaten()
	{
		if( TestGame.Isolated( this ) )
			return;
		MainChar knight = run( () =>
		{
			// The 5000 m record is out of reach here, since vY 2 for 50 frames is 100 m, while the
			// gold and time records are set to be beaten.
			Master.stats.bestDistanceNormal = 5000;
			Master.stats.bestGoldNormal = 50;
			Master.stats.bestTime = 6000;
			Global.finishedBoss = true;
		} );
		knight.vY = 2;
		Engine.RunFrames( 50 );
		// 4524 shows as 1:15.4 and the 6000 record as 1:40.0, which fits 60 counts a second (4524
		// / 60 = 75.4 s); being lower, 4524 becomes the best time.
		GameMaster.helper.realTime = 4524;
		GameMaster.died();
		Assert.Equal( "1:15.4", text( "timeInput" ) );
		Assert.Equal( "1:40.0", text( "timeRecordInput" ) );
		Engine.RunUntil( () => Master.stats.bestGoldNormal > 50 );
		Assert.Equal( 5000, Master.stats.bestDistanceNormal );
		Assert.False( TestGame.Page( "distRecord" ).shown );
		Assert.True( TestGame.Page( "goldRecord" ).shown );
		Assert.Equal( 4524, Master.stats.bestTime );
		Assert.True( TestGame.Page( "timeRecord" ).shown );
	}

	[Fact]
	public void TheTutorialAndRoofPopupsCloseOnTheControllersPressOnceTheirButtonIsUp()
	{
		if( TestGame.Isolated( this ) )
			return;
		run();
		GameMaster.gameState = ActiveState.Interface;
		FPI.instance.showTuto();
		// A press right after the tutorial opens is ignored; after 30 frames the continue button
		// shows, and the next press closes everything and returns the state to Play.
		pressA();
		Assert.True( TestGame.Page( "pop_tuto" ).shown );
		Engine.RunFrames( 30 );
		Assert.True( TestGame.Page( "tutoContinueButton" ).shown );
		pressA();
		Assert.False( TestGame.Page( "pop_tuto" ).shown );
		Assert.False( TestGame.Page( "tutoContinueButton" ).shown );
		Assert.False( TestGame.Page( "sc_darkBG" ).shown );
		Assert.Equal( ActiveState.Play, GameMaster.gameState );

		FPI.instance.showRoof();
		Engine.RunFrames( 30 );
		pressA();
		Assert.False( TestGame.Page( "pop_roof" ).shown );
		// The game pauses on the 35th frame after the roof popup closes, then moves on to the
		// debrief.
		Engine.RunFrames( 34 );
		Assert.False( GameMaster.paused );
		Engine.Frame();
		Assert.True( GameMaster.paused );
		Engine.RunUntil( () => TestGame.Page( "sc_debrief" ).shown );
	}

	/// <summary>
	/// Press and release each get their own frame, so the popup sees the button go down and come
	/// back up.
	/// </summary>
	private static void pressA()
	{
		Input.SetButton( "A", true );
		Engine.Frame();
		Input.SetButton( "A", false );
		Engine.Frame();
	}

	[Fact]
	public void AFreedPrincessShowsHerScreenGivesHerGiftTurnsHerCardAndIsSaved()
	{
		if( TestGame.Isolated( this ) )
			return;
		run();
		// With one door counted at death, the run ends on sc_newPrincess and the gold bonus spawn
		// is added.
		LevelEventMonitor.numDoors = 1;
		GameMaster.died();
		Page screen = TestGame.Page( "sc_newPrincess" );
		Engine.RunUntil( () => screen.shown );
		Assert.Equal( "gold", Master.stats.bonusSpawns.Single().type );

		Caller anim = screen.GetComponent<Timeline>().caller;
		// The test raises the timeline events itself; goOnPrincess does nothing until the finished
		// event shows the continue button, and after that it closes the screen.
		FPI.instance.goOnPrincess( null );
		Assert.True( screen.shown );
		anim.Call( "ShineText" );
		anim.Call( "PrincessParticles" );
		Assert.Same( screen.transform, GameObject.Find( "starburst(Clone)" ).transform.parent );
		anim.Call( "finished" );
		Assert.True( TestGame.Page( "princessContinueButton" ).shown );
		FPI.instance.goOnPrincess( null );
		Assert.False( screen.shown );

		Transform card = UI.getItem( "princessOutline01" ).transform;
		Engine.RunUntil( () => TestGame.Page( "sc_debrief" ).shown );
		// The first card turns from scale 0 to 1 during the debrief count, by the time lastFloor 1
		// is saved; the second card stays at 0.
		Assert.Equal( 0, card.localScale.x );
		Engine.RunUntil( () => Master.stats.lastFloor == 1 );
		Assert.Equal( 1, card.localScale.x );
		Assert.Equal( 0, UI.getItem( "princessOutline02" ).transform.localScale.x );
		Assert.Contains( "stats.lastFloor\t1", TestGame.Saved );
	}

	[Fact]
	public void EachFreedPrincessUnlocksHerFeatureAndThePotionBubbleNeedsABoughtPotion()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Start();
		MainCharStatsVO s = Master.stats.mainStats;
		for( int level = 1; level <= 11; level++ )
			FPI.unlockNewFeature( level );
		// Levels 1 to 11 add four spawn types in this order and no potion spawn while no potion is
		// owned; once one is owned, unlocking level 3 again appends it.
		Assert.Equal( new[] { "gold", "bombs", "goodies", "cor" }, Master.stats.bonusSpawns.Select( b => b.type ) );
		Assert.Equal( new[] { 3, 1, 3, 2 }, new[] { s.bomb, s.hornMin, s.hornMax, s.hearts } );
		Assert.True( Master.stats.potionTab );
		s.potion = 1;
		FPI.unlockNewFeature( 3 );
		Assert.Equal( "potion", Master.stats.bonusSpawns.Last().type );
	}

	[Fact]
	public void GoldLifeAndPotionBubblesGiveTheirPowerToTheKnightThatTouchesThem()
	{
		if( TestGame.Isolated( this ) )
			return;
		MainChar knight = run( () => Master.stats.mainStats.potion = 3 );
		Vector3 at = knight.transform.position;
		GameObject gold = spawn( "powerups/gold", at );
		// A freshly spawned bubble ignores a touch; after 21 frames the same touch pays 100 gold
		// and deactivates the bubble.
		touch( knight, gold );
		Assert.Equal( 0, GameMaster.helper.goldGiven );
		Engine.RunFrames( 21 );
		touch( knight, gold );
		Assert.Equal( 100, GameMaster.helper.goldGiven );
		Assert.False( gold.activeInHierarchy );
		Assert.Equal( "kajj", text( "spdPopup(Clone)/text" ) );
		GameObject coins = GameObject.Find( "coinExplosionLv1(Clone)" );
		Engine.RunUntil( () => !coins.activeInHierarchy, 200 );

		GameObject life = spawn( "powerups/life", at );
		Engine.RunFrames( 21 );
		Vector3 lifeAt = life.transform.position;
		touch( knight, life );
		Assert.Equal( 2, knight.lives );
		Assert.Equal( lifeAt, GameObject.Find( "lifePopup(Clone)" ).transform.position );
		Engine.RunFrames( 61 );
		Assert.False( GameObject.Find( "lifePopup(Clone)" ) );

		GameObject potion = spawn( "powerups/potion", at );
		Engine.RunFrames( 21 );
		touch( knight, potion );
		tk2dSprite boot = knight.transform.FindChild( "boot1" ).GetComponent<tk2dSprite>();
		Engine.RunFrames( 10 );
		// Ten frames in, the boot is mid-flash; 300 frames later it ends black and its flash tween
		// is removed.
		Assert.InRange( boot.color.g, .5f, .99f );
		Engine.RunFrames( 300 );
		Assert.Equal( Color.black, boot.color );
		Assert.Null( knight.GetComponent<Puppet>().GetTween( "potionFlashboot1" ) );
	}

	[Fact]
	public void AHornSendsTheEnemiesAwayForGoldAndABombBlastsAndCountsTheNearOnes()
	{
		if( TestGame.Isolated( this ) )
			return;
		// A bare enemy with a collider and a BasicEnemy worth 30 gold, enough for init2 and for
		// goldGiven2 below.
		Engine.RegisterResource( "enemy", () =>
		{
			GameObject go = new GameObject( "enemy" );
			go.AddComponent<SphereCollider>();
			go.AddComponent<BasicEnemy>().gold = 30;
			return go;
		} );
		MainChar knight = run();
		Vector3 at = knight.transform.position;
		GameObject enemy = spawn( "enemy", at );
		GameObject horn = spawn( "powerups/horn", at );
		// A gold bubble at level 4 is put in the pool, so the gold found after the horn must show
		// level 1, not 4.
		GameObject used = Pooled.instantiate( "powerups/gold" );
		used.GetComponent<Powerup>().lvl = 4;
		used.GetComponent<Pooled>().pool();
		Engine.RunFrames( 21 );
		touch( knight, horn );
		Assert.False( enemy.activeInHierarchy );
		Assert.Equal( 1, GameObject.Find( "gold(Clone)" ).GetComponent<Powerup>().lvl );
		Assert.Equal( "Level 1 Normal", AudioController.GetCurrentMusicName() );

		GameObject near = spawn( "enemy", at + new Vector3( 300, 0, 0 ) );
		GameObject far = spawn( "enemy", at + new Vector3( 900, 0, 0 ) );
		GameObject other = spawn( "powerups/bomb", at + new Vector3( -600, 0, 0 ) );
		GameObject bomb = spawn( "powerups/bomb", at );
		Engine.RunFrames( 21 );
		touch( knight, bomb );
		// The blast takes the other bomb at once. One frame later it has removed the enemy 300
		// away but not the one at 900, paying that enemy's 30 gold.
		Assert.False( other.activeInHierarchy );
		Assert.Equal( 2, GameObject.Find( "BombExplosion(Clone)" ).GetComponent<Explosion>().damage );
		Engine.Frame();
		Assert.False( near.activeInHierarchy );
		Assert.True( far.activeInHierarchy );
		Assert.Equal( "a", text( "bombPopup(Clone)/text" ) );
		Assert.Equal( 30, GameMaster.helper.goldGiven2 );
		Engine.RunFrames( 30 );
		Assert.Equal( Vector3.zero, GameObject.Find( "Shaker" ).transform.localPosition );
	}

	[Fact]
	public void TheRocketCarriesTheKnightSmokesDropsHimAndComesBackForHimAtTheFloor()
	{
		if( TestGame.Isolated( this ) )
			return;
		MainChar knight = run();
		Rocket rocket = Pooled.instantiate( "MainChar/rocket" ).GetComponent<Rocket>();
		// Starting at y -1100 puts the knight 140 higher, at -960, and hides his boot while he
		// rides; in flight the rocket keeps 60 below him.
		rocket.start( new Vector3( 0, -1100, 0 ) );
		Assert.Same( rocket, knight.myRocket );
		Assert.Equal( -960, knight.transform.position.y );
		Assert.False( knight.transform.FindChild( "boot1" ).renderer.enabled );
		rocket.launch();
		knight.vY = 10;
		Engine.RunFrames( 10 );
		Assert.Equal( knight.transform.position.y - 60, rocket.transform.position.y, 3 );
		Assert.True( GameObject.Find( "smoke(Clone)" ) );

		knight.vY = 0;
		rocket.getDumped();
		Assert.Null( knight.myRocket );
		Assert.True( knight.transform.FindChild( "boot1" ).renderer.enabled );
		Engine.RunUntil( () => !rocket.gameObject.activeInHierarchy, 200 );

		int pickUps = 0;
		GameMaster.caller.Listen( "enterFloorCutscene", () => pickUps++ );
		// The pooled rocket comes back as the same instance; its pickup seats the knight within
		// 100 frames and raises enterFloorCutscene once.
		Assert.Same( rocket, Pooled.instantiate( "MainChar/rocket" ).GetComponent<Rocket>() );
		rocket.getPlayerForFloor();
		Engine.RunUntil( () => knight.myRocket == rocket, 100 );
		Assert.Equal( 0, knight.vY );
		Engine.RunFrames( 5 );
		Assert.Equal( 1, pickUps );

		rocket.SendMessage( "crash" );
		// GetSpriteName searches the static table that only GetSpriteIdByName fills, so the crash
		// must have asked for rocket_crashed1.
		Assert.Equal( "rocket_crashed1", tk2dBaseSprite.GetSpriteName( rocket.GetComponent<tk2dSprite>().spriteId ) );
		Assert.False( rocket.transform.FindChild( "flame" ).renderer.enabled );
	}

	[Fact]
	public void TheUpgradeLevelsGiveTheKnightHisSpeedCooldownFrictionLaunchFallComboAndLook()
	{
		if( TestGame.Isolated( this ) )
			return;
		MainChar knight = run( () =>
		{
			MainCharStatsVO s = Master.stats.mainStats;
			s.boots = 2;
			s.oil = 9;
			s.rocket = 1;
			s.bonus = 3;
			s.armor = 1;
		} );
		MainCharStatsHandler stats = knight.myStats;
		Assert.Equal( new[] { 2, 9, 1 }, new[] { stats.boots, stats.oil, stats.rocket } );
		Assert.Equal( new[] { 14, 20, .96f, 25, 8, .4f }, new[] { stats.speed, stats.cooldown, stats.friction, stats.launchPower, stats.fallPenalty, stats.comboLose } );
		Assert.Equal( "armor1", stats.anim.name );
		stats.instaBonus.boots = 1;
		stats.instaBonus.explosive = true;
		// Changing instaBonus changes speed (14 to 16) and the look at once, with no frame in
		// between.
		Assert.Equal( 16, stats.speed );
		Assert.Equal( "burrito", stats.anim.name );
	}

	[Fact]
	public void TheTiltMovesTheDotPastItsDeadZoneOnACurveAndTheCounterShowsTheFrameRate()
	{
		if( TestGame.Isolated( this ) )
			return;
		TestGame.Fresh();
		Engine.LoadScene( "gameplay" );
		Transform dot = GameObject.Find( "tilt/dot" ).transform;
		// This tilt puts the dot at (56, -100) after 31 frames; (.03, .03) lies inside the dead
		// zone and returns the dot to zero in one frame.
		Input.acceleration = new Vector3( .2f, -.5f, .9f );
		Engine.RunFrames( 31 );
		Assert.Equal( 56, dot.localPosition.x, 3 );
		Assert.Equal( -100, dot.localPosition.y, 3 );
		Assert.Equal( "60.00", text( "fps" ) );
		Input.acceleration = new Vector3( .03f, .03f, 1 );
		Engine.Frame();
		Assert.Equal( Vector3.zero, dot.localPosition );
	}

	[Fact]
	public void TheSlashTheSpeedMeterTheArrowAndAPrincessWithHerPointer()
	{
		if( TestGame.Isolated( this ) )
			return;
		Engine.RegisterResource( "princess", () =>
		{
			GameObject go = new GameObject( "princess" );
			go.AddComponent<NormalParticleExplosion>();
			GameObject princess = new GameObject( "particle" );
			princess.AddComponent<tk2dSprite>();
			princess.AddComponent<PrincessParticle>();
			princess.transform.parent = go.transform;
			return go;
		} );
		MainChar knight = run();
		Slash slash = knight.GetComponentInChildren<Slash>();
		slash.slash( 2 );
		Assert.True( slash.renderer.enabled );
		Assert.Equal( "slash2", slash.GetComponent<tk2dAnimatedSprite>().clip );
		// Eight frames match clipFrames, which tk2dAnimatedSprite.Update counts down before
		// calling animationCompleteDelegate; by then the slash is hidden.
		Engine.RunFrames( 8 );
		Assert.False( slash.renderer.enabled );

		SpeedMeter meter = GameObject.Find( "speedMeter" ).GetComponent<SpeedMeter>();
		// curSpeed 1250 sets the text with a thousands separator and turns the needle to -180
		// degrees, without a frame in between.
		meter.curSpeed = 1250;
		Assert.Equal( "1,250", text( "speedMeter/textField" ) );
		Assert.Equal( Quaternion.Euler( new Vector3( 0, 0, -180 ) ), GameObject.Find( "speedMeter/speed_current" ).transform.rotation );

		OutOfScreenArrow arrow = GameObject.Find( "arrow" ).GetComponent<OutOfScreenArrow>();
		knight.vX = 3;
		Engine.RunFrames( 10 );
		arrow.beginFollow();
		Assert.True( arrow.renderer.enabled );
		Assert.Equal( new Vector3( knight.transform.position.x, -800, 0 ), arrow.transform.position );

		GameObject burst = Pooled.instantiate( "princess" );
		burst.transform.position = knight.transform.position;
		burst.GetComponent<NormalParticleExplosion>().explode( true, true );
		PrincessParticle princess = burst.GetComponentInChildren<PrincessParticle>();
		princess.showPrincess( 3 );
		Transform pointer = GameObject.Find( "princessPointer(Clone)" ).transform;
		Engine.RunFrames( 5 );
		Assert.Equal( princess.transform.position, pointer.position );
		// The pointer follows the princess and is deactivated together with the burst, which ends
		// within 300 frames.
		Engine.RunUntil( () => !burst.activeInHierarchy, 300 );
		Assert.False( pointer.gameObject.activeInHierarchy );
	}
}
