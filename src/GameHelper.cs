using UnityEngine;

/// <summary>
/// The state of one run: the distance climbed, the gold given, the time in frames, and the popups
/// and special waves that the gameplay objects ask for.
/// </summary>
public class GameHelper
{
	public float currentDist;
	public int goldGiven;
	public int goldGiven2;
	public int realTime;
	public bool timeEnabled;
	public bool inBoss;

	private float ground;

	/// <summary>
	/// The distance is the knight's best height above the Initializer.
	/// </summary>
	public GameHelper( Initializer initializer )
	{
		ground = initializer.transform.position.y;
	}

	/// <summary>
	/// Resets the run and takes the level's width from the gameplay camera.
	/// </summary>
	public void init()
	{
		currentDist = 0;
		goldGiven = 0;
		goldGiven2 = 0;
		realTime = 0;
		timeEnabled = !Global.infiniteMode;
		inBoss = false;
		LevelEventMonitor.numDoors = 0;
		BaseParticle.particleCam = GameMaster.cam;
		Vector3 view = GameMaster.cam.transform.position;
		Master.minX = view.x - GameMaster.cam.pixelWidth / 2;
		Master.maxX = view.x + GameMaster.cam.pixelWidth / 2;
		GameMaster.centerX = view.x;
		MainChar player = MainChar.instance;
		if( player )
		{
			player.myStats.setStats( player );
			player.lives = player.myStats.hearts;
		}
		PuppetMaster.SetUpdate( update, "gameHelper", ActiveState.Play );
	}

	private void update()
	{
		realTime++;
		if( MainChar.instance )
			currentDist = Mathf.Max( currentDist, MainChar.instance.transform.position.y - ground );
		MissionMaster.incrementMission( "update", 1 );
	}

	public void destroy()
	{
		PuppetMaster.SetUpdate( null, "gameHelper", ActiveState.Play );
		MissionMaster.incrementMission( "endGameSession", 1 );
	}

	/// <summary>
	/// Tenths of a second as minutes:seconds.tenths, for example 754 gives "1:15.4".
	/// </summary>
	public string timify( int time )
	{
		return time / 600 + ":" + ( time / 10 % 60 ).ToString( "00" ) + "." + time % 10;
	}

	/// <summary>
	/// The popup goes back to the pool after a second of play.
	/// </summary>
	public GameObject showPopup( string name, Vector3 position )
	{
		GameObject popup = Pooled.instantiate( name );
		popup.transform.position = position;
		PuppetMaster.WaitToDo( popup.GetComponent<Pooled>().pool, 60, ActiveState.Play );
		return popup;
	}

	/// <summary>
	/// Sends the enemies away and brings level gold bubbles below the middle of the view.
	/// </summary>
	public void spawnSpecialWave( int level )
	{
		GameMaster.caller.Call( "spawnSpecial" );
		Vector3 view = GameMaster.cam.transform.position;
		for( int i = 0; i < level; i++ )
		{
			GameObject bubble = Pooled.instantiate( "powerups/gold" );
			bubble.transform.position = new Vector3( view.x + Random.Range( -400, 400 ), view.y - 200, 0 );
			Powerup powerup = bubble.GetComponent<Powerup>();
			powerup.lvl = level;
			powerup.init2();
		}
	}
}
