using System;

/// <summary>
/// A mission and its progress. Constructing one registers it with MissionMaster; the fluent
/// setters finish its definition.
/// </summary>
public class MissionVO
{
	public string id;
	public string type;
	public string trigger;
	public string resetTrigger;
	public string key;
	public string pic;
	public string description;
	public int level;
	public int goal;
	public int goalParam1;
	public int reward;
	public int skipFor;
	public Func<MissionSlot, bool> check;

	public int advancement;
	public int advParam1;
	public MissionStatus missionStatus;

	/// <summary>
	/// type groups alike missions and names the default picture; description is the text key and
	/// the id.
	/// </summary>
	public MissionVO( string type, string trigger, int level, string description, int goal, int reward )
	{
		this.type = type;
		this.trigger = trigger;
		this.level = level;
		this.description = description;
		this.goal = goal;
		this.reward = reward;
		id = description;
		pic = type;
		skipFor = reward * 2;
		reset();
		MissionMaster.register( this );
	}

	/// <summary>
	/// Back to untouched, as in a new game.
	/// </summary>
	internal virtual void reset()
	{
		missionStatus = MissionStatus.available;
		advancement = 0;
		advParam1 = 0;
	}

	public MissionVO ResetTrigger( string trigger )
	{
		resetTrigger = trigger;
		return this;
	}

	/// <summary>
	/// The mission stays locked until MissionMaster.unlock( key ).
	/// </summary>
	public MissionVO Key( string key )
	{
		this.key = key;
		return this;
	}

	public MissionVO Pic( string pic )
	{
		this.pic = pic;
		return this;
	}

	/// <summary>
	/// The check sets the advancement itself and says whether the mission is accomplished.
	/// </summary>
	public MissionVO MissionCheck( Func<MissionSlot, bool> check )
	{
		this.check = check;
		return this;
	}

	public MissionVO GoalParam1( int value )
	{
		goalParam1 = value;
		return this;
	}
}
