using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy or a bubble of the level. It drifts with friction and gravity, and for sustainTime
/// frames (-1: for good) it hovers, never falling faster than sustainTreshold. It goes back to the
/// pool when it dies, when it retreats from a floor cutscene or a special wave, or when it falls
/// out of the level.
/// </summary>
public class BasicEnemy : BasicEntity, IPoolable
{
	private static List<BasicEnemy> live = new List<BasicEnemy>();

	/// <summary>
	/// What killing it adds to the run's gold.
	/// </summary>
	public int gold;

	protected int maxHealth = 1;
	protected int health;
	protected int speedToGive;
	protected float fX = 1;
	protected float fY = 1;
	protected float floatiness = 1;
	protected float forceY;
	protected float sustainTime;
	protected float sustainTimeInit;
	protected float sustainTreshold;
	protected float centerMinX;
	protected float centerMaxX;
	protected bool isDead;
	protected bool looksStraight;
	protected Pooled pool;

	private bool invincible;

	/// <summary>
	/// The enemies in play, alive, within radius of center.
	/// </summary>
	public static List<BasicEnemy> around( Vector3 center, float radius )
	{
		live.RemoveAll( e => !e );
		return live.FindAll( e => !e.isDead && e.gameObject.activeInHierarchy && ( e.transform.position - center ).magnitude <= radius );
	}

	public override void init()
	{
		base.init();
		pool = GetComponent<Pooled>();
		centerMinX = Master.minX;
		centerMaxX = Master.maxX;
		pup.Listen( "enterFloorCutscene", retreatOnFloor );
		pup.Listen( "spawnSpecial", retreatOnFloor );
		live.Add( this );
		commonInit();
	}

	public void similiInit()
	{
		commonInit();
	}

	/// <summary>
	/// Called once it is placed where it appears: it cannot be hurt for its first frames.
	/// </summary>
	public virtual void init2()
	{
		invincibleSpawn();
	}

	/// <summary>
	/// The set-up of both the first use and each reuse.
	/// </summary>
	protected virtual void commonInit()
	{
		isDead = false;
		health = maxHealth;
		forceY = basicGravity;
		sustainTime = sustainTimeInit;
		pup.SetUpdate( update, "mainUpdate" );
		pup.ResumeWaitToDo();
	}

	public override void update()
	{
		vX *= fX;
		vY = ( vY + forceY * floatiness ) * fY;
		if( sustainTime != 0 && vY < sustainTreshold )
			vY = sustainTreshold;
		if( sustainTime > 0 )
			sustainTime--;
		base.update();
		if( myTrans.position.y < -1400 )
			similiDestroy();
	}

	/// <summary>
	/// Returns whether this blow killed it.
	/// </summary>
	public virtual bool getHurt( float dmg, string hurtType = "player" )
	{
		if( isDead || invincible )
			return false;
		health -= (int)dmg;
		if( health > 0 )
			return false;
		die( MainChar.instance, hurtType );
		return true;
	}

	protected virtual void die( MainChar player, string hurtType )
	{
		isDead = true;
		if( player )
		{
			addCombo( player );
			giveSpeed( speedToGive );
		}
		spawnBonus();
		dieFeedback( hurtType );
	}

	protected virtual void addCombo( MainChar player )
	{
		MissionMaster.incrementMission( "combo", 1 );
	}

	protected virtual void giveSpeed( int speedToGive )
	{
		MainChar.instance.vY += speedToGive;
	}

	protected virtual void spawnBonus()
	{
		GameMaster.helper.goldGiven2 += gold;
	}

	protected virtual void dieFeedback( string hurtType )
	{
		similiDestroy();
	}

	protected virtual void retreatOnFloor()
	{
		similiDestroy();
	}

	protected void invincibleSpawn()
	{
		invincible = true;
		pup.WaitToDo( () => invincible = false, 20, "invincible" );
	}

	/// <summary>
	/// Counts as dead until it is used again.
	/// </summary>
	protected void similiDestroy()
	{
		isDead = true;
		pool.pool();
	}
}
