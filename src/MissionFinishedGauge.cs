/// <summary>
/// The gauge of finished missions, "missionsMeterDebriefing": the count out of
/// MissionMaster.currentGoal, shown again whenever the missions page asks.
/// </summary>
public static class MissionFinishedGauge
{
	/// <summary>
	/// The goal that a new game starts with.
	/// </summary>
	public static int startMax { get; private set; }

	public static void setMax( int max )
	{
		startMax = max;
		MissionMaster.currentGoal = max;
		MissionMaster.caller.Listen( "updateTotalFinished", show );
		MissionMaster.caller.Listen( "updateTotalFinishedOnShow", show );
	}

	private static void show()
	{
		UI.setText( "missionsMeterDebriefing", MissionMaster.getCompletedMissionCount() + " / " + MissionMaster.currentGoal );
	}
}
