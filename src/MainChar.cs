using UnityEngine;

/// <summary>
/// The knight. It moves by its speed while the game plays, hurts the enemies and bubbles that its
/// colliders touch, keeps the run's lives, and drinks the potions.
/// </summary>
[RequireComponent( typeof( Puppet ) )]
[RequireComponent( typeof( MainCharStatsHandler ) )]
public class MainChar : MonoBehaviour, ICollidable
{
	/// <summary>
	/// How many frames a potion lasts; it fades for its last second.
	/// </summary>
	private const int potionFrames = 300;

	public static MainChar instance;

	public MainCharStatsHandler myStats;
	public Rocket myRocket;
	public bool explosiveStrikes;
	public bool isDead;
	public bool lastStomped;
	public float vX;
	public float vY;
	public int lives;

	private Puppet pup;

	private void Awake()
	{
		instance = this;
		myStats = GetComponent<MainCharStatsHandler>();
		pup = GetComponent<Puppet>();
		pup.SetUpdate( move, "mainUpdate" );
		foreach( ColliderContainer container in GetComponentsInChildren<ColliderContainer>() )
			container.setMediator( this );
	}

	private void move()
	{
		transform.position = transform.position + new Vector3( vX, vY, 0 );
	}

	public void enterCollision( GameObject other, string layerName, Bounds bounds )
	{
		BasicEnemy enemy = other.GetComponent<BasicEnemy>();
		if( enemy != null && !isDead )
			enemy.getHurt( 1 );
	}

	/// <summary>
	/// Starts a potion of the bought level.
	/// </summary>
	public void getPower()
	{
		SuperPowerScript power = GetComponent<SuperPowerScript>();
		power.StartPotion( myStats.potion );
		pup.WaitToDo( power.StartPotionFade, potionFrames - 60, "potionFade" );
		pup.WaitToDo( power.StopPotion, potionFrames, "potionEnd" );
		MissionMaster.incrementMission( "potion", 1 );
	}

	public void getLifePack( int level )
	{
		lives += level;
	}

	/// <summary>
	/// Stops, for the rocket that comes from below to carry it through the floor.
	/// </summary>
	public void getReadyForFloor()
	{
		vX = 0;
		vY = 0;
	}
}
