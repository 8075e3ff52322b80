/// <summary>
/// The mission checks: each sets its mission's advancement from the run and says whether the
/// mission is accomplished.
/// </summary>
public static class FPM
{
	public static bool checkHeight( MissionSlot m )
	{
		return FPI.instance.checkHeight( m );
	}

	/// <summary>
	/// advParam1 counts the frames; past goalParam1 the slot is disabled until the next run.
	/// </summary>
	public static bool checkHeightBeforeTime( MissionSlot m )
	{
		return FPI.instance.checkHeightBeforeTime( m );
	}

	public static bool checkSpeed( MissionSlot m )
	{
		m.mission.advancement = (int)MainChar.instance.vY;
		return m.mission.advancement >= m.mission.goal;
	}

	/// <summary>
	/// The run's gold adds to what earlier runs gave; advParam1 is the part already counted.
	/// </summary>
	public static bool checkGold( MissionSlot m )
	{
		MissionVO mission = m.mission;
		int gold = (int)GameMaster.helper.currentDist + GameMaster.helper.goldGiven + GameMaster.helper.goldGiven2;
		mission.advancement += gold - mission.advParam1;
		mission.advParam1 = gold;
		return mission.advancement >= mission.goal;
	}

	/// <summary>
	/// The distance climbed since the last fall.
	/// </summary>
	public static bool checkHeightWhereIFell( MissionSlot m )
	{
		return distanceSinceReset( m );
	}

	/// <summary>
	/// The distance climbed since the last dash.
	/// </summary>
	public static bool checkDash( MissionSlot m )
	{
		return distanceSinceReset( m );
	}

	public static bool checkTimeBossKill( MissionSlot m )
	{
		bool inTime = GameMaster.helper.realTime <= m.mission.goalParam1;
		if( inTime )
			m.mission.advancement = m.mission.goal;
		return inTime;
	}

	/// <summary>
	/// advParam1 takes the distance where the count starts, plus one so that a start at 0 is
	/// told from none, when it has none: after the reset trigger or at a run's start.
	/// </summary>
	private static bool distanceSinceReset( MissionSlot m )
	{
		MissionVO mission = m.mission;
		int dist = (int)GameMaster.helper.currentDist;
		if( mission.advParam1 == 0 )
			mission.advParam1 = dist + 1;
		mission.advancement = dist + 1 - mission.advParam1;
		return mission.advancement >= mission.goal;
	}
}
